/*
 * Requests deleting one item by the guid passed to setSmashGuid; encode adds the API name and Data
 * returns the raw reply.
 */
using System.Collections;

public class InvSmashItemEvent : NSSnsEvent
{
	
	public enum ToWhat : int
	{
		None,
		Hero,
		Building
	}
	
	private const string api_name = "item.deleteItem";
	
	public InvSmashItemEvent() { }

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}
	
	public override void decode()
	{
		base.decode();
	}
	
	public Hashtable Data
	{
		get
		{
			return RecvData;
		}
	}
	
	public void setSmashGuid(string item_guid)
	{
		addJsonData("item_guid", item_guid);
	}
	
	public void reinitGem()
	{
	}
}
