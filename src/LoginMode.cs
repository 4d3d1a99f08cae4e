/*
 * Runs the login sequence as a state machine held in loginStatus. Start picks and shows a
 * server-select UI and requests game data. The data callback either opens the binding login or
 * asks for the server list, and picking a server calls StartLogin, which sets LoginInit. Each
 * Update sends the request for a Get state and switches to the matching Wait state. snsReceived,
 * registered with NSSnsProxy, handles each reply and sets the next Get state. Update also moves
 * the progress bar toward a per-state ceiling and loads the game scene at 100 percent.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

//----------------------------------------------------------------------------
// class LoginMode
//----------------------------------------------------------------------------

public class LoginMode : MonoBehaviour
{
    /// <summary>
    /// Steps of the login flow. Their declared order is not the run order, because every transition
    /// is set explicitly: for example, the accelerate items step runs after the upwards config
    /// step.
    /// </summary>
    enum LoginStatus
    {
        LoginNone,
        LoginSelectServer,
        LoginInit,
        LoginWaitGD,
        LoginWaiting,
        LoginWaitUT,
        LoginWaitSocket,
        LoginGetItems,
        LoginWaitGetItems,
        LoginGetUserData,
        LoginWaitGetUserData,        
        LoginGetAccelerateItems,
        LoginWaitAccelerateItems,
        LoginGetUpwardsConfig,
        LoginWaitGetUpwardsConfig,
        LoginGetMapData,
        LoginWaitGetMapData,
        LoginGetMissionData,
        LoginWaitMissionData,
        LoginGetNewerMissionData,
        LoginWaitNewerMissionData,
        LoginGetSinglePlayData,
        LoginWaitSinglePlayData,
        LoginComplete,
        LoginError,
    }   //  end enum

    /// <summary>
    /// Shared between Update, which sends requests, and snsReceived plus the item and accelerate
    /// callbacks, which move it on. Its default is LoginNone, so Update idles until StartLogin.
    /// </summary>
    LoginStatus loginStatus;
    public UISlider barLogin;
    public UILabel loadingTip;
    /// <summary>
    /// Index 0 is the default UI; index 1 is used for the three site ids checked in Start.
    /// </summary>
    public SelectServerUI[] candidacyServerUIs;
    private SelectServerUI selectServerUI;
    public GameObject feedbackBtn;
    public GameObject tipsLbl;
    public UILabel txtVersion;

    /// <summary>
    /// Ceiling for loginPercent in the current state; Update raises loginPercent by 4 a frame but
    /// never past this value.
    /// </summary>
    int percentMax;
    int loginPercent;
    /// <summary>
    /// Set from an UNDER_ATTACK login reply. While it is set and the state is LoginWaiting, Update
    /// counts underAttackTime down in the dialog and resets the game once the time drops below
    /// zero.
    /// </summary>
    bool isUnderAttack;
    float underAttackTime;
    /// <summary>
    /// Values from a successful login reply, combined by GameAuthentication.GetValidateValue in
    /// GetServerUT.
    /// </summary>
    string mPhpU;
    int mPhpT;

    /// <summary>
    /// Hides the progress UI until a server is chosen and registers snsReceived as the reply
    /// listener. It then calls RequestGameData, whose callback CheckUser continues the flow.
    /// </summary>
    void Start()
    {
        barLogin.gameObject.SetActive(false);
        feedbackBtn.SetActive(false);
        tipsLbl.SetActive(false);

        NSSnsProxy.SnsReceived receiver = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(receiver);

        PlatformConfig.SITE_ID siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        selectServerUI = candidacyServerUIs[0];
        if (siteId == PlatformConfig.SITE_ID.OK_GAME || siteId == PlatformConfig.SITE_ID.MA_GAME || siteId == PlatformConfig.SITE_ID.VK_GAME)
        {//0:normal 1:ok.ru 2:my.com
            selectServerUI = candidacyServerUIs[1];
        }
        selectServerUI.gameObject.SetActive(true);

        // CheckUser runs once game data is loaded and leads to either the binding login or the
        // server list.
        GameDataLoader.RequestGameData(CheckUser);

        setVersion(false);
        LoadDynamicFontPlugins();
    }
    

    void OnDestroy()
    {
        if (NSSnsProxy.IsCreated) NSSnsProxy.Instance.removeListener(this);
    }


    void Update()
    {
        // Before StartLogin, and while the server list is shown, nothing is sent and the bar is
        // not advanced.
        if (loginStatus == LoginStatus.LoginSelectServer || loginStatus == LoginStatus.LoginNone)
        {
            return;
        }
        switch (loginStatus)
        {
            case LoginStatus.LoginInit:
                // Clears the attack flag and drops the bar ceiling to 0 for this attempt.
                isUnderAttack = false;

                percentMax = 0;

                // Random.Range with int bounds excludes the maximum, so this picks 1 to 8, giving
                // keys TUT_TIP_01 to TUT_TIP_08.
                loadingTip.text = Conf.LangMappingKeys.GetString(FormatTipString((UnityEngine.Random.Range(1, 9))));

                // Login replaces this with LoginWaiting before the next frame.
                loginStatus = LoginStatus.LoginWaitGD;
                Login();

                StartThirdParty();
                break;

            case LoginStatus.LoginWaitGD:
                percentMax = 1;
                break;

            case LoginStatus.LoginWaiting:
                // Counts the server-given wait down each frame. Convert.ToInt32 rounds to nearest,
                // so 4.6 seconds shows as 5. Below zero the dialog closes and the game resets.
                if (isUnderAttack)
                {
                    underAttackTime -= Time.deltaTime;
                    DalteRen.instance.dialogUI.m_Message.text = string.Format(Conf.LangMappingKeys.GetString("WM_LOGINWAIT"), Convert.ToInt32(underAttackTime));
                    if (underAttackTime < 0)
                    {
                        DalteRen.instance.dialogUI.CloseDialog();
                        DalteRen.instance.GameReset(false);
                        isUnderAttack = false;
                    }
                }
                percentMax = 10;
                break;

            case LoginStatus.LoginWaitUT:
                percentMax = 15;
                break;

            case LoginStatus.LoginWaitSocket:
                percentMax = 20;
                break;

            case LoginStatus.LoginGetItems:
                // Only reached when hasItemSystem is on; onLoadItemComplete then moves on to user
                // data.
                ItemDataManager.Instance.getItemsFromServerByUID(PlayerManager.instance.Player.GUID, onLoadItemComplete);
                loginStatus = LoginStatus.LoginWaitGetItems;
                percentMax = 25;
                break;
            case LoginStatus.LoginWaitGetItems:
                percentMax = 30;
                break;

            case LoginStatus.LoginGetUserData:
                {
                    // GetUserData sets the Wait state itself, as do the other Get helpers below,
                    // so each request is queued from one frame only.
                    GetUserData();
                    percentMax = 40;
                }
                break;

            case LoginStatus.LoginWaitGetUserData:
                percentMax = 45;
                break;

            case LoginStatus.LoginGetUpwardsConfig:
                GetUpwardsConfig();
                percentMax = 46;
                break;

            case LoginStatus.LoginWaitGetUpwardsConfig:
                percentMax = 50;
                break;
            case LoginStatus.LoginGetAccelerateItems:
                {
                    ProductiveManager.Instance.GetAccelerateItemsFromServer(LoadAccelerateItems);
                    percentMax = 52;
                    loginStatus = LoginStatus.LoginWaitAccelerateItems;
                }
                break;
            case LoginStatus.LoginWaitAccelerateItems:
                percentMax = 55;
                break;

            case LoginStatus.LoginGetMapData:
                GetMapData();
                percentMax = 60;
                break;

            case LoginStatus.LoginWaitGetMapData:
                percentMax = 70;
                break;

            case LoginStatus.LoginGetMissionData:
                GetAllMissions();
                percentMax = 75;
                break;

            case LoginStatus.LoginWaitMissionData:
                percentMax = 81;
                break;

            case LoginStatus.LoginGetNewerMissionData:
                GetAllNewerMissions();
                percentMax = 83;
                break;

            case LoginStatus.LoginWaitNewerMissionData:
                percentMax = 86;
                break;

            case LoginStatus.LoginGetSinglePlayData:
                // The helper advances the state to LoginWaitSinglePlayData. The flow completes
                // when a SinglePlayEvents.RequestAllData reaches snsReceived.
                GetSinglePlayData();
                percentMax = 88;
                break;

            case LoginStatus.LoginWaitSinglePlayData:
                percentMax = 90;
                break;
            case LoginStatus.LoginComplete:
                percentMax = 100;
                break;

            // LoginError keeps the previous ceiling, so the bar stops where it was.
            case LoginStatus.LoginError:
                break;
        }
        // Example: entering LoginWaiting from 0, the bar reads 4, then 8, then 10, and holds there
        // until the state changes. loginPercent never decreases.
        loginPercent += 4;
        if (loginPercent > percentMax) loginPercent = percentMax;
        barLogin.sliderValue = loginPercent / 100f;

        // The scene loads only after LoginComplete brings the bar to 100, and the load is held
        // while the feedback panel is open. Both branches load the same scene and differ only in
        // showing the debug panel in edit mode.
        if (loginPercent == 100 && !DalteRen.instance.feedBack.activeSelf)
        {
            if (DalteRen.instance.isEditMode)
            {
                Application.LoadLevel("2dtest");
                DalteRen.instance.DebugPanel.gameObject.SetActive(true);
            }
            else
            {
                Application.LoadLevel("2dtest");
                DalteRen.instance.DebugPanel.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Copies the manager's item data onto the player and moves on to user data.
    /// </summary>
    void onLoadItemComplete(int val)
    {
        PlayerManager.instance.Player.itemData = ItemDataManager.Instance.SelfData;
        loginStatus = LoginStatus.LoginGetUserData;
    }

    public void OnClickAnimTest()
    {

        Application.LoadLevel("AnimTest");

    }

    /// <summary>
    /// Asks for the server list. The reply is handled in snsReceived, which fills selectServerUI
    /// and wires StartLogin as its callback.
    /// </summary>
    private void SelectServer()
    {
        GetVirtualServersEvent evt = new GetVirtualServersEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
        loginStatus = LoginStatus.LoginSelectServer;
    }

    /// <summary>
    /// Callback of RequestGameData. With NewBinding, the server UI is hidden and the flow continues
    /// through LoginOver once the binding login finishes.
    /// </summary>
    void CheckUser()
    {
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewBinding)
        {
            selectServerUI.gameObject.SetActive(false);
            PlayerBindingManager.instance.OpenLogin();
            PlayerBindingManager.instance.bindingOver = LoginOver;
        }
        else
        {
            SelectServer();
        }
    }

    /// <summary>
    /// Sends the login request; its reply is handled in snsReceived.
    /// </summary>
    void Login()
    {
        DTLoginEvent evt = new DTLoginEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
        loginStatus = LoginStatus.LoginWaiting;
    }

    private void checkBinding()
    {
        CheckBindingEvent evt = new CheckBindingEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    /// <summary>
    /// Clears the callback first so it runs only once, closes the binding UI, then requests the
    /// server list.
    /// </summary>
    void LoginOver()
    {
        PlayerBindingManager.instance.bindingOver = null;
        PlayerBindingManager.instance.CloseLogin();
        SelectServer();
    }

    /// <summary>
    /// Used for the attack wait dialog; it resets the game whatever the button result.
    /// </summary>
    void OnCompleteAttackWaitTime(bool ret)
    {
        DalteRen.instance.GameReset(false);
    }

    /// <summary>
    /// Resets only when the dialog returns true; used for both the version error and the data check
    /// error.
    /// </summary>
    void OnClickVersionError(bool ret)
    {
        if (ret)
        {
            DalteRen.instance.GameReset(false);
        }
    }

    /// <summary>
    /// Listener for the events NSSnsProxy delivers. It tests the runtime type in order, handles at
    /// most one branch and always returns true.
    /// </summary>
    public bool snsReceived(object evt)
    {
        DTLoginEvent dtLoginEvt = null;
        GetAllBuildDataEvent buildEvt = null;
        GetRoleVatEvent roleEvt = null;
        GetServerTSEvent timeEvent = null;
        GetAllMissionsEvent missionEvent = null;
        GetAllNewerMissionsEvent newerMissionEvent = null;
        GetServerUTEvent utEvent = null;
        CheckBindingEvent checkBindingEvent = null;

        if (evt is DTLoginEvent)
        {
            dtLoginEvt = evt as DTLoginEvent;
            DTLoginEvent.DT_RET ret = dtLoginEvt.getData();
            // Keeps u and t for GetServerUT, which must follow a successful login, then waits for
            // the UT reply.
            if (ret == DTLoginEvent.DT_RET.LOGION_SUCCESS)
            {
                DalteRen.instance.HasChangedUT = false;
                mPhpU = dtLoginEvt.u;
                mPhpT =   dtLoginEvt.t;
                GetServerUT();
                loginStatus = LoginStatus.LoginWaitUT;
            }
			else if (ret == DTLoginEvent.DT_RET.UNDER_ATTACK)
			{
                // The dialog shows the wait time; Update then counts it down while the state stays
                // LoginWaiting.
                DalteRen.instance.dialogUI.InitSimple(OnCompleteAttackWaitTime, string.Format(Conf.LangMappingKeys.GetString("WM_LOGINWAIT"), dtLoginEvt.OnAttackLeftTime));

                underAttackTime = dtLoginEvt.OnAttackLeftTime;
                isUnderAttack = true;
            }
            else if (ret == DTLoginEvent.DT_RET.VERSION_ERROR)
            {
                DalteRen.instance.dialogUI.InitSimple(OnClickVersionError, Conf.LangMappingKeys.WM_VERSIONERROR);
            }
            else if (ret == DTLoginEvent.DT_RET.SERVER_ERROR)
            {
                DalteRen.instance.dialogUI.InitSimple(DalteRen.GameQuit, Conf.LangMappingKeys.WM_LOGIN_SERVER_ERROR);
            }
        }
        else if (evt is GetServerUTEvent)
        {
            utEvent = evt as GetServerUTEvent;
            // A valid UT reply opens the request socket. A failed check shows an error whose
            // confirm resets the game.
            if (utEvent.getData())
            {
                DalteRen.instance.CreateRequestSocket();
                loginStatus = LoginStatus.LoginWaitSocket;
            }
			else
			{
				DalteRen.instance.dialogUI.InitSimple(OnClickVersionError, Conf.LangMappingKeys.WM_DATACHECKERROR);
			}
        }
        else if (evt is GetServerTSEvent)
        {
            timeEvent = evt as GetServerTSEvent;
            timeEvent.getData();
            DalteRen.instance.SetServerTime(timeEvent.server_time);
            // Item loading is skipped when the item system is off, going straight to user data.
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.hasItemSystem)
            {
                loginStatus = LoginStatus.LoginGetItems;
            }
            else
            {
                loginStatus = LoginStatus.LoginGetUserData;
            }
        }
        else if (evt is GetRoleVatEvent)
        {
            roleEvt = evt as GetRoleVatEvent;
            roleEvt.getData();
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AntiCheatGuaji)
            {
                DalteRen.instance.RecordCheckInfo();
            }

            if (GameSettingAssets.Instance.HasShared)
            {
                if (ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Qq
                    || ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_WANDOU
                    || ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Offical)
                {
                    ShareSDKDevParams.PrepareShareSDKUtils();
                }
            }
            // No state is set here; the next step is chosen when a GetChallengeData event reaches
            // this listener.
            new EmpireChallengeEvents.GetChallengeData();
        }
        else if (evt is EmpireChallengeEvents.GetChallengeData)
        {
            // The Ladder setting decides whether the upwards config is fetched before the
            // accelerate items.
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.Ladder)
                loginStatus = LoginStatus.LoginGetUpwardsConfig;
            else
                loginStatus = LoginStatus.LoginGetAccelerateItems;
        }
        else if (evt is GetUpwardConfigEvent)
        {
            var e = evt as GetUpwardConfigEvent;
            PlayerManager.instance.mLadderCfg = e.Data;
            PlayerManager.instance.mLadderCfg.Sort();
            loginStatus = LoginStatus.LoginGetAccelerateItems;
        }
        else if (evt is GetAllBuildDataEvent)
        {
            buildEvt = evt as GetAllBuildDataEvent;
            buildEvt.getData();
            // Converts the server build data to the local format before mission data is requested.
            PlayerManager.instance.Player.BuildData = DalteRen.instance.ToLocalBuildFormat(buildEvt.build_data);
            loginStatus = LoginStatus.LoginGetMissionData;
        }
        else if (evt is GetAllMissionsEvent)
        {
            missionEvent = evt as GetAllMissionsEvent;
            missionEvent.getData();
            loginStatus = LoginStatus.LoginGetNewerMissionData;
        }
        else if (evt is GetAllNewerMissionsEvent)
        {
            newerMissionEvent = evt as GetAllNewerMissionsEvent;
            newerMissionEvent.getData();
            loginStatus = LoginStatus.LoginGetSinglePlayData;
        }
        else if (evt is SinglePlayEvents.RequestAllData)
        {
            loginStatus = LoginStatus.LoginComplete;
        }
        else if (evt is GetVirtualServersEvent)
        {
            var e = evt as GetVirtualServersEvent;
            e.getData();
            // StartLogin is the callback run when the player picks a server; setVersion(true) now
            // applies the HasVersion setting.
            selectServerUI.Init(StartLogin, e);
            setVersion(true);
        }
        else if (evt is CheckBindingEvent)
        {
            checkBindingEvent = evt as CheckBindingEvent;
            checkBindingEvent.getData();
            PlayerBindingManager.instance.OpenLogin();
        }

        return true;
    }

    private void GetMapData()
    {
        GetAllBuildDataEvent buildEvent = new GetAllBuildDataEvent();
        buildEvent.setData(true);
        NSSnsProxy.Instance.addToSendQueue(buildEvent);
        loginStatus = LoginStatus.LoginWaitGetMapData;
    }
    void GetUserData()
    {
        GetRoleVatEvent evt = new GetRoleVatEvent();
        evt.setData(true);
        NSSnsProxy.Instance.addToSendQueue(evt);
        loginStatus = LoginStatus.LoginWaitGetUserData;
    }

    private void GetUpwardsConfig()
    {
        GetUpwardConfigEvent e=new GetUpwardConfigEvent();
        NSSnsProxy.Instance.addToSendQueue(e);
        loginStatus = LoginStatus.LoginWaitGetUpwardsConfig;
    }
    private void GetAllMissions()
    {
        GetAllMissionsEvent evt = new GetAllMissionsEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
        loginStatus = LoginStatus.LoginWaitMissionData;
    }
    private void GetAllNewerMissions()
    {
        GetAllNewerMissionsEvent evt = new GetAllNewerMissionsEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
        loginStatus = LoginStatus.LoginWaitNewerMissionData;
    }

    /// <summary>
    /// Sends the validate value built from the login reply's u and t. The reply's result decides
    /// whether the socket is created.
    /// </summary>
    private void GetServerUT()
    {
        GetServerUTEvent evt = new GetServerUTEvent();
        evt.setData(GameAuthentication.GetValidateValue(mPhpU, mPhpT));
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    private void GetSinglePlayData()
    {
        SinglePlayEvents.RequestAllData evt = new SinglePlayEvents.RequestAllData();
        loginStatus = LoginStatus.LoginWaitSinglePlayData;
    }

    public void OnClickFeedback()
    {
        if (DalteRen.instance.feedBack != null)
        {
            DalteRen.instance.feedBack.SetActive(true);
        }
    }

    /// <summary>
    /// Entry point from the server-select UI. It shows and zeroes the bar, hides the server UI and
    /// agreement buttons, and sets LoginInit so the next Update sends the login request.
    /// </summary>
    public void StartLogin()
    {
        if (null != AgreementManager.sInstance)
        {
            AgreementManager.sInstance.rootButtons.SetActive(false);
        }
        
        barLogin.gameObject.SetActive(true);
        barLogin.sliderValue = 0;

        feedbackBtn.SetActive(true);
        tipsLbl.SetActive(true);

        loginStatus = LoginStatus.LoginInit;

        selectServerUI.gameObject.SetActive(false);
        DTLoginEvent.IsLogined = true;
        FlurryManager.Instance.StartGame();
    }

    /// <summary>
    /// With false, the version text is shown unconditionally. With true, after the server list
    /// arrives, it is shown only if HasVersion is set, and the FlurryManager is initialized.
    /// </summary>
    private void setVersion(bool bChecked)
    {
        if (!bChecked)
        {
            txtVersion.gameObject.SetActive(true);
            txtVersion.text = PrefabAssets.Instance.version;
            return;
        }
        Conf.GameSettingsConfManager amt = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance;
        txtVersion.gameObject.SetActive(amt.HasVersion);
        if (amt.HasVersion)
            txtVersion.text = PrefabAssets.Instance.version;

        FlurryManager.Instance.Init();
    }

    private void StartThirdParty()
    {
        FlurryManager.Instance.StartFlurry();
    }

    /// <summary>
    /// Pads to two digits, so 3 gives TUT_TIP_03.
    /// </summary>
    private string FormatTipString(int val)
    {
        return string.Format("TUT_TIP_{0:D2}", val);
    }

    private void LoadDynamicFontPlugins()
    {
        UIDynamicFontPlugins fonts = UISingletonManager.Instance.Singleton<UIDynamicFontPlugins>();
    }

    /// <summary>
    /// Callback of GetAccelerateItemsFromServer; the code is ignored and the flow moves on to map
    /// data.
    /// </summary>
    private void LoadAccelerateItems(int code)
    {
        loginStatus = LoginStatus.LoginGetMapData;
    }

}   //  end class LoginMode
