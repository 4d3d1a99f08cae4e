/*
 * The base for per-app iOS channel proxies, where each subclass T is fetched as a singleton
 * through UISingletonManager. Buying is split in two. CocStartSdkPay stores the product details
 * and opens ChoosePayUI with the enabled pay solutions for this site. When the player picks one,
 * OnPayModeClick records it as PayMode and runs the base order flow, which queues the order
 * request. When that request finishes, CocPay hands the order to the native SDK.
 */
using System.Collections;
using System.Collections.Generic;
using DalsaVan;
using IxleRia;
using UnityEngine;
using Conf;
using SgJson;

namespace NordaNor
{
    /// <summary>
    /// 大陆ios渠道实现
    /// </summary>
    public abstract class AIosChannelProxy<T> : IPlatform where T : MonoBehaviour
    {
        public class PayReq
        {
            public string appid = string.Empty;
            public string partnerid = string.Empty;
            public string prepayid = string.Empty;
            public string package = string.Empty;
            public string noncestr = string.Empty;
            public string timestamp = string.Empty;
            public string sign = string.Empty;
        }

        protected AIosChannelProxy() { }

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

        /// <summary>
        /// Holds the product details between opening the pay chooser and the player's choice. It is
        /// cleared once the order starts, so a repeated click does nothing.
        /// </summary>
        private PayDescInfo mPayInfo;

        public override void CocStartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice, string uid)
        {
            mPayInfo = new PayDescInfo();
            mPayInfo.package_id = package_id;
            mPayInfo.productId = productId;
            mPayInfo.productName = productName;
            mPayInfo.productOrignalPrice = productOrignalPrice;
            mPayInfo.productPrice = productPrice;
            mPayInfo.uid = uid;

            ChoosePayUI.Open(OnPayModeClick, PaySolutions);
        }

        private void OnPayModeClick(PayData data)
        {
            PayMode = data;
            // PayMode is updated even when no purchase is pending.
            if (null == mPayInfo)
            {
                return;
            }
            //开启支付，并选择好的支付模型
            base.CocStartSdkPay(mPayInfo.package_id, mPayInfo.productId, mPayInfo.productName, mPayInfo.productOrignalPrice, mPayInfo.productPrice, mPayInfo.uid);

            mPayInfo = null;
        }

        protected override void SetFormCustomParameter(Hashtable form)
        {
            base.SetFormCustomParameter(form);
            // Modes above 250 are sent to the server as 250, and payChannelType carries the
            // configured channel_id of the real mode. For example, mode 260 sends mode 250 plus
            // the channel_id of config entry 260.
            if (PayMode.mode > 250)
            {
                form["mode"] = 250;
                CustomIAPData iapdata = Conf.BaseConf<Conf.CnfIAPManager>.Instance.GetData(PayMode.mode);
                form.Add("payChannelType", iapdata.channel_id.ToString());
            }
        }
        protected override int CocPay(string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
        {

            string site_id = ServerConfig.IntSiteID.ToString();

            if (PayMode.mode == (int)IAPMode.Abc0005)
            {
                IpaynowSdk.Call("alipay", gameObject.name, "OnPayResult", desc);
            }
            else if (PayMode.mode == (int)IAPMode.Abc0010)
            {
            }
            else if (PayMode.mode > 250)
            {
                // The SDK's init call runs once per proxy instance, before its first payment with
                // a mode above 250.
                if (!mIsIpaynowInited)
                {
                    mIsIpaynowInited = true;
                    IpaynowSdk.Call("init");
                }
                IpaynowSdk.Call("ipaynow", gameObject.name, "OnPayResult", desc);
            }
            return 0;//在上一步已经进行了提示，这里不再需要提示
        }


        bool mIsIpaynowInited = false;
        private AndroidJavaObject mSdk;
        /// <summary>
        /// Fetches the Java proxy's Instance again on every access.
        /// </summary>
        private AndroidJavaObject IpaynowSdk
        {
            get
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.channelandroid.warofempire.IpaynowSdkProxy"))
                {
                    mSdk = jc.CallStatic<AndroidJavaObject>("Instance");
                }
                return mSdk;
            }
        }

        /// <summary>
        /// CocPay names this method as the receiver for the native result; it only logs the JSON
        /// string.
        /// </summary>
        public void OnPayResult(string jstr)
        {
            Debug.Log("OnPayResult=" + jstr);
        }

        public override List<PayData> PaySolutions
        {
            get
            {
                // Built once and cached: it keeps the config entries with a positive enable flag
                // and a site_id equal to the server's site id, in config order.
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

    }

}
