/*
 * Content overflow handling: visible, hidden or scrollable, numbered 0 to 2.
 */
namespace FairyGUI
{
	public enum OverflowType
	{
		Visible,
		Hidden,
		Scroll
	}
}
