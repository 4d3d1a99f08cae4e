/*
 * Connects the game to an Android login and payment SDK through P/Invoke into a native helper,
 * passing the current Java activity pointer and reaching the SDK's Java singleton via
 * AndroidJavaObject. init registers this GameObject's name and LoginResult as the login listener.
 * LoginResult parses the JSON reply, then either hashes a local passport or verifies the session
 * in LoginCheck before setting bLogined and calling DalteRen.Get91PassPort. startPay posts an
 * order and, only on an ok reply, calls startRealPay, which needs bLogined and reports to
 * PayResult. ExitResult handles the native exit answer.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Timers;
using System.Collections;
using DalsaVan;

/// <summary>
///this is the UCProxy Class
///Use this class to communicate with the android native code in UC sdk
///
///should call <code>init</code> ,<code>login</code>.
///check it <code>isLogined</code> for every command that operater the player account
/// </summary>
public class UCProxy : MonoBehaviour
{
    /// <summary>
    /// LoginCheck posts to the first URL. The second is handed to native pay and payExtend as their
    /// callback URL.
    /// </summary>
    public static string CP_LOGIN_CHECK_URL = "http://openid.game-server.example/yijie/index.php";
    public static string CP_PAY_SYNC_URL = "http://pay.game-server.example/yijie/paycallback";

    /// <summary>
    /// Besides backing Instance, mInstance supplies the GameObject name that init, quitApp and
    /// startRealPay pass to the native side, so it must be set before those calls.
    /// </summary>
    static private UCProxy mInstance;
    private AndroidJavaObject mRunActivity;
    private AndroidJavaObject mYijieSdk;

    
    /// <summary>
    /// Every native entry point takes the raw Java activity pointer first. The listener strings
    /// name methods of this class, such as ExitResult, PayResult and LoginResult.
    /// </summary>
    [DllImport("UCUnityHelper")] private static extern void exit(IntPtr context,
                            string gameObject, string listener);
    [DllImport("UCUnityHelper")] private static extern void login(IntPtr context,string customParams);
    [DllImport("UCUnityHelper")] private static extern void logout(IntPtr context, string customParams);

    [DllImport("UCUnityHelper")] private static extern void setLoginListener(IntPtr context,string gameObject,string listener);
    [DllImport("UCUnityHelper")] private static extern void charge(IntPtr context,
                                    string gameObject, string itemName,
                                    int unitPrice, int count,
                                    string callBackInfo, string callBackUrl,
                                    string payResultListener);
    [DllImport("UCUnityHelper")]
    private static extern void pay(IntPtr context,
                                    string gameObject, int unitPrice, string unitName, int count,
                                    string callBackInfo, string callBackUrl,
                                    string payResultListener);
    [DllImport("UCUnityHelper")]
    private static extern void payExtend(IntPtr context,
                                    string gameObject, int unitPrice, string unitName, string itemCode, string remain, 
                                    int count,
                                    string callBackInfo, string callBackUrl,
                                    string payResultListener);

    [DllImport("UCUnityHelper")]  private static extern void setRoleData(IntPtr context, 
                                                string roleId, string roleName, string roleLevel,
                                                string zoneId, string zoneName);
    [DllImport("UCUnityHelper")]  private static extern void setData(IntPtr context,
                                                string key, string value);

    /// <summary>
    /// Only two places set this true: LoginResult's local-passport branch and a successful
    /// LoginCheck. The login methods return early while it is true, and startRealPay does nothing
    /// while it is false.
    /// </summary>
    private bool bLogined = false;

    private SFOnlineUser user = null;

    private string str = "show result";


    public bool isLogined {
        get { return bLogined; }
    }

    /// <summary>
    ///returns the account information of the logged in user
    /// </summary>
    public SFOnlineUser userInfo {
        // Null until LoginResult gets code 1 with user info, and set back to null on code 0.
        get { return user; }
    }

    public static UCProxy Instance
    {
        get 
        {
            // An existing UCProxy found by FindObjectOfType is reused; otherwise _UCProxy is
            // created and kept across scene loads.
            if (null == mInstance) {
                mInstance = FindObjectOfType(typeof(UCProxy)) as UCProxy;
                if (mInstance == null) {
                    GameObject go = new GameObject("_UCProxy");
                    mInstance = go.AddComponent<UCProxy>();
                    DontDestroyOnLoad(go);
                }
            }
            return mInstance;            
        }
    }

    public void init()
    {
        // Must run before any login so that replies reach LoginResult. It reads mInstance, which
        // is set by going through Instance first.
        Debug.Log("YiJieSDK Awake");
        AndroidJavaObject _curActivity = RunActivity;

        setLoginListener(_curActivity.GetRawObject(), mInstance.gameObject.name, "LoginResult");
    }

    public string GetChannelid()
    {
        // Returns a fixed channel id that IsTenXunYouXiBi, processPay, startRealPay and
        // LoginResult branch on.
        return "F52F35C5A04A1876";
    }

    private AndroidJavaObject RunActivity
    {
        get
        {
            // The activity comes from the SDK object's RunActivity call and is cached after the
            // first non-null result.
            if (mRunActivity == null)
            {
                mRunActivity = YijieSdk.Call<AndroidJavaObject>("RunActivity");
            }
            return mRunActivity;
        }
    }

    private AndroidJavaObject YijieSdk
    {
        get
        {
            if (mYijieSdk == null)
            {
                AndroidJavaClass jc0 = new AndroidJavaClass("com.draridorUC.warofempire.uc.YijieSdk");
                mYijieSdk = jc0.CallStatic<AndroidJavaObject>("Instance");
            }
            return mYijieSdk;
        }
    }

    private T GetParamFromSdk<T>(string name, params object[] args)
    {
        // T must be a type AndroidJavaObject.Call can return, such as bool for the installed-app
        // checks below.
        T ret = YijieSdk.Call<T>(name, args);
        return ret;
    }

    public bool IsTenXunYouXiBi()
    {
        // The comparison uses a different fixed id from the one GetChannelid returns, so with the
        // current id this returns false.
        if (GetChannelid() == "D74620B09C2CD765")
        {
            return true;
        }
        return false;
    }

    public bool IsWXAppInstalled()
    {
        bool ret = false;
        ret = GetParamFromSdk<bool>("IsWXInstalled");
        Debug.Log("IsWXAppInstalled:" + ret);
        return ret;
    }

    public bool IsQQAppInstalled()
    {
        bool ret = false;

        ret = GetParamFromSdk<bool>("IsQQInstalled");
        Debug.Log("isQQInstalled:"+ret);
        return ret;
    }

    void Awake()
    {

    }

    /// <summary>
    ///This is a Method to Login the appliaction
    ///the result is delivered to LoginResult
    ///</summary>
    public void login()
    {
        // The activity is resolved before the logged-in check. The string passed to native login
        // is its customParams argument; loginQQ and loginWX differ only in that string. The reply
        // arrives in LoginResult.
        Debug.Log("YiJieSDK login");
        AndroidJavaObject _curActivity = RunActivity;
        if (bLogined)
        {
            Debug.Log("snowfish user already logged in");
            return;
        }

        login(_curActivity.GetRawObject(), "Login");
    }

    public void loginQQ()
    {
        Debug.Log("YiJieSDK login QQ");
        AndroidJavaObject _curActivity = RunActivity;
        if (bLogined)
        {
            Debug.Log("snowfish user already logged in");
            return;
        }

        login(_curActivity.GetRawObject(), "Loginqq");
    }

    public void loginWX()
    {
        Debug.Log("YiJieSDK login WX");
        AndroidJavaObject _curActivity = RunActivity;
        if (bLogined)
        {
            Debug.Log("snowfish user already logged in");
            return;
        }

        login(_curActivity.GetRawObject(), "Loginwx");
    }

    /// <summary>
    ///This is a Method to Logout the appliaction
    /// </summary>
    public void logout()
    {
        // There is no logged-in check here; local login state is cleared only when LoginResult
        // receives code 0.
        Debug.Log("YiJieSDK logout");
        AndroidJavaObject _curActivity = RunActivity;
        logout(_curActivity.GetRawObject(), string.Empty);

    }

    public void quitApp()
    {
        Debug.Log("YiJieSDK quitApp");
        AndroidJavaObject _curActivity = RunActivity;

        // The native exit answer arrives in ExitResult.
        exit(_curActivity.GetRawObject(), mInstance.gameObject.name, "ExitResult");
    }

    public void startPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, double chargeRate)
    {
        // Runs as a coroutine because the order must be posted and answered before native payment
        // starts.
        StartCoroutine(processPay(goodsId, goodsInfo, amount, paid_amount, uid, chargeRate));
    }

    private IEnumerator processPay(string goodsId, string goodsInfo, double amount, double paid_amount, string uid, double chargeRate)
    {
        // user must already be set by LoginResult, because its channel id is read here.
        Debug.Log("processPayYiJie , channelId:" + user.getChannelId());

        // A GUID string has 36 characters including hyphens, and its first 31 become the order id.
        // That id goes to the order server and later to native pay as callback info.
        string orderId = System.Guid.NewGuid().ToString().Substring(0, 31);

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

        string mychannelId = GetChannelid();
        // With the fixed GetChannelid value this branch is taken, so user's channel id is not
        // sent.
        if (mychannelId != null && mychannelId != string.Empty)
        {
            form.AddField("channel_id", mychannelId);
        }
        else
        {
            form.AddField("channel_id", user.getChannelId());
        }

        WWW www = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
        yield return www;

        // Only an exact ok body moves on to native payment; any other reply ends the coroutine
        // with no further action.
        if (www.isDone && www.text == "ok")
        {
            startRealPay(goodsInfo, goodsInfo, paid_amount, orderId, uid, chargeRate);
        }
    }


    public void startRealPay(String goodsId, string goodsInfo, double paid_amount, string orderId, string uid,double chargeRate)
    {
        AndroidJavaObject _curActivity = RunActivity;
        startRealPay(_curActivity, goodsId,goodsInfo, paid_amount, orderId, uid,chargeRate);
    }
    public void startRealPay(AndroidJavaObject curAct,String goodsId, string goodsInfo, double paid_amount,string orderId, string uid,double chargeRate)
    {
        // Returns silently when not logged in, so login must complete before paying.
        if (!bLogined)
        {
            Debug.Log("snowfish user not logged in");
            return;
        }
        Debug.Log("pay");
        Debug.Log("#####################");
        Debug.Log("paid_amount:" + (int)paid_amount);
        Debug.Log("goodsId:" + goodsId);
        Debug.Log("orderId:" + orderId);
        Debug.Log("CP_PAY_SYNC_URL:" + CP_PAY_SYNC_URL);

        string mychannelID = GetChannelid();

        // For these two channel ids, a fixed Chinese label replaces the product name sent to
        // native pay.
        if (mychannelID == "8C65AC643E812F5B" || mychannelID== "164B940D82A0EC42")
        {
            goodsId = "钻石";
        }

        // The price is sent as a rounded integer of hundredths; for example, 6.5 becomes 650. One
        // channel uses payExtend with an empty item code and chargeRate as text; all others call
        // pay with a count of 1.
        if (mychannelID == "164B940D82A0EC42")
        {
            payExtend(curAct.GetRawObject(), mInstance.gameObject.name, (int)Math.Round(paid_amount * 100), goodsId, string.Empty, chargeRate.ToString(),
                1, orderId, CP_PAY_SYNC_URL, "PayResult");
        }
        else
        {
            pay(curAct.GetRawObject(), mInstance.gameObject.name, (int)Math.Round(paid_amount * 100), goodsId, 1,
                orderId, CP_PAY_SYNC_URL, "PayResult");
        }
        Debug.Log("-------------------");

    }

    public void setRoleData(string roleName, string roleLevel, string zoneId, string zoneName) {
        // The zoneId argument is always replaced by 1, and the role id comes from the player's
        // GUID.
        zoneId = "1";
        string roleId = PlayerManager.instance.Player.GUID;
        AndroidJavaObject curAct = RunActivity;
        setRoleData(curAct.GetRawObject(), roleId, roleName, roleLevel, zoneId, zoneName);
    }

    private void ExitResult(string result)
    {
        Debug.Log("------------ExitResult=" + result);
        // The reply is JSON whose result and data fields are read as strings.
        SFJSONObject jSONObject = new SFJSONObject(result);

        string retCode = (string)jSONObject.get("result");
        string data = (string)jSONObject.get("data");
        // Code 1 shows the game's quit warning. Code 0 quits when data is true and only records a
        // message when data is false. Any other combination does nothing.
        if ("1" == retCode)
        {
            DalteRen.instance.ShowQuitWarningUI();
        }
        else if ("0" == retCode)
        {
            if ("true" == data)
            {
                str = "Exit result = exit success:" + data;
                Application.Quit();
            }
            else if ("false" == data)
            {
                str = "Exit result = No Provide:" + data;
            }
        }
    }

    private void PayResult(string result)
    {
        Debug.Log("snowfish ------------PayResult=" + result);
        SFJSONObject jSONObject = new SFJSONObject(result);

        string retCode = (string)jSONObject.get("result");
        string data = (string)jSONObject.get("data");

        // Only a status text is recorded for codes 0, 1 and 2; no game state changes here.
        if ("0" == retCode)
        {
            str = "pay result = pay success " + data;
        }
        else if ("1" == retCode)
        {
            str = "pay result = pay failure" + data;
        }
        else if ("2" == retCode)
        {
            str = "pay result = pay order No" + data;
        }
    }

    private void LoginResult(string result)
    {
        Debug.Log("snowfish ------------loginResult=" + result);
        SFJSONObject jSONObject = new SFJSONObject(result);

        // The result field selects the case: 0 is logout, 1 is login and 2 is failure.
        string retCode = (string)jSONObject.get("result");
        string customParams = (string)jSONObject.get("customParams");
        if ("0" == retCode)
        {
            // On logout the user is dropped, a tip is shown and CloseAppLater quits three seconds
            // later.
            str = "login result = logout" + customParams;
            user = null;

            bLogined = false; 

            Debug.Log("YiJie quit account cause quit!");
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);

            StartCoroutine(CloseAppLater());

        }
        else if ("1" == retCode)
        {
            // A login while already logged in counts as an account switch: a tip is shown and a
            // quit is scheduled, but the new user info below is still processed.
            if (bLogined)
            {
                Debug.Log("YiJie switch account cause quit!");
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);
                StartCoroutine(CloseAppLater());
            }
            
            SFJSONObject jsonUserObj = (SFJSONObject)jSONObject.get("userinfo");
            if (jsonUserObj != null)
            {
                // long.Parse throws if the id is missing or not numeric, which ends this handler
                // before user is set.
                long id = long.Parse((string)jsonUserObj.get("id"));
                string channelId = (string)jsonUserObj.get("channelid");
                string channelUserId = (string)jsonUserObj.get("channeluserid");
                string username = (string)jsonUserObj.get("username");
                string token = (string)jsonUserObj.get("token");
                string productCode = (string)jsonUserObj.get("productcode");

                user = new SFOnlineUser(id, channelId, channelUserId, username, token, productCode);
                Debug.Log("snowfish ## id:" + id + " channelId:" + channelId + " ChannelUserId:" + channelUserId + " UserName:" + username + " ProductCode:" + productCode);
                str = "login result = login success" + customParams;

                string curChannelID = GetChannelid();

                // A passport is derived locally, and isYiJieNeedBindEmail set, in three cases: the
                // channel user id is empty, it equals the channel id, or the current channel is
                // one of those listed. Otherwise LoginCheck verifies the session with the server.
                if (channelUserId == string.Empty || channelUserId == channelId || curChannelID == "tianyida" || curChannelID == "yxqun" || curChannelID == "fywang"
                    || curChannelID == "xueliyu" || curChannelID == "uucun-sony" || curChannelID == "uucun-htc")
                {
                    DalteRen.instance.isYiJieNeedBindEmail = true;

                    string passPortStr = curChannelID + DalteRen.instance.GetHardID();

                    // The passport is the MD5 of channel id plus hardware id. Each of the 16 hash
                    // bytes becomes two lowercase hex digits, giving 32 characters; for example,
                    // byte 0x0F becomes 0f.
                    MD5 md5Hash = MD5.Create();
                    byte[] data = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(passPortStr));
                    System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(data.Length * 2);
                    for (int i = 0; i < data.Length; i++)
                    {
                        sBuilder.Append(data[i].ToString("x2"));
                    }

                    passPortStr = sBuilder.ToString();

                    Debug.Log("YiJie Custom uniqe user id: " + passPortStr);

                    bLogined = true;
                    DalteRen.instance.Get91PassPort(sBuilder.ToString());
                }
                else
                {
                    StartCoroutine(LoginCheck());
                }

            }
        }
        else if("2" == retCode)
        {
            str = "login result = login failed" + customParams;

            // Allows up to three automatic retries. loginRetryTimes is only ever increased, so the
            // limit covers the whole lifetime of this component.
            if(loginRetryTimes < 3)
            {
                ++loginRetryTimes;
                login();
            }
        }

    }

    private int loginRetryTimes = 0;

    private IEnumerator CloseAppLater()
    {
        // The three-second wait keeps the tip pushed just before visible until the app quits.
        yield return new WaitForSeconds(3.0f);

        Application.Quit();
    }

    private IEnumerator LoginCheck()
    {
        WWWForm form = new WWWForm();
        // Posts the SDK id together with the URL-encoded channel user id and token.
        form.AddField("sdk", user.getChannelId());
        form.AddField("uin", ToUrlEncode(user.getChannelUserId()));
        form.AddField("sess", ToUrlEncode(user.getToken()));

        WWW www = new WWW(CP_LOGIN_CHECK_URL, form);
        yield return www;
        
        Debug.Log("LoginCheck callback:" + www.text);
        // Only an exact ok body logs the user in and passes the channel user id to Get91PassPort;
        // any other reply leaves bLogined false.
        if (www.isDone && www.text == "ok")
        {
            bLogined = true;
            DalteRen.instance.Get91PassPort(user.getChannelUserId());
        }
        else
        {
            bLogined = false;
        }
        

    }

    public static String executeHttpGet(String str)
    {
        // Blocks the calling thread until the download completes, then decodes the bytes as UTF-8.
        // Network errors surface as WebClient exceptions.
        using (System.Net.WebClient clint = new System.Net.WebClient())
        {
            byte[] temp = clint.DownloadData(str);
            return System.Text.Encoding.UTF8.GetString(temp);
        }
    }

    public string HexToStr(string mHex)
    {
        // Spaces are removed first, so 41 42 and 4142 both give bytes 0x41 and 0x42, which decode
        // as AB. An invalid pair becomes a zero byte, and an odd digit count makes the last
        // Substring throw.
        mHex = mHex.Replace(" ", "");
        if (mHex.Length <= 0)
        {
            return "";
        }

        byte[] vBytes = new byte[mHex.Length / 2];
        for (int i = 0; i < mHex.Length; i += 2)
        {
            if (!byte.TryParse(mHex.Substring(i, 2),
                               System.Globalization.NumberStyles.HexNumber, null, out vBytes[i / 2]))
            {
                vBytes[i / 2] = 0;
            }
        }

        return System.Text.Encoding.Default.GetString(vBytes);
    }

    public string StrToHex(string mStr)
    {
        // BitConverter produces uppercase pairs joined by hyphens; for example, AB gives 41-42,
        // which becomes 4142 once the hyphens are removed.
        return BitConverter.ToString(System.Text.Encoding.Default.GetBytes(mStr)).Replace("-", "");
    }

    /// <summary>
    /// 编码一个字符串
    /// </summary>
    public static string ToUrlEncode(string strCode)
    {
        // Works through the UTF-8 bytes one at a time. ASCII letters and digits are kept; every
        // other byte becomes a percent sign plus its lowercase hex value without padding. So a
        // space becomes %20, é becomes %c3%a9 and byte 0x0A becomes %a.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(strCode);
        System.Text.RegularExpressions.Regex regKey =
            new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$"); //匹配[A-Za-z0-9]的正则表达式

        for (int i = 0; i < byStr.Length; i++)
        {
            // Each byte is turned into a character on its own, so the bytes of a multi-byte
            // character fall outside the pattern and get escaped.
            string strBy = Convert.ToChar(byStr[i]).ToString();

            if (regKey.IsMatch(strBy))
            {
                sb.Append(strBy); //符合条件则字符串赋值
            }
            else
            {
                sb.Append("%" + Convert.ToString(byStr[i], 16));
            }
        }

        return sb.ToString();
    }



}
