/*
 * Sends only achievements whose isDirty flag is set, each as id, completion step and current value
 * in mission_list.
 */
using UnityEngine;
using System.Collections;

public class SetMissionEvent : NSSnsEvent
{
    private string api_name = "mission.setMissions";

    public SetMissionEvent()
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

    public bool setData()
    {
        // Stays false when nothing was dirty, so the caller can skip sending an empty mission
        // list.
        bool bRet = false;
        addJsonData("api_name", api_name);
        foreach (WOEAchievementData achieve in PlayerManager.instance.achievements.Values)
        {
            if (achieve.isDirty == false)
                continue;

            Hashtable ht = new Hashtable();
            ht["id"] = achieve.Id;
            ht["compelete_lv"] = achieve.CompletedStep;
            ht["value"] = achieve.CurrentValue;

            addJsonDataArray("mission_list", ht);
            // Cleared as soon as it is queued, so the next setData skips it.
            achieve.isDirty = false;
            
            bRet = true;
        }

        return bRet;
    }

    public void getData()
    {
    }
}
