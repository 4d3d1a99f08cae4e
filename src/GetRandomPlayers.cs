/*
 * Fetches up to a given number of random players for invitation. On success, getData rebuilds
 * PlayerManager.instance.invitePlayers from the "user_infos" array, one InvitePlayerData per entry
 * in server order.
 */
using System;
using System.Collections;

public class GetRandomPlayers : NSSnsEvent
{
    private string api_name = "union.getRandomPlayers";

	public GetRandomPlayers()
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

	public void setData(int max)
	{
		addJsonData("api_name", api_name);
		// max is sent as "number", the requested count.
		addJsonData("number", max);
	}

	public bool getData()
	{
		bool ret = (bool)RecvData["ret"];

		if (ret)
		{
			ArrayList data = RecvData["user_infos"] as ArrayList;
			// The list is cleared only after ret is true, so a failed call keeps the previous
			// candidates.
			PlayerManager.instance.invitePlayers.Clear();
			for (int i = 0; i < data.Count; ++i)
			{
				Hashtable sendData = data[i] as Hashtable;
				InvitePlayerData d = new InvitePlayerData();
				d.UID = (string)sendData["uid"];
				d.NickName = (string)sendData["nickname"];
				d.Exp = Convert.ToInt32(sendData["exp"]);
                // The achievement points go through the inherited jsToInt, while exp uses
                // Convert.ToInt32.
                d.ReputationPoint = jsToInt(sendData["achieve_point"]);
				PlayerManager.instance.invitePlayers.Add(d);
			}
			return true;
		}

		return false;
	}
}
