/*
 * Horizontal alignment, implicitly numbered Left 0, Center 1, Right 2.
 */
namespace FairyGUI
{
	public enum AlignType
	{
		Left,
		Center,
		Right
	}
}
