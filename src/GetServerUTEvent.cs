using System;
using System.Collections;

/// <summary>
/// Sends the session token made from the login's u and t; getData tells whether the server took it.
/// </summary>
public class GetServerUTEvent : NSSnsEvent
{
    private const string api_name = "api.getServerUT";

    public GetServerUTEvent()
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

    public void setData(string validateValue)
    {
        addJsonData("api_name", api_name);
        addJsonData("ut", validateValue);
    }

    public bool getData()
    {
        return Convert.ToBoolean(RecvData["ret"]);
    }
}
