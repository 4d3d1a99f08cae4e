/*
 * Group layout directions: none, horizontal or vertical, numbered 0 to 2.
 */
namespace FairyGUI
{
	public enum GroupLayoutType
	{
		None,
		Horizontal,
		Vertical
	}
}
