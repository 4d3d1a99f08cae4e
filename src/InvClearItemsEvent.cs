/*
 * Requests that all items be cleared; encode adds only the API name, and Data returns the server's
 * reply table as received.
 */
using System.Collections;

public class InvClearItemsEvent : NSSnsEvent
{
	private const string api_name = "item.clearItems";
	
	public InvClearItemsEvent() { }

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
}
