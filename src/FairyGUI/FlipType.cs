/*
 * Mirroring options; Both, value 3, means horizontal and vertical together.
 */
namespace FairyGUI
{
	public enum FlipType
	{
		None,
		Horizontal,
		Vertical,
		Both
	}
}
