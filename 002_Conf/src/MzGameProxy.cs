using UnityEngine;
using System.Collections;

/// <summary>
/// The channel's sign-in and payment, as VkGameProxy's: the order goes to the order server first,
/// and then to the channel's payment. The channel's SDK is not part of the game, so nobody signs in
/// here and no payment is taken.
/// </summary>
public class MzGameProxy : MonoBehaviour {

    private static MzGameProxy mInstance = null;

    public static MzGameProxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject apiGameObj = new GameObject("MZAPI");

                mInstance = apiGameObj.AddComponent<MzGameProxy>();
            }

            return mInstance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void login()
    {
    }

    public void startPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid)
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
            startRealPay(goodsId, goodsInfo, paid_amount, orderId, uid);
        }
    }

    void startRealPay(string goodsId, string goodsInfo, double paid_amount, string orderId, string uid)
    {
    }
}
