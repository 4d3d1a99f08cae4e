/*
 * Fetches a player's items: playerUID must be set before encode, which sends it as uid with the
 * API name; the static helpers put the same uid entry into a separate table.
 */
using System.Collections;

public class InvGetItemsEvent : NSSnsEvent
{
	private const string api_name = "item.getItems";
	public string playerUID;
	
	public InvGetItemsEvent() { }

	public override void encode ()
	{
		base.encode();
		addJsonData("api_name", api_name);
		addJsonData ("uid",playerUID);
	}

	public override void decode ()
	{
		base.decode();
	}
	
	public Hashtable Data
	{
		get {
			return RecvData;
		}
	}
	
	public static Hashtable NewGetItemsData(string uid )
	{
		Hashtable rcHs = new Hashtable();
		
		SetGetItemsData( rcHs, uid );
		
		return rcHs;
	}
	
	public static void SetGetItemsData( Hashtable rcHs, string uid )
	{
		// Hashtable.Add throws if the table already holds uid.
		rcHs.Add("uid", uid );
	}
}
