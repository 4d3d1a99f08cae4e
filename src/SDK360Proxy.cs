using UnityEngine;
using System.Collections;
using Sdk;

/// <summary>
/// The 360 platform: its SDK signs the player in (or switches account) and tells DalteRen the
/// passport or the cancel; a payment first sends the order to the order server, then goes to the SDK.
/// </summary>
public class SDK360Proxy : MonoBehaviour
{
    private static SDK360Proxy mInstance = null;
    public static SDK360Proxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject g = new GameObject("SDK360Proxy");
                mInstance = g.AddComponent<SDK360Proxy>();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void init360SDK(bool landscape)
    {
        Qihoo360Sdk.Login(landscape, DalteRen.instance.Get91PassPort, DalteRen.instance.CancelLogin);
    }

    public void switchAccount()
    {
        Qihoo360Sdk.SwitchAccount(DalteRen.instance.Get91PassPort, DalteRen.instance.CancelLogin);
    }

    public void quitApp()
    {
        Qihoo360Sdk.Quit();
    }

    public void startPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, string appName)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid, appName));
    }

    IEnumerator processPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, string appName)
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
            Qihoo360Sdk.Pay(orderId, goodsId, goodsInfo, paid_amount, appName, OnPayResult);
        }
    }

    void OnPayResult(bool paid)
    {
        Debug.Log("360 pay: " + paid);
    }
}
