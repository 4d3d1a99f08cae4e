using UnityEngine;
using System.Collections;
using Sdk;

/// <summary>
/// The PPS platform: its SDK signs the player in (or switches account) and tells DalteRen the
/// passport or the cancel, and counts entering the game and creating a role; a payment first sends
/// the order to the order server, then goes to the SDK.
/// </summary>
public class SDKPpsProxy : MonoBehaviour
{
    private static SDKPpsProxy mInstance = null;
    public static SDKPpsProxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject g = new GameObject("SDKPpsProxy");
                mInstance = g.AddComponent<SDKPpsProxy>();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void initPpsSDK(int serverId)
    {
        PpsSdk.Init(serverId, DalteRen.instance.Get91PassPort, DalteRen.instance.CancelLogin);
    }

    public void switchAccount()
    {
        PpsSdk.SwitchAccount(DalteRen.instance.Get91PassPort, DalteRen.instance.CancelLogin);
    }

    public void analysisEnterGame()
    {
        PpsSdk.EnterGame(PlayerManager.instance.Player.GUID);
    }

    public void analysisCreateRole()
    {
        PpsSdk.CreateRole(PlayerManager.instance.Player.GUID, PlayerManager.instance.Player.GetNickName());
    }

    public void startPay(string goodsId, string goodsInfo, int amount, int paid_amount, string uid)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid));
    }

    IEnumerator processPay(string goodsId, string goodsInfo, int amount, int paid_amount, string uid)
    {
        string orderId = System.Guid.NewGuid().ToString();

        WWWForm form = new WWWForm();
        form.AddField("transaction_id", orderId);
        form.AddField("amount", amount.ToString());
        form.AddField("paid_amount", paid_amount.ToString());
        form.AddField("uid", uid);
        form.AddField("game_id", AssetsHelper.Instance.SvConfig.platformCf.appKey);
        form.AddField("package_id", goodsId);
        form.AddField("sku_unit", AssetsHelper.Instance.SvConfig.platformCf.sku_unit.ToString());
        form.AddField("site_id", ((int)AssetsHelper.Instance.SvConfig.platformCf.site_id).ToString());
        form.AddField("custom_parameters", "uin=" + PlayerManager.instance.Player.DT_ID);
        WWW www = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
        yield return www;
        if (www.isDone && www.text == "ok")
        {
            PpsSdk.Pay(orderId, goodsId, goodsInfo, paid_amount, OnPayResult);
        }
    }

    void OnPayResult(bool paid)
    {
        Debug.Log("PPS pay: " + paid);
    }
}
