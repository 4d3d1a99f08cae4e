/*
 * List delegates: one returns a string for an index, the other renders the item at an index.
 */
namespace FairyGUI
{
	public delegate string ListItemProvider(int index);

	public delegate void ListItemRenderer(int index, GObject item);
}
