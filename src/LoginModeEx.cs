/*
 * Drives the login screen. It picks a server-selection panel, requests game data, then queues a
 * fixed sequence of login tasks on LoginTaskManager and reacts to each task's result. OnTaskFinish
 * pauses the task chain when the player must pick a server or when login fails, and OnSelectServer
 * resumes it. Update moves the progress bar toward LoginTaskManager.percent and counts down the
 * under-attack wait. When all tasks finish, the game scene loads; if the feedback panel is open,
 * loading waits until it closes. Static flags persist across scene reloads, so a repeat login
 * skips server selection and sets up configuration-dependent data at once.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using CocUI;
using DalsaVan;
using IxleRia;

public class LoginModeEx : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake. TaskGetServerUT reads CachedPhpU and CachedPhpT through it, so it must be
	/// set before that task starts.
	/// </summary>
	public static LoginModeEx sInstance;

	public UISlider barLogin;
	public UILabel loadingTip;
    /// <summary>
    /// Index 0 is the default panel. Start uses index 1 for three site IDs, so for those sites the
    /// array needs at least two entries.
    /// </summary>
    public SelectServerUI[] candidacyServerUIs;
	SelectServerUI selectServerUI;
	public GameObject feedbackBtn;
	public GameObject tipsLbl;
	public UILabel txtVersion;
	
	/// <summary>
	/// Target bar value from 0 to 100, recomputed every frame from LoginTaskManager.percent.
	/// </summary>
	int percentMax;
	/// <summary>
	/// Displayed bar value. It rises by 4 per frame and never passes percentMax.
	/// </summary>
	int loginPercent;
	/// <summary>
	/// Set when TaskDTLogin reports UNDER_ATTACK. While it is set, Update counts underAttackTime
	/// down in seconds.
	/// </summary>
	bool isUnderAttack;
	float underAttackTime;
	/// <summary>
	/// Static, so it outlives this component across scene reloads. OnAllTasksFinish sets it after
	/// the first full task run, and it changes how later StartLoginFlow calls and OnAllTasksFinish
	/// behave.
	/// </summary>
	static bool sIsConfLoaded;
	
	void Awake()
	{ 
		sInstance = this;
	}
	
    void Start()
    {
        CocUI.UISplashAndTitle.Open();
        AgreementManager.Open();

		barLogin.gameObject.SetActive( false );
		feedbackBtn.SetActive( false );
		tipsLbl.SetActive( false );
        
        PlatformConfig.SITE_ID siteID = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        // The default panel is index 0. The OK, MA and VK sites use index 1 instead, and only the
        // chosen panel is shown.
        selectServerUI = candidacyServerUIs[0];
        if (siteID == PlatformConfig.SITE_ID.OK_GAME || siteID == PlatformConfig.SITE_ID.MA_GAME || siteID == PlatformConfig.SITE_ID.VK_GAME )
        {
            selectServerUI = candidacyServerUIs[1];
        }
        selectServerUI.gameObject.SetActive(true);

		// Start Login Tasks
		GameDataLoader.RequestGameData(StartLoginFlow);
		
		// Configuration is not loaded yet, so the version text is shown unconditionally and the
		// feedback button hidden. SetVersion(true) later applies the configured values.
		SetVersion(false);

		LoadDynamicFontPlugins();
        
        // Email
        if (null != btnEmail && ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Offical)
            btnEmail.gameObject.SetActive(true);

		if (WoeLuaProxy.Instance.InReview)
		{
			loadingTip.text = string.Empty;
        }
        else
        {
            // With int arguments Random.Range excludes the upper bound, so the key runs from
            // TUT_TIP_01 to TUT_TIP_08.
            loadingTip.text = Conf.LangMappingKeys.GetString(string.Format("TUT_TIP_{0:D2}", UnityEngine.Random.Range(1, 9)));
        }
        
        CocUI.NetLagManager.Instance.Init();
    }
	
	public void OnClickAnimTest()
	{
		Application.LoadLevel("AnimTest");
	}
	
	/// <summary>
	/// Static, so it stays true across reloads of this scene once the first StartLoginFlow has
	/// queued its tasks.
	/// </summary>
	static bool isReset = false;
	public string CachedPhpU
	{
		get
		{
			return mCachedPhpU;
		}
	}
	public int CachedPhpT
	{
		get
		{
			return mCachedPhpT;
		}
	}
	
	string mCachedPhpU = string.Empty;
	int mCachedPhpT = 0;

	/// <summary>
	/// Passed to GameDataLoader.RequestGameData as its completion callback. Tasks run strictly in
	/// the order added, and each numeric argument is that task's weight in the progress bar.
	/// TaskDTLogin must stay before TaskGetServerUT because the latter sends the values cached from
	/// the former's result.
	/// </summary>
	void StartLoginFlow()
	{
		// A repeat run has no server-selection step, so the progress view is shown at once.
		// Passing false avoids calling Resume on a manager that is re-initialised only on the next
		// line.
		if (isReset)
			OnSelectServerWithResume(false);
		
		LoginTaskManager.Instance.Init(OnAllTasksFinish, OnTaskFinish);

        // Get vitual server ids
        if( !isReset )
            LoginTaskManager.Instance.AddTask(new TaskGetVirtualServers(1));

		LoginTaskManager.Instance.AddTask(new TaskDTLogin(1));
		LoginTaskManager.Instance.AddTask(new TaskGetServerUT(1));
		
        LoginTaskManager.Instance.AddTask(new TaskLoadSimulators(5));
		LoginTaskManager.Instance.AddTask(new TaskLoadServerConfs(100));
        LoginTaskManager.Instance.AddTask(new TaskSaveKeysToFile(5));
			
		// Configuration from an earlier run is already loaded, so player data, socket events and
		// the configured version display are set up before the tasks start.
		if (sIsConfLoaded)
		{
			Conf.BaseConf<Conf.AchievementConfManager>.Instance.InitPlayerData();
			Conf.BaseConf<Conf.ItemLimitedConfManager>.Instance.InitPlayerData();
		
			Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.InitSocketEvents();
			
			SetVersion(true);
		}
		
		LoginTaskManager.Instance.AddTask(new TaskLoadMusicSfx());

        LoginTaskManager.Instance.AddTask(new TaskNewLoginCmdCalls(10));

		LoginTaskManager.Instance.AddTask(new WoePet.TaskGetUserPets());

		LoginTaskManager.Instance.AddTask(new TaskGetAllBuildData());

        LoginTaskManager.Instance.AddTask(new TaskLoadAvatarAsset());
		LoginTaskManager.Instance.RunTasks();
		
		if (!isReset)
			isReset = true;

        BlessingUI.sSceneCameras = null;
	}
		
	void OnCompleteAttackWaitTime(bool ret)
	{
		DalteRen.instance.GameReset(false);
	}
	
	void OnClickVersionError(bool ret)
	{	
		if (ret)
			DalteRen.instance.GameReset(false);
	}
	
	void Update()
	{
		// Convert.ToInt32 rounds to the nearest integer with ties to even, so 12.5 seconds shows
		// as 12. Once the time drops below zero, the flag is cleared, so the dialog closes and the
		// reset runs only once.
		if (isUnderAttack)
		{	
			underAttackTime -= Time.deltaTime;
			DalteRen.instance.dialogUI.m_Message.text = string.Format(Conf.LangMappingKeys.GetString("WM_LOGINWAIT"),Convert.ToInt32(underAttackTime));
			
			if (underAttackTime < 0)
			{	
				DalteRen.instance.dialogUI.CloseDialog();
				DalteRen.instance.GameReset(false);
				isUnderAttack = false;
			}
		}

		percentMax = 0;
		// For example, percent 0.375 gives 37. With loginPercent at 30 the bar shows 34, then 37,
		// and stays there. If percent drops after a new Init, the clamp pulls the bar down at
		// once.
		percentMax = (int)(LoginTaskManager.Instance.percent*100);
		
		loginPercent += 4;
		if (loginPercent > percentMax)
			loginPercent = percentMax;
		
		barLogin.sliderValue = loginPercent/100.0f;
		
		// Deferred entry. OnAllTasksFinish leaves mIsReadyForGame set when the feedback panel was
		// open, and the game starts on the first frame after the panel closes.
		if (mIsReadyForGame && false == DalteRen.instance.feedBack.activeSelf )
		{
			EnterGame();
		}
	}
	
	public void OnClickFeedback()
	{	
		if (DalteRen.instance.feedBack != null)
			DalteRen.instance.feedBack.SetActive(true);
	}

	public void OnSelectServer()
	{
		OnSelectServerWithResume(true);
	}
	
	/// <summary>
	/// Switches from server selection to the progress view. With bResume true it restarts the chain
	/// that OnTaskFinish paused after TaskGetVirtualServers; Resume does nothing if the chain is
	/// not paused.
	/// </summary>
	public void OnSelectServerWithResume(bool bResume)
	{        
		if (null != AgreementManager.sInstance)
		{
			AgreementManager.sInstance.rootButtons.SetActive(false);
		}

		barLogin.gameObject.SetActive( true );
		barLogin.sliderValue = 0;
		
		if (WoeLuaProxy.Instance.InReview)
		{
			feedbackBtn.SetActive(false);
		}
		else
		{
			feedbackBtn.SetActive(true);
		}

		tipsLbl.SetActive(true);
		selectServerUI.gameObject.SetActive(false);
		StartThirdParty();
		
		if (bResume)
			LoginTaskManager.Instance.Resume();
        
        if (null != btnEmail)
            btnEmail.gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Called by LoginTaskManager after the last task. ShopItemDatabase is built only on the first
	/// completed run. The static flags set here make the next StartLoginFlow skip server selection
	/// and set up config data early.
	/// </summary>
	void OnAllTasksFinish()
	{
		if (!sIsConfLoaded)
		{
			ShopItemDatabase.InitShopItemDatabase();
		}
		isReset = true;
		sIsConfLoaded = true;
		
		mIsReadyForGame = true;
		if (false == DalteRen.instance.feedBack.activeSelf)
		{
			EnterGame();
		}
	}
	bool mIsReadyForGame = false;
	
	/// <summary>
	/// The ready flag is cleared first so Update cannot call this again. Clear then destroys every
	/// task. Both branches load the same scene and differ only in whether the debug panel is
	/// visible.
	/// </summary>
	void EnterGame()
	{
		mIsReadyForGame = false;
		LoginTaskManager.Instance.Clear();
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
		
		if (SimulatorManager.IsCreated)
			SimulatorManager.Instance.Run();
	}
	
	/// <summary>
	/// Runs before the manager schedules the next task, so a Pause here stops the chain until
	/// Resume is called.
	/// </summary>
	void OnTaskFinish(LoginTask loginTask)
	{
		// check the task finished params
		if (loginTask is TaskGetVirtualServers)
		{
            TaskGetVirtualServers task = loginTask as TaskGetVirtualServers;
            GetVirtualServersEvent VSEvent = task.VSEvent;
            selectServerUI.Init(OnSelectServer, VSEvent);
			// The chain stays paused until the player picks a server and OnSelectServer resumes
			// it. In review mode the panel stays hidden and a server is picked automatically after
			// 0.2 seconds.
			LoginTaskManager.Instance.Pause();

            if ( WoeLuaProxy.Instance.InReview)
            {
                selectServerUI.gameObject.SetActive(false);
                StartCoroutine(CheckSelectServer());
            }
		}
		else if (loginTask is TaskDTLogin)
		{
			TaskDTLogin task = loginTask as TaskDTLogin;
			
			DTLoginEvent dtEvent = task.DTLoingEvt;
			DTLoginEvent.DT_RET dtRet = dtEvent.getData();
			// On success, the u and t values that TaskGetServerUT sends next are cached. Each
			// handled failure pauses the chain and opens a dialog. Any other non-success result is
			// ignored, and the chain continues.
			if (dtRet == DTLoginEvent.DT_RET.LOGION_SUCCESS)
			{
                DalteRen.instance.HasChangedUT = false;
				mCachedPhpU = dtEvent.u;
				mCachedPhpT = dtEvent.t;
			}
			else
			{
				if (dtRet == DTLoginEvent.DT_RET.UNDER_ATTACK)
				{
					LoginTaskManager.Instance.Pause();
					DalteRen.instance.dialogUI.InitSimple(OnCompleteAttackWaitTime, string.Format(Conf.LangMappingKeys.GetString("WM_LOGINWAIT"),dtEvent.OnAttackLeftTime));
					// Update counts this down and resets the game when it expires, whether or not
					// the dialog's own callback has fired.
					underAttackTime = dtEvent.OnAttackLeftTime;
					isUnderAttack = true;
				}
				else if (dtRet == DTLoginEvent.DT_RET.VERSION_ERROR)
				{	
					LoginTaskManager.Instance.Pause();
					
					DalteRen.instance.dialogUI.InitSimple(OnClickVersionError,Conf.LangMappingKeys.WM_VERSIONERROR);
				}
				else if (dtRet == DTLoginEvent.DT_RET.SERVER_ERROR)
				{
					LoginTaskManager.Instance.Pause();
					
					DalteRen.instance.dialogUI.InitSimple(DalteRen.GameQuit,Conf.LangMappingKeys.WM_LOGIN_SERVER_ERROR);
				}
			}
		}
		else if (loginTask is TaskGetServerUT)
		{
			TaskGetServerUT task = loginTask as TaskGetServerUT;
			
			GetServerUTEvent GetServerUIEvt = task.GetServerUIEvt;
			// A false result from getData pauses the chain. The dialog resets the game only when
			// it returns true.
			if (!GetServerUIEvt.getData())
			{	
				LoginTaskManager.Instance.Pause();
				DalteRen.instance.dialogUI.InitSimple(OnClickVersionError,Conf.LangMappingKeys.WM_DATACHECKERROR);
				
			}
		}
	}
        
	/// <summary>
	/// With bChecked false, the version text is always shown and feedback is hidden. With true,
	/// both follow GameSettingsConfManager, and feedback stays hidden in review mode.
	/// </summary>
	public void SetVersion(bool bChecked)
	{
		if (!bChecked)
		{
			txtVersion.gameObject.SetActive(true);
			txtVersion.text = PrefabAssets.Instance.version;
			
            feedbackBtn.gameObject.SetActive(false);
			return;
		}
		
        Conf.GameSettingsConfManager gameSettingConf = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance;
        
		txtVersion.gameObject.SetActive(gameSettingConf.HasVersion);
        if (gameSettingConf.HasVersion)
            txtVersion.text = PrefabAssets.Instance.version;
			
        if (WoeLuaProxy.Instance.InReview)
        {
            feedbackBtn.gameObject.SetActive(false);
        }
        else
        {
            feedbackBtn.gameObject.SetActive(gameSettingConf.Feedback);
        }
    }
    	
	// 接口
	void StartThirdParty()
	{
	}
	
	void LoadDynamicFontPlugins()
	{
		UISingletonManager.Instance.Singleton<UIDynamicFontPlugins>();
	}

    #region Email
    public UIButton btnEmail;
    public GameObject uiPopEmail;
    
    public void OpenPopEmail()
    {
        uiPopEmail.SetActive(true);
    }
    #endregion

    IEnumerator CheckSelectServer()
    {
        // The short delay lets the panel finish its Init before a server is picked automatically.
        yield return new WaitForSeconds(0.2f);
        selectServerUI.AutoSelectedServer();
    }

}
