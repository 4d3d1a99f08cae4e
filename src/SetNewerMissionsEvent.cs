/*
 * Uploads the changed entries of recAchievements as mission_list items with id, completion step
 * and value, and always adds cur_index.
 */
using System.Collections;

public class SetNewerMissionsEvent : NSSnsEvent
{
    private string api_name = "mission.setNewerMissions";

    public SetNewerMissionsEvent()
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
        bool bRet = false;
        addJsonData("api_name", api_name);
        foreach (WOEAchievementData achieve in PlayerManager.instance.recAchievements.Values)
        {
            if (achieve.isDirty == false)
                continue;

            Hashtable ht = new Hashtable();
            ht["id"] = achieve.Id;
            ht["compelete_lv"] = achieve.CompletedStep;
            ht["value"] = achieve.CurrentValue;

            addJsonDataArray("mission_list", ht);
            // Clearing the flag here keeps each change in one upload only.
            achieve.isDirty = false;

            bRet = true;
        }
        // Written even when no mission was dirty; the return value still only reports whether any
        // mission was added.
        addJsonData("cur_index", PlayerManager.instance.curRecAchieveIndex);
        return bRet;
    }

    public void getData()
    {
    }
}
