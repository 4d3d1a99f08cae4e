/*
 * A generic channel base whose subclasses are singletons from UISingletonManager. Buying first
 * stores the product in mLastInfo and opens ChoosePayUI with this site's enabled pay solutions.
 * The player's choice becomes PayMode and starts the base order flow. When the order server
 * replies, CocPay acts on the chosen mode, and SetFormCustomParameter adds that mode's channel id
 * to the order form.
 */
using System.Collections;
using System.Collections.Generic;
using DalsaVan;
using Conf;
using SgJson;
using IxleRia;

namespace NordaNor
{
    public abstract class AUnknowPlatform<T> : IUnknowAdapter where T : UnityEngine.MonoBehaviour
    {
        protected AUnknowPlatform() { }

        private static T _instance;
        public static T Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = UISingletonManager.Instance.Singleton<T>();
                }
                return _instance;
            }
        }
        public static bool IsCreated
        {
            get { return UISingletonManager.IsCreated; }
        }

        //1.1//////////////////////////////////申请SDK////////////////////////////////////

        public override void CocInit(System.Action dlg)
        {
            base.CocInit(dlg);
        }

        //2.2
        protected override int CocPay(string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
        {
            // With no chosen PayMode, the order is handled as IOSPay with no open mode.
            IAPMode Mode = IAPMode.IOSPay;
            OpenMode OpenMode = OpenMode.None;
            if (null != PayMode)
            {
                Mode = (IAPMode)PayMode.mode;
                OpenMode = (OpenMode)PayMode.open_mode;
            }
            switch (Mode)
            {
                case IAPMode.Abc0005:
                    break;
                case IAPMode.Abc0010:
                    break;
                case IAPMode.IOSPay:
                    // desc is the order server's reply text. Only the lowercase name of
                    // ServerErrorCode.OK counts as success; any other text is shown to the player
                    // as a tip and ends the call.
                    if (ServerErrorCode.OK.ToString().ToLower() != desc)
                    {
                        DalteRen.instance.popupTips.PushTip(desc);
                        return 0;
                    }
                    if (WoeLuaProxy.Instance.HasLuaInAppStore > 0)
                    {
                    }
                    break;
                default:
                    // Any mode not listed above is handled by its open mode alone: Web opens the
                    // link from the reply, and every other open mode does nothing.
                    switch (OpenMode)
                    {
                        case OpenMode.Web:
                            OpenCustomWeb(desc);
                            break;
                        default:
                            break;
                    }
                    break;
            }
            return 0;//在上一步已经进行了提示，这里不再需要提示
        }

        /// <summary>
        /// The empty override means the base LoginResult coroutine never runs for these channels.
        /// </summary>
        public override void CocLogin()
        {
        }

        //1.3//////////////////////////////////支付方式选择////////////////////////////////////
        public override void CocStartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice, string uid)
        {
            mLastInfo = new IUnknowInfo();
            mLastInfo.package_id = package_id;
            mLastInfo.productId = productId;
            mLastInfo.productName = productName;
            mLastInfo.productOrignalPrice = productOrignalPrice;
            mLastInfo.productPrice = productPrice;
            mLastInfo.uid = uid;

            ChoosePayUI.Open(OnPayModeClick, PaySolutions);
        }

        private void OnPayModeClick(PayData data)
        {
            PayMode = data;
            if (null == mLastInfo)
            {
                return;
            }
            //开启支付，并选择好的支付模型
            base.CocStartSdkPay(mLastInfo.package_id, mLastInfo.productId, mLastInfo.productName, mLastInfo.productOrignalPrice, mLastInfo.productPrice, mLastInfo.uid);

            mLastInfo = null;
        }

        protected override void SetFormCustomParameter(Hashtable form)
        {
            // Runs only when NewOrderForm added mode, which happens only when a pay mode was
            // chosen. It replaces the empty base hook and adds payChannelType from the config
            // entry for that mode.
            if (!form.ContainsKey("mode")) return;
            form["mode"] = PayMode.mode;
            CustomIAPData iapdata = Conf.BaseConf<Conf.CnfIAPManager>.Instance.GetData(PayMode.mode);
            form.Add("payChannelType", iapdata.channel_id.ToString());
        }

        public override List<PayData> PaySolutions
        {
            get
            {
                // Built once from config and then cached.
                if (mSolutions == null)
                {
                    mSolutions = new List<PayData>();
                    List<CustomIAPData> all = Conf.BaseConf<Conf.CnfIAPManager>.Instance.Config.cnf_iap;
                    int site_id = ServerConfig.IntSiteID;
                    foreach (var v in all)
                    {
                        if (v.enable > 0 && site_id == v.site_id)
                        {
                            mSolutions.Add(v);
                        }
                    }
                }
                return mSolutions;
            }
        }

        /// <summary>
        /// Opens data.h5 only when the reply decodes to a JSON object whose code is 0. Replies that
        /// are not objects, and nonzero codes, are ignored.
        /// </summary>
        protected void OpenCustomWeb(string desc)
        {
            Hashtable t = SgJson.RuntimeJSON.jsonDecode(desc) as Hashtable;
            if (null == t) return;
            WebResponeData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<WebResponeData>(t);
            if (data.code != 0)
                return;
            UnityEngine.Application.OpenURL(data.h5);
        }

    }
}
