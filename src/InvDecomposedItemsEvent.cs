/*
 * Requests breaking items down: setDecomposedItems sends only their guids, encode adds the API
 * name, and the reply maps into DecomposedData. That data holds the item codes gained with their
 * counts, the items used up and the items received.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class InvDecomposedItemsEvent : NSSnsEvent
{
	
	public class CodeInfo
	{
		public string item_code;
		public int    num;
	}
	
	public class DecomposedData
	{
		public int            code;
		
		[SgJson.ServerName("item_codes")]
		public List<CodeInfo> ItemsCodes;
		
		[SgJson.ServerName("use_items")]
		public List<Inv.Item> UsedItems;
		
		[SgJson.ServerName("items")]
		public List<Inv.Item> GainItems;
		
    	// result data for servers
        [SgJson.ServerName("res")]
        public ServerResData svRes;
    }
	
	private const string api_name = "item.decomposeItems140909";
	private DecomposedData mDcData;
	
	public InvDecomposedItemsEvent() { }

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}
	
	public override void decode()
	{
		base.decode();
	}
	
	public void setDecomposedItems(List<Inv.Item> items)
	{
		// Guids go to the server in list order; an empty list sends an empty array, and a null
		// list throws in the loop.
		ArrayList item_guids = new ArrayList();
		foreach( Inv.Item tmp_item in items )
			item_guids.Add(tmp_item.item_guid);
		
		addJsonData("item_guids", item_guids);
	}
	
	public bool IsError
	{
		get
		{
			int retCode = Convert.ToInt32( RecvData["code"] );
			if( retCode != 0 )
				return true;
			return false;
		}
	}
	
    public void reinitGem()
    {
        
    }
	
	public DecomposedData Data
	{
		get
		{
			// Converted from RecvData on the first read and then cached, so later changes to
			// RecvData are not reflected.
			if( mDcData == null )
				mDcData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<DecomposedData>(RecvData);
				
			return mDcData;
		}
	}
	
	private List<CodeInfo> deserializeCodeInfos(ArrayList srcArr)
	{
		List<CodeInfo> infos = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<CodeInfo>>(srcArr);
		
		return infos;
	}
}
