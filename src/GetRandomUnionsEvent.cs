/*
 * Fetches a number of random unions for the join screen. On success, getData rebuilds
 * PlayerManager.instance.guildJoin from the "unions" array, one GuildJoinData per entry in server
 * order. Each entry is also handed to EmpireDataCache.CacheData, so the cache receives every
 * listed guild as well.
 */
using System;
using System.Collections;

public class GetRandomUnionsEvent : NSSnsEvent
{
	private string api_name = "union.getRandomUnions";
	private int limit;
	
	public GetRandomUnionsEvent()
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

	public void setData(int limit)
	{
		addJsonData("api_name", api_name);
		// The limit argument is sent as "number".
		addJsonData("number", limit);
	}

	public bool getData()
	{
		bool ret = (bool)RecvData["ret"];

		if (ret)
		{
			ArrayList data = RecvData["unions"] as ArrayList;
			// Clearing follows the ret check, so a failed call leaves the earlier list in place.
			PlayerManager.instance.guildJoin.Clear();
			for (int i = 0; i < data.Count; ++i)
			{
				Hashtable sendData = data[i] as Hashtable;
				GuildJoinData d = new GuildJoinData();
				d.GuildID = (string)sendData["union_id"];
				string tmpname = (string)sendData["name"];
                // The guild name is passed through ConstrainPlayerName, the same treatment player
                // names get.
                tmpname = DalteRen.instance.ConstrainPlayerName(tmpname);
				d.GuildName = tmpname;
				d.ReputationPoint = Convert.ToInt32(sendData["repute"]);
				d.MemberCount = Convert.ToInt32(sendData["cur_num"]);
                d.MaxCount = Convert.ToInt32(sendData["max_num"]);
                d.BannerId = Convert.ToInt32(sendData["flag"]);
				d.Level = Convert.ToInt32(sendData["level"]);
				d.RequirementId = Convert.ToInt32(sendData["restriction"]);
				PlayerManager.instance.guildJoin.Add(d);
                // Caching happens after the guild is added to guildJoin, with the same object.
                EmpireDataCache.CacheData(d);
			}
			return true;
		}
		return false;
	}
}
