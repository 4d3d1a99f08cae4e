/*
 * Gathers a player's pending building deletions and current building layout into one request
 * table. SetSetAndDeleteBuildData does the work on any Hashtable, so setData fills the event's
 * SendData and NewSetAndDeleteBuildData builds a standalone table. The nested StableBuildsConf
 * turns a separator-joined list of object IDs into a lookup that is parsed once and then cached.
 */
using Gof;
using SgJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetAndDeleteBuildDatas : NSSnsEvent
{
    private string api_name = "api.setAndDeleteBuildDatas";

    public SetAndDeleteBuildDatas()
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
        return SetSetAndDeleteBuildData(SendData, isPlayer);
    }


    public static Hashtable NewSetAndDeleteBuildData(bool isPlayer)
    {
        Hashtable data = new Hashtable();
        SetSetAndDeleteBuildData(data, isPlayer);
        return data;
    }

    /// <summary>
    /// Returns true only when deletions or a building snapshot were written; the uid is always
    /// added. Because Hashtable.Add throws on a duplicate key, rcHs must not already hold uid,
    /// build_ids or build_list.
    /// </summary>
    public static bool SetSetAndDeleteBuildData(Hashtable rcHs, bool isPlayer)
    {
        bool bSend = false;
        PlayerData tmpPlayer = null;
        if (isPlayer)
        {
            tmpPlayer = PlayerManager.instance.Player;
            rcHs.Add("uid", PlayerManager.instance.Player.GUID);
        }
        else
        {
            tmpPlayer = PlayerManager.instance.Opponent;
            rcHs.Add("uid", PlayerManager.instance.Opponent.GUID);
        }
        if (tmpPlayer.deleteBuildingList.Count > 0)
        {
            ArrayList tmpList = new ArrayList();
            for (int i = 0; i < tmpPlayer.deleteBuildingList.Count; i++)
            {
                tmpList.Add(tmpPlayer.deleteBuildingList[i]);
            }
            rcHs.Add("build_ids", tmpList);
            // Clearing after the copy means each deletion goes into one payload only and is not
            // queued again by the next call.
            tmpPlayer.deleteBuildingList.Clear();
            bSend = true;
        }

        Hashtable tmpBuildDatas = null;
        tmpBuildDatas = WOEDataManager.instance.SaveToString(false, isPlayer);
        if (tmpBuildDatas != null)
        {
            // Only the map entry of the saved data is copied, entry by entry, into build_list.
            ArrayList buildList = tmpBuildDatas["map"] as ArrayList;
            ArrayList tmpBuildList = new ArrayList();
            for (int i = 0; i < buildList.Count; i++)
            {
                tmpBuildList.Add(buildList[i]);
            }
            rcHs.Add("build_list", tmpBuildList);
            bSend = true;
        }

        return bSend;
    }

    public class StableBuildsConf
    {
        public string stableDefenseBuilds = string.Empty;
        List<WOEObjectID> mStableIds;

        List<WOEObjectID> StableIds
        {
            get
            {
                if (mStableIds == null)
                {
                    mStableIds = new List<WOEObjectID>();
                    // Parsed on first access only, so later changes to stableDefenseBuilds are not
                    // seen. Empty entries are dropped, and Enum.Parse accepts enum names or
                    // numeric strings and throws on anything else.
                    string[] ids = stableDefenseBuilds.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string idString in ids)
                    {
                        int id = (int)Enum.Parse(typeof(WOEObjectID), idString);
                        mStableIds.Add((WOEObjectID)id);
                    }
                }
                return mStableIds;
            }
        }

        public bool IsStable(WOEObjectID id)
        {
            int idx = StableIds.IndexOf(id);
            return idx != -1;
        }
    }
}
