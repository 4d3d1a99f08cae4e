/*
 * Parameterless void delegate for notice that playing has completed.
 */
namespace FairyGUI
{
	public delegate void PlayCompleteCallback();
}
