/// <summary>
/// Claims the world battle reward from "api.getWorldBattleReward". getData sets the achieve point
/// total from the reply and pushes a green success tip.
/// </summary>
public class GetArchDailyAwardEvent : NSSnsEvent
{
    private string api_name = "api.getWorldBattleReward";

    public GetArchDailyAwardEvent() :
        base()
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
        PlayerData player = PlayerManager.instance.Player;
        // Replaces the total with the server's value rather than adding to it.
        player.InitAcheivePoint(System.Convert.ToInt32(RecvData["achieve_point"]));
        // The tip is drawn in opaque green, with RGBA 0, 255, 0, 255.
        DalteRen.instance.popupTips.PushTip(string.Format(Conf.LangMappingKeys.WM_INVITE_GET_AWARD_SUC),
														new UnityEngine.Color32(0, 255, 0, 255));
	}
    
}
