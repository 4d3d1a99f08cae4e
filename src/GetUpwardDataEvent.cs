using System.Collections;
using SgJson;

/// <summary>
/// Gets the ladder's state and leaderboard; with the update flag set the server sends the whole board.
/// </summary>
public class GetUpwardDataEvent : NSSnsEvent
{
    private const string api_name = "upward.getUpwardData";

    public GetUpwardDataEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetUpdateFlag(int flag)
    {
        addJsonData("update", flag);
    }

    public LadderData GetData()
    {
        LadderData data = null;
        data = JsonDataReflector.Instance.getCustomObjectFromJsonData<LadderData>(RecvData);
        return data;
    }
}
