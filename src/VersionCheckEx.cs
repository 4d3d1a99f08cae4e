/*
 * Drives the startup sequence before the "Start" scene: loading the server gateway config, an
 * optional client version check, and the server announcement. Update runs a state machine on
 * mStatus; some states move on by themselves one frame later, while others wait for a download
 * callback, a coroutine or a dialog click. The gateway JSON, from
 * LuaFramework.LuaGateway.sGatewayText or a FileDownloadManager download answered through
 * OnFileDownloadFinished, is copied into AssetsHelper's ServerConfig and the global gameplay
 * configs. The version check compares the bundle version with one chosen from an XML file; when
 * the server's is newer, it shows a dialog whose click path opens the package URL and quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SgJson;
using System;
using Conf;
using CocData;
using DalsaVan;

public class VersionCheckEx : UnityEngine.MonoBehaviour, DalsaVan.IFileDownload
{
    /// <summary>
    /// Result of the last version check; OnDialogClick uses it to pick what the dialog button does.
    /// </summary>
    public enum State
    {
        Unchecked,
        NewVersion,
        WWWError,
        NoVersion,
        LatestVersion
    }
    const string VSplit = "-";
    const string XmlSuffix = ".xml";

    public const string NdVersion = "version";
    public const string NdApk = "address";

    /// <summary>
    /// Deserialized from the version XML; each history entry has the form "from-to", linking a
    /// client version to the version it should move to.
    /// </summary>
    public class VersionData
    {
        public string version = string.Empty;
        public string apkurl = string.Empty;
        public List<string> history;

        public void UpdateAllVersions(string ver)
        {
            var ipos = 0;
            var count = 0;
            var oldStr = string.Empty;
            for (; ipos < history.Count; ipos++)
            {
                oldStr = history[ipos];
                count = oldStr.IndexOf(VSplit);
                // Keeps everything up to and including the first "-" and replaces the rest; for
                // example, "1.0-1.1" with ver "1.2" becomes "1.0-1.2", and an entry without "-"
                // becomes just ver.
                history[ipos] = oldStr.Substring(0, count + 1) + ver;
            }
        }

        public void AddVersion(string ver)
        {
            bool find = false;
            for (int i = 0; i < history.Count; ++i)
            {
                // The first entry beginning with ver is reset to "ver-ver"; if there is none,
                // "ver-ver" is appended, so at most one entry changes.
                if (history[i].StartsWith(ver))
                {
                    history[i] = ver + "-" + ver;
                    find = true;
                    break;
                }
            }

            if (!find)
            {
                history.Add(ver + "-" + ver);
            }
        }
    }

    /// <summary>
    /// Filled from the gateway JSON by field name and kept in GameDataLoader.sGateway.
    /// </summary>
    public class GatewayRef
    {
        public int code = 0;

        public string snsUrl = string.Empty;
        public int socketPort = 0;
        public string socketIp = string.Empty;
        public string order_url = string.Empty;
        public string iosValidatingUrl = string.Empty;
        public string gameConfigUrl = string.Empty;
    }

    /// <summary>
    /// Filled from the UpdateServerUrl response; its fields are then copied one by one into
    /// ServerConfig.
    /// </summary>
    class ServerData
    {
        public string snsUrl = string.Empty;
        public string socketUrl = string.Empty;
        public string orderUrl = string.Empty;
        public string gameDataUrl = string.Empty;
        public string gameConfigUrl = string.Empty;
    }

    public ServerAnnounceLog serverAnnounce;
    public ServerAgreementUI serverAgreement;

    bool mIsSiteIdSet = false;

    public GameObject m_DialogRoot;
    public UILabel m_DialogLblMessage;
    public UILabel m_DialogLblButton;

    /// <summary>
    /// Steps of the Update state machine; the waiting states do nothing in Update and are left by
    /// callbacks or coroutines.
    /// </summary>
    public enum WwwSt
    {
        None,
        Version,
        Newest,
        Waiting,
        UpdateUrl,
        WaitingUrl,
        Downloading,
        WaitSiteId,
        GetGateway,
        WaitGateway,
        CheckVersion,
        WaitCheckVersion,
        StartGame,
        ShowAnnounce
    }

    State mCurrentState = State.Unchecked;
    bool needCheck;          // 是否需要检测客户端版本


    WwwSt mStatus = WwwSt.None;
    VersionData mRecvData = null;

    private void Awake()
    {
    }

    private void OnBuiltInStringComplete()
    {
    }

    private void Start()
    {
        InitDlgs();

        // Starts the chain UpdateUrl, WaitSiteId, GetGateway, which Update walks through at one
        // state per frame.
        mStatus = WwwSt.UpdateUrl;
        // Registers the ObjectData parser before any JSON reflection in this class runs.
        JsonDataReflector.Instance.RegisterCustomParser(typeof(ObjectData), JsonTypesManager.DeserializeObjectData);
    }

    private void Update()
    {
        switch (mStatus)
        {
            case WwwSt.None:
                break;
            case WwwSt.Version:      // 版本信息下载完毕
                break;

            case WwwSt.Newest:          //用户点击更新  
                // LoadNewestVersion moves to Downloading only once mRecvData is set; until then it
                // stays at Newest and runs again each frame.
                LoadNewestVersion();
                break;
            case WwwSt.Waiting:        // 版本比较正在等待服务器的返回
                break;
            case WwwSt.UpdateUrl:
                mStatus = WwwSt.WaitSiteId;
                break;
            case WwwSt.WaitSiteId:
                mStatus = WwwSt.GetGateway;
                break;
            case WwwSt.GetGateway:
                // While in GetGateway, every frame calls LoadGatewayFile until it moves mStatus
                // on.
                LoadGatewayFile();
                break;
            case WwwSt.Downloading:
                // Cleared first so the URL is opened only once before the game quits.
                mStatus = WwwSt.None;
                Application.OpenURL(mRecvData.apkurl);
                DalteRen.GameQuit(true);
                break;
            case WwwSt.CheckVersion:
                // When autoUpdate is 0 or below, the version check is skipped and the announcement
                // comes next.
                needCheck = AssetsHelper.Instance.SvConfig.autoUpdate > 0 ? true : false;
                if (needCheck)
                {
                    mStatus = WwwSt.WaitCheckVersion;
                    StartCoroutine(LoadVersion());
                }
                else
                {
                    mStatus = WwwSt.StartGame;
                }
                break;
            case WwwSt.WaitCheckVersion:
                break;
            case WwwSt.StartGame:
                mStatus = WwwSt.ShowAnnounce;
                break;
            case WwwSt.ShowAnnounce:
                // When serverAnnounce closes, it fires EvtOnUiClosed, which InitDlgs hooked to
                // OnAnnounceClosed.
                serverAnnounce.Init();
                mStatus = WwwSt.None;
                break;
            default:
                break;
        }
    }

    void OnDialogClick()
    {
        // 循环检查链接
        switch (mCurrentState)
        {
            // The dialog button follows the last check: quit on Unchecked, go to download on
            // NewVersion, reload the "VersionCheck" scene on a failed fetch, and otherwise
            // continue to the announcement.
            case State.Unchecked:
                DalteRen.GameQuit(true);
                break;
            case State.NewVersion:
                mStatus = WwwSt.Newest;
                break;
            case State.WWWError:
                Application.LoadLevel("VersionCheck");
                break;
            case State.NoVersion:
                mStatus = WwwSt.StartGame;
                break;
            case State.LatestVersion:
                mStatus = WwwSt.StartGame;
                break;
        }
    }

    public void SetSiteId(int siteId)
    {
        // Stores the site id in the platform config and clears the eventOnGetSiteId fields of the
        // three proxies.
        PlatformConfig.SITE_ID sid = (PlatformConfig.SITE_ID)siteId;
        AssetsHelper.Instance.SvConfig.platformCf.site_id = sid;
        mIsSiteIdSet = true;
        VkGameProxy.instance.eventOnGetSiteId = null;
        MaGameProxy.instance.eventOnGetSiteId = null;
        OkGameProxy.instance.eventOnGetSiteId = null;
    }

    State AndroidXmlDecode(WWW ckWww)
    {
        State state = State.Unchecked;

        string latestVersion = null;
        string curVersion = null;
        int decs = 0;

        // An empty WWW error means the fetch succeeded; otherwise the dialog shows a failed-check
        // message.
        if (string.IsNullOrEmpty(ckWww.error))
        {
            try
            {
                curVersion = AssetsHelper.Instance.SvConfig.platformCf.bundleVersion;
                string xmlTxt = ckWww.text;
                mRecvData = CocUIUtility.MonoXmlToObject<VersionData>(xmlTxt);

                // Picks the target version for the current bundle version and falls back to the
                // XML's version field.
                latestVersion = GetServerVersion(mRecvData, curVersion);

                curVersion = curVersion.ToLower();
                latestVersion = latestVersion.ToLower();

                // Both strings are lowercased first; a positive result means the server version is
                // higher and shows the new-version dialog.
                decs = VersionCompare(latestVersion, curVersion);
                if (decs > 0)
                {
                    m_DialogRoot.SetActive(true);
                    m_DialogLblMessage.text = Conf.LangMappingKeys.VC_MSG_NEW_VERSION;

                    m_DialogLblButton.text = Conf.LangMappingKeys.VC_BTN_NEW_VERSION;
                    state = State.NewVersion;
                }
                else
                {
                    state = State.LatestVersion;
                }
            }
            catch (System.Exception exs)
            {
                // Any parse or compare failure, including a non-numeric version part, is shown as
                // a fetch error with the exception text.
                m_DialogRoot.SetActive(true);
                m_DialogLblMessage.text = exs.Message;

                m_DialogLblButton.text = Conf.LangMappingKeys.VC_BTN_FAILD_CHECK_VERSION;
                state = State.WWWError;
            }
        }
        else
        {
            m_DialogRoot.SetActive(true);
            m_DialogLblMessage.text = Conf.LangMappingKeys.VC_MSG_FAILD_CHECK_VERSION;

            m_DialogLblButton.text = Conf.LangMappingKeys.VC_BTN_FAILD_CHECK_VERSION;
            state = State.WWWError;
        }

        return state;
    }

    //检查版本号  
    IEnumerator LoadVersion()
    {
        PlatformConfig pCfg = null;

        WWW versionLookup = null;
        string vUrl = string.Empty;

        mCurrentState = State.Unchecked;

        {
            pCfg = AssetsHelper.Instance.SvConfig.platformCf;

            mCurrentState = State.Unchecked;
            m_DialogRoot.SetActive(false);

            // A random number from 10 to 999 is added as the query, so each request URL differs.
            vUrl = pCfg.versionCheckUrl + "?" + UnityEngine.Random.Range(10, 1000);
            versionLookup = new WWW(vUrl);
            yield return versionLookup;
            mCurrentState = AndroidXmlDecode(versionLookup);
            // NewVersion and WWWError leave mStatus at WaitCheckVersion, so only the dialog click
            // moves on from there.
            switch (mCurrentState)
            {
                case State.Unchecked:
                    break;
                case State.NewVersion:
                    break;
                case State.WWWError:
                    break;
                case State.NoVersion:
                    mStatus = WwwSt.StartGame;
                    break;
                case State.LatestVersion:
                    mStatus = WwwSt.StartGame;
                    break;
            }
        }
    }

    UnityEngine.WWWForm CreateForm()
    {
        // Returns null when no gateway URL is set; otherwise the form posts the platform, site id
        // and bundle version.
        WWWForm form = null;
        ServerConfig svCfg = AssetsHelper.Instance.SvConfig;
        if (!String.IsNullOrEmpty(svCfg.gateway))
        {
            form = new UnityEngine.WWWForm();
            form.AddField("plat", "android");
            form.AddField("site_id", ServerConfig.IntSiteID);
            form.AddField("ver", svCfg.platformCf.bundleVersion);
        }

        return form;
    }

    void LoadGatewayFile()
    {
        string str = LuaFramework.LuaGateway.sGatewayText;
        
        // Gateway text left by LuaGateway is used once and then cleared, which skips the download.
        if (!string.IsNullOrEmpty(str))
        {
            OnGatewayLoaded(str);
            LuaFramework.LuaGateway.sGatewayText = null;
            return;
        }

        ServerConfig svCfg = AssetsHelper.Instance.SvConfig;
        // With no gateway URL, mStatus stays at GetGateway and this runs again on the next frame.
        if(string.IsNullOrEmpty(svCfg.gateway))
        {
            return;
        }

        WWWForm form = CreateForm();

        // This object is the IFileDownload callback, so OnFileDownloadFinished finishes this step.
        FileDownloadManager.Instance.AddFile(svCfg.gateway, form, this, "gateway");
        mStatus = WwwSt.WaitGateway;
    } 

    /// <summary>
    /// Posts the gateway form directly with WWW; the config is replaced only when the fetch has no
    /// error, and CheckVersion follows either way.
    /// </summary>
    IEnumerator LoadGateway()
    {
        WWW gatewayWww = null;
        WWWForm form = null;

        ServerConfig svCfg = AssetsHelper.Instance.SvConfig;
        mStatus = WwwSt.WaitGateway;

        if (!String.IsNullOrEmpty(svCfg.gateway))
        {
            form = CreateForm();

            gatewayWww = new WWW(svCfg.gateway, form);
            yield return gatewayWww;
            if (string.IsNullOrEmpty(gatewayWww.error))
            {
                Hashtable gwHash = RuntimeJSON.jsonDecode(gatewayWww.text) as Hashtable;
                ReplaceServerConfig(gwHash);
            }
        }
        else
        {
            yield return null;
        }
        mStatus = WwwSt.CheckVersion;
    }

    void LoadNewestVersion()
    {
        if (null == mRecvData)
        {
            mStatus = WwwSt.Newest;
            return;
        }

        mStatus = WwwSt.Downloading;
    }

    /// <summary>
    /// Returns the part after the first "-" of the first history entry that starts with preStr
    /// followed by "-"; preStr "1.2.0" and history ["1.1.0-1.3.0", "1.2.0-1.4.0"] give "1.4.0".
    /// With no match, or an empty tail, data.version is used.
    /// </summary>
    string GetServerVersion(VersionData data, string preStr)
    {
        string ver = string.Empty;
        foreach (var item in data.history)
        {
            if (item.StartsWith(preStr + VSplit))
            {
                ver = item.Substring(item.IndexOf(VSplit) + 1);
                break;
            }
        }

        if (string.IsNullOrEmpty(ver))
        {
            ver = data.version;
        }

        return ver;
    }

    /// <summary>
    /// Posts the site id and bundle version to absoluteUrl; on error it returns to UpdateUrl, and
    /// on success it copies the returned service URLs into ServerConfig and moves to WaitSiteId.
    /// </summary>
    IEnumerator UpdateServerUrl()
    {
        ServerConfig svCfg = AssetsHelper.Instance.SvConfig;

        WWW upWww = null;
        WWWForm form = null;

        form = new UnityEngine.WWWForm();
        form.AddField("server_id", (int)svCfg.platformCf.site_id);
        form.AddField(NdVersion, svCfg.platformCf.bundleVersion);

        upWww = new WWW(svCfg.absoluteUrl, form);
        mStatus = WwwSt.WaitingUrl;
        yield return upWww;
        if (!string.IsNullOrEmpty(upWww.error))
        {
            mStatus = WwwSt.UpdateUrl;
            upWww = null;
            yield return null;
        }
        else
        {

            // 读取数据，更新到本地
            Hashtable svHash = RuntimeJSON.jsonDecode(upWww.text) as Hashtable;

            VersionCheckEx.ServerData svDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<VersionCheckEx.ServerData>(svHash);
            svCfg.snsCf.snsUrl = svDt.snsUrl;
            svCfg.socketCf.socketIp = svDt.socketUrl;
            svCfg.platformCf.order_url = svDt.orderUrl;

            svCfg.platformCf.gameDataUrl = svDt.gameDataUrl;
            svCfg.gameConfigUrl = svDt.gameConfigUrl;

            mStatus = WwwSt.WaitSiteId;
        }
    }

    void InitDlgs()
    {
        // Subscribed once here and removed in OnAnnounceClosed, so the handler runs only once.
        serverAnnounce.EvtOnUiClosed += OnAnnounceClosed;
    }

    void OnAnnounceClosed(int result)
    {
        serverAnnounce.EvtOnUiClosed -= OnAnnounceClosed;

        Application.LoadLevel("Start"); 
    }

    void OnAgreementClosed(int result)
    {
    }

    /// <summary>
    /// Returns 1 if svStr is higher, -1 if it is lower and 0 if they are equal, comparing the
    /// numbers from GetVersionNum.
    /// </summary>
    public static int VersionCompare(string svStr, string curStr)
    {
        int ret = 0;
        int svVa = 0;
        int curVa = 0;

        svVa = GetVersionNum(svStr);
        curVa = GetVersionNum(curStr);

        if (svVa == curVa)
        {
            ret = 0;
        }
        else
        {
            ret = svVa > curVa ? 1 : -1;
        }

        return ret;
    }

    //格式 0.0.0
    public static int GetVersionNum(string ver)
    {
        string[] chSplit = new string[]{".", VSplit};
        int sVersion = 0;
        // Splits on "." and "-" and drops empty parts; each part becomes one base-100 digit, so
        // "1.2.3" gives (1*100+2)*100+3 = 10203. Versions compare correctly only when they have
        // the same number of parts, each under 100: "1.2" gives 102, but "1.2.0" gives 10200.
        string[] sections = ver.Split(chSplit, System.StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i<sections.Length;i++)
        {
            sVersion *= 100;
            // int.Parse throws on a non-numeric part.
            sVersion += int.Parse(sections[i]);
        }
        
        return sVersion;
    }

    public static void ReplaceServerConfig(Hashtable srcHs)
    {
        ServerConfig cf = AssetsHelper.Instance.SvConfig;

        // sGateway is set before the code check, so it holds the parsed response even when the
        // rest is skipped.
        GameDataLoader.sGateway = JsonDataReflector.Instance.getCustomObjectFromJsonData<VersionCheckEx.GatewayRef>(srcHs);
        Conf.GatewayConfig ccGateway = JsonDataReflector.Instance.getCustomObjectFromJsonData<Conf.GatewayConfig>(srcHs);
        // A missing GatewayConfig or a nonzero code leaves ServerConfig and the language setting
        // unchanged.
        if(null == ccGateway || 0 != ccGateway.code)
        {
            return;
        }

        // 忽略安装包中提供的域名
        JsonDataReflector.Instance.CopySameFieldsFromHastable(cf, srcHs);
        // Matching field names are copied into each nested config as well as the top level.
        JsonDataReflector.Instance.CopySameFieldsFromHastable(cf.socketCf, srcHs);
        JsonDataReflector.Instance.CopySameFieldsFromHastable(cf.snsCf, srcHs);
        JsonDataReflector.Instance.CopySameFieldsFromHastable(cf.platformCf, srcHs);

        // 服务器配置多语言会导致当前语言失效
        FixedLocalstorage(ccGateway);
    }

    static void FixedLocalstorage(Conf.GatewayConfig ccGateway)
    {
        if(string.IsNullOrEmpty(ccGateway.languages))
        {
            Debug.LogError("Please set right languages, the server config without key {languages}!");
            return;
        }

        // A null result from the conversion means the list could not be parsed.
        int[] arLangs = CocUIUtility.ConvertServerStringToIntArray(ccGateway.languages);
        if(null == arLangs)
        {
            Debug.LogError("Please set right languages, " + ccGateway.languages);
            return;
        }
        // PlayerPrefs.GetInt returns 0 when no language is saved; a saved language that is not in
        // arLangs is replaced with the first one, so arLangs [2, 5] and a saved 3 store 2.
        int curLang = PlayerPrefs.GetInt("language");
        if (Array.IndexOf(arLangs, curLang) == -1)
        {
            PlayerPrefs.SetInt("language", arLangs[0]);
        }
    }

    #region IFileDownload
    public void OnFileDownloadFinished(string fName, string text, byte[] bts, object args)
    {
        // A null byte array counts as failure; the gateway is not applied and mStatus stays at
        // WaitGateway.
        if (null == bts)
        {
            Debug.LogError("down load file failed!" + fName);
            return;
        }
        OnGatewayLoaded(text);
    }
    #endregion

    void OnGatewayLoaded(string text)
    {
        Hashtable gwHash = RuntimeJSON.jsonDecode(text) as Hashtable;
        ReplaceServerConfig(gwHash);

        // Pushes the same gateway hashtable into the global gameplay configs after ServerConfig is
        // updated.
        Conf.BaseConf<Conf.GameplayConfManager>.Instance.SetGlobalConfigs(gwHash);

        mStatus = WwwSt.CheckVersion;
    }

    // IOS 审核需要
    public void OnLoadProfession()
    {
        // 审核账号
        string defaultUUid = "<REVIEW_DEVICE_UUID>";

        // Saves a fixed device id, then leaves for the "Start" scene the same way closing the
        // announcement does.
        LocalStorageUtility.Instance.SaveDeviceToLocals(defaultUUid);

        // 退出公告界面, 进入菜单
        OnAnnounceClosed(0);
    }

    public void OnLoadNew()
    {
        // A new random Guid is saved as the device id, then the "Start" scene loads through
        // OnAnnounceClosed.
        string uuid = System.Guid.NewGuid().ToString();
        LocalStorageUtility.Instance.SaveDeviceToLocals(uuid);

        // 退出公告界面, 进入菜单
        OnAnnounceClosed(0);
    }
}
