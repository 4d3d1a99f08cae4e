/*
 * Scroll axes: horizontal 0, vertical 1, or both 2.
 */
namespace FairyGUI
{
	public enum ScrollType
	{
		Horizontal,
		Vertical,
		Both
	}
}
