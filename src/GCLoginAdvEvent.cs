/*
 * Builds an "api.loginGameCenter" request from the player's SNS id, device token and site id. The
 * reply is parsed on first read into RetData, which holds a state and a bound device id.
 */
using UnityEngine;


//disable warning about variables assigned but never used
#pragma warning disable 0219

public class GCLoginAdvEvent : NSSnsEvent
{
    private const string api_name = "api.loginGameCenter";

    //args
    public string sns_uid = string.Empty;
    public string device_token_id = string.Empty;

    public int SnsIdStatus = (int)SnsIdStatusEnum.NotChecked;

    public class RetData
    {
        public int state;

        public string bind_device_id = string.Empty;
    }

    private RetData mData;
    public RetData Data
    {
        get
        {
            // Parsed once and cached, so later reads return the same object.
            if (mData == null)
            {
                mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<RetData>(RecvData);
            }
            return mData;
        }
    }

    public GCLoginAdvEvent()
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

    //JSONデータセット
    public void SetData()
    {
        // The ids are kept in the public fields as well as being added to the request.
        device_token_id = PlayerManager.instance.Player.DT_ID;
        sns_uid = PlayerManager.instance.Player.SNS_ID;
        int site_id = PlayerManager.instance.Player.SITE_ID;

        addJsonData("api_name", api_name);
        addJsonData("sns_uid", sns_uid);
        addJsonData("device_id", device_token_id);
        addJsonData("site_id", site_id);
    }
}
