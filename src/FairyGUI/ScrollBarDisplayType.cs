/*
 * Scroll bar visibility: default, always visible, auto or hidden, numbered 0 to 3.
 */
namespace FairyGUI
{
	public enum ScrollBarDisplayType
	{
		Default,
		Visible,
		Auto,
		Hidden
	}
}
