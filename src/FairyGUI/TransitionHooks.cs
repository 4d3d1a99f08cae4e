/*
 * Parameterless void hook delegate for transitions.
 */
namespace FairyGUI
{
	public delegate void TransitionHook();
}
