/*
 * Builds a map-upload request from the game's current save data. setData takes the map list from
 * the table WOEDataManager saves and appends each entry to the map JSON array.
 */
using SgJson;
using System.Collections;
using UnityEngine;


public class UploadMapDataEvent : NSSnsEvent
{
	private string api_name = "setting.uploadMapData";
	
	public UploadMapDataEvent()
	{
		
	}
	
	public override void encode()
	{
		base.encode ();
	}
	
	
	
	public override void decode()
	{
		
		base.decode ();
		
	}
	
	//提供外部接口來操作參數設置
	public void setData()
	{
		Hashtable saveData = WOEDataManager.instance.SaveToString(true, true);
		ArrayList map = saveData["map"] as ArrayList;
		
		this.addJsonData ("api_name", api_name);
		for (int index = 0; index < map.Count; index++) 
		{
			addJsonDataArray("map", map[index]);
		}
	}

}
