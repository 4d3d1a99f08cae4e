using System.Collections.Generic;
using UnityEngine;
using SgJson;
using static DalsaVan.VirtualSceneSimulator;

/// <summary>
/// Fetches the home map layout stored in one slot through "map.getHomeMapSettingSlot"; the reply
/// maps onto MapData, which is cached after the first read.
/// </summary>
public class GetHomeMapSettingEvent : NSSnsEvent
{
	public class MapData
	{
		public int 						code;
		public List<LocalBuildData> 	mapSetting;
	}

	const string						api_name = "map.getHomeMapSettingSlot";
	/// <summary>
	/// Map 
	/// </summary>
	private MapData						mMapDt;
	
	
	public GetHomeMapSettingEvent()
	{
	}

	/// <summary>
	/// The api name, uid and slot number all go into one request.
	/// </summary>
	public void SetData(string uid, int slot)
	{
		addJsonData("api_name", api_name);
		addJsonData("uid", uid);
		addJsonData("slot", slot);
	}
	
	public override void decode()
	{
		base.decode();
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
