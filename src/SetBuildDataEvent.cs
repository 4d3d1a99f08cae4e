/*
 * Sends a snapshot of the player's or opponent's buildings. setData writes the API name, adds a
 * uid only for the opponent, and appends each entry of the saved map to build_list, returning
 * false when no snapshot is available.
 */
using Gof;
using SgJson;
using System.Collections;
using UnityEngine;

public class SetBuildDataEvent : NSSnsEvent
{
    private string api_name = "api.setBuildDatas";

    public SetBuildDataEvent()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public bool setData(bool isPlayer)
    {
        addJsonData("api_name", api_name);

        Hashtable tmpBuildDatas;
        if (isPlayer)
        {
            tmpBuildDatas = WOEDataManager.instance.SaveToString(false, true);
        }
        else
        {
            addJsonData("uid", PlayerManager.instance.Opponent.GUID);
            tmpBuildDatas = WOEDataManager.instance.SaveToString(false, false);
        }
        if (tmpBuildDatas != null)
        {
            ArrayList buildList = tmpBuildDatas["map"] as ArrayList;
            // Each element is appended separately, so build_list is sent as an array of the map's
            // entries.
            for (int i = 0; i < buildList.Count; i++)
            {
                addJsonDataArray("build_list", buildList[i]);
            }
            return true;
        }

        return false;
    }

}
