/*
 * Reads achievement progress from "mission.getAchievements" and applies each entry's value and
 * completed step to PlayerManager.instance.achievements. SetMissionDatas is static, so other
 * replies with the same shape can be applied too.
 */
using System.Collections;

public class GetAllMissionsEvent : NSSnsEvent
{
    private string api_name = "mission.getAchievements";

    public GetAllMissionsEvent()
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
        SetMissionDatas(RecvData);
    }
 
    public static void SetMissionDatas(Hashtable rcHs)
    {
        bool boolean = false;
        // A reply without "ret" is treated as failed, and nothing is applied.
        if (rcHs.ContainsKey("ret"))
        {
            boolean = (bool)rcHs["ret"];
        }

		if (boolean == true)
		{
			ArrayList dataArr = rcHs["data"] as ArrayList;
			
			for (int i = 0; i < dataArr.Count; i++)
			{
				Hashtable item = dataArr[i] as Hashtable;
				
				int id = System.Convert.ToInt32(item["id"]);
				int value = System.Convert.ToInt32(item["value"]);
				int lv = System.Convert.ToInt32(item["compelete_lv"]);
				// Entries whose id has no local achievement are skipped.
				if (PlayerManager.instance.achievements.ContainsKey(id))
				{
                    if (id == (int)Conf.AchievementConfManager.Achievement.LEVEL_UPGRADE_BASE)
                    {
                        //ミッションのレベルハックが修正されないので、クリア済みミッションを無条件で上書きする.
                        int currentLevel = PlayerManager.instance.Player.GetAcheivePoint();
                        // For example, a server value of 5 with a current achieve point of 7
                        // stores 7 and marks the achievement dirty. A server value of 9 is kept as
                        // is.
                        if (value < currentLevel)
                        {
                            value = currentLevel;
                            PlayerManager.instance.achievements[id].isDirty = true;
                        }
                    }
                    PlayerManager.instance.achievements[id].CurrentValue = value;
					// The completed step is taken from the server even when the value was raised.
					PlayerManager.instance.achievements[id].CompletedStep = lv;
				}
			}
		}
    }
}
