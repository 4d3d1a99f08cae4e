using UnityEngine;
using System;
using SgJson;

/// <summary>
/// A request to claim an invitation reward stage for one invited player, sent under the API name
/// invite.getInviteAward. getResult and getGem read the reply's code and gem total.
/// </summary>
public class InvitationRewardEvent : NSSnsEvent
{
    string api_name = "invite.getInviteAward";
    public InvitationRewardEvent()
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
    /// <summary>
    /// The uid and stage come from a row's data when OnSubmitInvReward is called.
    /// </summary>
    public void setData(string id , int stage)
    {
        addJsonData("api_name", api_name);
        addJsonData("uid", id);
        addJsonData("stage", stage);
    }

    public int getResult()
    {
        int result = Convert.ToInt32(RecvData["code"]);
        return result;
    }

    public int getGem()
    {
        int gem = Convert.ToInt32(RecvData["gem"]);
        return gem;
    }


}
