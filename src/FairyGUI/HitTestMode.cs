/*
 * Hit-test modes: Default is 0 and Raycast is 1.
 */
namespace FairyGUI
{
	public enum HitTestMode
	{
		Default,
		Raycast
	}
}
