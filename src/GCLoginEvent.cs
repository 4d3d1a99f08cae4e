/*
 * Sends "api.loginSocial" with the SNS uid, device token and site id, and createnew set to 0.
 * getData then sorts the reply's binding flags into an SnsIdStatus value and records whether login
 * succeeded. Call setData before sending and getData after the reply.
 */
using UnityEngine;


//disable warning about variables assigned but never used
#pragma warning disable 0219

public class GCLoginEvent : NSSnsEvent
{
    private string api_name = "api.loginSocial";

    //args
    private string sns_uid;
    private string device_token_id;
    /// <summary>
    /// Filled only when the SNS id is bound to another account and the device is bound too.
    /// </summary>
    public string server_device_id = string.Empty;

    //return
    public bool isloginSuccessd = false;
    public int exp = 0;
    /// <summary>
    /// Set only when the SNS id is bound but not to this account.
    /// </summary>
    public string sns_bind_uid;
    public int SnsIdStatus = (int)SnsIdStatusEnum.NotChecked;

    public GCLoginEvent()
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
    public void setData()
    {
        device_token_id = PlayerManager.instance.Player.DT_ID;
        sns_uid = PlayerManager.instance.Player.SNS_ID;
        int site_id = PlayerManager.instance.Player.SITE_ID;
        addJsonData("api_name", api_name);
        addJsonData("sns_uid", sns_uid);
        addJsonData("device_id", device_token_id);
        addJsonData("site_id", site_id);
        addJsonData("createnew", 0);
    }

    //JSONデータ取得　
    public void getData()
    {
        // Flags are cast straight to bool, so a missing key throws here.
        bool sns_bind = (bool)RecvData["sns_bind"];
        // If bound and same, the status is BindSnsSame. If bound, not same and the device is
        // bound, it is BindSnsAdv, and if the device is not bound, BindSns. If unbound, the device
        // flag gives BindDevice or NotFound.
        if (sns_bind)
        {
            bool same = (bool)RecvData["same"];

            if (same)
            {
                //既にリンクしている
                SnsIdStatus = (int)SnsIdStatusEnum.BindSnsSame;
            } else
            {
                sns_bind_uid = (string)RecvData["sns_bind_uid"];
                bool device_bind_sns = (bool)RecvData["device_bind_sns"];

                if (device_bind_sns)
                {
                    //別IDにて既にリンクしている（デバイス側必要）
                    server_device_id = (string)RecvData["server_device_id"];
                    SnsIdStatus = (int)SnsIdStatusEnum.BindSnsAdv;
                } else
                {
                    //別IDにて既にリンクしている
                    SnsIdStatus = (int)SnsIdStatusEnum.BindSns;
                }
            }
        }
        else
        {
            //リンクしていない
            bool device_bind_sns = (bool)RecvData["device_bind_sns"];
            if (device_bind_sns)
            {
                SnsIdStatus =(int)SnsIdStatusEnum.BindDevice;
            }
            else
            {
                SnsIdStatus =(int)SnsIdStatusEnum.NotFound;
            }

        }
        // The login flag is read after the status is worked out and does not depend on it.
        isloginSuccessd = (bool)RecvData["login"];
    }

    /// <summary>
    /// Returns the same value as the public SnsIdStatus field.
    /// </summary>
    public int GetSnsIdStatus
    {
        get
        {
            return SnsIdStatus;
        }
    }
}
