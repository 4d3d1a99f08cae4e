using UnityEngine;
using System.Collections;
using Sdk;

/// <summary>
/// The MM market: a payment first sends the order to the order server, then goes to MM billing
/// with the item's MM pay code, or to Alipay for items without one.
/// </summary>
public class MMProxy : MonoBehaviour
{
    private static MMProxy mInstance = null;
    public static MMProxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject g = new GameObject("MMProxy");
                mInstance = g.AddComponent<MMProxy>();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void payByMm(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, string mmPayId)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid, (int)AssetsHelper.Instance.SvConfig.platformCf.site_id, mmPayId));
    }

    public void payByAli(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, PlatformConfig.SITE_ID siteId)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid, (int)siteId, null));
    }

    IEnumerator processPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, int siteId, string mmPayId)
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
        form.AddField("site_id", siteId.ToString());
        form.AddField("custom_parameters", "uin=" + PlayerManager.instance.Player.DT_ID);
        WWW www = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
        yield return www;
        if (www.isDone && www.text == "ok")
        {
            if (null != mmPayId)
                MmSdk.PayByMm(mmPayId, orderId, OnPayResult);
            else
                MmSdk.PayByAli(orderId, goodsInfo, paid_amount, OnPayResult);
        }
    }

    void OnPayResult(bool paid)
    {
        Debug.Log("MM pay: " + paid);
    }
}
