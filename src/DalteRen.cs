using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Conf;
using DalsaVan;
using NordaNor;
using JPush;

public class DalteRen : MonoBehaviour
{
    public const string WM_NetError_Pre = "WM_NetError_";
    public const int EN_CODE = 254;
    private static DalteRen _instance = null;
    public static DalteRen instance {
        get {
            return _instance;
        }
    }
    public UIPanel DebugPanel;
    public EditMode EditMode;
    public UILabel txtTemplateName;
    public bool HasChangedUT = false;
    public bool SnsLoginSuccess;
    public bool isEditMode;
    public DialogUI dialogUI;
    public BuyResUpgradeEmpireUI buyResUpEmpireUI;
    public ActivityInfoUI activityInfoUI;
    public InvitationCodeUI InvitationCodeUi;
    public PopupTips popupTips;
    public PopupAchievementUI popupAchievement;
    public LevelupAnimation levelupAnimation;
    public ShopItemDatabase.ItemBase mTreasure;
    public ChoosePayUI ChoosePayUi;
    private bool IsDestroied;
    public GameObject feedBack;
    public static UILabel log;
    private bool isWorldBattle;

    public static bool hasGetCachedConfigs = false;
    private static List<string> sRecord = new List<string>();
    public static bool isQh360SwitchAccount = false;
    public static bool isPPSSwitchAccount = false;

    private void Awake()
    {   
        if (null != _instance)
        {
            IsDestroied = true;
            Destroy( this.gameObject );
            return;
        }
        _instance = this;
        DontDestroyOnLoad( this.gameObject );       

        Check();

        DebugPanel.gameObject.SetActive(false);
        HasChangedUT = false;

        SetPlatformButtons();
        InitJPushSdk();

        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id) {
            //91
            case PlatformConfig.SITE_ID.ND91:
            #if UNITY_ANDROID
                Nd91Proxy.Instance.init (Get91PassPort, CancelLogin);
            #endif
                break;

            case PlatformConfig.SITE_ID.KAISA91:
            #if UNITY_ANDROID
                    Nd91Proxy.Instance.init(Get91PassPort, CancelLogin);
            #endif
                break;

            case PlatformConfig.SITE_ID.G_FAN:
                GfanProxy.instance.startGfanLogin ();
                break;

            case PlatformConfig.SITE_ID.QH360:
            #if UNITY_ANDROID
            if (isQh360SwitchAccount) {
                SDK360Proxy.instance.switchAccount();
            }
            else {
                SDK360Proxy.instance.init360SDK (true);
            }
            #endif
            break;

            case PlatformConfig.SITE_ID.PPS:
                if (isPPSSwitchAccount)
                {
                    SDKPpsProxy.instance.switchAccount();
                }
                else
                {
                    SDKPpsProxy.instance.initPpsSDK(1);
                }
                break;

            case PlatformConfig.SITE_ID.MZ_GAME:
            #if UNITY_ANDROID
                    MzGameProxy.instance.login();
            #endif   
                break;

            case PlatformConfig.SITE_ID.OK_GAME:
            #if UNITY_ANDROID
                    OkGameProxy.instance.login();
            #endif
                break;

            case PlatformConfig.SITE_ID.VK_GAME:
            #if UNITY_ANDROID
                    VkGameProxy.instance.login();
            #endif
                break;
            case PlatformConfig.SITE_ID.MA_GAME:
            #if UNITY_ANDROID
                    MaGameProxy.instance.login();
            #endif
                break;
            case PlatformConfig.SITE_ID.YI_JIE:
                break;
            case PlatformConfig.SITE_ID.UC:
                InitUcSdkLogin();
                break;
            default:
                break;
        }

