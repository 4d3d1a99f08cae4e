using System;
using System.Collections;

/// <summary>
/// Searches guilds by name into PlayerManager's guildSearch.
/// </summary>
public class GetUnionsWithNameEvent : NSSnsEvent
{
	private string api_name = "union.getUnionsWithName";

	public GetUnionsWithNameEvent()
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

	public void setData(string name, int limit)
	{
		addJsonData("api_name", api_name);
		addJsonData("name", name);
		addJsonData("number", limit);
	}

	public bool getData()
	{
		bool ret = (bool)RecvData["ret"];

		if (ret)
		{
			ArrayList data = RecvData["unions"] as ArrayList;
			PlayerManager.instance.guildSearch.Clear();
			for (int i = 0; i < data.Count; ++i)
			{
				Hashtable sendData = data[i] as Hashtable;
				GuildJoinData d = new GuildJoinData();
				d.GuildID = (string)sendData["union_id"];
				d.GuildName = DalteRen.instance.ConstrainPlayerName((string)sendData["name"]);
				d.ReputationPoint = Convert.ToInt32(sendData["repute"]);
				d.MemberCount = Convert.ToInt32(sendData["cur_num"]);
				d.MaxCount = Convert.ToInt32(sendData["max_num"]);
				d.BannerId = Convert.ToInt32(sendData["flag"]);
				d.Level = Convert.ToInt32(sendData["level"]);
				d.RequirementId = Convert.ToInt32(sendData["restriction"]);
				PlayerManager.instance.guildSearch.Add(d);
				EmpireDataCache.CacheData(d);
			}
			return true;
		}
		return false;
	}
}
