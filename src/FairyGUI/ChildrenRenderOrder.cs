/*
 * Child draw orders: ascending, descending or Arch, numbered 0 to 2.
 */
namespace FairyGUI
{
	public enum ChildrenRenderOrder
	{
		Ascent,
		Descent,
		Arch
	}
}
