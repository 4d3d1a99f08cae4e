using System;
using System.Collections;

/// <summary>
/// Asks the server for its clock; server_time holds the reply's server_ts once getData has run.
/// </summary>
public class GetServerTSEvent : NSSnsEvent
{
    private const string api_name = "api.getServerTS";

    public double server_time;

    public GetServerTSEvent()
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
        server_time = Convert.ToDouble(RecvData["server_ts"]);
    }
}
