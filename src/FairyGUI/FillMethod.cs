/*
 * Image fill methods: none, linear horizontal or vertical, or radial over 90, 180 or 360 degrees.
 */
namespace FairyGUI
{
	public enum FillMethod
	{
		None,
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360
	}
}
