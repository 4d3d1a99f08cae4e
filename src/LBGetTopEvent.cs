using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gets the players of this server ranked by achievement points into PlayerManager's playerRank.
/// </summary>
public class LBGetTopEvent : NSSnsEvent
{
	private string api_name = "lb.getTop";

	public LBGetTopEvent()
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
		addJsonData("number", limit);
	}

	public bool getData()
	{
		return SetRankData(RecvData, PlayerManager.instance.playerRank);
	}

	/// <summary>
	/// Fills the list from the reply's players; a player without a guild keeps a null GuildID. An old
	/// rank of -1 means the player was not ranked before.
	/// </summary>
	public static bool SetRankData(Hashtable rcData, List<PlayerRankData> ranks)
	{
		bool ret = (bool)rcData["ret"];

		if (ret)
		{
			ArrayList data = rcData["players"] as ArrayList;
			ranks.Clear();
			for (int i = 0; i < data.Count; ++i)
			{
				Hashtable sendData = data[i] as Hashtable;
				PlayerRankData d = new PlayerRankData();
				d.UID = (string)sendData["uid"];
				d.NickName = DalteRen.instance.ConstrainPlayerName((string)sendData["nickname"]);
				string guildId = sendData["union_id"] as string;
				d.GuildID = string.IsNullOrEmpty(guildId) ? null : guildId;
				d.GuildName = sendData["name"] as string;
				d.BannerId = Convert.ToInt32(sendData["flag"]);
				d.ReputationPoint = Convert.ToInt32(sendData["achieve_point"]);
				d.Exp = Convert.ToInt32(sendData["exp"]);
				d.Rank = Convert.ToInt32(sendData["rank"]);
				d.OldRank = sendData.ContainsKey("old_rank") ? Convert.ToInt32(sendData["old_rank"]) : -1;
				d.PlayerAvatar = Convert.ToInt32(sendData["avatar"]);
				d.PlayerAvatarFrame = Convert.ToInt32(sendData["avatar_frame"]);
				d.Server_ID = Convert.ToInt32(sendData["server_id"]);
				d.upward_level = Convert.ToInt32(sendData["upward_level"]);
				ranks.Add(d);
			}
			return true;
		}
		return false;
	}
}
