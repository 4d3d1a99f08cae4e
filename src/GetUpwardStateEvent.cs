using System.Collections;
using SgJson;

/// <summary>
/// Gets the player's ladder promotion state.
/// </summary>
public class GetUpwardStateEvent : NSSnsEvent
{
    private const string api_name = "upward.getUpwardState";

    public GetUpwardStateEvent()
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

    public UpwardsStateData Data
    {
        get
        {
            UpwardsStateData data = null;
            data = JsonDataReflector.Instance.getCustomObjectFromJsonData<UpwardsStateData>(RecvData);
            return data;
        }
    }
}
