/*
 * Provides a self-creating component that survives scene loads for payment calls. startPay runs a
 * coroutine that posts an order form to the configured order URL. Only when the server replies
 * with exactly "ok" does it pass the same order id on to startRealPay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public class VkGameProxy : VkGameBaseAPI {

    private static VkGameProxy mInstance = null;

    public static VkGameProxy instance
    {
        get
        {
            // On first access this creates a GameObject named VKAPI that carries this component;
            // Awake then keeps it alive across scene loads.
            if (mInstance == null)
            {
                GameObject VKAPIGameObj = new GameObject("VKAPI");

                mInstance = VKAPIGameObj.AddComponent<VkGameProxy>();
            }

            return mInstance;
        }
    }

    public System.Action<int> eventOnGetSiteId;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void GetSiteId()
    {
    }

    public void login()
    {
    }

    public void startPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount,paid_amount, uid));
    }

    IEnumerator processPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid)
    {
        // The same id goes to the server and to startRealPay, which ties the two steps together.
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
        // Suspends the coroutine until the request completes.
        yield return www;
        // Any other reply, including a transport error, ends the coroutine without any callback or
        // log.
        if (www.isDone && www.text == "ok")
        {
            startRealPay(goodsId, goodsInfo, paid_amount, orderId, uid);
        }
    }

    public void startRealPay(string goodsId, string goodsInfo, double paid_amount, string orderId, string uid)
    {
    }

    public void consoleLog(string info)
    {
    }
}
