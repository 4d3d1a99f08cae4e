/*
 * Registers the device token for a user: setData stores the target uid and the player's DT_ID in
 * fields and sends them with the API name and the player's site ID.
 */
using UnityEngine;

public class UpdateDTEvent : NSSnsEvent
{
    private string uid;
    private string device_token_id;
    private string api_name = "api.updateDeviceToken";

    public UpdateDTEvent()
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


    public void setData(string targetUID)
    {
        device_token_id = PlayerManager.instance.Player.DT_ID;
        uid = targetUID;
        int tmpId = PlayerManager.instance.Player.SITE_ID;
        this.addJsonData("api_name", api_name);
        this.addJsonData("uid", uid);
        this.addJsonData("device_id", device_token_id);
        this.addJsonData("site_id", tmpId);
    }

    public void getData()
    {

    }

}
