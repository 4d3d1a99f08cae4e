/*
 * Bridges the game to an Android Java singleton, which the lazily cached Sdk property obtains by
 * calling the static Instance method of a fixed Java class. CocInit renames this GameObject to
 * cObjName, passes the game, key and channel constants with that object name and the callback
 * method name to SetGP3Params, and then calls Init. Replies reach OnNativeMessageReceived as JSON
 * and are dispatched by api_name. An init notice shows the login button with the QQ and WX buttons
 * hidden, a failure re-enables the button, and a login forwards openId to DalteRen.Get91PassPort.
 * CocPay scales the price by ExchangeRate, attaches a VIP level and calls the Java Pay method.
 */
using System.Collections.Generic;

namespace NordaNor
{
    public class GP3Proxy : SGPlatform<GP3Proxy>
    {
        #region Inner Types
        /// <summary>
        /// Common shape of every native JSON message: api_name selects the handler branch and code
        /// carries a status; field names must match the JSON keys for JsonUtility to fill them.
        /// </summary>
        [System.Serializable]
        public class NativeData
        {
            public string api_name = string.Empty;
            public int code;
        }

        /// <summary>
        /// Fields of a login message; only openId is read in this code, the rest are deserialized
        /// with it.
        /// </summary>
        [System.Serializable]
        public class UserRecord : NativeData
        {
            public int account_type;
            public string openId = string.Empty;
            public string accessToken = string.Empty;
            public string payToken = string.Empty;
            public string pf = string.Empty;
            public string pfkey = string.Empty;
        }
        #endregion

        #region Const String
        public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.SNOWFISH;

        const string QQ_APP_ID = "YOUR_QQ_APP_ID";
        const string WX_APP_ID = "YOUR_WX_APP_ID";
        
        const string cGame = "YOUR_GAME_ID";
        const string cKey = "YOUR_APP_KEY";
        const string cChannel = "YOUR_CHANNEL_ID";

        /// <summary>
        /// Compared against NativeData.api_name in OnNativeMessageReceived to pick a branch.
        /// </summary>
        const string api_gp3Inited = "GP3Inited";
        const string api_login = "login";
        const string api_login_failed = "login_failed";

        /// <summary>
        /// Compared against the code of a login_failed message.
        /// </summary>
        const int NoQQ = 1004;
        const int NoWX = 2000;

        //  Java Object
        const string cObjName = "_GP3Proxy";
        /// <summary>
        /// Must equal the name of the OnNativeMessageReceived method below, since it is handed to
        /// the native side as the callback target together with cObjName.
        /// </summary>
        const string cObjFunc = "OnNativeMessageReceived";
        const string cFuncInstance = "Instance";
        const string cFuncInit = "Init";
        const string cFuncSetGP3Params = "SetGP3Params";
        const string cFuncLoginGP3 = "Login";
        const string cFuncLoginQQ = "LoginQQ";
        const string cFuncLoginWX = "LoginWX";
        const string cFuncPay = "Pay";
        #endregion

        #region Fields
        /// <summary>
        /// Cached Java instance filled on first read of Sdk; every call to the native side goes
        /// through it.
        /// </summary>
        private UnityEngine.AndroidJavaObject mSdk = null;
        #endregion

        #region Properties
        /// <summary>
        /// Multiplier applied to productPrice in CocPay before it is sent to the native Pay call; a
        /// price of 6 becomes 600 at the default of 100.
        /// </summary>
        public static int ExchangeRate = 100;

        private UnityEngine.AndroidJavaObject Sdk
        {
            get
            {
                // The Java lookup happens once, on first access; later reads return the cached
                // object.
                if (null == mSdk)
                {
                    UnityEngine.AndroidJavaClass proxy = new UnityEngine.AndroidJavaClass("com.tencent.tmgp.pksgbwdl.GP3Proxy");
                    mSdk = proxy.CallStatic<UnityEngine.AndroidJavaObject>(cFuncInstance);
                }
                return this.mSdk; 
            }
        }
        #endregion

        #region Support Functions

