/*
 * Sends the message.sendUnionMessage request for one receiver ID: setData puts the API name and
 * receive_id into the payload, and getData checks the reply.
 */
using UnityEngine;

public class SendUnionMailEvent : NSSnsEvent
{
    private string api_name = "message.sendUnionMessage";

    public SendUnionMailEvent()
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

    public void setData(string targetID)
    {
        addJsonData("api_name", api_name);
        addJsonData("receive_id", targetID);
    }

    public bool getData()
    {
        // An empty-string return entry is reported as failure; any other value, including a
        // missing one, gives true.
        if (RecvData["return"] == string.Empty)
        {
            return false;
        }

        return true;
    }
}
