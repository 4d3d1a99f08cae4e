/*
 * Reads the newer-player missions from "mission.getMissions". The data is a table with a mission
 * list and "cur_index". Each listed mission updates its recAchievements entry, and the current
 * index is stored. An empty list turns off the tip flags on every rec achievement config.
 */
using System.Collections;

public class GetAllNewerMissionsEvent : NSSnsEvent
{
    private string api_name = "mission.getMissions";

    public GetAllNewerMissionsEvent()
        : base()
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

    //JSONデータセット
    public void setData()
    {
        addJsonData("api_name", api_name);
    }

    //JSONデータ取得
    public void getData()
    {
        SetNewerMissionDatas(RecvData);
    }

    public static void SetNewerMissionDatas(Hashtable rcHs)
    {
        bool boolean = false;
        // A reply without "ret" is treated as failed, and nothing is applied.
        if (rcHs.ContainsKey("ret"))
        {
            boolean = (bool)rcHs["ret"];
        }

        if (boolean == true)
        {
            Hashtable newerItem = rcHs["data"] as Hashtable;
            ArrayList dataArr = newerItem["mission"] as ArrayList;

            for (int i = 0; i < dataArr.Count; i++)
            {
                Hashtable item = dataArr[i] as Hashtable;

                int id = System.Convert.ToInt32(item["id"]);
                int value = System.Convert.ToInt32(item["value"]);
                int lv = System.Convert.ToInt32(item["compelete_lv"]);
                // Entries whose id has no local rec achievement are skipped.
                if (PlayerManager.instance.recAchievements.ContainsKey(id))
                {
                    PlayerManager.instance.recAchievements[id].CurrentValue = value;
                    PlayerManager.instance.recAchievements[id].CompletedStep = lv;
                }
            }
            // The index is stored even when the mission list is empty.
            PlayerManager.instance.curRecAchieveIndex = System.Convert.ToInt32(newerItem["cur_index"]);
            if (dataArr.Count == 0)
            {
                //クリア済み
                foreach (Conf.RecAchievementConf conf in Conf.BaseConf<Conf.AchievementConfManager>.Instance.cnf_recachievement_cnfs)
                {
                    // Both tip flags are set to -1 for every config, not just the listed ones.
                    conf.showTips = -1;
                    conf.showCompleteTips = -1;
                }
            }
        }
    }
}
