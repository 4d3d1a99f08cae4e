using UnityEngine;
using System.Collections;
using SgJson;


/// <summary>
/// A request for the player's invitation info, sent under the API name invite.getInviteInfo.
/// setData puts the API name into the outgoing JSON. getData reads the reply and, on code 0, hands
/// the player's own code, the code they entered and the invited-player list to InvitationManager.
/// </summary>
public class InvitationRequestEvent : NSSnsEvent
{
    string api_name = "invite.getInviteInfo";
    public InvitationRequestEvent()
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
        int code = System.Convert.ToInt32(RecvData["code"]);
        if (code == 0)
        {
            string invCode = System.Convert.ToString(RecvData["invite_code"]);
            string beinvitedCode = System.Convert.ToString(RecvData["beinvited_code"]);
            System.Collections.ArrayList arraylist = RecvData["invite_list"] as ArrayList;
            // A nonzero code passes nothing on, so the manager keeps its earlier data.
            InvitationManager.Instance().GetInvitationInfo(invCode, beinvitedCode, arraylist);
        }
        else
        { 
        
        }
        

    }

}
