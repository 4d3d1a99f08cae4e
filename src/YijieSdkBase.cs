/*
 * Wraps an Android SDK reached through two channels: a Java singleton found by package and class
 * name (SdkProxy), which also supplies the running Activity, and native functions in
 * gangaOnlineUnityHelper that take that Activity's raw pointer and, for callbacks, this
 * GameObject's name and a method name. InitSdk must run before anything reads SdkProxy, then Init
 * registers LoginResult as the login listener and reaches OnInitFinished either through the Java
 * Init or directly. LoginResult stores the user and sets bLogined, verifying the session with a
 * server in LoginCheck unless the mail hook says otherwise. Payment registers an order with the
 * game server in processPay and only on an "ok" reply calls startRealPay, which needs a logged-in
 * user. Exit and pay outcomes come back as JSON to ExitResult and PayResult.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Globalization;

public class YijieSdkBase : MonoBehaviour
{
    // 运行Package的Activity对象的key
    public const string RunActivityKey = "RunActivity";

    //初始化接口回调函数名称
    private const string cInitFuncName = "OnInitFinished";

    //登录结果回调函数名称
    private const string cLoginResultFuncName = "LoginResult";

    //支付结果回调函数名称
    private const string cPayResultFuncName = "PayResult";

    //退出账户回调函数名称
    private const string cQuitFuncName = "ExitResult";

    //SDK初始化函数名称
    private const string cSdkInitName = "Init";

    /// <summary>
    /// Each native entry point takes the Activity's raw Java pointer from RunActivity; those with
    /// gameObject and listener arguments report back by calling the named method on this
    /// GameObject.
    /// </summary>
    [DllImport("gangaOnlineUnityHelper", EntryPoint = "exit")]
    private static extern void exit(IntPtr context, string gameObject, string listener);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "login")]
    protected static extern void login(IntPtr context, string customParams);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "logout")]
    private static extern void logout(IntPtr context, string customParams);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "setLoginListener")]
    private static extern void setLoginListener(IntPtr context, string gameObject, string listener);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "charge")]
    private static extern void charge(IntPtr context, string gameObject, string itemName,
        int unitPrice, int count, string callBackInfo, string callBackUrl, string payResultListener);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "pay")]
    private static extern void pay(IntPtr context, string gameObject, int unitPrice, string unitName, 
        int count, string callBackInfo, string callBackUrl, string payResultListener);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "payExtend")]
    private static extern void payExtend(IntPtr context, string gameObject, int unitPrice, string unitName, 
        string itemCode, string remain, int count, string callBackInfo, string callBackUrl, string payResultListener);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "setRoleData")]
    private static extern void setRoleData(IntPtr context, string roleId, string roleName, 
        string roleLevel, string zoneId, string zoneName);

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "setData")]
    protected static extern void setData(IntPtr context, string key, string value);    

    [DllImport("gangaOnlineUnityHelper", EntryPoint = "androidLog")]
    protected static extern void androidLog(string tag, string msg);
    /// <summary>
    /// Text describing the most recent exit, pay or login outcome, overwritten by each result
    /// handler.
    /// </summary>
    private string mResultStr = "show result";
    private string mPackageName = string.Empty;
    /// <summary>
    /// Joined with mPackageName in SdkProxy to form the fully qualified Java class name.
    /// </summary>
    private string mSdkName = string.Empty;
    /// <summary>
    /// Static method called on that Java class to obtain its singleton.
    /// </summary>
    private string mSdkInstanceName = "Instance";
    /// <summary>
    /// Instance method on the singleton that returns the Activity; InitSdk can replace the default.
    /// </summary>
    private string mActivityImpName = RunActivityKey;
    /// <summary>
    /// Stored by Init and invoked by OnInitFinished only when initialization reports success.
    /// </summary>
    private System.Action mInitDlg;
    private AndroidJavaObject mRunActivity;
    private AndroidJavaObject mSdkProxy;
    /// <summary>
    /// Counts automatic re-logins after a failed login; it is capped at 3 and not reset, so at most
    /// three retries happen for the life of this object.
    /// </summary>
    private int loginRetryTimes = 0;
    //用户信息
    protected SFOnlineUser user;

    //是否已经登录
    protected bool bLogined = false;

    //是否需要科讯SDK
    protected bool NeedWaitInit = false;




    public bool isLogined
    {
        get { return bLogined; }
    }

    public SFOnlineUser userInfo
    {
        get { return user; }
    }

    /// <summary>
    /// Reuses any instance of T already in the scene, otherwise creates a GameObject named "_" plus
    /// the type name (for example "_YijieSdkBase") and keeps it across scene loads, which the Login
    /// scene reload in LoginResult relies on.
    /// </summary>
    public static T GetInstance<T>() where T : MonoBehaviour
    {
        T sdk = default(T);
        sdk = FindObjectOfType<T>();

        if (null == sdk)
        {
            string objName = "_" + typeof(T).Name;
            GameObject obj = new GameObject(objName);

            sdk = obj.AddComponent<T>();
            DontDestroyOnLoad(obj);
        }

        return sdk;
    }

    /// <summary>
    /// Must be called before the first read of SdkProxy or RunActivity, because both cache their
    /// Java objects and later name changes are ignored; a null or empty atyName keeps the default
    /// activity method name.
    /// </summary>
    public void InitSdk( string pkName, string sdkName, string atyName=null)
    {
        mPackageName = pkName;
        mSdkName = sdkName;
        if (!string.IsNullOrEmpty(atyName))
        {
            mActivityImpName = atyName;
        }
    }

    /// <summary>
    /// Reading RunActivity here forces the SDK singleton and Activity to be resolved, and the login
    /// listener is registered before any login can be started.
    /// </summary>
    public void Init(System.Action dlg)
    {
        mInitDlg = dlg;
        AndroidJavaObject curActivity = RunActivity;
        setLoginListener(curActivity.GetRawObject(), name, cLoginResultFuncName);
        if (NeedWaitInit)
        {
            // The Java Init is given this object's name and OnInitFinished as its completion
            // callback.
            SdkProxy.Call(cSdkInitName, name, cInitFuncName);
        }
        else
        {
            // 不需要科迅初始化
            OnInitFinished("success-1");
        }
    }



    /// <summary>
    /// 獲取Sdk的渠道ID
    /// </summary>
    /// <returns>The channelid.</returns>
    public string  GetChannelid()
    {
        string myChannelId = "-1";

        // The "-1" default is overwritten by whatever the Java GetChannelId returns, including
        // null.
        myChannelId= GetParamFromSdk<string>("GetChannelId");
        Debug.Log("SDKProxy GetChannelid:" + myChannelId);
        return myChannelId;
    }

    #region PublicEntrance
    protected AndroidJavaObject RunActivity
    {
        get
        {
            if (mRunActivity == null)
            {                
                // Fetched once from the SDK singleton by calling the method named in
                // mActivityImpName.
                mRunActivity = SdkProxy.Call<AndroidJavaObject>(mActivityImpName);
            }

            return mRunActivity;
        }
    }

    protected AndroidJavaObject SdkProxy
    {
        get
        {
            if (mSdkProxy == null)
            {
                string format = @"{0}.{1}";
                // For example package "com.example" and sdk name "Proxy" give the class
                // "com.example.Proxy".
                string instanceName = string.Format(format, mPackageName, mSdkName);
                AndroidJavaClass classSdk = new AndroidJavaClass(instanceName);
                mSdkProxy = classSdk.CallStatic<AndroidJavaObject>(mSdkInstanceName);
            }

            return mSdkProxy;
        }
    }

    /// <summary>
    /// Calls an instance method of the SDK singleton by name and returns its result converted to T.
    /// </summary>
    protected T GetParamFromSdk<T>(string name, params object[] args)
    {
        T ret = SdkProxy.Call<T>(name, args);
        return ret;
    }
    

    #endregion


    void Awake()
    {
    }


    /// <summary>
    /// Does nothing beyond logging if a user is already logged in; the login result later arrives
    /// in LoginResult through the listener set in Init.
    /// </summary>
    public void login()
    {
        Debug.Log("SDKProxy login");
        AndroidJavaObject curActivity = RunActivity;
        if (bLogined)
        {
            androidLog("snowfish", "user already logged in");
            return;
        }
        login(curActivity.GetRawObject(), "Login");
    }

    public void logout()
    {
        Debug.Log("SDKProxy logout");
        AndroidJavaObject curActivity = RunActivity;
        logout(curActivity.GetRawObject(), string.Empty);
    }

    /// <summary>
    /// The native exit reports to ExitResult, which decides whether to quit or show a warning.
    /// </summary>
    public void quitApp()
    {
        Debug.Log("SdkProxy quitApp");
        AndroidJavaObject curActivity = RunActivity;
        exit(curActivity.GetRawObject(), this.name, cQuitFuncName);
    }

    /// <summary>
    /// Runs as a coroutine because the order must be registered with the game server over HTTP
    /// before the SDK payment starts.
    /// </summary>
    public void startPay(string goodsId, string goodsInfo,
        double amount, double paid_amount, string uid, double chargeRate)
    {
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid, chargeRate));
    }

    private IEnumerator processPay(string goodsId, string goodsInfo,
        double amount, double paid_amount, string uid, double chargeRate)
    {
        Debug.Log("processPay, channelId:" + this.user.getChannelId());
        //step 1: generate order id
        string orderId = Guid.NewGuid().ToString().Substring(0, 31);

        //step 2: talk to CP server to register the order
        WWWForm form = new WWWForm();
        form.AddField("transaction_id", orderId);
        form.AddField("amount", amount.ToString());
        form.AddField("paid_amount", paid_amount.ToString());
        form.AddField("uid", uid);
        form.AddField("game_id", AssetsHelper.Instance.SvConfig.platformCf.appKey);
        form.AddField("package_id", goodsId);
        form.AddField("sku_unit", AssetsHelper.Instance.SvConfig.platformCf.sku_unit.ToString());        
        form.AddField("site_id", ((int)(AssetsHelper.Instance.SvConfig.platformCf.site_id)).ToString());
        // The player's DT_ID is sent as "uin=<id>".
        form.AddField("custom_parameters", "uin=" + PlayerManager.instance.Player.DT_ID);   //这里CP接受的参数很重要
        // The SDK's own channel id is preferred; when it is null or empty, the logged-in user's
        // channel id is sent instead.
        string mychannelId = GetChannelid();
        if (mychannelId != null && mychannelId != string.Empty)            
        {
            form.AddField("channel_id", mychannelId);   //這里放入SDK的ｉｄ，有具體
        }
        else
        {
            form.AddField("channel_id", this.user.getChannelId());   //這里放入SDK的ID，科迅渠道的ID
            
        }
        

        WWW www = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
        yield return www;

        // Only a body of exactly "ok" continues to the SDK payment; any other reply ends the
        // coroutine without paying.
        if (www.isDone && www.text == "ok")   //ok means the CP server has recorded the order info
        {
            startRealPay(goodsInfo, goodsInfo, paid_amount, orderId, uid, chargeRate);
        }
    }
    /// <summary>
    /// Convenience overload that supplies the current Activity.
    /// </summary>
    public void startRealPay(string goodsId, string goodsInfo,        
        double paid_amount, string orderId, string uid, double chargeRate)
    {
        AndroidJavaObject curAct = RunActivity;
        startRealPay(curAct, goodsId, goodsInfo, paid_amount, orderId, uid, chargeRate);
    }

    public void startRealPay(
        AndroidJavaObject curAct, string goodsId, string goodsInfo,
        double paid_amount, string orderId, string uid,double chargeRate)
    {
        // Payment needs a user set by a successful login.
        if (!bLogined)
        {
            androidLog("snowfish", "user not logged in");
            return;
        }
        string payUrl = AssetsHelper.Instance.SvConfig.platformCf.yijie_pay_sync_url;
        Debug.Log("pay");
        Debug.Log("#####################");
        Debug.Log("paid_amount:" + (int)paid_amount);
        Debug.Log("goodsId:" + goodsId);
        Debug.Log("orderId:" + orderId);
        Debug.Log("CP_PAY_SYNC_URL:" + payUrl);
        // 这个地方是为钻石修改的支付接口名，月基金的支付接口名为月基金
        string mychannelId = GetChannelid();
        // For these two channel ids the item name sent to the SDK is replaced regardless of the
        // goodsId passed in.
        if (mychannelId == "8C65AC643E812F5B" || mychannelId == "164B940D82A0EC42")
        {
            goodsId = "钻石";
        }
        //  荣耀4S : 这里需要使用扩展支付接口，要进行分成配置。不然会崩溃
        if (mychannelId == "164B940D82A0EC42")
        {
            // Price goes in hundredths: paid_amount 6.0 becomes 600, and Math.Round turns 0.29 *
            // 100 (slightly under 29 in floating point) into 29 instead of truncating to 28.
            payExtend(curAct.GetRawObject(), this.name, (int)Math.Round(paid_amount * 100), goodsId, string.Empty, chargeRate.ToString(), 1, orderId, payUrl, cPayResultFuncName);
        }
        else
        {
            pay(curAct.GetRawObject(), this.name, (int)Math.Round(paid_amount * 100), goodsId, 1, orderId, payUrl, cPayResultFuncName);
        }
        
        Debug.Log("-------------------");
    }

    public void setRoleData(string roleName, string roleLevel, string zoneId, string zoneName)
    {
        // The zoneId argument is overwritten, so the SDK always receives zone "1".
        zoneId = "1";
        string roleId = PlayerManager.instance.Player.GUID;


        // android callback function.
        AndroidJavaObject curAct = RunActivity;
        setRoleData(curAct.GetRawObject(), roleId, roleName, roleLevel, zoneId, zoneName);
    }

    /// <summary>
    /// Reads "result" and "data" from the JSON: code "1" shows the quit warning UI, code "0" with
    /// data "true" quits the application, and "false" only records the text.
    /// </summary>
    void ExitResult(string result)
    {   
        Debug.Log("------------ExitResult=" + result);

        SFJSONObject jsonObj = new SFJSONObject(result);
        string code = (string)jsonObj.get("result");
        string data = (string)jsonObj.get("data");
        if ("1" == code)
        {
            DalteRen.instance.ShowQuitWarningUI();
        }
        else if ("0" == code)
        {
            if ("true" == data)
            {
                mResultStr = "Exit result = exit success:" + data;
                Application.Quit();
            }
            else if ("false" == data)
            {
                mResultStr = "Exit result = No Provide:" + data;
            }
        }
    }

    /// <summary>
    /// Only records a description for codes "0", "1" and "2"; no game state changes here.
    /// </summary>
    void PayResult(string result)
    {
        Debug.Log("------------PayResult=" + result);
        androidLog("snowfish", "------------PayResult=" + result);
        SFJSONObject jsonObj = new SFJSONObject(result);
        string code = (string)jsonObj.get("result");
        string data = (string)jsonObj.get("data");
        if ("0" == code)
        {
            mResultStr = "pay result = pay success " + data;
        }
        else if ("1" == code)
        {
            mResultStr = "pay result = pay failure" + data;
        }
        else if ("2" == code)
        {
            mResultStr = "pay result = pay order No" + data;
        }
    }

    /// <summary>
    /// Codes: "0" is a logout, "1" a login (or account switch) carrying a "userinfo" object, "2" a
    /// failed login; other codes are ignored.
    /// </summary>
    protected virtual void LoginResult(string result)
    {
        Debug.Log("------------loginResult=" + result);
        androidLog("snowfish", "------------loginResult=" + result);
        SFJSONObject jsonObj = new SFJSONObject(result);
        string code = (string)jsonObj.get("result");
        string data = (string)jsonObj.get("customParams");
        if ("0" == code)
        {
            mResultStr = "login result = logout" + data;
            this.user = null;
            this.bLogined = false;
            Debug.Log("SdkProxy quit account cause quit!");


            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);
            Conf.GameplayConfManager.BaiduData baiduConfig = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<Conf.GameplayConfManager.BaiduData>();
            // Without MultiAccount the app closes after a delay; with it the player data and
            // socket are reset, login is started again and the Login scene loaded.
            if (!baiduConfig.MultiAccount)
            {
                StartCoroutine(CloseAppLater());
            }
            else
            {
                this.bLogined = false;                
                String oldUin = PlayerManager.instance.Player.DT_ID;
                DalteRen.instance.ReinitPlayerData();
                SocketMessageCenter.instance.clearSocket();
                // bLogined is already false here, so login() does not return early.
                this.login();
                Application.LoadLevel("Login");
            }
        }
        else if ("1" == code)
        {
            // An account switch while logged in closes the app unless MultiAccount is on, in which
            // case it falls through and is handled as a fresh login.
            if (this.bLogined)     //判断如果是已经登陆成功了，就退出
            {
                Debug.Log("SdkProxy switch account cause quit!");
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);
                Conf.GameplayConfManager.BaiduData baiduConfig = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<Conf.GameplayConfManager.BaiduData>();
                if (!baiduConfig.MultiAccount)
                {
                    StartCoroutine(CloseAppLater());
                    return;
                }
            }
            
            // Without a "userinfo" object the handler stops and bLogined is left as it was.
            SFJSONObject sessionJson = (SFJSONObject)jsonObj.get("userinfo");
            if(sessionJson != null)
            {
                // long.Parse throws if the id is missing or not numeric, ending the handler before
                // a user is stored.
                long id = long.Parse((string)sessionJson.get("id"));
                string channelid = (string)sessionJson.get("channelid");
                string channeluserid = (string)sessionJson.get("channeluserid");
                string username = (string)sessionJson.get("username");
                string token = (string)sessionJson.get("token");
                string productcode = (string)sessionJson.get("productcode");
                this.user = new SFOnlineUser(id, channelid, channeluserid, username, token, productcode);
                androidLog("snowfish", "## id:" + id + " channelId:" + channelid + " ChannelUserId:" + channeluserid + " UserName:" + username + " ProductCode:" + productcode);

                mResultStr = "login result = login success" + data;
                string myChanelId = GetChannelid();

                bool isNeedYijieEmail = false;
                // The base hook always returns false, so only a subclass can send logins down the
                // hashed-id path.
                isNeedYijieEmail = IsNeedYijieMail(channelid, myChanelId, channeluserid);

                if (isNeedYijieEmail)
                {
                    DalteRen.instance.isYiJieNeedBindEmail = true;
                    // The custom id is the MD5 of the channel id followed by the hardware id,
                    // written as 32 lowercase hex characters, two per byte (a byte of 10 becomes
                    // "0a").
                    string Id = myChanelId + DalteRen.instance.GetHardID();
                    MD5 md5 = MD5.Create();
                    byte[] hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(Id));
                    StringBuilder hashBuilder = new StringBuilder(hash.Length * 2);
                    for (int i = 0; i < hash.Length; i++)
                    {
                        hashBuilder.Append(hash[i].ToString("x2"));
                    }
                    Id = hashBuilder.ToString();

                    Debug.Log("SdkProxy Custom uniqe user id: " + Id);
                    // On this path the user counts as logged in without the server session check.
                    this.bLogined = true;
                    DalteRen.instance.Get91PassPort(hashBuilder.ToString());
                }
                else
                {
                    // Otherwise bLogined becomes true only after LoginCheck gets an "ok" from the
                    // server.
                    StartCoroutine(LoginCheck());
                }

            }
        }
        else if ("2" == code)
        {
            mResultStr = "login result = login failed" + data;

            // Up to three automatic re-login attempts across all failures.
            if (loginRetryTimes < 3)
            {   
                loginRetryTimes++;
                this.login();
            }
        }
    }

    /// <summary>
    /// The two-second wait leaves time for the tip pushed by LoginResult to show before quitting;
    /// RestartApplication is then called on the SDK.
    /// </summary>
    protected IEnumerator CloseAppLater()
    {
        yield return new WaitForSeconds(2f);
        Application.Quit();
        SdkProxy.Call("RestartApplication");
    }

    /// <summary>
    /// The part before the first '-' is compared case-insensitively with "success", so "success-1"
    /// and "SUCCESS-x" both invoke the init delegate and anything else does nothing.
    /// </summary>
    protected virtual void OnInitFinished(string args)
    {
        string[] arrSplit = args.Split('-');
        if (arrSplit[0].ToLower().Equals("success"))
        {
            if (mInitDlg != null)
            {
                mInitDlg();
            }
        }            
    }

    /// <summary>
    /// Posts the channel id, channel user id and session token, the last two passed through
    /// ToUrlEncode first.
    /// </summary>
    private IEnumerator LoginCheck()
    {
        WWWForm form = new WWWForm();
        form.AddField("sdk", user.getChannelId());
        form.AddField("uin", ToUrlEncode(user.getChannelUserId()));
        form.AddField("sess", ToUrlEncode(user.getToken()));

        string ckUrl = AssetsHelper.Instance.SvConfig.platformCf.yijie_login_check_url;
        WWW www = new WWW(ckUrl, form);
        yield return www;
        Debug.Log("LoginCheck callback:" + www.text);

        // Only an exact "ok" marks the user logged in, resets player data and requests the
        // passport with the channel user id; any other reply clears bLogined.
        if (www.isDone && www.text == "ok") //ok means server is done
        {
            bLogined = true;
            DalteRen.instance.ReinitPlayerData();
            DalteRen.instance.Get91PassPort(user.getChannelUserId());
        }
        else
        {
            bLogined = false;
        }
    }


    /// <summary>
    /// Downloads the URL synchronously, blocking the caller until done, and decodes the body as
    /// UTF-8.
    /// </summary>
    public static string executeHttpGet(String str)
    {
        using (System.Net.WebClient client = new System.Net.WebClient())
        {
            byte[] pageData = client.DownloadData(str);
            return Encoding.UTF8.GetString(pageData);
        }
    }

    public static void toAndroidLog(string tag, string s)
    {
        androidLog(tag, s);
    }

    /// <summary>
    /// Spaces are removed, then each pair of hex digits becomes one byte and a pair that fails to
    /// parse becomes 0; for example "41 42" gives bytes 0x41 0x42, read as "AB" in the default
    /// encoding.
    /// </summary>
    public string HexToStr(string mHex)
    {
        mHex = mHex.Replace(" ", string.Empty);
        if (mHex.Length <= 0) return string.Empty;
        byte[] vBytes = new byte[mHex.Length / 2];
        for (int i = 0; i < mHex.Length; i += 2)
        {
            if (!byte.TryParse(mHex.Substring(i, 2), NumberStyles.HexNumber, null, out vBytes[i / 2]))
                vBytes[i / 2] = 0;
        }
        return System.Text.Encoding.Default.GetString(vBytes);
    }

    /// <summary>
    /// Reverse direction: each byte of the default-encoded string becomes two uppercase hex digits,
    /// so "AB" gives "4142".
    /// </summary>
    public string StrToHex(string mStr)
    {
        return BitConverter.ToString(Encoding.Default.GetBytes(mStr)).Replace("-", string.Empty);
    }

    /// <summary>
    /// Override to decide, from the SDK channel id, the app's channel id and the channel user id,
    /// whether login uses the hashed-id path.
    /// </summary>
    protected virtual bool IsNeedYijieMail(string chId, string myId, string userId)
    {
        //  默认不需要绑定绑定邮箱
        return false;
    }

    /// <summary>
    /// Works on UTF-8 bytes: ASCII letters and digits are copied and every other byte becomes '%'
    /// plus its lowercase hex value, so "a b" becomes "a%20b" and "é" (bytes C3 A9) becomes
    /// "%c3%a9".
    /// </summary>
    public static string ToUrlEncode(string strCode)
    {

        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(strCode); //默认是System.Text.Encoding.Default.GetBytes(str)
        Regex regKey = new Regex("^[A-Za-z0-9]+$");
        for (int i = 0; i < byStr.Length; i++)
        {
            // Each byte is turned into the char with the same code, so only single-byte ASCII
            // letters and digits can match the pattern.
            string strBy = Convert.ToChar(byStr[i]).ToString();
            if (regKey.IsMatch(strBy))
            {
                sb.Append(strBy);
            }
            else
            {
                sb.Append("%" + Convert.ToString(byStr[i], 16));
            }
        }
        return (sb.ToString());
    }
}
