/*
 * Requests upgrading the item whose guid is passed to setEnhanceGuid. After decode, IsError flags
 * any non-zero code, and Data converts the reply once into EnhanceData, which carries a result
 * value beside the items used and gained.
 */
using System;
using System.Collections.Generic;

public class InvEnhanceItemEvent : NSSnsEvent
{
	public class EnhanceData
	{
		public int            code;
	
		public int		 result;

		[SgJson.ServerName("use_items")]
		public List<Inv.Item> UsedItems;
		
		[SgJson.ServerName("items")]
		public List<Inv.Item> GainItems;
		
    	// result data for servers
        [SgJson.ServerName("res")]
        public ServerResData svRes;
	}
	
	private const string api_name = "item.enhanceItem170901";
	private EnhanceData mDcData;
	
	public InvEnhanceItemEvent() { }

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
			// A missing code becomes 0 through Convert.ToInt32 and so reads as success.
			int retCode = Convert.ToInt32( RecvData["code"] );
			if( retCode != 0 )
				return true;
			return false;
		}
	}
	
	public EnhanceData Data
	{
		get
		{
			if( mDcData == null )
				mDcData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<EnhanceData>(RecvData);
			
			return mDcData;
		}
	}
}
