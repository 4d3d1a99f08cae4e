/*
 * Vertical alignment: Top 0, Middle 1, Bottom 2.
 */
namespace FairyGUI
{
	public enum VertAlignType
	{
		Top,
		Middle,
		Bottom
	}
}
