/*
 * Bridges the game to a native Android SDK object through AndroidJavaObject calls, and the SDK
 * reports login and payment results back by calling LoginCallBack and PayCallBack on this object.
 * Login starts in LoginQQ or LoginWX, or CheckHasLogined for a stored record, and ends in
 * mUserRecord, whose openid is then passed to DalteRen's passport request. createOrder posts the
 * record and package to the order URL. A zero code moves on to buyItem, a -1 code asks the SDK to
 * pay the balance, and PayCallBack re-runs createOrder once enough is reported saved. CocPay hands
 * an Alipay string or a decoded WeChat Pay request straight to the SDK. mUserRecord,
 * mUserOrderData and packageID are shared by these steps, so a login must succeed before any order
 * coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SgJson;
using Conf;

namespace NordaNor
{
    public class YYBProxy : SGPlatform<YYBProxy>
    {
        public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.YYB;
        //渠道平台信息
        const string RSAKeyName = "rsa_private_key";
        /// <summary>
        /// Joined with SdkName and a dot to form the Java class name that SdkProxy loads.
        /// </summary>
        const string PackName = "com.example.yyb_test";
        const string SdkName = "YYBSdk";
        /// <summary>
        /// Used as the static Java method that returns the SDK instance.
        /// </summary>
        const string mActivityName = "Instance";
        const string SdkInitName = "Init";
        /// <summary>
        /// LoginCallBack and PayCallBack name methods of this component that the SDK is told to
        /// call, so renaming either method means changing its string here.
        /// </summary>
        const string loginCallBack = "LoginCallBack";
        const string payCallBack = "PayCallBack";
        /// <summary>
        /// CocInit gives the game object this name, and SdkProxy passes the name to the SDK's Init,
        /// so callbacks reach this object only if CocInit runs before SdkProxy is first used.
        /// </summary>
        const string obName = "_YYBProxy";

        /// <summary>
        /// createOrder and buyItem read its tokens, so both assume a record with an openid is
        /// present.
        /// </summary>
        UserRecord mUserRecord;
        /// <summary>
        /// Holds the latest createOrder reply, and PayCallBack compares the reported amount with
        /// its balance.
        /// </summary>
        OrderData mUserOrderData;

        AndroidJavaObject mSdkProxy;
        protected AndroidJavaObject SdkProxy
        {
            get
            {
                // Created once, on first use. Init runs only at that point, so the callback object
                // name is fixed then.
                if (mSdkProxy == null)
                {
                    string Str = "{0}.{1}";
                    string fullSdkName = string.Format(Str, PackName, SdkName);
                    AndroidJavaClass jc = new AndroidJavaClass(fullSdkName);
                    mSdkProxy = jc.CallStatic<AndroidJavaObject>(mActivityName);
                    mSdkProxy.Call(SdkInitName, gameObject.name, loginCallBack, payCallBack);
                }
                return mSdkProxy;
            }
        }

        /// <summary>
        /// 带参数从SDK调用
        /// </summary>
        protected T GetParamFromSdk<T>(string name, params object[] args)
        {
            var ret = SdkProxy.Call<T>(name, args);
            return ret;
        }

        /// <summary>
        /// JsonUtility maps JSON by field name, so these fields must match the keys in the SDK's
        /// record JSON.
        /// </summary>
        public class UserRecord
        {
            public int account_type = 0;
            public string openid = string.Empty;
            public string accessToken = string.Empty;
            public string payToken = string.Empty;
            public string pf = string.Empty;
            public string pfkey = string.Empty;
        }

        /// <summary>
        /// createOrder acts only on code 0 and -1, so any other code ends the purchase with nothing
        /// further done.
        /// </summary>
        public class OrderData
        {
            public int code = 0;
            public int balance = 0;
        }

        public class PayData
        {
            public int code = 0;
        }

        /// <summary>
        /// Decoded from desc in CocPay. timestamp is turned back into a string for the SDK call.
        /// </summary>
        class WxPayReq
        {
            public int timestamp = 0;
            public string appid = string.Empty;
            public string noncestr = string.Empty;
            public string package = string.Empty;
            public string partnerid = string.Empty;
            public string prepayid = string.Empty;
            public string sign = string.Empty;
        }

        public override void CocInit(System.Action dlg)
        {
            base.CocInit(dlg);
            name = obName;
            isInLogin = false;
        }

        public override void CocLogin()
        {
        }

        /// <summary>
        /// An empty reply from the SDK leaves mUserRecord as it was, so an earlier record still
        /// counts until LoginOut clears it. The method returns true only when a record has an
        /// openid, and it then also schedules the passport request.
        /// </summary>
        public bool CheckHasLogined()
        {
            string userRecord = GetParamFromSdk<string>("GetUserRecord");
            if (!string.IsNullOrEmpty(userRecord))
                mUserRecord = JsonUtility.FromJson<UserRecord>(userRecord);
            bool ret = false;
            if (mUserRecord != null && !string.IsNullOrEmpty(mUserRecord.openid))
            {
                ret = true;
                StartCoroutine(LoginYYB(1));              
            }           
            return ret;
        }

        public void LoginCallBack(string loginRet)
        {
            if (!string.IsNullOrEmpty(loginRet))
            {
                // The button is disabled as soon as any non-empty result arrives, even one without
                // an openid, and in that case nothing re-enables it here.
                DalteRen.instance.setLoginBtnEnable(false);
                var dt = RuntimeJSON.jsonDecode(loginRet) as Hashtable;
                mUserRecord = JsonDataReflector.Instance.getCustomObjectFromJsonData<UserRecord>(dt);
                if (mUserRecord != null
                    && !string.IsNullOrEmpty(mUserRecord.openid))
                    StartCoroutine(LoginYYB(1.0f));
            }
        }

        IEnumerator LoginYYB(float delay)
        {
            // Both callers pass one second, so the passport request always runs a second after the
            // record is set.
            yield return new WaitForSeconds(delay);
            DalteRen.instance.Get91PassPort(mUserRecord.openid);
        }

        public override void CocStartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice, string uid)
        {
            base.CocStartSdkPay(package_id, productId, productName, productOrignalPrice, productPrice, uid);
        }

        /// <summary>
        /// Posts the user's tokens, the package, the player GUID and the pay mode. On a network
        /// error nothing further happens.
        /// </summary>
        IEnumerator createOrder(string package_id)
        {
            WWWForm form = new WWWForm();
            form.AddField("openid", mUserRecord.openid);
            form.AddField("access_token", mUserRecord.accessToken);
            form.AddField("pay_token", mUserRecord.payToken);
            form.AddField("pf", mUserRecord.pf);
            form.AddField("pfkey", mUserRecord.pfkey);
            form.AddField("account_type", mUserRecord.account_type);
            form.AddField("package_id", package_id);
            form.AddField("uid", PlayerManager.instance.Player.GUID);
            form.AddField("mode", PayMode.mode);
            WWW w = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
            yield return w;
            if (string.IsNullOrEmpty(w.error))
            {
                // Stored only after a reply without error, so that PayCallBack has a package to
                // retry.
                packageID = package_id;
                var jsDt = RuntimeJSON.jsonDecode(w.text) as Hashtable;
                mUserOrderData = JsonDataReflector.Instance.getCustomObjectFromJsonData<OrderData>(jsDt);
                if (mUserOrderData.code == 0)
                {
                    StartCoroutine(buyItem(package_id));
                }
                else if (mUserOrderData.code == -1)
                {
                    // A -1 code sends the balance, as text, to the SDK's Pay method.
                    mSdkProxy.Call("Pay", mUserOrderData.balance.ToString());
                }
            }
        }

        /// <summary>
        /// Sends the same fields as createOrder plus site_id and custom_parameters; a GUID of 123
        /// gives "uin=123".
        /// </summary>
        IEnumerator buyItem(string package_id)
        {
            WWWForm form = new WWWForm();
            form.AddField("openid", mUserRecord.openid);
            form.AddField("access_token", mUserRecord.accessToken);
            form.AddField("pay_token", mUserRecord.payToken);
            form.AddField("pf", mUserRecord.pf);
            form.AddField("pfkey", mUserRecord.pfkey);
            form.AddField("account_type", mUserRecord.account_type);
            form.AddField("package_id", package_id);
            form.AddField("uid", PlayerManager.instance.Player.GUID);
            form.AddField("custom_parameters", "uin="+ PlayerManager.instance.Player.GUID);
            form.AddField("mode", PayMode.mode);
            form.AddField("site_id", ServerConfig.IntSiteID);
            WWW w = new WWW(AssetsHelper.Instance.SvConfig.platformCf.yijie_pay_sync_url, form);
            yield return w;
            if (string.IsNullOrEmpty(w.error))
            {
                PayData payData = JsonUtility.FromJson<PayData>(w.text);
                if (payData.code == 0)
                {
                }
            }
        }

        /// <summary>
        /// PayMode.mode chooses the meaning of desc: an Alipay order string passed as is, or WeChat
        /// Pay request JSON unpacked into separate arguments. Any other mode calls nothing, and the
        /// method always returns 0.
        /// </summary>
        protected override int CocPay(string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
        {
            string siteID = ServerConfig.IntSiteID.ToString();
            if (PayMode.mode == (int)NordaNor.PayMode.PayType.Ali)
                mSdkProxy.Call("AliPay", desc);
            else if (PayMode.mode == (int)NordaNor.PayMode.PayType.Wx)
            {
                var dt = RuntimeJSON.jsonDecode(desc) as Hashtable;
                var req = JsonDataReflector.Instance.getCustomObjectFromJsonData<WxPayReq>(dt);
                mSdkProxy.Call("WxPay", req.appid, req.noncestr, req.package, req.partnerid, req.timestamp.ToString(), req.prepayid, req.sign);
            }
            return 0;
        }

        /// <summary>
        /// Set when a QQ or WeChat login starts. It is cleared when the app is missing or by
        /// CheckLoginSucceed, which re-enables the login button only while this flag is set.
        /// </summary>
        bool isInLogin = false;
        public void LoginQQ()
        {
            isInLogin = true;
            // When the app is missing, no SDK login is started, so the tip is shown and the button
            // is re-enabled here.
            if (GetParamFromSdk<bool>("IsQQInstalled"))
            {
                SdkProxy.Call("loginQQ");
            }
            else
            {
                Debug.Log("QQ not installed");
                DalteRen.instance.popupTips.PushTip(BaseConf<LangConfManager>.Instance.GetString("IET_QQ_NOT_INSTALLED"), Color.red, 2.0f);
                DalteRen.instance.setLoginBtnEnable(true);
                isInLogin = false;
            }
        }

        public void LoginWX()
        {
            isInLogin = true;
            if (GetParamFromSdk<bool>("IsWXInstalled"))
            {
                SdkProxy.Call("loginWX");
            }
            else
            {
                DalteRen.instance.popupTips.PushTip(BaseConf<LangConfManager>.Instance.GetString("IET_WX_NOT_INSTALLED"), Color.red, 2.0f);
                DalteRen.instance.setLoginBtnEnable(true);
                isInLogin = false;
            }
        }

        public void LoginOut()
        {
            SdkProxy.Call("loginOut");
            mUserRecord = null;
        }

        /// <summary>
        /// Returns at once until an order reply has set packageID. Otherwise, any amount at least the
        /// balance re-runs createOrder, and -1 (the payment failed or was cancelled) ends the order.
        /// With a balance of 60, 60 re-runs it, while 30 or -1 does nothing.
        /// </summary>
        public void PayCallBack(string realSaveNum)
        {
            if (string.IsNullOrEmpty(packageID))
                return;
            int realSaveInt = int.Parse(realSaveNum);
            if (realSaveInt == -1)  //预支付失败
            {
                return;
            }
            else if (realSaveInt >= mUserOrderData.balance)
            {
                StartCoroutine(createOrder(packageID));
            }
        }
        string packageID = string.Empty;

        public void CheckLoginSucceed()
        {
            if (isInLogin)
            {
                isInLogin = false;
                DalteRen.instance.setLoginBtnEnable(true);
            }
        }

        public override List<NordaNor.PayData> PaySolutions
        {
            get
            {
                // Cached on first access, so only the config read at that moment is filtered by
                // ServerConfig.SiteID.
                if (mSolutions == null)
                {
                    mSolutions = new List<NordaNor.PayData>();
                    var datas = BaseConf<CnfIAPManager>.Instance.Config.cnf_iap;
                    foreach (var data in datas)
                    {
                        if (data.site_id == (int)ServerConfig.SiteID)
                        {
                            mSolutions.Add(data);
                        }
                    }
                }
                return mSolutions;
            }
        }
    }
}
