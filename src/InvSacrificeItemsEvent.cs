/*
 * Requests feeding material items into a target item: SetSacrificeItems sends the target guid and
 * the material guids, encode adds the API name, and the reply is read through IsError or through
 * Data, which converts it once into Inv.ServerConvertItemData.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class InvSacrificeItemsEvent : NSSnsEvent
{
	private const string api_name = "item.enhanceArtifact";
	private Inv.ServerConvertItemData mDcData;
	
	public InvSacrificeItemsEvent() { }

	public override void encode ()
	{
		base.encode(); 
		addJsonData("api_name", api_name);
	}
	
	//material item_guids and target_guid
	public void SetSacrificeItems(Inv.Item tgt, List<Inv.Item> items)
	{
		// tgt must be non-null; the target is written before the materials and is not filtered out
		// of items if it also appears there.
		addJsonData("target_guid", tgt.item_guid);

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
	
	private List<Inv.CodeInfo> deserializeCodeInfos(ArrayList srcArr)
	{
		List<Inv.CodeInfo> infos = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<Inv.CodeInfo>>(srcArr);
		
		return infos;
	}
}
