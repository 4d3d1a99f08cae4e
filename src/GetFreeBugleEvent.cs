using System.Collections;

/// <summary>
/// Gets the player's free horns and free recruiting messages left for today.
/// </summary>
public class GetFreeBugleEvent : NSSnsEvent
{
    private const string api_name = "chat.getFreeBugle";

    public GetFreeBugleEvent()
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

    public void SetRequestData()
    {
        addJsonData("api_name", api_name);
        addJsonData("uid", PlayerManager.instance.Player.GUID);
    }

    public int FreeBugleNumber()
    {
        return jsEmptyToInt(RecvData["free_bugle"]);
    }

    public int FreeRecruitNumber()
    {
        return jsEmptyToInt(RecvData["free_recruit"]);
    }

    public int FreeAskNumber()
    {
        return jsEmptyToInt(RecvData["free_ask"]);
    }
}
