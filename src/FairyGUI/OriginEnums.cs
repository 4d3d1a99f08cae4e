/*
 * Origin choices: the horizontal and vertical enums pick an edge, Origin90 a corner, and Origin180
 * and Origin360 share the same four sides in the same order.
 */
namespace FairyGUI
{
	public enum OriginHorizontal
	{
		Left,
		Right
	}

	public enum OriginVertical
	{
		Top,
		Bottom
	}

	public enum Origin90
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public enum Origin180
	{
		Top,
		Bottom,
		Left,
		Right
	}

	public enum Origin360
	{
		Top,
		Bottom,
		Left,
		Right
	}
}
