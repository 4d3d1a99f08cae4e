/*
 * Ways content is scaled into its box, implicitly numbered from None 0 to ScaleFree 4.
 */
namespace FairyGUI
{
	public enum FillType
	{
		None,
		Scale,
		ScaleMatchHeight,
		ScaleMatchWidth,
		ScaleFree
	}
}
