using System.Collections;
using SgJson;

/// <summary>
/// Gets the ladder's level table.
/// </summary>
public class GetUpwardConfigEvent : NSSnsEvent
{
    private const string api_name = "upward.getUpwardConfig";

    public GetUpwardConfigEvent()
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

    public LadderConfgData Data
    {
        get
        {
            LadderConfgData data = null;
            data = JsonDataReflector.Instance.getCustomObjectFromJsonData<LadderConfgData>(RecvData);
            return data;
        }
    }
}
