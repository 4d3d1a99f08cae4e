using System.Collections;

/// <summary>
/// Asks the guild for troops to fill the empire castle from its current housing to its maximum.
/// </summary>
public class SendSoliderRequestEvent : NSSnsEvent
{
    private const string api_name = "union.requestSoldier";

    public SendSoliderRequestEvent()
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

    public void SetRequestData(int current, int max)
    {
        addJsonData("api_name", api_name);
        addJsonData("cur_vol", current);
        addJsonData("total_vol", max);
    }
}
