/*
 * Requests moving equipment items to a target: setTargetAndItems sends the target id and the items
 * converted whole to an array by the JSON reflector, and Data returns the raw reply.
 */
using System.Collections;
using System.Collections.Generic;

public class InvMoveEquipItemEvent : NSSnsEvent
{
	private const string api_name = "item.moveEquipItem";
	
	public InvMoveEquipItemEvent() { }

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}
	
	public override void decode()
	{
		base.decode();
	}
	
	public void setTargetAndItems(int target, List<Inv.Item> items)
	{
		ArrayList itemArray = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(items);
		addJsonData("target_id", target);
		addJsonData("items", itemArray);
	}
	
	public Hashtable Data
	{
		get
		{
			return RecvData;
		}
	}
}
