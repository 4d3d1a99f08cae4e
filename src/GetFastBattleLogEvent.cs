/*
 * Loads the player's fast battle log. When the reply's ret is true, getData replaces
 * PlayerManager.instance.fastBattleLog with one FastBattleLogData per entry of the "data" array,
 * in server order. When ret is false, the existing log is left untouched.
 */
using System;
using System.Collections;

public class GetFastBattleLogEvent : NSSnsEvent
{
	private string api_name = "battle.getFastBattleLog";

	public GetFastBattleLogEvent()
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

	public void setData()
	{
		addJsonData("api_name", api_name);
	}
	
	public bool getData()
	{
		bool ret = (bool)RecvData["ret"];
		
		if (ret)
		{
            // The entries sit in RecvData's own "data" array, with no format conversion step.
            Hashtable dt = RecvData;
            if (dt != null)
			{
                ArrayList data = dt["data"] as ArrayList;
				// Clearing happens only after ret is true, so a failed request keeps the previous
				// log.
				PlayerManager.instance.fastBattleLog.Clear();
				for (int i = 0; i < data.Count; ++i)
				{
					Hashtable log = data[i] as Hashtable;
					FastBattleLogData d = new FastBattleLogData();
                    string tmpname = (string)log["nickname"];
                    // Each nickname goes through ConstrainPlayerName before it is stored.
                    d.NickName = DalteRen.instance.ConstrainPlayerName(tmpname);
					d.Exp = Convert.ToInt32(log["exp"]);
					d.ReputationPoint = Convert.ToInt32(log["achieve_point"]);
					d.TimeStamp = Convert.ToInt32(log["timestamp"]);
                    d.isWorldBattle = Convert.ToInt32(log["is_world_battle"]);
					PlayerManager.instance.fastBattleLog.Add(d);
				}
			}
			return true;
		}
		return false;
	}
}
