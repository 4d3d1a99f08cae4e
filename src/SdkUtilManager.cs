/*
 * Queues one purchase order, posts it as a form to the configured order URL, and hands the order
 * back through a callback, driving the work as a per-frame state machine in Update. RequestBuyInfo
 * fills the order record and sets the state to Request. Update then sends the form once and polls
 * it while Waiting. On success it invokes the stored callback with the same order and returns to
 * None. A failed request logs the error and resets to None without invoking the callback.
 */
using UnityEngine;

using System.Reflection;

public class SdkUtilManager : MonoBehaviour
{
    private static SdkUtilManager _instance = null;
    public static SdkUtilManager Instance
    {
        get
        {
            // The instance is resolved lazily through UISingletonManager, and only once that
            // manager exists; before then this property returns null.
            if (null == _instance && UISingletonManager.IsCreated)
            {
                _instance = UISingletonManager.Instance.Singleton<SdkUtilManager>();
            }
            return _instance;
        }
    }

    private enum SdkSk
    {
        None,
        Init,
        Request,
        Waiting,
        Error,
        Done,
    }

    private SdkSk mStatus = SdkSk.None;

    /// <summary>
    /// DoRequestInfo posts every public string and double field of this class as a form field under
    /// its own name, so adding a field here adds it to the request.
    /// </summary>
    public class NdBuyInfo
    {
        public double amount;
        public double paid_amount;
        public string goods_info = string.Empty;
        public string secure_code = string.Empty;
        public string transaction_id = string.Empty;
        public string uid = string.Empty;
        public string game_id = string.Empty;
        public string package_id = string.Empty;
        public string sku_unit = string.Empty;
        public string site_id = string.Empty;
        public string custom_parameters = string.Empty;
    }

    private NdBuyInfo mOrder = null;

    private WWW reqWww = null;
    private System.Action<NdBuyInfo> evtRequestCallBack;

    public void RequestBuyInfo(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, System.Action<NdBuyInfo> evtCall)
    {
        ServerConfig config = AssetsHelper.Instance.SvConfig;
        // Only one order can be in flight: a call during Request or Waiting is dropped, and the
        // earlier order and callback stay in place.
        if (mStatus == SdkSk.Request || mStatus == SdkSk.Waiting)
        {
            Gdb.U("Order sending...");
            return;
        }
        mOrder = new NdBuyInfo();
        mOrder.package_id = goodsId;
        mOrder.goods_info = goodsInfo;
        mOrder.secure_code = config.platformCf.secure_code;
        // A fresh GUID is made per order, so repeated calls never reuse a transaction id.
        mOrder.transaction_id = System.Guid.NewGuid().ToString();
        mOrder.amount = amount;
        mOrder.paid_amount = paid_amount;
        mOrder.uid = uid;
        mOrder.game_id = config.platformCf.appKey;
        mOrder.sku_unit = config.platformCf.sku_unit.ToString();
        mOrder.site_id = ((int)config.platformCf.site_id).ToString();
        mOrder.custom_parameters = "uin=" + PlayerManager.instance.Player.DT_ID;
        evtRequestCallBack = evtCall;
        mStatus = SdkSk.Request;
    }

    void Update()
    {
        switch (mStatus)
        {
            case SdkSk.None:
                break;
            case SdkSk.Init:
                break;
            case SdkSk.Request:
                // Sending happens on the first frame after RequestBuyInfo; moving straight to
                // Waiting makes sure the form is posted only once.
                DoRequestInfo();
                mStatus = SdkSk.Waiting;
                break;
            case SdkSk.Waiting:
                CheckOrderStatus();
                break;
            case SdkSk.Error:
                mOrder = null;
                reqWww = null;
                mStatus = SdkSk.None;
                break;
            case SdkSk.Done:
                if (null != evtRequestCallBack)
                {
                    evtRequestCallBack(mOrder);
                }
                evtRequestCallBack = null;
                reqWww = null;
                mStatus = SdkSk.None;
                break;
        }

    }

    private void DoRequestInfo()
    {
        WWWForm form = new WWWForm();
        ServerConfig config = AssetsHelper.Instance.SvConfig;
        // Fields are found by reflection, so the order has to exist here; RequestBuyInfo always
        // sets it before the state becomes Request.
        FieldInfo[] fields = mOrder.GetType().GetFields();
        foreach (var item in fields)
        {
            if (item.FieldType == typeof(System.String))
            {
                form.AddField(item.Name, item.GetValue(mOrder) as System.String);
            }
            if (item.FieldType == typeof(double))
            {
                form.AddField(item.Name, ((double)item.GetValue(mOrder)).ToString());
            }
        }
        reqWww = new WWW(config.platformCf.order_url, form);
    }

    private void CheckOrderStatus()
    {
        if (!reqWww.isDone)
        {
            return;
        }
        // Success is judged only by the lack of a transport error; the response body is never
        // read.
        if (!string.IsNullOrEmpty(reqWww.error))
        {
            Gdb.U("Order failed=>" + reqWww.error);
            mStatus = SdkSk.Error;
            return;
        }
        mStatus = SdkSk.Done;
    }
}
