/*
 * Saves a union war map layout for a uid through "map.saveUnionWarMapSetting", sending the map
 * list as "mapSetting"; it adds no reply handling of its own.
 */
using System.Collections;
using UnityEngine;
using SgJson;

public class SaveEWarMapSettingEvent : NSSnsEvent
{
	const string					api_name = "map.saveUnionWarMapSetting";

	public SaveEWarMapSettingEvent() 
	{
	}

	public void SetData(string uid, ArrayList map)
	{
		addJsonData("api_name", api_name);
		addJsonData("mapSetting", map);
		addJsonData("uid", uid);
	}
}
