/*
 * Saves a union war map layout and applies it through "map.saveAndApplyUnionWarMapSetting",
 * showing an error popup when the reply code is not 0.
 */
using System.Collections;
using UnityEngine;
using SgJson;

public class SaveAndApplyEWarMapSettingEvent : NSSnsEvent
{
	const string					api_name = "map.saveAndApplyUnionWarMapSetting";

	public SaveAndApplyEWarMapSettingEvent() 
	{
	}

	public void SetData(string uid, ArrayList map)
	{
		addJsonData("api_name", api_name);
		addJsonData("mapSetting", map);
		addJsonData("uid", uid);
	}

	public override void OnReceived()
	{
		base.OnReceived();
		// Any nonzero code goes to PopupUnkowError after the base handling has run.
		if ((int)code != 0)
		{
            DalteRen.instance.PopupUnkowError((int)code);
		}
	}
}
