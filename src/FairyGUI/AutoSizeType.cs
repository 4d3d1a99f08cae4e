/*
 * Automatic sizing modes, implicitly numbered from None 0 to Shrink 3.
 */
namespace FairyGUI
{
	public enum AutoSizeType
	{
		None,
		Both,
		Height,
		Shrink
	}
}
