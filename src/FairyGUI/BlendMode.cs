/*
 * Blend modes, implicitly numbered from Normal 0; Custom1 to Custom3 are 9 to 11.
 */
namespace FairyGUI
{
	public enum BlendMode
	{
		Normal,
		None,
		Add,
		Multiply,
		Screen,
		Erase,
		Mask,
		Below,
		Off,
		Custom1,
		Custom2,
		Custom3
	}
}
