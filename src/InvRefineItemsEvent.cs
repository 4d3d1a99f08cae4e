/*
 * Requests refining by sending the guids of material items; encode adds the API name, IsError
 * treats any non-zero reply code as failure, and Data converts the reply once into
 * Inv.ServerConvertItemData and keeps it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class InvRefineItemsEvent : NSSnsEvent
{
	private const string api_name = "item.compoundArtifact";
	private Inv.ServerConvertItemData mDcData;
	
	public InvRefineItemsEvent() { }

	public override void encode ()
	{
		base.encode();
		addJsonData ("api_name", api_name);
	}
	
	//material item_guids
	public void SetRefineItems(List<Inv.Item> items)
	{
        // Guids are sent in list order; an empty list sends an empty array.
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
	
	public Inv.ServerConvertItemData Data
	{
		get
		{
			if( mDcData == null )
				mDcData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<Inv.ServerConvertItemData>(RecvData);
			
			return mDcData;
		}
	}
}
