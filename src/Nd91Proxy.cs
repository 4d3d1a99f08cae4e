using UnityEngine;
using System;
using System.Collections;
using Sdk;

/// <summary>
/// The 91 platform: sign-in, sign-out and exit go to its SDK, which tells the sign-in through the
/// callbacks given to init; a payment first sends the order to the order server, then goes to the SDK.
/// </summary>
public class Nd91Proxy : MonoBehaviour
{
    private static Nd91Proxy mInstance = null;
    public static Nd91Proxy Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject g = new GameObject("Nd91Proxy");
                mInstance = g.AddComponent<Nd91Proxy>();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void init(Action<string> onLogin, Action<string> onCancel)
    {
        Nd91Sdk.Init(onLogin, onCancel);
    }

    public void login()
    {
        Nd91Sdk.Login();
    }

    public void logout()
    {
        Nd91Sdk.Logout();
    }

    public void GameExit()
    {
        Nd91Sdk.Exit();
    }

    public void pay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid));
    }

    IEnumerator processPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid)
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
            Nd91Sdk.Pay(orderId, goodsId, goodsInfo, paid_amount, OnPayResult);
        }
    }

    void OnPayResult(bool paid)
    {
        Debug.Log("Nd91 pay: " + paid);
    }
}
