/*
 * Requests combining an item into a new one: the caller passes its guid to setEnhanceGuid, encode
 * adds the API name, and after decode the reply is read through IsError or through Data, which
 * converts it once into IntegrateData with the items used and the items made.
 */
using System;
using System.Collections.Generic;

public class InvCompoundItemEvent : NSSnsEvent
{
	public class IntegrateData
	{
		public int code;
		
		[SgJson.ServerName("use_items")]
		public List<Inv.Item> UsedItems;
		
		[SgJson.ServerName("items")]
		public List<Inv.Item> CompoundItem;

    	// result data for servers
        [SgJson.ServerName("res")]
        public ServerResData svRes;
    }
	
	private const string api_name = "item.compoundItemV2";
	private IntegrateData mDcData;
	
	public InvCompoundItemEvent() { }

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}

	public override void decode ()
	{
		base.decode();
	}
	
	public void setEnhanceGuid(string item_guid)
	{
		addJsonData("item_guid", item_guid);
	}	
	
	public bool IsError
	{
		get
		{
			// A missing code comes back as null, which Convert.ToInt32 turns into 0, so it reads
			// as success.
			int retCode = Convert.ToInt32( RecvData["code"] );
			if( retCode != 0 )
				return true;
			return false;
		}
	}
	
	public IntegrateData Data
	{
		get
		{
			if( mDcData == null )
				mDcData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<IntegrateData>(RecvData);
			
			return mDcData;
		}
	}

	public void reinitGem()
	{
	}
	
	
}
