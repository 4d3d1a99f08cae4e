/*
 * Bridges the game to a native Android login and payment plugin through P/Invoke calls and Java
 * calls on the current Unity activity. Login runs in stages: the SDK reports through LoginResult,
 * the adapter posts the returned session to a check URL, and OnCustomLoaded sets the static
 * bLogined flag only when the reply is "ok", then resets the game connection. Role, level and
 * server events are sent as JSON through setData, using a CocUserData instance that NewUserData
 * refreshes from the current player on each read. Pay and exit requests go out with the listener
 * names PayResult and ExitResult. YijiePlatform adds a lazily created singleton, and
 * YijieRuyouText routes text input through the proxy for one channel.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Conf;
using Gof;
using NordaNor;

namespace NordaNor
{
public abstract class YijieAdapter : IPlatform
{
    /// <summary>
    /// PlayerPrefs key under which one channel's login methods store cLoginNone, cLoginQQ or
    /// cLoginWx.
    /// </summary>
    public const string cYxbKey = "YouXiBi";

    public const int cLoginNone = -1;
    public const int cLoginQQ = 0;
    public const int cLoginWx = 1;

    /// <summary>
    /// Game object name handed to the native side as the receiver of pay callbacks.
    /// </summary>
    const string cYijieName = "YijieAdapter";
    const string cQuitFuncName = "ExitResult";
    const string PackName = "com.draridorYijie.warofempire";
    const string SdkName = "YijieSdk";


    public static string PAYTYPE_PAY = "pay";
    public static string PAYTYPE_CHARGE = "charge";
    public static string PAYTYPE_PAY_EXTEND = "payextend";

    /// <summary>
    /// Counts automatic re-login attempts after failures. LoginResult resets it to zero on success
    /// and raises it to cMaxRetryTimes for one channel, which stops retries there.
    /// </summary>
    private int loginRetryTimes = 0;
    public static int cMaxRetryTimes = 3;
    public static string CP_LOGIN_CHECK_URL  = "http://sdk-test.example:5555/cp/user/paylog/checkLoginP";
    public static string CP_PAY_CHECK_URL = "http://sdk-test.example:5555/cp/user/paylog/get?orderId=";
    public static string CP_PAY_SYNC_URL = "http://sdk-test.example:5555/cp/user/paylog/sync";

    #region Yijie SDK:

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void exit(IntPtr context, string gameObject, string listener);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void onCreate_listener(IntPtr context, string gameObject, string listener);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void login(IntPtr context, string customParams);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void logout(IntPtr context, string customParams);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void charge(IntPtr context, string gameObject,
                                      string itemName, int unitPrice, int count,
                                      string callBackInfo, string callBackUrl, string payResultListener
    );

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void pay(IntPtr context, string gameObject,
                                   int unitPrice, string unitName, int count,
                                   string callBackInfo, string callBackUrl, string payResultListener
    );

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void payExtend(IntPtr context, string gameObject,
                                   int unitPrice, string unitName, string itemCode, string remain, int count,
                                   string callBackInfo, string callBackUrl, string payResultListener
                                        );

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void setRoleData(IntPtr context,
                                           string roleId, string roleName, string roleLevel, string zoneId, string zoneName
    );

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void setData(IntPtr context, string key, string value);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void setLoginListener(IntPtr context, string gameObject, string listener);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern void extend(IntPtr context, string data, string gameObject, string listener);

    [DllImport ("gangaOnlineUnityHelper")]
    private static extern bool isMusicEnabled(IntPtr context);

    #endregion

    /// <summary>
    /// Role fields serialized into every role event. partyName and the creation-time fields are
    /// never refreshed, so they go out with their initial values.
    /// </summary>
    private class CocUserData
    {
        public string roleId = string.Empty;
        public string roleName = string.Empty;
        public string roleLevel = string.Empty;
        public string zoneId = string.Empty;
        public string zoneName = string.Empty;
        public string vip = string.Empty;
        public string partyName = "无帮派";
        public string roleCTime = string.Empty;
        public string roleLevelMTime = "-1";

        /// <summary>
        /// zoneId is overwritten by NewUserData on each read. roleCTime and roleLevelMTime keep the
        /// values set here.
        /// </summary>
        public CocUserData()
        {
            zoneId = "1";
            roleCTime = "13578";
            roleLevelMTime = "-1";
        }
    }

    /// <summary>
    /// Returns null when there is no PlayerManager or the player has no GUID, so every caller bails
    /// out before login data exists. Otherwise it reuses one cached instance and overwrites only
    /// the five role and zone fields. vip, and a level written by CocRoleLevelup, stay until the
    /// next read replaces them.
    /// </summary>
    private CocUserData NewUserData
    {
        get
        {
            if (null == PlayerManager.instance)
            {
                return null;
            }

            PlayerData player = PlayerManager.instance.Player;
            if (string.IsNullOrEmpty (player.GUID)) {
                return null;
            }

            if (mUserData == null) {
                mUserData = new CocUserData ();
            }

            mUserData.roleId = player.GUID;
            mUserData.roleName = player.GetNickName ();
            mUserData.roleLevel = player.GetLevel ().ToString ();
            mUserData.zoneId = player.SERVER_ID.ToString ();
            mUserData.zoneName = player.SERVER_NAME;
            return mUserData;
        }
    }

    /// <summary>
    /// Sends the "enterServer" event after refreshing vip from the player's vip cost, then also
    /// pushes the five basic role fields through setRoleData.
    /// </summary>
    public void CocSetRoleData()
    {
        CocUserData newData = NewUserData;
        if (newData == null) {
            return;
        }

        int vipLv = Conf.BaseConf<VipConfManager> .Instance.GetVipLevel (PlayerManager.instance.Player.vip.cost);
        newData.vip = vipLv.ToString ();

        SFJSONObject data = new SFJSONObject ();
        data.put ("roleId", newData.roleId);
        data.put ("roleName", newData.roleName);
        data.put ("roleLevel", newData.roleLevel);
        data.put ("zoneId", newData.zoneId);
        data.put ("zoneName", newData.zoneName);
        data.put ("vip", newData.vip);
        data.put ("partyName", newData.partyName);
        data.put ("roleCTime", newData.roleCTime);
        data.put ("roleLevelMTime", newData.roleLevelMTime);
        setData (Sdk.GetRawObject (), "enterServer", data.toString ());
        setRoleData (Sdk.GetRawObject (), newData.roleId, newData.roleName, newData.roleLevel, newData.zoneId, newData.zoneName);
    }

    /// <summary>
    /// Sends the same payload under four event keys in a row: create, level up, enter server and
    /// role login.
    /// </summary>
    public void CocCreateRole()
    {
        CocUserData newData = NewUserData;
        if (newData == null) {
            return;
        }

        int vipLv = Conf.BaseConf<VipConfManager> .Instance.GetVipLevel (PlayerManager.instance.Player.vip.cost);
        newData.vip = vipLv.ToString ();

        SFJSONObject data = new SFJSONObject();
        data.put("roleId", newData.roleId);
        data.put("roleName", newData.roleName);
        data.put("roleLevel", newData.roleLevel);
        data.put("zoneId", newData.zoneId);
        data.put("zoneName", newData.zoneName);
        data.put("vip", newData.vip);
        data.put("partyName", newData.partyName);
        data.put("roleCTime", newData.roleCTime);
        data.put("roleLevelMTime", newData.roleLevelMTime);
        setData(Sdk.GetRawObject(), "createrole", data.toString());
        setData(Sdk.GetRawObject(), "levelup", data.toString());
        setData(Sdk.GetRawObject(), "enterServer", data.toString());
        setData(Sdk.GetRawObject(), "loginGameRole", data.toString());
    }

    /// <summary>
    /// 角色进入游戏
    /// </summary>
    public void CocEnterServer()
    {
        // Unlike CocSetRoleData, this does not recompute vip. It sends whatever vip the cached
        // CocUserData last held, which is empty until a vip-updating method has run.
        CocUserData newData = NewUserData;
        if(newData == null) {
            return;
        }

        SFJSONObject data = new SFJSONObject();
        data.put("roleId", newData.roleId);
        data.put("roleName", newData.roleName);
        data.put("roleLevel", newData.roleLevel);
        data.put("zoneId", newData.zoneId);
        data.put("zoneName", newData.zoneName);
        data.put("vip", newData.vip);
        data.put("partyName", newData.partyName);
        data.put("roleCTime", newData.roleCTime);
        data.put("roleLevelMTime", newData.roleLevelMTime);
        setData(Sdk.GetRawObject(), "enterServer", data.toString());
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="lv">Lv.</param>
    public void CocRoleLevelup(int lv)
    {
        CocUserData newData = NewUserData;
        if (newData == null) {
            return;
        }

        // Overrides the level that NewUserData just copied from the player, so the event carries
        // the level passed in.
        newData.roleLevel = lv.ToString ();

        SFJSONObject data = new SFJSONObject();
        data.put("roleId", newData.roleId);
        data.put("roleName", newData.roleName);
        data.put("roleLevel", newData.roleLevel);
        data.put("zoneId", newData.zoneId);
        data.put("zoneName", newData.zoneName);
        data.put("vip", newData.vip);
        data.put("partyName", newData.partyName);
        data.put("roleCTime", newData.roleCTime);
        data.put("roleLevelMTime", newData.roleLevelMTime);
        setData(Sdk.GetRawObject(), "levelup", data.toString());
    }

    /// <summary>
    /// 退出服务器
    /// </summary>
    public void CocExitServer()
    {
        SFJSONObject data = new SFJSONObject();
        data.put("gamemoneyname", Conf.LangMappingKeys.RT_DIAMOND);
        setData(Sdk.GetRawObject(), "exitServer", data.ToString());
    }

    public void ShowBaiduAnnoucement ()
    {
        setData (Sdk.GetRawObject (), "showInfo", null);
    }

    /// <summary>
    /// The channel id is read from the Java SDK object through SdkProxy, not from the native
    /// plugin.
    /// </summary>
    public string GetChannelid()
    {
        string channelId = "-1";
        channelId = GetParamFromSdk<string>("GetChannelId");
        return channelId;
    }

    public bool IsSupportChannelId(string id)
    {
        string channelId = GetChannelid();
        if (id.Equals(channelId))
            return true;
        return false;
    }

    public void QuitApp ()
    {
        // The native exit dialog answers by calling ExitResult on this object, so that method name
        // must stay in step with cQuitFuncName.
        exit (Sdk.GetRawObject (), gameObject.name, cQuitFuncName);
    }

    public void YijieLogin()
    {
        if (bLogined)
            return;
        login(Sdk.GetRawObject(), "Login");
    }

    /// <summary>
    /// For one channel the chosen login kind is saved in PlayerPrefs before login starts. LoginWX
    /// differs only in the value saved and in passing "Loginwx" as the custom parameter.
    /// </summary>
    public void LoginQQ()
    {
        if (bLogined)
            return;
        if ("D74620B09C2CD765" == GetChannelid())
        {
            PlayerPrefs.SetInt(cYxbKey, cLoginQQ);
        }
        login(Sdk.GetRawObject(), "Login");
    }

    public void LoginWX()
    {
        if (bLogined)
            return;
        if ("D74620B09C2CD765" == GetChannelid())
        {
            PlayerPrefs.SetInt(cYxbKey, cLoginWx);
        }
        login(Sdk.GetRawObject(), "Loginwx");
    }

    /// <summary>
    /// The login listener must be registered before base initialization runs, so that login results
    /// reach LoginResult.
    /// </summary>
    public override void CocInit(Action dlg)
    {
        base.name = cYijieName;
        SdkInit ();
        base.CocInit(dlg);
    }


    public override void CocLogin()
    {
    }

    /// <summary>
    /// Prefers the channel id reported by the SDK and falls back to the logged-in user's channel
    /// id. If both are null or empty, no channel_id field is added.
    /// </summary>
    protected override void SetFormCustomParameter(Hashtable form)
    {
        base.SetFormCustomParameter(form);
        string channelId = GetChannelid();
        if(string.IsNullOrEmpty(channelId) && user != null)
            channelId = user.getChannelId();
        if(!string.IsNullOrEmpty(channelId))
            form.Add("channel_id", channelId);
    }

    public void CocLogout()
    {
        if (!bLogined) {
            return;
        }
        // Resets the saved login kind for that channel so the next login starts without a
        // remembered choice.
        if ("D74620B09C2CD765" == GetChannelid())
        {
            PlayerPrefs.SetInt(cYxbKey, cLoginNone);
        }
        logout (Sdk.GetRawObject (), string.Empty);
    }

    public override void CocStartSdkPay(string package_id, string productId, string productName,
                                        double productOrignalPrice, double productPrice, string uid
    )
    {
        base.CocStartSdkPay(package_id, productId, productName, productOrignalPrice, productPrice, uid);
    }

    /// <summary>
    /// Every path returns 0. The real outcome arrives later in PayResult. desc carries the server's
    /// answer to the order request and must equal the lower-cased name of ServerErrorCode.OK; any
    /// other text is shown to the player as a tip.
    /// </summary>
    protected override int CocPay(string orderId, string package_id,
                                  string productId, string productName, int productOrignalPrice, int productPrice,
                                  string uid, string desc)
    {
		if (!bLogined) {
			return 0;
		}
        if (ServerErrorCode.OK.ToString().ToLower() != desc)
        {
            DalteRen.instance.popupTips.PushTip(desc);
            return 0;
        }
		
		string callBackUrl = AssetsHelper.Instance.SvConfig.platformCf.yijie_pay_sync_url;
        // Prices are whole units scaled by 100 for the SDK. For example, a productPrice of 6 is
        // sent as 600.
        int price = productPrice * 100;
        
        // One channel uses payExtend, which also takes the package id as the item code and a fixed
        // remain value of "1". Every other channel uses pay. Both send a count of 1 and pass
        // orderId as the callback info.
        if ("8DD43FECE77A64DE" == GetChannelid())
        {
            string itemCode = package_id;
            string reamin = "1";
            payExtend(Sdk.GetRawObject(), cYijieName, price, productName, itemCode, reamin,
                1 , orderId, callBackUrl, "PayResult");
        }
        
        else
        {
            pay(Sdk.GetRawObject(), cYijieName, price, productName, 1,
                orderId, callBackUrl, "PayResult");
        }
        
        return 0;
    }

    public override List<PayData> PaySolutions
    {
        get 
        {
            // Built once and cached, holding a single mode-1 entry.
            if (null == mSolutions)
            {
                mSolutions = new List<PayData>() { new PayData() { mode = 1, alias = "易接支付" } };
            }
            return mSolutions;
        }
    }

    #region pay
    /// <summary>
    /// Called by the native plugin with JSON that has "result" and "data" fields. Result codes 0, 1
    /// and 2 map to success, failure and order messages. Any other code logs only the raw string.
    /// Nothing here changes game state.
    /// </summary>
    void PayResult(string result)
    {
        Debug.Log("------------PayResult=" + result);
        SFJSONObject json = new SFJSONObject(result);
        string resultCode = (string)json.get("result");
        string data = (string)json.get("data");
        string dataStr = string.Empty;

        if ("0".Equals(resultCode))
        {
            dataStr = "pay result = pay success " + data;
        }
        else if ("1".Equals(resultCode))
        {
            dataStr = "pay result = pay failure" + data;
        }
        else if ("2".Equals(resultCode))
        {
            dataStr = "pay result = pay order No" + data;
        }
        if (! string.IsNullOrEmpty(dataStr))
        {
            Debug.Log(dataStr);
        }
    }
    #endregion pay
    
    #region login
    /// <summary>
    /// Receives every login-listener event. Result "0" is a logout, "1" a successful SDK login and
    /// "2" a failure.
    /// </summary>
    void LoginResult(string result)
    {
        Debug.Log("------------loginResult=" + result);
        SFJSONObject json = new SFJSONObject(result);
        string resultCode = (string)json.get("result");
        string customParams = (string)json.get("customParams");
        string dataStr = string.Empty;
        if ("0".Equals(resultCode))
        {
            dataStr = "login result = logout" + customParams;
            // On logout the user is cleared. In debug mode bLogined is left as it was, so a debug
            // session stays logged in. DoLogout then decides between closing the app and logging
            // in again.
            user = null;
			if (! isDebug)
				bLogined = false;
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);
            DoLogout();
        }
        else if ("1".Equals(resultCode))
        {
            loginRetryTimes = 0;
            SFJSONObject userdata = (SFJSONObject)json.get("userinfo");
            if (userdata != null)
            {
                // long.Parse throws when "id" is missing or not numeric, which aborts the rest of
                // the handler, including LoginCheck.
                long id = long.Parse((string)userdata.get("id"));
                string channelId = (string)userdata.get("channelid");
                string channelUserId = (string)userdata.get("channeluserid");
                if ("F52F35C5A04A1876" == channelId)//豌豆荚 
                {
                    string key = "_wdj";
                    // The suffix is found case-insensitively, but the original string is cut. For
                    // example, "abc123_WDJ" gives index 6 and becomes "abc123".
                    int index = channelUserId.ToLower().IndexOf(key);
                    if (index != -1)
                        channelUserId = channelUserId.Substring(0, index);
                }
                string username = (string)userdata.get ("username");

                string token = (string)userdata.get("token");
                string productcode = (string)userdata.get("productcode");
                user = new SFOnlineUser(id, channelId, channelUserId, username, token, productcode);
                Debug.Log("## id:" + id + " channelId:" + channelId + " ChannelUserId:" + channelUserId + " UserName:"
                          + username + " ProductCode:" + productcode);
            }
            dataStr = "login result = login success" + customParams;
            //用户登录成功 可继续执行游戏流程
            LoginCheck();
        }
        else if ("2".Equals(resultCode))
        {
            dataStr = "login result = login failed" + customParams;

            if ("D74620B09C2CD765" == GetChannelid())
            {
                loginRetryTimes = cMaxRetryTimes;
            }
            // With cMaxRetryTimes at 3, up to three automatic retries follow the first failure.
            // The counter is only reset by a successful login.
            if (loginRetryTimes < cMaxRetryTimes)
            {
                loginRetryTimes ++;
                YijieLogin();
            }
            //用户登录失败
        }
        if (! string.IsNullOrEmpty(dataStr))
        {
            Debug.Log(dataStr);
        }
    }

    /// <summary>
    /// In debug mode login is accepted without the server check and without the role push and
    /// reconnect done in OnCustomLoaded. Otherwise it posts the product code, channel id and
    /// URL-encoded user id and token to the configured check URL. The reply is delivered to
    /// OnCustomLoaded through the mDownloadDlg delegate.
    /// </summary>
    private void LoginCheck()
    {
		if (isDebug) {
			bLogined = true;
			return;
		}

        WWWForm form = new WWWForm ();

        form.AddField ("app", user.getProductCode());
        form.AddField ("sdk", user.getChannelId());
        form.AddField ("uin", ToUrlEncode(user.getChannelUserId()));
        form.AddField ("sess", ToUrlEncode(user.getToken()));

        string loginCheckUrl = AssetsHelper.Instance.SvConfig.platformCf.yijie_login_check_url;
        Gof.Singleton<DalsaVan.FileDownloadManager>.Instance.AddFile(loginCheckUrl, form, this, "LoginCheck");
        mDownloadDlg = OnCustomLoaded;
    }

    void OnCustomLoaded(string fName, string text)
    {
        string url = AssetsHelper.Instance.SvConfig.platformCf.yijie_login_check_url;
        // Replies for other downloads are ignored, and the delegate stays set for the login reply.
        if(!url.Equals(fName))
        {
            return;
        }
        // Only the exact text "ok" counts as a passed check. Any other reply, including an empty
        // one, leaves the player logged out.
        if(!string.IsNullOrEmpty(text) && "ok".Equals(text))
        {
            bLogined = true;
			CocUserData cud = NewUserData;
			if (cud != null) {
				SFJSONObject gameInfo = new SFJSONObject();
				gameInfo.put("roleId", cud.roleId);
				gameInfo.put("roleName", cud.roleName);
				gameInfo.put("roleLevel", cud.roleLevel);
				gameInfo.put("zoneId", cud.zoneId);
				gameInfo.put("zoneName", cud.zoneName);
				setRoleData (Sdk.GetRawObject (), cud.roleId, cud.roleName, cud.roleLevel, cud.zoneId, cud.zoneName);
				setData (Sdk.GetRawObject (), "gameinfo", gameInfo.ToString());
			}

            // After role data is pushed, the socket is closed and player data reset before the
            // passport request starts, so the session is rebuilt under the newly checked account.
            DalteRen.instance.CloseSocket();
            DalteRen.instance.ReinitPlayerData();
            
            DalteRen.instance.Get91PassPort(user.getChannelUserId());
        }
        else
        {
            bLogined = false;
        }
        mDownloadDlg = null;
    }
    #endregion login

    #region exit
    /// <summary>
    /// Result "0" comes from the SDK's own exit dialog: data "true" quits and "false" means the
    /// player dismissed it. Result "1" means the SDK has no dialog, so the game shows its own
    /// confirmation with DalteRen.GameQuit as the callback.
    /// </summary>
    void ExitResult(string result)
    {
        Debug.Log("------------ExitResult=" + result);
        SFJSONObject json = new SFJSONObject(result);
        string resultCode = (string)json.get("result");
        string data = (string)json.get("data");

        if ("0".Equals(resultCode))
        {
            if (data.Equals("true"))
            {
                Application.Quit();
            }
            else if (data.Equals("false"))
            {
				//关闭sdk自定义退出框，不需添加处理
            }
        }
        else if ("1".Equals(resultCode))
        {
            DalteRen.instance.dialogUI.InitComplex(
                new DialogUI.deResult(DalteRen.GameQuit),
                Conf.LangMappingKeys.WM_QUITWARNING, Conf.LangMappingKeys.DC_Prompt,
                Conf.LangMappingKeys.DC_OK, Conf.LangMappingKeys.DC_CANCEL, false);
        }
    }

    private struct OderId
    {
        public int retry;
        public string orderId;
    }
    public System.Collections.ArrayList orderIds = new System.Collections.ArrayList();

    public SFOnlineUser user;
    /// <summary>
    /// Static, so the login state is shared by every adapter instance and every YijiePlatform
    /// subclass.
    /// </summary>
    public static bool bLogined = false;
    /// <summary>
    /// When true, login skips the server check and a logout from the SDK does not clear bLogined.
    /// </summary>
    public bool isDebug = false;

    /// <summary>
    /// Without the gameplay config entry, or with MultiAccount off, the app closes after a delay.
    /// Otherwise the game clears the session, starts a new SDK login and loads the "Login" scene.
    /// </summary>
    void DoLogout()
    {
        Debug.Log("SdkProxy quit account cause quit!");
        DalteRen.instance.popupTips.PushTip(
            Conf.LangMappingKeys.SCM_CloseAppTip);
        Conf.GameplayConfManager.BaiduData baidu = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<Conf.GameplayConfManager.BaiduData>();
        if (baidu == null || !baidu.MultiAccount)
        {
            StartCoroutine(CloseAppLater());
            return;
        }

        bLogined = false;
        string channelUserId = PlayerManager.instance.Player.DT_ID;
        DalteRen.instance.CloseSocket();
        DalteRen.instance.ReinitPlayerData();
        login(Sdk.GetRawObject(), "Login");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
    }

    /// <summary>
    /// The two-second wait gives the tip pushed by DoLogout time to be seen. After
    /// Application.Quit, the activity's RestartApplication method is called.
    /// </summary>
    protected IEnumerator CloseAppLater()
    {
        yield return new WaitForSeconds(2.0f);
        Application.Quit();
        Sdk.Call("RestartApplication");
    }

    //转码
    public static string ToUrlEncode(string strCode)
    {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(strCode);          //默认是System.Text.Encoding.Default.GetBytes(str)
        System.Text.RegularExpressions.Regex regKey = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$");
        for (int i = 0; i < byStr.Length; i++)
        {
            string strBy = Convert.ToChar(byStr[i]).ToString();
            if (regKey.IsMatch(strBy))
            {
                //是字母或者数字则不进行转换                
                sb.Append(strBy);
            }
            else
            {
                sb.Append(@"%" + Convert.ToString(byStr[i], 16));
            }
        }
        return (sb.ToString());
    }
    #endregion exit
    #region SDKAPI protected

    void SdkInit()
    {
        setLoginListener(Sdk.GetRawObject(), cYijieName, "LoginResult");
    }

    public void InitYijieSdk()
    {
    }

    /// <summary>
    /// Logs the tag and value of an init reply. Only a tag of "success" is reported as success.
    /// </summary>
    void InitResponse(string result)
    {
        Debug.Log("------------InitResponse=" + result);
        SFJSONObject json = new SFJSONObject(result);
        string tag = (string)json.get("tag");
        string value = (string)json.get("value");
        Debug.Log("tag:" + tag + " value:" + value);
        if (tag.Equals("success"))
        {
            Debug.Log("init 成功");
        }
        else
        {
            Debug.Log("init 失败");
        }
    }


    /// <summary>
    /// Caches UnityPlayer.currentActivity. Its raw pointer is the context argument of every native
    /// plugin call.
    /// </summary>
    private AndroidJavaObject Sdk
    {
        get
        {
            if (null == mSdk)
            {
                AndroidJavaClass rawImp = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                mSdk = rawImp.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return mSdk;
        }
    }

    /// <summary>
    /// SdkProxy caches its object on first use, so new names only take effect if this runs before
    /// the first SdkProxy or GetChannelid call. A null or empty activity name keeps the current
    /// one.
    /// </summary>
    public void InitSdk(string pkName, string sdkName, string atyName = null)
    {
        mPackageName = pkName;
        mSdkName = sdkName;
        if (!string.IsNullOrEmpty(atyName))
        {
            mActivityImpName = atyName;
        }
    }

    protected AndroidJavaObject RunActivity
    {
        get
        {
            if (null == mRunActivity)
            {
                // Calls the proxy method named by mActivityImpName, which is "RunActivity" by
                // default, and caches the returned object.
                mRunActivity = SdkProxy.Call<AndroidJavaObject>(mActivityImpName);
            }
            return mRunActivity;
        }
    }

    protected AndroidJavaObject SdkProxy
    {
        get
        {
            if (null == mSdkProxy)
            {
                // The Java class name is mPackageName and mSdkName joined by a dot. Its static
                // method named by mSdkInstanceName returns the object that later calls go to.
                string strFomat = "{0}.{1}";
                string str = string.Format(strFomat, mPackageName, mSdkName);

                AndroidJavaClass javaClass = new AndroidJavaClass(str);
                mSdkProxy = javaClass.CallStatic<AndroidJavaObject>(mSdkInstanceName);
            }
            return mSdkProxy;
        }
    }

    protected T GetParamFromSdk<T>(string name, params object[] args)
    {
        T result = SdkProxy.Call<T>(name,args);
        return result;
    }
    #endregion SDKAPI protected

    private CocUserData mUserData = null;
    private AndroidJavaObject mSdk = null;
    private AndroidJavaObject mRunActivity = null;
    private AndroidJavaObject mSdkProxy = null;
    private string mPackageName = "com.draridorYijie.warofempire";
    private string mSdkName = "YijieSdk";
    private string mSdkInstanceName = "Instance";
    private string mActivityImpName = "RunActivity";
    public const string RunActivityKey = "RunActivity";
    protected YijieAdapter() 
    {
    }

}

/// <summary>
/// Adds a lazily created singleton, obtained from UISingletonManager for the concrete type T.
/// </summary>
public abstract class YijiePlatform<T> : YijieAdapter where T: MonoBehaviour
{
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

    protected YijiePlatform()
    {
    }

    static YijiePlatform()
    {
    }

    /// <summary>
    /// Reports the manager's own created state, not whether _instance has been fetched yet.
    /// </summary>
    public static bool IsCreated
    {
        get
        {
            return UISingletonManager.IsCreated;
        }
    }

    static private T _instance = null;
}

/// <summary>
/// Turns off direct editing on the attached UIInput. For one channel, clicks ask the proxy for text
/// and feed the reply into the input.
/// </summary>
public class YijieRuyouText : MonoBehaviour {

    private UIInput txtInput = null;

	void Start() {
        txtInput = GetComponent<UIInput>();
        if(null != txtInput)
        {
            txtInput.enabled = false;
        }
	}

    public void OnClick()
    {
        // Stops quietly when the current proxy is not a YiJieProxyV3.
        YiJieProxyV3 proxy = YiJieProxyV3.Current as YiJieProxyV3;
        if (null == proxy)
        {
            return;
        }
        if("A2BBC8248C05D7C7" == proxy.GetChannelid())
        {
            proxy.RuyouInput(OnRuyouInputReceived);
        }
    }

    void OnRuyouInputReceived(string msg)
    {
        if(null == txtInput)
        {
            return;
        }
        // Sets the text first and then raises onSubmit with the same message, so listeners see the
        // input already filled.
        txtInput.text = msg;
        if (null != txtInput.onSubmit)
        {
            txtInput.onSubmit(msg);
        }
    }

}

}// namespace NordaNor
