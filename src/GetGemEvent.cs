/*
 * Requests only the "gem" role variable and writes the returned count into the player through
 * InitGem.
 */
using System;

public class GetGemEvent : NSSnsEvent
{
	private string api_name = "api.getRoleVar";

	public int Gem;


	public GetGemEvent()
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
		addJsonData("var_name", "gem");
	}

	public void getData()
	{
		Gem = Convert.ToInt32(RecvData["gem"]);
		PlayerData Player = PlayerManager.instance.Player;
		Player.InitGem(Gem);
	}
}
