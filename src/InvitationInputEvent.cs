using UnityEngine;
using System;
using SgJson;

/// <summary>
/// Enters the invitation code of the player who invited this one.
/// </summary>
public class InvitationInputEvent : NSSnsEvent
{
    string api_name = "invite.inputInviteCode";
    public InvitationInputEvent()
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
    public void setData(string code)
    {
        addJsonData("api_name", api_name);
        addJsonData("invite_code", code);
    }

    public int getResult()
    {
        return Convert.ToInt32(RecvData["code"]);
    }
}
