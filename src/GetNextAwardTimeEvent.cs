/*
 * Reads the next reward times for the player, Caesar and union rankings, plus the Caesar point
 * requirement, into PlayerManager.instance. Player and union times that already lie behind the
 * server clock are replaced by -1.
 */
using System;

public class GetNextAwardTimeEvent : NSSnsEvent
{
	private string api_name = "event.getNextAwardTime";
	
	public GetNextAwardTimeEvent()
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
	
	public void getData()
	{
		// The current server time is taken once and compared with the received values. For
		// example, with Now 1000 and a player time of 900, PlayerRankAwardTime becomes -1.
		int Now = Convert.ToInt32(DalteRen.instance.GetServerTime());
		PlayerManager.instance.PlayerRankAwardTime = Convert.ToInt32(RecvData["player"]) ;
		// The Caesar time is stored as received and is never reset to -1.
		PlayerManager.instance.CaesarRankAwardTime = Convert.ToInt32(RecvData["caesar"]);
		PlayerManager.instance.EmpireRankAwardTime = Convert.ToInt32(RecvData["union"]) ;
		PlayerManager.instance.CaesarReqiredPoint = Convert.ToInt32(RecvData["caesar_point"]) ;
		if (Now > PlayerManager.instance.PlayerRankAwardTime)
		{
			PlayerManager.instance.PlayerRankAwardTime = -1;
		}
		
		if (Now > PlayerManager.instance.EmpireRankAwardTime)
		{
			PlayerManager.instance.EmpireRankAwardTime = -1;
		}
	}
}