        public override void CocInit(System.Action dlg)
        {
            base.CocInit(dlg);

            // The GameObject is renamed before the parameters are sent so that native messages
            // addressed to cObjName find this component.
            name = cObjName;
            // 传入AppId、AppKey、用户渠道、回调名称、初始化腾讯SDK            
            Sdk.Call(cFuncSetGP3Params, true, cGame, cKey, cChannel, cObjName, cObjFunc);
            // Init is called only after SetGP3Params so the native side already holds the ids and
            // callback names when it starts.
            Sdk.Call(cFuncInit);
        }

        /// <summary>
        /// Recomputed on every CocPay from the player's accumulated VIP cost, so it reflects the
        /// state at the time of the last payment.
        /// </summary>
        private static int cVip = -1;
        protected override int CocPay(string orderId, string package_id, string productId, 
            string productName, int productOrignalPrice, int productPrice, string uid, string desc)
        {
            // For example, productPrice 30 with ExchangeRate 100 sends 3000; productOrignalPrice
            // is not used.
            int adjustPrice = productPrice * ExchangeRate;
            int curPay = PlayerManager.instance.Player.vip.cost;
            cVip = VipAssets.Instance.GetVipLevel(curPay);
            Sdk.Call(cFuncPay, productName, adjustPrice, orderId, cVip);
            // The order delegate fires as soon as the request is handed to the native side, not
            // when payment completes; the method always returns 0.
            if (null != mOrderDlg)
            {
                mOrderDlg();
            }
            return 0;
        }

        public override void CocLogin()
        {
        }

        public void OnNativeMessageReceived(string msg)
        {
            //解析内容
            NativeData data = UnityEngine.JsonUtility.FromJson<NativeData>(msg);
            // Only api_name is read from this first parse; a login message is parsed a second time
            // as UserRecord to get its extra fields.
            if (api_gp3Inited.Equals(data.api_name))
            {
                // Both flags are false, so the QQ and WX buttons stay hidden and only the login
                // button is enabled.
                bool showQQ = false;
                bool showWX = false;
                DalteRen.instance.SetLoginVisualButtons(showQQ, showWX);
                DalteRen.instance.setLoginBtnEnable(true);
            }
            // 腾讯无QQ或微信，回复本地登陆按钮
            else if (api_login_failed.Equals(data.api_name))
            {
                DalteRen.instance.setLoginBtnEnable(true);
                if (data.code == NoQQ)
                {
                }
                else if (data.code == NoWX)
                {
                }
            }
            else if (api_login.Equals(data.api_name))
            {
                // NativeData lacks the login fields, so the same JSON is parsed again into the
                // richer type.
                UserRecord rec = UnityEngine.JsonUtility.FromJson<UserRecord>(msg);
                if (null != rec)
                {
                    DalteRen.instance.Get91PassPort(rec.openId);
                }
                else 
                {
                    UnityEngine.Debug.LogError("Login failed!" + msg);
                }
            }
        }

        public void LoginGP3()
        {
            Sdk.Call(cFuncLoginGP3);
        }
        public void LoginQQ()
        {
            Sdk.Call(cFuncLoginQQ);
        }
        public void LoginWX()
        {
            Sdk.Call(cFuncLoginWX);
        }
            
        /// <summary>
        /// Built once and cached in mSolutions, exposing a single payment option with mode 5.
        /// </summary>
        public override System.Collections.Generic.List<PayData> PaySolutions
        {
            get
            {
                if (null == mSolutions)
                {
                    mSolutions = new System.Collections.Generic.List<PayData>()
                    {
                        new PayData(){mode=5, alias="GP3Pay"}
                    };
                }
                return mSolutions;
            }
        }

        /// <summary>
        /// Also fires the order delegate, so a caller waiting on it is released whether order
        /// creation succeeds or fails.
        /// </summary>
        protected override void OnCreateOrderFailed()
        {
            base.OnCreateOrderFailed();
            if (null != mOrderDlg)
            {
                mOrderDlg();
            }
        }
        #endregion
    }
}
