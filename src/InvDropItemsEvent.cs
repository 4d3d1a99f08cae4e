/*
 * Requests dropping items of one code: setItemCode adds that code with a fixed count of one,
 * encode adds the API name, and Data returns the raw reply.
 */
using System.Collections;

public class InvDropItemsEvent : NSSnsEvent
{
	private const string api_name = "item.dropItems";
	
	public InvDropItemsEvent() { }
	
	private static string[] drop_names = new string[]
	{
		"1010001",
		"1010002"
	};

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}
	
	public override void decode()
	{
		base.decode();
	}
	
	public void setItemCode(string item_code)
	{
		addJsonData("item_code", item_code);
		addJsonData("num", 1);
	}
	
	public Hashtable Data
	{
		get
		{
			return RecvData;
		}
	}
}
