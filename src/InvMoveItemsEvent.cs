/*
 * Sends item moves to the server: setMovedItems converts the items into the request and then
 * resets each item's OpType.
 */
using System.Collections;
using System.Collections.Generic;

public class InvMoveItemsEvent : NSSnsEvent
{
	private const string api_name = "item.moveItems";
	
	private List<Inv.Item> mMovedItems;
	
	public InvMoveItemsEvent() { }

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}
	
	public override void decode()
	{
		base.decode();
	}
	
    public void setMovedItems(List<Inv.Item> items)
    {
        ArrayList itemArray = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(items);
        addJsonData("items", itemArray);
        // Every passed item ends with OpType None, including items that were never marked Moved.
        foreach (Inv.Item it in items)
        {
            it.OpType = Inv.Item.CType.None;
        }
    }
}
