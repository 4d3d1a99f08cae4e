/*
 * Fetches the player's achievement points, war points and world level from the server and loads
 * them into PlayerManager.instance.Player. getData must run only after a reply fills RecvData. It
 * also maps the whole reply onto a ServerResData and passes it to Player.SyncServerData.
 */
using System;

public class GetBattleRoleVarEvent : NSSnsEvent
{
	private string api_name = "api.getRoleVar";
	
	public int AcheivePoint;
	public int w_AcheivePoint;
	public int WarPoints;
	public int WLevel;
	

	public GetBattleRoleVarEvent()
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
		// Eight variables are requested in one comma-separated string. getData reads four of them
		// directly, and the rest reach the player through the ServerResData mapping.
		addJsonData("var_name", "achieve_point,w_achieve_point,w_honor,w_level,gold,oil,iron,gem");
	}
	
	public void  getData()
	{
		AcheivePoint = Convert.ToInt32(RecvData["achieve_point"]);
        w_AcheivePoint = Convert.ToInt32(RecvData["w_achieve_point"]);
		WarPoints = Convert.ToInt32(RecvData["w_honor"]);
		WLevel = Convert.ToInt32(RecvData["w_level"]);
		
		PlayerData Player = PlayerManager.instance.Player;
		
		Player.InitAcheivePoint(AcheivePoint);
        Player.InitWAcheivePoint(w_AcheivePoint);
		Player.InitWarPoints(WarPoints);
		Player.InitWLevel(WLevel);
        // The whole RecvData table, not a sub-table, is reflected into ServerResData.
        ServerResData server_res_data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerResData>(RecvData);
        Player.SyncServerData(server_res_data);
	}
	
}