        System.Action onInitCallback = null;
        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id) {
            case PlatformConfig.SITE_ID.YI_JIE:
            case PlatformConfig.SITE_ID.Yijie_Fennetix_01:
                onInitCallback = OnYijieInitSuccess;
                break;
        }
        PlatformFactory.Instance.InitPlatform (onInitCallback);

        log = GameObject.Find("Log").GetComponent<UILabel>();
        log.gameObject.SetActive(false);

        //global sns logic down
        isYiJieNeedBindEmail = false;

        //keep the screen awake
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void SetPlatformButtons()
    {
        bool bIsSupportQQWX = false;
        PlatformConfig.SITE_ID siteId = ServerConfig.SiteID;
        switch (siteId) {
        case PlatformConfig.SITE_ID.YI_JIE:
        case PlatformConfig.SITE_ID.Yijie_Fennetix_01:
            {
                YijieAdapter yijiePorxy = IPlatform.Current as YijieAdapter;
                if(null!= yijiePorxy)
                {
                    bIsSupportQQWX = yijiePorxy.IsSupportChannelId("D74620B09C2CD765");
                    if(!bIsSupportQQWX)
                    {
                        bIsSupportQQWX = yijiePorxy.IsSupportChannelId("F64D801F9C555C7C");
                    }
                }
            }
            break;
        }

        bool use_ygp3_sdk = false;
        if (siteId == PlatformConfig.SITE_ID.YING_YONG_BAO)
        {
            use_ygp3_sdk = true;
        }

        if (null != this.btnLogin91)
        {
            btnLogin91.SetActive(false);
        }
        if( null != this.btnBaiduLogin)
        {
            btnBaiduLogin.SetActive(false);
        }
        if (bIsSupportQQWX || use_ygp3_sdk) {
            btnLoginGP3.SetActive (true);
            btnLoginQQ.SetActive (true);
            btnLoginWX.SetActive (true);
        } else {
            btnLoginGP3.SetActive(false);
            btnLoginQQ.SetActive(false);
            btnLoginWX.SetActive(false);
        }

        if (bIsSupportQQWX)
        {
            GameObject buttonParont = btnLoginQQ.transform.parent.gameObject;
            buttonParont.SetActive(true);

            if(btnLoginGP3 != btnLoginQQ)
            {
                btnLoginGP3.SetActive(false);
            }
        }

        if(use_ygp3_sdk)
        {
            GameObject buttonParont = btnLoginQQ.transform.parent.gameObject;
            buttonParont.SetActive(false);

            setLoginBtnEnable(false);
        }

    }

    private void InitJPushSdk()
    {
        if(    ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Offical 
            && CocUIUtility.sUseYijieSdkForE333 )
        {
            JPushProxy.Instance.InitJPushSdk();
        }
    }

    public void OnBaiduLoginClick()
    {
        YijieAdapter yijiePorxy = IPlatform.Current as YijieAdapter;
        if(null != yijiePorxy)
        {
            yijiePorxy.YijieLogin();
        }
    }

    void OnYijieInitSuccess()
    {
        bool bSupportQQWX = false;
        bool bSupportBaidu = false;
        YijieAdapter yijieProxy = IPlatform.Current as YijieAdapter;
        if(null != yijieProxy)
        {
            bSupportQQWX = yijieProxy.IsSupportChannelId("D74620B09C2CD765");
            bSupportBaidu = yijieProxy.IsSupportChannelId("A15DC579667D6DA6");
        }
        if (bSupportQQWX == false && bSupportBaidu == false)
        {
            if(null!= yijieProxy)
            {
            yijieProxy.YijieLogin ();
            }
        }

        if(bSupportBaidu)
        {
            if(null!= yijieProxy)
            {
            yijieProxy.ShowBaiduAnnoucement();
            }
            btnBaiduLogin.SetActive(true);
        }

        if(bSupportQQWX)
        {
            SetPlatformButtons();

            AutoLoginYouXiBi(yijieProxy);
        }
    }

    public void LoginQQ()
    {
        PlatformConfig.SITE_ID siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        switch (siteId) {
        case PlatformConfig.SITE_ID.YI_JIE:
        case PlatformConfig.SITE_ID.Yijie_Fennetix_01:
        {
            YijieAdapter yijieProxy = IPlatform.Current as YijieAdapter;
            if(null!= yijieProxy)
            {
                    yijieProxy.LoginQQ();
                }
                break;
        }
        case PlatformConfig.SITE_ID.YING_YONG_BAO:
            if (IPlatform.Current is GP3Proxy) {
                setLoginBtnEnable(false);
                (IPlatform.Current as GP3Proxy).LoginQQ();
            }
            break;
        }
    }

    public void LoginWX()
    {
                PlatformConfig.SITE_ID siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        switch (siteId) {
            case PlatformConfig.SITE_ID.YI_JIE:
            case PlatformConfig.SITE_ID.Yijie_Fennetix_01:
                {
                    YijieAdapter yijieProxy = IPlatform.Current as YijieAdapter;
                    if(null!= yijieProxy)
                    {
                        yijieProxy.LoginWX();
                    }
                    break;
                }
            case PlatformConfig.SITE_ID.YING_YONG_BAO:
                if (IPlatform.Current is GP3Proxy) {
                    setLoginBtnEnable(false);
                    (IPlatform.Current as GP3Proxy).LoginWX();
                }
                break;
        }
    }

    public void SetLoginVisualButtons(bool isSupportQQ, bool isSupportWX)
    {
        btnLoginGP3.SetActive(true);
        btnLoginQQ.SetActive(isSupportQQ);
        btnLoginWX.SetActive(isSupportWX);

        GameObject buttonParont = btnLoginQQ.transform.parent.gameObject;
        buttonParont.SetActive(true);
        UICenterGrid grid = buttonParont.GetComponent<UICenterGrid>();
        if (null != grid) {
            grid.repositionNow = true;
        }
    }

    public void setLoginBtnEnable(bool b)
    {
        BoxCollider col = btnLoginGP3.GetComponent<BoxCollider>();
        col.enabled = b;
    }

    public GameObject btnLogin91;
    public GameObject btnBaiduLogin;
    public bool isYiJieNeedBindEmail;

    public void Set91Login()
    {
        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id) {
            //91
            case PlatformConfig.SITE_ID.ND91:
            #if UNITY_ANDROID
                Nd91Proxy.Instance.login ();
            #endif
            break;

            case PlatformConfig.SITE_ID.KAISA91:
            #if UNITY_ANDROID
                Nd91Proxy.Instance.login();
            #endif
            break;

            case PlatformConfig.SITE_ID.G_FAN:
            GfanProxy.instance.startGfanLogin ();
            break;

            case PlatformConfig.SITE_ID.QH360:
            #if UNITY_ANDROID
            SDK360Proxy.instance.init360SDK (true);
            #endif
            break;

            case PlatformConfig.SITE_ID.PPS:
                SDKPpsProxy.instance.initPpsSDK(1);
                break;

            case PlatformConfig.SITE_ID.MZ_GAME:
            #if UNITY_ANDROID
            MzGameProxy.instance.login();
            #endif
            break;

            case PlatformConfig.SITE_ID.OK_GAME:
            #if UNITY_ANDROID
            OkGameProxy.instance.login();
            #endif 
            break;
            case PlatformConfig.SITE_ID.VK_GAME:
            #if UNITY_ANDROID
            VkGameProxy.instance.login();
            #endif
            break;
            case PlatformConfig.SITE_ID.MA_GAME:
            #if UNITY_ANDROID
            MaGameProxy.instance.login();
            #endif
            break;
        case PlatformConfig.SITE_ID.UC:
            InitUcSdkLogin();
            break;
        default:
            break;
        }
        if (null != this.btnLogin91)
        {
            btnLogin91.SetActive(false);
        }
    }
    
    public GameObject btnLoginGP3;
    public GameObject btnLoginQQ;
    public GameObject btnLoginWX;

    private void InitUcSdkLogin() {
        UCProxy.Instance.init();
        UCProxy.Instance.login();
    }

    public void CancelLogin(string info)
    {
        if (null != this.btnLogin91)
        {
            btnLogin91.SetActive(true);
        }
       
        btnLoginQQ.SetActive(false);
        btnLoginWX.SetActive(false);
    }

    public void Get91PassPort(string info)
    {
        if (null != this.btnLoginQQ ) {
            btnLoginQQ.SetActive (false);
        }
        if (null != this.btnLoginWX ) {
            btnLoginWX.SetActive (false);
        }
        if( null != this.btnBaiduLogin)
        {
            btnBaiduLogin.SetActive(false);
        }

        Debug.LogError ("Get91PassPort " + info);

        if (null != UserIDEditor.sInstance && !string.IsNullOrEmpty(UserIDEditor.sInstance.UserID)) {
            info = UserIDEditor.sInstance.UserID;
        }
        
        PlayerManager.instance.Player.DT_ID = info;
        GUID91 = info;
        Application.LoadLevel ("Login");
    }

    public string GUID91;

    void Start()
    {
        DalsaVan.LocalStorageUtility.Instance.SaveInstallIDToKeychain();

        PlayerManager.instance.Player.DT_ID = GetHardID();

        GridExceptionSprite.instance.SetExceptionType<RecAchArrowRoot>();

        if (!IsDestroied)
        {
            NSSnsProxy.SnsReceived callback = new NSSnsProxy.SnsReceived(snsReceived);
            NSSnsProxy.Instance.addListener(callback, true);     
        }
       
        if( PlayerPrefs.HasKey("DebugKey") )
        {
            dtID = PlayerPrefs.GetString("DebugKey");
        }

        ClearAllNotification();

        if (ServerConfig.SiteID == PlatformConfig.SITE_ID.YING_YONG_BAO) {
        }
        else if (!AssetsHelper.Instance.SvConfig.useAgentAccount)
        {
            Application.LoadLevel("Login");
        }
        NSSnsEvent.sOnEncodeTrigger += OnSetSnsSendTime;
        NSSnsEvent.sDlgIsTargetNull = WOEUtility.IsDelegateTargetIsNull;
    }


    void OnDestroy()
    {
        if (!IsDestroied && NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this); 
        }
        if (_instance == this)
        {
            NSSnsEvent.sOnEncodeTrigger -= OnSetSnsSendTime;
            _instance = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isInResetMode) {
                if (ServerConfig.SiteID == PlatformConfig.SITE_ID.ND91 ||
                    ServerConfig.SiteID == PlatformConfig.SITE_ID.KAISA91) {
                        #if UNITY_ANDROID
                        AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject obj_Activity = cls_Unity.GetStatic<AndroidJavaObject>("currentActivity");
                        obj_Activity.Call("gameExit");
                        #endif
                }
            }

            if (ServerConfig.SiteID == PlatformConfig.SITE_ID.QH360) {
                #if UNITY_ANDROID
                SDK360Proxy.instance.quitApp ();
                #endif
            } else if (ServerConfig.SiteID == PlatformConfig.SITE_ID.JALVOLIA) {
                #if UNITY_ANDROID
                SDKJalvoliaProxy.instance.quitApp ();
                #endif
            } else if (ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE ||
                       ServerConfig.SiteID == PlatformConfig.SITE_ID.Yijie_Fennetix_01) {
                YijieAdapter yijieProxy = IPlatform.Current as YijieAdapter;
                if(null!= yijieProxy)
                {
                    yijieProxy.QuitApp ();
                }
            } else  if (ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Offical) {
                if( CocUIUtility.sUseYijieSdkForE333 )
                {
                    E333Proxy.Instance.quitApp ();
                }
            } else if (ServerConfig.SiteID == PlatformConfig.SITE_ID.UC) {
                UCProxy.Instance.quitApp();
            } else if (ServerConfig.SiteID == PlatformConfig.SITE_ID.Android_Bamen) {
                dialogUI.InitComplex (GameQuit, LangMappingKeys.OM_LOGOUT_MSG, LangMappingKeys.OM_LOGOUT, LangMappingKeys.OM_LOGOUT, LangMappingKeys.DC_CANCEL, false);
            }
            if (ServerConfig.SiteID == PlatformConfig.SITE_ID.G_FAN || ServerConfig.SiteID == PlatformConfig.SITE_ID.PPS) {
                instance.dialogUI.InitComplex(OnQuitEscape, LangMappingKeys.GetString("WM_QUITWARNING"));
            }
        }
    }

    public void ShowQuitWarningUI()
    {
        instance.dialogUI.InitComplex(OnQuitEscape, LangMappingKeys.GetString("WM_QUITWARNING"));
    }

    void OnQuitEscape(bool ret)
    {
        if( ret )
        {
            GameQuit( true );
        }
    }

    void OnApplicationPause(bool pause)
    {
        if( instance.isEditMode )
        {
            return;
        }

        if (pause == false)
        {
            if (SnsGameManager.instance != null)
            {
                SocketMessageCenter.instance.SetReconnect();
            }
            else
            {
                SocketMessageCenter.instance.CheckSocketStatus();
            }

            ClearAllNotification();
        }
        else 
        {
            if (SnsGameManager.instance != null)
            {
                SnsGameManager.instance.QuitSave(false);
            }
            SendAllNotification();
        }
        print ("OnApplicationPause " + pause);

        if (null != IPlatform.Current && IPlatform.Current is YYBProxy && pause == false) {
            (IPlatform.Current as YYBProxy).CheckLoginSucceed ();
        }
    }
    public void CreateRequestSocket()
    {
        SocketMessageCenter.instance.CreateRequestSocket (PlayerManager.instance.Player.GUID, PlayerManager.instance.Player.GetNickName ());
    }

    public void CloseSocket()
    {
        SocketMessageCenter.instance.clearSocket();
        SocketMessageCenter.instance.Destory();
    }

    public void JoinChatGuild()
    {
        //join guild chat
        if (PlayerManager.instance.Player.GuildInfo.HasGuild)
        {
            NewChatManagerV2.instance.GetNewGuildMsgRecord();
        }
    }

    public void SendWorldChat()
    {
        //send cmd 30020
        protocol.c2s.Ccmd30020 data = new protocol.c2s.Ccmd30020();

        SocketMessageCenter.instance.SendWorldChat(data);
    }

    public void RequestArmy(int current, int max)
    {
        SendSoliderRequestEvent sendSoliderRequestEvent = new SendSoliderRequestEvent();
        sendSoliderRequestEvent.SetRequestData(current, max);
        NSSnsProxy.Instance.addToSendQueue(sendSoliderRequestEvent);
    }

    public void BuildingDeal(int buildingId, int level, Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20001 data = new protocol.c2s.Ccmd20001();
        data.a_action = 1;
        if (resourceNum < 0)
        {
            data.a_action = 2;
        }
        int gold = 0;
        int food = 0;
        if (resourceType == Resource.RESOURCE_Gold)
        {
            gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            food = Math.Abs(resourceNum);
        }
        data.b_id = buildingId;
        data.c_level = level;
        data.d_gold = gold;
        data.e_food = food;

        SocketMessageCenter.instance.SendBuildingDeal(data);
    }

    public void SoldierDeal(int soldierId, int level, Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20002 data = new protocol.c2s.Ccmd20002();
        data.a_action = 1;
        if (resourceNum < 0)
        {
            data.a_action = 2;
        }
        int gold = 0;
        int food = 0;
        if (resourceType == Resource.RESOURCE_Gold)
        {
            gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            food = Math.Abs(resourceNum);
        }
        data.b_id = soldierId;
        data.c_level = level;
        data.d_gold = gold;
        data.e_food = food;

        SocketMessageCenter.instance.SendSoldierDeal(data);
    }

    public void ResearchDeal(int researchId, int level, Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20003 data = new protocol.c2s.Ccmd20003();
        data.a_action = 1;
        if (resourceNum < 0)
        {
            data.a_action = 2;
        }
        int gold = 0;
        int food = 0;
        if (resourceType == Resource.RESOURCE_Gold)
        {
            gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            food = Math.Abs(resourceNum);
        }
        data.b_id = researchId;
        data.c_level = level;
        data.d_gold = gold;
        data.e_food = food;

        SocketMessageCenter.instance.SendResearchDeal(data);
    }

    public void BattleLoot(int curGold, int curFood)
    {
        protocol.c2s.Ccmd20004 data = new protocol.c2s.Ccmd20004();
        data.a_gold = Math.Abs(curGold);
        data.b_food = Math.Abs(curFood);

        SocketMessageCenter.instance.SendBattleLoot(data);
    }

    public void ShopGot(Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20005 data = new protocol.c2s.Ccmd20005();
        data.a_gold = 0;
        data.b_food = 0;

        if (resourceType == Resource.RESOURCE_Gold)
        {
            data.a_gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            data.b_food = Math.Abs(resourceNum);
        }
        SocketMessageCenter.instance.SendShopGot(data);
    }

    public void NoviceTaskGot(int achiId, Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20006 data = new protocol.c2s.Ccmd20006();
        data.a_id = achiId;
        data.b_gold = 0;
        data.c_food = 0;
        if (resourceType == Resource.RESOURCE_Gold)
        {
            data.b_gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            data.c_food = Math.Abs(resourceNum);
        }

        SocketMessageCenter.instance.SendNoviceTaskGot(data);
    }

    public void FindOpponentCost(int townLevel, int costGold)
    {
        protocol.c2s.Ccmd20007 data = new protocol.c2s.Ccmd20007();
        data.a_townLevel = Convert.ToInt16(townLevel);
        data.b_gold = Math.Abs(costGold);
        data.c_food = 0;

        SocketMessageCenter.instance.SendFindOpponentCost(data);
    }

    public void DailyLoginReward(int day, int gold, int food)
    {
        protocol.c2s.Ccmd20008 data = new protocol.c2s.Ccmd20008();
        data.a_day = Convert.ToInt16(day);
        data.b_gold = Math.Abs(gold);
        data.c_food = Math.Abs(food);

        SocketMessageCenter.instance.SendDailyLoginReward(data);
    }

    public void ResourceCollect(int buildingId, int level, Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20009 data = new protocol.c2s.Ccmd20009();
        data.a_id = buildingId;
        data.b_level = level;
        data.c_gold = 0;
        data.d_food = 0;
        if (resourceType == Resource.RESOURCE_Gold)
        {
            data.c_gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            data.d_food = Math.Abs(resourceNum);
        }

        SocketMessageCenter.instance.SendResourceCollect(data);
    }

    public void RewardInMailGot(Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20010 data = new protocol.c2s.Ccmd20010();
        data.a_gold = 0;
        data.b_food = 0;

        if (resourceType == Resource.RESOURCE_Gold)
        {
            data.a_gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            data.b_food = Math.Abs(resourceNum);
        }

        SocketMessageCenter.instance.SendRewardInMailGot(data);
    }

    public void CreateEmpireCost(Resource resourceType, int resourceNum)
    {
        protocol.c2s.Ccmd20011 data = new protocol.c2s.Ccmd20011();
        data.a_gold = 0;
        data.b_food = 0;

        if (resourceType == Resource.RESOURCE_Gold)
        {
            data.a_gold = Math.Abs(resourceNum);
        }
        else if (resourceType == Resource.RESOURCE_Food)
        {
            data.b_food = Math.Abs(resourceNum);
        }

        SocketMessageCenter.instance.SendCreateEmpireCost(data);
    }

    public void UpdateSoldierVal(int curVol, int totalVol)
    {
        UpdateSoldierVolEvent updateSoldierEvent = new UpdateSoldierVolEvent();
        updateSoldierEvent.setData(curVol, totalVol);
        NSSnsProxy.Instance.addToSendQueue(updateSoldierEvent);
    }

    public void GetLoginServerTime()
    {
        GetServerTSEvent getLoginTimeEvent = new GetServerTSEvent();
        getLoginTimeEvent.setData();
        NSSnsProxy.Instance.addToSendQueue(getLoginTimeEvent);
    }

    public void OnApplicationQuit()
    {
        CloseSocket();

        if( instance.isEditMode )
        { return; }

        if (SnsGameManager.instance != null)
        {
            if (Conf.BaseConf<GameplayConfManager>.Instance.GetConfField("sendCmdcallWhenQuitGame") > 0
                && SnsGameManager.instance.ToMode == GameMode.MODE_Battle)
            {
                SnsGameManager.instance.BindAllSendData();
            }

            SnsGameManager.instance.QuitSave(true);
        }

        SendAllNotification();
    }

    public void RecordCheckInfo()
    {
		string userId = PlayerManager.instance.Player.GUID;
		int startCheckTime = PlayerPrefs.GetInt(userId + "startCheckTime", 0);
        int currentTime = (int)instance.GetServerTime();
        AntiCheatUI.AntiCheatConf antiCheatConfig = BaseConf<GameSettingsConfManager>.Instance.GetConfig<AntiCheatUI.AntiCheatConf>();

        //to prevent illegal modity time after logout , the revise time need logout_shield_time
        if (currentTime - startCheckTime > antiCheatConfig.checkTimeInterval + 1800)
        {
            startCheckTime = currentTime;
			PlayerPrefs.SetInt(userId + "startCheckTime", startCheckTime);
			PlayerPrefs.SetInt(userId + "canAttackedTimeCount", 0);
			PlayerPrefs.SetInt(userId + "antiCheatUiShowTimes", 0);
        }

        int shieldTime = PlayerManager.instance.Player.GetRealShieldTime();
        int shieldLeftTime = shieldTime - currentTime;
        int oneOfflineCn = 0;
        if(shieldLeftTime < 0)
        {
            oneOfflineCn = currentTime - shieldTime;//上次离线的时长，用来检测是否作弊
        }//left shiled time to zore
        else if (shieldLeftTime >= 0 && shieldLeftTime <= antiCheatConfig.logoutShieldTime)
        {
            oneOfflineCn = 0;//本次离线的可攻击时间 = 0
        }
        else
        {
            oneOfflineCn = antiCheatConfig.canAttackedTime;
        }

		int oldCn = PlayerPrefs.GetInt(userId + "canAttackedTimeCount");
        oldCn += oneOfflineCn;
		PlayerPrefs.SetInt(userId + "canAttackedTimeCount", oldCn);
    }
    
    public void SetOpponentBattleEndStatus()
    {
        ChangeStatusEvent changeStatus = null;
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.NewUnionBattle)
        {
            changeStatus = new EWarChangeStatusEvent();
        }
        else
        {
            changeStatus = new ChangeStatusEvent();
        }

        changeStatus.setData(UserStatus.US_Offline, false, SnsGameManager.instance.isWorldBattle);
        NSSnsProxy.Instance.addToSendQueue(changeStatus);

        SnsGameManager.instance.SendMissionDataOnly();
    }

    public void SetPlayerOfflineStatus()
    {
        ChangeStatusEvent changeStatus = null;
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.NewUnionBattle)
        {
            changeStatus = new EWarChangeStatusEvent();
        }
        else
        {
            changeStatus = new ChangeStatusEvent();
        }
        changeStatus.setData(UserStatus.US_Offline, true, SnsGameManager.instance.isWorldBattle);
        NSSnsProxy.Instance.addToSendQueue(changeStatus);
    }

    public void SetOpponentShield(int time)
    {
        int shieldTime = Convert.ToInt32(GetServerTime() + time);
        ChangeShieldEvent shield = new ChangeShieldEvent();
        shield.setData(false, shieldTime);
        NSSnsProxy.Instance.addToSendQueue(shield);
    }

    public void SetPlayerShield(int time)
    {
        int shieldTime = 0;
        if (PlayerManager.instance.Player.GetShieldTime() > instance.GetServerTime())
        {
            shieldTime = Convert.ToInt32(PlayerManager.instance.Player.GetShieldTime() + time);
        }
        else
        {
            shieldTime = Convert.ToInt32(GetServerTime() + time);
        }
        PlayerManager.instance.Player.SetShieldTime(shieldTime);
    }
    public void ClearPlayerShield()
    {
        PlayerManager.instance.Player.SetShieldTime(0);
    }


    public bool snsReceived(object obj)
    {
        NSSnsEvent snsEvent = obj as NSSnsEvent;
        if (snsEvent.CodeErr > 0 && snsEvent.CodeErr != 9007)
        {
            MessageNeedReset(snsEvent.CodeErr, snsEvent.CodeErr);
            return false;
        }

        //reports
        GetReportsEvent getReports = null;
        if (obj is GetReportsEvent)
        {
            getReports = obj as GetReportsEvent;
            getReports.getData();

            //create or update report data
            SaveDataManager.instance.LoadReadReportData();
        }

        return true;
    }

    string GetErrorMessage(int code, int errCode)
    {
        string message = string.Empty;
        if (code == 3903)
        {
            message = LangMappingKeys.WM_DATACHECKERROR;
        }
        else if (code == 8001)
        {
            PlatformConfig.SITE_ID siteId = ServerConfig.SiteID;
            switch (siteId) {
                case PlatformConfig.SITE_ID.YI_JIE:
                case PlatformConfig.SITE_ID.Yijie_Fennetix_01:
                message = LangMappingKeys.WM_RemoteLoginError;
                break;

                default:
                message = LangMappingKeys.WM_SSOERROR;
                break;
            }
        }
        else if (code == 9001)
        {
            message = LangMappingKeys.WM_CLOSEERROR;
        }
        else if (code == 3001)
        {
            message = LangMappingKeys.WM_COMDATACHECKERROR;
        }
        else
        {
            message = LangMappingKeys.GetString(WM_NetError_Pre + Mathf.Abs(code));
            if (string.IsNullOrEmpty(message))
            {
                string errCodeString = code.ToString();
                if (code != errCode)
                {
                    errCodeString = errCodeString + ":" + errCode;
                }

                message = string.Format(LangMappingKeys.WM_UserNetError, errCodeString);
            }
        }

        return message;
    }

    public static bool isInResetMode = false;
    public static bool isLockReset = false;
    public void MessageNeedReset(int code, int errCode = 0, string msgStr = null)
    {
        ReconnectViewUI.Close();

        //ignore the last reset request
        if (isInResetMode)
        {
            return;
        }
        isInResetMode = true;

        if (null != WOECamera.instance) {
            StatisticsLog.instance.netError(WOECamera.instance.activeSceneManager.GetType().Name, code, errCode, msgStr);
        } else {
            StatisticsLog.instance.netError("NotInGame", code, errCode, msgStr);
        }

        SendOfflineMessage ();
        NSSnsProxy.Instance.sendAllEventsImmediately ();

        ProcessingMask.Hide();

        if (null != SocketMessageCenter.instance)
        {
            SocketMessageCenter.instance.SetDisconnect();
        }
        NSSnsProxy.Instance.clearQueue();

        Pvp.ChallengeManager.Instance.Clear();

        if (code == 90000)
        {
            GameReset(true);
        }
        else if (code == 9001)
        {
            dialogUI.InitComplex(GameQuit, LangMappingKeys.WM_CLOSEERROR, LangMappingKeys.DC_Message, LangMappingKeys.DC_OK, null, true);
        }
        else if (code == 65535)
        {            
            dialogUI.InitComplex(GameReset, LangMappingKeys.WM_NOOPMESSAGE, LangMappingKeys.WM_NOOPTITLE, LangMappingKeys.WM_NOOPBUTTON, null, true);
        }
        else
        {
            if (string.IsNullOrEmpty(msgStr))
            {   
                msgStr = GetErrorMessage(code, errCode);
            }

            dialogUI.InitComplex(GameReset, msgStr, LangMappingKeys.DC_Message, LangMappingKeys.DC_OK, null, true);
        }
    }

    /// <summary>
    /// Reinits the player data.(Also used in asset updater)
    /// </summary>
    public void ReinitPlayerData()
    {
        if (null != TutRoot.sInstance)
        {
            PlayerManager.instance.Player.ClearAddGem();
        }

        string dtID = PlayerManager.instance.Player.DT_ID;
        int serverID = PlayerManager.instance.Player.SERVER_ID;
        string serverName = PlayerManager.instance.Player.SERVER_NAME;
        int unlockWorldLevel = PlayerManager.instance.Player.UnlockWorldLevel;
        PlayerManager.instance.Player = new PlayerData();
        PlayerManager.instance.Opponent = new PlayerData();        
        PlayerManager.instance.Player.SITE_ID = ServerConfig.IntSiteID;
        PlayerManager.instance.Player.SERVER_ID = serverID;
        PlayerManager.instance.Player.SERVER_NAME = serverName;
        PlayerManager.instance.Player.UnlockWorldLevel = unlockWorldLevel;
        PlayerManager.instance.Player.DT_ID = dtID;

        if (TutRoot.sInstance != null)
        {
            TutRoot.sInstance.ResetNormal();
        }
    }

    public void GameReset(bool ret = false)
    {
        if (isLockReset)
        {
            return;
        }

        if (SnsGameManager.instance != null)
        {
            SnsGameManager.instance.QuitSave(true);
        }
        SendAllNotification();
        LoadPrefabManager.instance.Clear();

        YijieAdapter yijieProxy = IPlatform.Current as YijieAdapter;
        if(null != yijieProxy)
        {
            yijieProxy.CocExitServer();
        }

        ReinitPlayerData();

        isLockReset = true;

        if (TutRoot.sInstance != null)
        {
            TutRoot.sInstance.ResetNormal();
        }

        CloseSocket();

        if (Application.loadedLevelName == "Login")
        {
            StartCoroutine(reset(2f));
        }
        else
        {
            StartCoroutine(reset(0));
        }
    }

    public static void GameQuit(bool isQuit = true)
    {
        if (isQuit)
        {
            ShareSDKDevParams.Close();
            Application.Quit();
            if (null != Pvp.ChallengeManager.Instance)
                Pvp.ChallengeManager.Instance.Clear();
            YijieAdapter yijieProxy = IPlatform.Current as YijieAdapter;
            if (null != yijieProxy)
            {
                yijieProxy.CocExitServer();
            }
        }
    }
    IEnumerator reset(float time)
    {
        yield return new WaitForSeconds(time);

        Application.LoadLevel("Login");

        isInResetMode = false;
        isLockReset = false;

        ProcessingMask.Hide();
    }

    double ServerTime = 0;
    double StartTime = 0;
    double BattleStartTime = 0;
    double ReplayStartTime = 0;
    public void SetServerTime(double time)
    {
        ServerTime = time;
        StartTime = Time.realtimeSinceStartup;
    }
    public double GetServerTime()
    {
        return ServerTime + (Time.realtimeSinceStartup - StartTime);
    }

    //for task time
    public int GetIntServerTime()
    {
        int time = 0;
        time = (int)GetServerTime();

        return time;
    }

    public void SetBattleTime()
    {
        BattleStartTime = Time.realtimeSinceStartup;
    }

    public double GetBattleTime()
    {
        return Time.realtimeSinceStartup - BattleStartTime;
    }

    public void SetReplayTime()
    {
        ReplayStartTime = Time.time;
    }

    public double GetReplayTime()
    {
        return Time.time - ReplayStartTime;
    }

    public void SetOpponentRoleVar()
    {
        if (isInResetMode)
        {
            return;
        }

        SetRoleVatEvent setRoleVat = new SetRoleVatEvent();
        if (setRoleVat.setData(false))
        {
            NSSnsProxy.Instance.addToSendQueue(setRoleVat);
        }
    }

    void UpdataMissionStatus()
    {
        SetMissionEvent setMission = new SetMissionEvent();
        if (setMission.setData())
        {
            NSSnsProxy.Instance.addToSendQueue(setMission);
        }
    }
    void UpdataNewerMissionStatus()
    {
        SetNewerMissionsEvent setNewerMission = new SetNewerMissionsEvent();
        if (setNewerMission.setData())
        {
            NSSnsProxy.Instance.addToSendQueue(setNewerMission);
        }
    }

    public void LogLevelUp(int oldLevel, int newLevel)
    {
        SocketMessageCenter.instance.sendLevelUp();
    }

    public void GetReports()
    {
        GetReportsEvent getReports = new GetReportsEvent();
        getReports.setData();
        NSSnsProxy.Instance.addToSendQueue(getReports);
    }

    public void SendReport(int type, string feedback, string deviceID, string nickName)
    {
        SendReportEvent sendReports = new SendReportEvent();
        sendReports.setData(type, feedback, deviceID, nickName);
        NSSnsProxy.Instance.addToSendQueue(sendReports);
    }

    //get unread report from player
    public int GetUnreadReportNum()
    {
        int num = 0;
        for (int i = 0; i < PlayerManager.instance.feedbackDataList.Count; i++)
        {
            if (PlayerManager.instance.feedbackDataList[i].isDealed && !PlayerManager.instance.feedbackDataList[i].isRead)
            {
                num++;
            }
        }
        return num;
    }

    public void InitFeedBack()
    {
        GetReports();
    }

    void UpdateItemStatus()
    {
        SetItemEvent setItemEvent = new SetItemEvent();
        if (setItemEvent.setData())
        {
            NSSnsProxy.Instance.addToSendQueue(setItemEvent);
        }
    }

    public Hashtable ToLocalBattleResultFormat(Hashtable serverFormat)
    {
        Hashtable sF = serverFormat;
        Hashtable lF = new Hashtable();
        ArrayList logs = new ArrayList();
        lF["logs"] = logs;
        foreach (DictionaryEntry en in sF)
        {
            Hashtable rep = en.Value as Hashtable;
            if (rep != null && rep.ContainsKey("battle_id"))
            {
                logs.Add(rep);
            }
        }
        return lF;
    }

    public Hashtable ToLocalBuildFormat(Hashtable serverFormat)
    {
        Hashtable sF = serverFormat;
        Hashtable lF = new Hashtable();
        ArrayList logs = new ArrayList();
        lF["map"] = logs;
        foreach (DictionaryEntry en in sF)
        {
            Hashtable rep = en.Value as Hashtable;

            if (rep != null && rep.ContainsKey("build_id"))
            {
                logs.Add(rep);
            }
        }
        return lF;
    }

    public Hashtable ToLocalBattleLogFormat(Hashtable serverFormat)
    {
        Hashtable sF = serverFormat;
        Hashtable lF = new Hashtable();
        ArrayList logs = new ArrayList();
        lF["playdata"] = logs;
        foreach (DictionaryEntry en in sF)
        {
            Hashtable rep = en.Value as Hashtable;
            if (rep != null && rep.ContainsKey("act_type"))
            {
                logs.Add(rep);
            }
        }
        return lF;
    }

    [Obsolete]
    public Hashtable ToLocalPlayerRankFormat(Hashtable serverFormat)
    {
        Hashtable sF = serverFormat;
        Hashtable lF = new Hashtable();
        ArrayList logs = new ArrayList();
        lF["playerRank"] = logs;
        foreach (DictionaryEntry en in sF)
        {
            Hashtable rep = en.Value as Hashtable;
            if (rep != null && rep.ContainsKey("achieve_point"))
            {
                logs.Add(rep);
            }
        }
        return lF;
    }

    private string mCachedDeviceId = string.Empty;
    public string GetHardID()
    {
        mCachedDeviceId = DalsaVan.LocalStorageUtility.Instance.DeviceID;
        Debug.Log("cur=" + SystemInfo.deviceUniqueIdentifier + ",save=" + mCachedDeviceId);
        return mCachedDeviceId;
    }


    private const string CHardPath = "HardId.txt";
    public GameObject GlobalCover;

    public void SetGlobalWaitCover(bool enabled)
    {
        GlobalCover.SetActive(enabled);
    }

    private string dtID = string.Empty;

    #region debug

    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("UNITY_STANDALONE_WIN"), System.Diagnostics.Conditional("DALTEREN_LOG")]
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
        RecordLog(message);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("UNITY_STANDALONE_WIN"), System.Diagnostics.Conditional("DALTEREN_LOG")]
    public static void LogError(object message)
    {
        UnityEngine.Debug.LogError(message);
        RecordLog(message);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("UNITY_STANDALONE_WIN"), System.Diagnostics.Conditional("DALTEREN_LOG")]
    public static void LogError(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogError(message, context);
        RecordLog(message);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("UNITY_STANDALONE_WIN"), System.Diagnostics.Conditional("DALTEREN_LOG")]
    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("UNITY_STANDALONE_WIN"), System.Diagnostics.Conditional("DALTEREN_LOG")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogWarning(message, context);
    }

    private static void RecordLog(object message)
    {
    }

    #endregion

    public string CheckBanString(string input)
    {
        return BanConfManager.Instance.GetBanStringEx(input, false);
    }

    public bool ContainsBanString(string input)
    {
        return BanConfManager.Instance.ContainsBanString(input);
    }

    public void SendAllNotification()
    {
        if (WOECamera.instance != null && WOECamera.instance.buildSceneManager != null)
        {
            List<WOEBuilding> buildingList = WOECamera.instance.buildSceneManager.GetBuildingList();

            for (int i = 0; i < buildingList.Count; i++)
            {
                if (buildingList[i].State == WOEStateID.STATE_Upgrade)
                {
                    SendNotification(buildingList[i].upgradeLeftTime, string.Format(LangMappingKeys.WM_NOTIF_BUILD, LangMappingKeys.GetString(buildingList[i].name)));

                }
            }
            int maxTime = -1;
            for (int i = 0; i < buildingList.Count; i++)
            {
                if (buildingList[i].objectID == WOEObjectID.BID_Barracks)
                {
                    Barracks barracks = buildingList[i] as Barracks;
                    if (barracks.totalTime > 0 && barracks.totalTime > maxTime)
                    {
                        maxTime = barracks.totalTime;
                    }
                }                
            }
            if (maxTime != -1)
            {
                SendNotification(maxTime, LangMappingKeys.WM_NOTIF_TRAIN);
            }
        }
    }
    /// <summary>
    /// Sends the notification.
    /// </summary>
    /// <param name="seconds">Seconds.  after some time(seconds)  this notification arrived.</param>
    /// <param name="alertBody">Alert body.  this message will be displayed</param>
    private void SendNotification(int seconds,string alertBody)
    {
		Debug.Log("seconds" + seconds + "alertBody" + alertBody);
    }

    public void ClearAllNotification()
    {
        //do nothing

    }

    /// <summary>
    /// normal security check
    /// Debug Check or others
    /// </summary>
    private static void Check()
    {
        if (SystemInfo.graphicsDeviceName.ToLower().Contains("bluestacks") || SystemInfo.graphicsDeviceVendor.ToLower().Contains("bluestacks"))
        {
            GameQuit( true );
        }
    }

    public void AntiAddiction(string msg)
    {
        ProcessingMask.Hide();
        CloseSocket();
        NSSnsProxy.Instance.clearQueue();
        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.AntiAddiction);
        dialogUI.InitSimple(GameQuit, msg, LangMappingKeys.WM_AddictionTitle);
    }

    
    public string ConstrainPlayerName( string name )
    {
        return name;
    }

    public void PopupUnkowError(int code)
    {
        string key = "Error_" + Mathf.Abs(code).ToString();
        string msg = LangMappingKeys.GetString(key);
        if( string.IsNullOrEmpty(msg) )
        {
            msg = key;
        }
        popupTips.PushTip(msg, Color.red);
    }

    static void OnSetSnsSendTime(Hashtable dt)
    {
        if (null == instance)
        {
            return;
        }
        int ts = (int)(UnityEngine.Time.realtimeSinceStartup * 1000);
        if (!dt.Contains("server_ts"))
        {
            dt.Add("server_ts", ts);
        }
        else
        {
            dt["server_ts"] = ts;
        }
    }
    [LuaInterface.NoToLua]
    public void LoginGP3()
    {
        (IPlatform.Current as GP3Proxy).LoginGP3();
    }

    private void AutoLoginYouXiBi( YijieAdapter proxy)
    {
        if( null == proxy ){ return; }

        int selectedIndex = -1;
        if( PlayerPrefs.HasKey("YouXiBi") )
        {
            selectedIndex = PlayerPrefs.GetInt("YouXiBi");
        }
        
        if ( 0 == selectedIndex)
        {
            // QQ
            proxy.LoginQQ();
        } 
        else if ( 1 == selectedIndex)
        {
            // WeChat
            proxy.LoginWX();
        }
    }

    private void SendOfflineMessage()
    {
        GameOfflineEvent goe = new GameOfflineEvent ();
        NSSnsProxy.Instance.addToSendQueue(goe);
    }
}
