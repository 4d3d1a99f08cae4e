using System;
using System.Collections;

/// <summary>
/// Gets the guilds ranked by reputation, from a start rank, into PlayerManager's guildRank.
/// </summary>
public class GetTopUnionsEvent : NSSnsEvent
{
	private string api_name = "union.getTopUnions";

	public GetTopUnionsEvent()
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

	public void setData(int start, int limit)
	{
		addJsonData("api_name", api_name);
		addJsonData("start", start);
		addJsonData("number", limit);
	}

	public bool getData()
	{
		bool ret = (bool)RecvData["ret"];

		if (ret)
		{
			ArrayList data = RecvData["unions"] as ArrayList;
			PlayerManager.instance.guildRank.Clear();
			for (int i = 0; i < data.Count; ++i)
			{
				Hashtable sendData = data[i] as Hashtable;
				GuildRankData d = new GuildRankData();
				d.GuildID = (string)sendData["union_id"];
				d.GuildName = DalteRen.instance.ConstrainPlayerName((string)sendData["name"]);
				d.ReputationPoint = Convert.ToInt32(sendData["repute"]);
				d.MemberCount = Convert.ToInt32(sendData["cur_num"]);
				d.MaxCount = Convert.ToInt32(sendData["max_num"]);
				d.BannerId = Convert.ToInt32(sendData["flag"]);
				d.Level = Convert.ToInt32(sendData["level"]);
				d.Rank = Convert.ToInt32(sendData["rank"]);
				d.OldRank = sendData.ContainsKey("old_rank") ? Convert.ToInt32(sendData["old_rank"]) : -1;
				PlayerManager.instance.guildRank.Add(d);
				EmpireDataCache.CacheData(d);
			}
			return true;
		}
		return false;
	}
}
