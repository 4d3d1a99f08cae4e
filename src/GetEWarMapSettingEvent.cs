/*
 * Fetches a player's union war map layout through "map.getUnionWarMapSetting"; the reply maps onto
 * MapData.
 */
using System.Collections.Generic;
using UnityEngine;
using SgJson;
using static DalsaVan.VirtualSceneSimulator;

public class GetEWarMapSettingEvent : NSSnsEvent
{
	/// <summary>
	/// Reply shape: a code and the building list stored under "mapSetting".
	/// </summary>
	public class MapData
	{
		public int 						code;
		public List<LocalBuildData> 	mapSetting;
	}

	const string						api_name = "map.getUnionWarMapSetting";
	/// <summary>
	/// Map 
	/// </summary>
	private MapData						mMapDt;
	
	
	
	public GetEWarMapSettingEvent()
	{
	}

	public void SetData(string uid)
	{
		addJsonData("api_name", api_name);
		addJsonData("uid", uid);
	}
	
	public MapData ServerMapData
	{
		get
		{
			if (mMapDt == null)
			{			
				mMapDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<MapData>(RecvData);
			}
			return mMapDt;
		}
	}

}
