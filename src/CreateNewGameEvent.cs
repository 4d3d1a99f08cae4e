/*
 * Builds a social-login request payload from the current player's device token, social id and site
 * id, adding a createnew value of 1; encode and decode only defer to the base event.
 */
using UnityEngine;

public class CreateNewGameEvent : NSSnsEvent
{
    string sns_uid;
    string device_token_id;

    private string                      api_name = "api.loginSocial";

    public CreateNewGameEvent() {}

    public override void encode() {
        base.encode();
    }


    public override void decode() {
        base.decode();
    }

    public void setData()
    {
			
        // These values are read from PlayerManager.instance.Player when setData runs, so the
        // current player at that moment is sent.
        device_token_id = PlayerManager.instance.Player.DT_ID;
        sns_uid         = PlayerManager.instance.Player.SNS_ID;
        int site_id     = PlayerManager.instance.Player.SITE_ID;
        //+ para_base
        addJsonData("api_name", api_name); 
        addJsonData("sns_uid", sns_uid);
        addJsonData("device_id", device_token_id);
        addJsonData("site_id", site_id);
        addJsonData("createnew", 1);
        //- para_base
    }

}
