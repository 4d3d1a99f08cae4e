/*
 * Coordinates server requests and game-mode switches for the game client. Public methods such as
 * ChangeGameMode, SendSoldier and SearchNextOpponet build request events and put them on the
 * NSSnsProxy send queue, and snsReceived, registered as a listener in Start, handles each reply
 * according to the current target mode held in toMode. The isLock flag serialises mode changes,
 * opponent searches and soldier sends: it is set when a request starts and cleared by the reply
 * handler or ready-up method that completes it. Update drives periodic uploads through the shared
 * deltaTime accumulator, plays ambient sounds in build mode, and runs the battle countdowns from
 * server time: a viewing phase measured from WaitStartTime, then a fight measured from
 * BattleStartTime. GetNewsByLang starts a chain of build-mode requests (news, fast battle logs,
 * battle ids, results, mails, items, next award time) in which each reply queues the next, and the
 * last one sets IsLoadDataComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnsGameManager : MonoBehaviour
{
    private const float NextDuration = 5F;

	/// <summary>
	/// Seconds between bird sounds in build mode. BirdTime starts at 0, so with the default of 15
	/// the first bird sound plays once more than 15 seconds of build-mode frames have passed.
	/// </summary>
	public float BirdInterval = 15f; 
	/// <summary>
	/// Seconds between sea-wave sounds. SeaTime starts at 5, which is already above the default 4,
	/// so the first wave sound plays on the first frame spent in a sea area.
	/// </summary>
	public float SeaInterval = 4f;
	private float SeaTime = 5f;
    private float BirdTime;

	/// <summary>
	/// Passed to the match search and the retry coroutine, and it also selects between the normal
	/// and world-battle achievement point calculations.
	/// </summary>
	public bool isWorldBattle = false;
    /// <summary>
    /// Set by the camera through PlaySeaMusicDelegate. PlaySeaWaveSE only plays sounds while this
    /// is true.
    /// </summary>
    private bool IsSeaArea;
    /// <summary>
    /// Called with the mode that has become ready, whether it is reached locally or after the
    /// server data arrives.
    /// </summary>
    public ChangeModeCompleteDelegate changeModeCompleteDelegate;
    public SearchOpponentComplete searchOpponentComplete;
    public RealBattleStart realBattleStart;
    public RealBattleTimeEnd realBattleTimeEnd;
    /// <summary>
    /// One accumulator shared by the build-mode save timer and the battle upload timer.
    /// BindAllSendData, UseGemCheck and both timers reset it to 0.
    /// </summary>
    private float deltaTime = 0.0F;
    private float BuildSendInterval = 15.0F;
    private float BattleSendInterval = 15.0F;
    /// <summary>
    /// The mode being switched to. snsReceived uses it to decide which replies it acts on.
    /// </summary>
    private GameMode toMode;
    /// <summary>
    /// Copied from toMode at the start of ChangeGameMode and GoToWonderMode, so the branches for
    /// entering build mode can tell which mode is being left.
    /// </summary>
    private GameMode fromMode;

    /// <summary>
    /// Set while a mode change, search or soldier send is waiting for its completion. While it is
    /// true, ChangeGameMode, SendSoldier and SearchNextOpponet return without doing anything.
    /// </summary>
    public bool isLock = false;
    /// <summary>
    /// Server time recorded when the opponent map becomes ready. A value of 0 keeps the viewing
    /// countdown in Update from starting.
    /// </summary>
    private int WaitStartTime = 0;

    public float BattleViewTime = 5f;
    /// <summary>
    /// Server time when the fight phase began. It is set when the viewing phase expires in Update
    /// or when StartRealyBattle runs while still viewing.
    /// </summary>
    private int BattleStartTime = 0;
    public float BattleTime = 30f;

    private float TotleBattleStartTime = 0;
    /// <summary>
    /// True while the pre-battle viewing phase is running. Update watches the view timer while this
    /// is true and the fight timer once it is false.
    /// </summary>
    private bool BattleViewMode = true;
    /// <summary>
    /// Set by StartRealyBattle and cleared by GoToBattleMode and SearchNextOpponet. Periodic battle
    /// uploads only run while this is true and isBattleRealyEnd is false.
    /// </summary>
    private bool isBattleRealyStart = false;
    private bool isBattleRealyEnd = true;
    /// <summary>
    /// Set by SearchNextOpponet so that the following ChangeStatusEvent reply starts a new match
    /// search, and cleared by EndBattle when there is a real opponent.
    /// </summary>
    private bool isSearchNext = false;
    /// <summary>
    /// Tells the mail reply handler whether it is part of the load chain (false, continue to items)
    /// or a standalone refresh (true, only refresh the inbox).
    /// </summary>
    private bool isUpdateMails = false;

    private static int SearchQueueMax = 10;
    /// <summary>
    /// Recent opponent ids, at most SearchQueueMax. The capacity is one larger because an id is
    /// enqueued before the oldest is dropped, so the count briefly reaches 11.
    /// </summary>
    public Queue<string> searchQueue = new Queue<string>(SearchQueueMax + 1);


    public BattleType battleType = BattleType.NormalBattle;
    public LevelSaveData.Challenge challenge;
    public Conf.ChallengeConf nChallengeCfg;
    private string MessageID;
    /// <summary>
    /// Set when news items were shown. The fast battle log popup is then held back and flagged
    /// through NeedFastBattleLog.
    /// </summary>
    public bool NeedNews = false;
    public bool NeedFastBattleLog = false;
    public bool HasCheckedAnnounce = false;
    public bool HasCheckedFastLog = false;
    private string AttackBattleID;
    private bool NeedUpdateRewardTime;
    /// <summary>
    /// Forces an immediate battle upload on the next Update of a running battle, regardless of the
    /// 15 second interval. Update clears it after uploading.
    /// </summary>
    public bool NeedUploadBattleData = false;
    public bool IsLoadDataComplete = false;

    private SingleEnergyCheckComplete mSingleEnergyCheckComplete;
    public OnSendSoldierComplete onSendSoldierComplete;
    public OnGemCheckComplete onGemCheckComplete;

    /// <summary>
    /// Returns the instance stored by Awake. When no instance exists it logs a message and still
    /// returns null, so callers must have the component in the scene.
    /// </summary>
    public static SnsGameManager instance
    {
        get
        {
            if(null == _instance)
            {
                Debug.Log("SnsGameManager is singleton, please add the script to a gameobjec." );
            }
            return _instance;
        }
    }


    /// <summary>
    /// The first instance to wake becomes the singleton. A later instance only logs and leaves
    /// _instance pointing at the first one.
    /// </summary>
    void Awake()
    {
        if(null != _instance)
        {
            Debug.Log("SnsGameManager is singleton, please add the script only once!");
            return;
        }

        _instance = this;
    }


	/// <summary>
	/// Seconds without touch or key input before Update asks for a reset; 300 is five minutes.
	/// </summary>
	public float m_NoOpInterval = 300;
	/// <summary>
	/// Real time of the last touch or key press, refreshed every frame that has input.
	/// </summary>
	float mLastOpTime = 0;
	
	void Start () 
	{
		mLastOpTime = Time.realtimeSinceStartup;
        deltaTime = 0.0F;
        IsLoadDataComplete = false;

        // Configured values only override the defaults when they are positive, so a missing or
        // zero field keeps BattleViewTime at 5 and BattleTime at 30.
        int battleViewTime = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("BattleViewTime");
        if( battleViewTime > 0)
        {
            BattleViewTime = battleViewTime;
        }

        int battleTime = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("BattleTime");
        if( battleTime > 0)
        {
            BattleTime = battleTime;
        }


        // Wraps snsReceived as the proxy's listener delegate, so every server reply passes through
        // it.
        NSSnsProxy.SnsReceived SnsReceived = snsReceived;
        NSSnsProxy.Instance.addListener(SnsReceived);

		// Outside edit mode, a non-negative tutorial value puts the game in tutorial mode. The
		// server session flow only starts when the player is not in the tutorial.
		if(DalteRen.instance.isEditMode == false)
		{
            TutRoot.sTutorialMode = PlayerManager.instance.Player.GetTutorial() >= 0;
            if (!TutRoot.sTutorialMode)
            {
                StartSnsGameManager();
        }
		}

		{
			// The camera's sea-music callback is only hooked up when the configuration enables sea
			// waves. Otherwise IsSeaArea stays false and no wave sound plays.
			mWaveCnf = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetConfig<SeaWaveConf>();
			
			if( mWaveCnf.has_sea_wave > 0)
			{
				WOECamera.instance.playSeaMusic = PlaySeaMusicDelegate;
			}
		}
	}
	
    /// <summary>
    /// Starts the session after loading. It resets the popup order list, then either asks for a
    /// role name, when the current one matches the CheckEmptyNameFormat pattern, or begins the news
    /// request chain and reports role creation to the platform adapter.
    /// </summary>
    public void StartSnsGameManager()
    {
        popUis = new List<PopSk>();

        CocGameManager.instance.buildUI.CheckAchievemnet();

        if (CheckEmptyNameFormat(PlayerManager.instance.Player.roleName))
        {
			
			bool enableJapanName = false;
			// On the YI_JIE site, a channel id equal to the constant below enables the extra text
			// component on the name input box.
			if (ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE)
			{
				NordaNor.YiJieProxyV3 yiProxy = (NordaNor.IPlatform.Current as NordaNor.YiJieProxyV3);
				if( null != yiProxy)
				{
					string channelId = yiProxy.GetChannelid();
					if("YIJIE_CHANNEL_ID" == channelId )//渠道号
					{
						enableJapanName = true;
					}
				}
			}
			
			if(enableJapanName == true)
			{
				// The component is only added when it is not already present, so a repeated start
				// does not attach a second copy to the same input box.
				NordaNor.YijieRuyouText yijieText = DalteRen.instance.dialogUI.m_InputBox.GetComponent<NordaNor.YijieRuyouText>();
				if(null == yijieText)
				{
					yijieText = DalteRen.instance.dialogUI.m_InputBox.AddComponent<NordaNor.YijieRuyouText>();
				}
			}
				
			
			// OnClickInputNameOK validates the name entered in this dialog. Its bool result
			// reports whether the name was accepted.
			DalteRen.instance.dialogUI.InitInput( OnClickInputNameOK, Conf.LangMappingKeys.DC_INPUTNAME,string.Empty);
        }
        else
        {
            GetNewsByLang();
            NordaNor.YijieAdapter yijieAdapter = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
            if (null != yijieAdapter)
            {
                yijieAdapter.CocCreateRole();
            }
        }
    }

    /// <summary>
    /// True only for names that begin with "g_" and are at least 10 characters long. For example,
    /// "g_12345678" (10 characters) passes and "g_1234567" (9 characters) fails.
    /// </summary>
    public bool CheckEmptyNameFormat(string name)
    {
        return name.StartsWith("g_") && name.Length >= 10;
    }

    /// <summary>
    /// Validates and stores a new role name. Any rejection shows a tip and returns false. On
    /// success it saves the name, flushes pending commands, starts the news chain, sends the
    /// platform create-role reports and returns true.
    /// </summary>
    bool OnClickInputNameOK(string input)
    {
        Font font = null;

        //去掉两头空格
        string trimedStr = input.Trim(new char[] { ' ', '\u3000' });
        // The popup label's dynamic font is used to check that every character can be rendered.
        font = DalteRen.instance.popupTips.GetComponent<UILabel>().font.dynamicFont;

        // Each character must be allowed by BanString and present in the font. The first character
        // that fails either check rejects the whole name. An empty string skips this loop.
        foreach (char c in trimedStr)
        {
            if (!BanString.Instance.HasCharacter(c))
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_InvalidName);
                return false;
            }

            if (!font.HasCharacter(c))
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_InvalidName);
                return false;
            }
        }

        if (DalteRen.instance.ContainsBanString(trimedStr))
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_InvalidName);
            return false;
        }

        // A name that is empty after trimming falls through to the final return false without any
        // tip.
        if (trimedStr.Length> 0)
        {
			string name =DalteRen.instance.CheckBanString(trimedStr);
            string newName = string.Empty;

            // If constraining the name would change it, for example by shortening it, the name is
            // rejected with the long-name tip rather than silently shortened.
            newName = DalteRen.instance.ConstrainPlayerName(name);

            if (!newName.Equals(name))
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.WM_LongName, Color.red);
                return false;
            }

            PlayerManager.instance.Player.roleName = newName;
            PlayerManager.instance.Player.SetNickName(newName);
         

            // Pending commands are flushed before the news chain starts.
            BindAllSendData();

            GetNewsByLang();
			PlatformConfig.SITE_ID site_id = PlatformConfig.SITE_ID.DEVELOP;
			// The site id is read from the server config, replacing the DEVELOP default. Only the
			// PPS site gets the extra create-role report.
			site_id = AssetsHelper.Instance.SvConfig.platformCf.site_id;
			if(site_id == PlatformConfig.SITE_ID.PPS)
			{
				SDKPpsProxy.instance.analysisCreateRole();
			}
			
			NordaNor.YijieAdapter yijieAdapter = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
			if (null != yijieAdapter)
			{
				yijieAdapter.CocCreateRole();
			}
            return true;
        }
        return false;
    }
    private void PlaySeaMusicDelegate(bool play)
    {
        IsSeaArea = play;
    }
	public List<PopSk> popUis;
    /// <summary>
    /// Forces a build-mode save on the next frame: Update adds the frame time, so 15 + 0.016
    /// exceeds BuildSendInterval and BindAllSendData runs.
    /// </summary>
    public void NeedSaveMapData()
    {
        deltaTime = BuildSendInterval;
    }
	void Update()
	{

		float currentTime = Time.realtimeSinceStartup;

		// Any touch or key refreshes the idle clock. Once 300 idle seconds have passed,
		// MessageNeedReset is called on every following frame until input resumes, because the
		// idle clock is not reset here.
		if ( Input.touchCount > 0 || Input.anyKey || Input.anyKeyDown)
		{
			mLastOpTime = currentTime;
		}
		else
		{
			if (currentTime - mLastOpTime >= m_NoOpInterval)
			{
				DalteRen.instance.MessageNeedReset(SocketMessageCenter.TIME_ACCESS_PROTECT, SocketMessageCenter.TIME_ACCESS_PROTECT);
			}
		}

		// Edit mode and reset mode stop all timers below; only the idle check above still runs.
		if(DalteRen.instance.isEditMode == true)
			return;
		
		if(DalteRen.isInResetMode == true)
			return;

        if (CocGameManager.instance.currentMode == GameMode.MODE_Build)
        {
            // In build mode, pending commands are flushed roughly every BuildSendInterval seconds
            // of frame time.
            deltaTime += Time.deltaTime;

            if (deltaTime > BuildSendInterval)
            {
                BindAllSendData();
                deltaTime = 0.0F;
            }


            BirdTime += Time.deltaTime;
            if (BirdTime > BirdInterval)
            {
                CocMusicManager.instance.PlayBirdSE();
                
				BirdTime = 0f;
            }

			PlaySeaWaveSE();
        }
        else if (CocGameManager.instance.currentMode == GameMode.MODE_Battle || CocGameManager.instance.currentMode == GameMode.Mode_Challenge)
        {
            //计时器
            if (battleType == BattleType.LocalBattle)
            {
                return;
            }

            if (BattleViewMode == true)
            {
                // Viewing ends once server time passes WaitStartTime by more than BattleViewTime.
                // For example, WaitStartTime 1000 with a 5 second view ends at server time 1006,
                // not 1005, because the comparison is strict. WaitStartTime 0 means the opponent
                // is not loaded yet.
                if (WaitStartTime > 0 && DalteRen.instance.GetServerTime() - WaitStartTime > BattleViewTime)
                {
                    BattleViewMode = false;
                    if (realBattleStart != null)
                    {
                        realBattleStart();
                    }

                    // The fight countdown starts at the moment viewing expired, truncated to whole
                    // seconds.
                    BattleStartTime = System.Convert.ToInt32(DalteRen.instance.GetServerTime());
                    
                }
            }
            else
            {
                // Once the fight time has run out, realBattleTimeEnd is invoked on every frame in
                // which this condition holds.
                if(BattleStartTime > 0 && DalteRen.instance.GetServerTime() - BattleStartTime > BattleTime)
                {
                    if (realBattleTimeEnd != null)
                    {
                        realBattleTimeEnd();
                    }
                }
            }
                
            //计时器

            if (isBattleRealyStart == true && isBattleRealyEnd == false)
            {
                deltaTime += Time.deltaTime;

                // During a running battle, data is uploaded every BattleSendInterval seconds or at
                // once when NeedUploadBattleData is set.
                if (deltaTime > BattleSendInterval || NeedUploadBattleData)
                {
					SaveBattleDataImmediate();
                    deltaTime = 0.0F;
                    NeedUploadBattleData = false;
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the current phase's time has already run out, for example after the game was
    /// paused. If the fight started at 1000 with BattleTime 30 and the server now says 1031, the
    /// remaining time is -1 and the method returns true. While not yet fighting, the view timer is
    /// checked, and a WaitStartTime of 0 makes it strongly negative.
    /// </summary>
    public bool CheckUnPauseBattleNeedReset()
    {
        float waitTime = BattleViewTime - (System.Convert.ToInt32(DalteRen.instance.GetServerTime()) - WaitStartTime);
        float battleTime = BattleTime - (System.Convert.ToInt32(DalteRen.instance.GetServerTime()) - BattleStartTime);

        if (isBattleRealyStart == true)
        {
            if (battleTime < 0)
            {
                return true;
            }
        }
        else
        {
            if (waitTime < 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Remaining viewing seconds, clamped to the range 0 to BattleViewTime. For example, 5 - (1003
    /// - 1000) gives 2. The upper clamp applies if server time is earlier than WaitStartTime.
    /// </summary>
    public float GetWaitCountDownTime()
    {
        float waitTime = BattleViewTime - (System.Convert.ToInt32(DalteRen.instance.GetServerTime()) - WaitStartTime);

		if( waitTime < 0)
		{
			waitTime = 0;
		}

		if( waitTime > BattleViewTime)
		{
			waitTime = BattleViewTime;
		}

        return waitTime;
    }

    /// <summary>
    /// Remaining fight seconds, clamped to the range 0 to BattleTime in the same way as the wait
    /// countdown.
    /// </summary>
    public float GetBattleCountDownTime()
    {
        float battleTime = BattleTime - (System.Convert.ToInt32(DalteRen.instance.GetServerTime()) - BattleStartTime);

		if( battleTime < 0)
		{
			battleTime = 0;
		}

		if( battleTime > BattleTime)
		{
			battleTime = BattleTime;
		}

        return battleTime;
    }

    /// <summary>
    /// Listener for every server reply. It always returns true. Gem-check and union-status replies
    /// are handled in any mode. All other replies are only acted on when they match a branch for
    /// the current toMode, so a reply that arrives after the mode has changed is ignored.
    /// </summary>
    public bool snsReceived(object evt)
    {
        //Handling result of asyncronous data getting result

        SearchOpponentEvent result = null;
        GetAllBuildDataEvent getAllBuildDataEvent = null;
        GetRoleVatEvent getRoleVatEvent = null;
        GetBattleLogEvent getBattleLogEvent = null;
        ChangeStatusEvent changeStatusEvent = null;
        SendSoldierEvent sendSoldierEvent = null;
        GetFastBattleLogEvent getFastBattleLogEvent = null;
        GetBattleIdsEvent getBattleIdsEvent = null;
        GetBattleResultEvent getBattleResultEvent = null;
        AttackAppointPlayerEvent attackAppointPlayerEvent = null;
        GetAllMailEvent getAllMailEvent = null;
        GetAllItemsEvent getAllItemsEvent = null;
        GetNewsByLangEvent getNewsByLangEvent = null;
        GetNextAwardTimeEvent getNextAwardTimeEvent = null;
        GetArchDailyAwardEvent getArchDailyAwardEvent = null;
        CheckWorldBattleRewardEvent checkWorldBattleReward = null;
        GetBattleRoleVarEvent getBattleRoleVarEvt = null;
        VipHeroRecoveryEvent vipHeroRecoveryEvent = null;
        GetDailyIronEvent getDailyIronEvent = null;

        #region GetGemEvent
        GetGemEvent gemEvt = null;
        #endregion

        #region CmdCall
        CmdCallEvent cmdCallEvent = null;
        #endregion

        if(evt is CmdCallEvent)
        {
            cmdCallEvent = evt as CmdCallEvent;
            // The gem-check callback only runs when the command reply reports success.
            if (cmdCallEvent.getData() && onGemCheckComplete != null)
            {
                onGemCheckComplete();//once time
            }
        }
        else if( evt is GetUnionStatusEvent)
        {
            GetUnionStatusEvent gusEvt = evt as GetUnionStatusEvent;
            if(null != CocGameManager.instance.empireAndRankUI)
            {
                CocGameManager.instance.empireAndRankUI.EnableCreateButton(gusEvt);
            }
        }
        if (toMode == GameMode.MODE_Battle)
        {
            
            // This reply follows the opponent-status change sent by SearchNextOpponet. Only a
            // search started that way goes on to a new match request.
            if (evt is ChangeStatusEvent)
            {
                if (isSearchNext == true)
                {
                    changeStatusEvent = evt as ChangeStatusEvent;
                    AutoMatchGame(isWorldBattle);
                }
            }
            else if (evt is SearchOpponentEvent)
            {
                result = evt as SearchOpponentEvent;
                // On a successful match, the battle data is copied from the reply and the
                // opponent's role data is requested, which then leads on to the map and
                // ReadyForBattle.
                if (result.getData() )
                {
                    PlayerManager.instance.Opponent.GUID = result.opponet_id;
                    PlayerManager.instance.battleData.BattleID = result.battle_id;
                    PlayerManager.instance.battleData.AttackPoints = result.attackPoints;
                    PlayerManager.instance.battleData.BeAttackPoints = result.beAttackPoints;
                    PlayerManager.instance.battleData.ExtraAwards = result.extra_awards;
                    PlayerManager.instance.battleData.ExtraChest = result.extra_chest;
                    PlayerManager.instance.battleData.WarPoints = result.warPoints;

                    GetOpponentOrNpcRoleData();

                    searchQueue.Enqueue(result.opponet_id);

                    // Keeps only the last SearchQueueMax opponents. The 11th id pushes the count
                    // to 11, so the oldest id is dropped.
                    if (searchQueue.Count > SearchQueueMax)
                    {
                        searchQueue.Dequeue();
                    }

                    CocGameManager.instance.battleUI.UpdateNextCost();
                    ReconnectViewUI.Close();
                }
                else
                {
                    // A GUID of "-1" marks that there is no opponent, and EndBattle then skips the
                    // opponent status update. The lock is released so the player can act again.
                    PlayerManager.instance.Opponent.GUID = "-1";
                    isLock = false;
                    // "-1" means no opponent was found: a wait view is shown and the search is
                    // retried after 5 seconds. "-2" and "-3" show dialogs whose confirmation
                    // returns to build mode.
                    if (result.opponet_id == "-1")
                    {
                        ReconnectViewUI.Open();
                        StartCoroutine(AsyncFindNextOppoent(5.0f));
                    }
                    else if (result.opponet_id == "-2")
                    {
                        DalteRen.instance.dialogUI.InitSimple(OnErrorGameStatus, Conf.LangMappingKeys.IRT_ERRORSTATUS, string.Empty, Conf.LangMappingKeys.DC_OK);
                    }else if("-3" == result.opponet_id)
                    {
                        DalteRen.instance.dialogUI.InitSimple(OnErrorGameStatus, Conf.LangMappingKeys.IRT_BeChallenged, string.Empty, Conf.LangMappingKeys.DC_OK);
                    }

                }
            }
            else if (evt is GetRoleVatEvent)
            {
                // The opponent's role data has arrived, so the opponent's map is requested next.
                getRoleVatEvent = evt as GetRoleVatEvent;
                getRoleVatEvent.getData();
                GetOpponentMapData();
            }
            else if (evt is GetBattleRoleVarEvent)
            {
                getBattleRoleVarEvt = evt as GetBattleRoleVarEvent;
                getBattleRoleVarEvt.getData();
                // Marks the battle role data as received. EndBattle and SaveBattleDataImmediate
                // clear this flag again.
                SetRoleVatEvent.sReceived = true;
            }
            else if (evt is GetOpponentOrNpcRoleVarEvent)
            {
                
                GetOpponentOrNpcRoleVarEvent getOpponentRoleVarEvt = evt as GetOpponentOrNpcRoleVarEvent;
                getOpponentRoleVarEvt.getData();
                SendGetEquipsEvent.EquipsData bData = getOpponentRoleVarEvt.BlessingData;
                // The opponent's blessing items are applied with the false flag, the same value
                // used for the defender side in replays, before the map is loaded.
                BlessingItemManager.Instance.UpdateItem(bData.equip, BlessingItemManager.ItemPlace.InHero, false);
                BlessingItemManager.Instance.UpdateItem(bData.build, BlessingItemManager.ItemPlace.InBuilding, false);
                BlessingItemManager.Instance.UpdateItem(bData.army, BlessingItemManager.ItemPlace.InArmy, false);
                ReadyForBattle(getOpponentRoleVarEvt.BuildData, GameMode.MODE_Battle);
            }
            else if (evt is GetAllBuildDataEvent)
            {
                getAllBuildDataEvent = evt as GetAllBuildDataEvent;
                getAllBuildDataEvent.getData();
                ReadyForBattle(getAllBuildDataEvent.build_data, GameMode.MODE_Battle);
            }
        }
        else if (toMode == GameMode.MODE_Friend)
        {
            if (evt is GetRoleVatEvent)
            {
                getRoleVatEvent = evt as GetRoleVatEvent;
                getRoleVatEvent.getData();
                GetOpponentMapData();
            }
            else if (evt is GetAllBuildDataEvent)
            {
                // Friend visit: loading the friend's map completes the mode change and releases
                // the lock.
                getAllBuildDataEvent = evt as GetAllBuildDataEvent;
                getAllBuildDataEvent.getData();

                PlayerManager.instance.Opponent.BuildData = DalteRen.instance.ToLocalBuildFormat(getAllBuildDataEvent.build_data);
                WOEDataManager.instance.LoadFromString(PlayerManager.instance.Opponent.BuildData);

                //reset battle
                if (changeModeCompleteDelegate != null)
                {
                    changeModeCompleteDelegate(GameMode.MODE_Friend);
                }
                isLock = false;
            }
            else if (evt is SendSoldierEvent)
            {
                sendSoldierEvent = evt as SendSoldierEvent;
                // A successful send removes the unit from the army, adds 1 to achievement 22 and
                // updates the chat message count. A failure shows a capacity tip. In both cases
                // the one-shot callback is cleared and the lock released.
                if (sendSoldierEvent.getData() == true)
                {
                    WOECamera.instance.buildSceneManager.DestroyArmy(sendSoldierEvent.SoldierID);
                    int housingSpaceGet = (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(sendSoldierEvent.SoldierID).housingSpace;
                    PlayerManager.instance.achievements[22].CurrentValue = PlayerManager.instance.achievements[22].CurrentValue + 1;
                    PlayerManager.instance.achievements[22].isDirty = true;
                    CocGameManager.instance.buildUI.CheckAchievemnet();
                    NewChatManagerV2.instance.UpdateSendSoldierNumber(MessageID);
                    if (onSendSoldierComplete != null)
                    {
                        onSendSoldierComplete(true);
                    }
                }
                else
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_NOTENOUGHVOLUME);
                    if (onSendSoldierComplete != null)
                    {
                        onSendSoldierComplete(false);
                    }
                }
                onSendSoldierComplete = null;
                isLock = false;
                
            }
        }
        else if (toMode == GameMode.MODE_Build)
        {
            if (evt is SendSoldierEvent)
            {
                sendSoldierEvent = evt as SendSoldierEvent;
                // Same handling as the friend-mode send, so soldiers sent from build mode finish
                // in the same way.
                if (sendSoldierEvent.getData() == true)
                {
                    WOECamera.instance.buildSceneManager.DestroyArmy(sendSoldierEvent.SoldierID);
                    int housingSpaceGet = (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(sendSoldierEvent.SoldierID).housingSpace;
                    PlayerManager.instance.achievements[22].CurrentValue = PlayerManager.instance.achievements[22].CurrentValue + 1;
                    PlayerManager.instance.achievements[22].isDirty = true;
                    CocGameManager.instance.buildUI.CheckAchievemnet();
                    NewChatManagerV2.instance.UpdateSendSoldierNumber(MessageID);
                    if (onSendSoldierComplete != null)
                    {
                        onSendSoldierComplete(true);
                    }
                }
                else
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_NOTENOUGHVOLUME);
                    if (onSendSoldierComplete != null)
                    {
                        onSendSoldierComplete(false);
                    }
                }
                onSendSoldierComplete = null;
                isLock = false;
            }
            else if (evt is GetNewsByLangEvent)
            {
                getNewsByLangEvent = evt as GetNewsByLangEvent;
                // Announcements are shown only when the reply succeeded and at least one news item
                // exists. Either way the chain continues with the fast battle logs.
                if (getNewsByLangEvent.getData() == true)
                {
                    HasCheckedAnnounce = true;
                    if (PlayerManager.instance.CheckNewsCount() > 0)
                    {
                        NeedNews = true;
                        AnnounceLog announceLog = CocGameManager.instance.AnnounceUI.GetComponent<AnnounceLog>();
                        announceLog.Display();
                        popUis.Add(PopSk.News);
                    }
                }
                GetFastBattleLogs();
            }
            else if (evt is GetFastBattleLogEvent)
            {
                getFastBattleLogEvent = evt as GetFastBattleLogEvent;

                if (getFastBattleLogEvent.getData() == true)
                {
                    HasCheckedFastLog = true;
                    // The fast log window opens straight away only if no news popup was shown.
                    // Otherwise NeedFastBattleLog defers it.
                    if (NeedNews == false)
                    {
                        CocGameManager.instance.FastLogUI.SetActive(true);
                        NeedFastBattleLog = false;
                        popUis.Add(PopSk.FastLog);
                    }
                    else
                    {
                        NeedFastBattleLog = true;
                    }
                }

                // Each fast log entry with positive reputation points adds 1 to achievement 21.
                // For example, three such entries add 3 in total, with a check after each
                // increment.
                foreach (FastBattleLogData data in PlayerManager.instance.fastBattleLog)
                {
                    if(data.ReputationPoint >0)
                    {
					PlayerManager.instance.achievements[21].CurrentValue = PlayerManager.instance.achievements[21].CurrentValue +1;
    				PlayerManager.instance.achievements[21].isDirty = true;
					CocGameManager.instance.buildUI.CheckAchievemnet();
                }
                }
                GetBattleIds();
                // The achievement popup is appended after the fast log, whatever the result of the
                // reply.
                popUis.Add(PopSk.Arch);
            }
            else if (evt is GetBattleIdsEvent)
            {
                getBattleIdsEvent = evt as GetBattleIdsEvent;
                getBattleIdsEvent.getData();
                GetBattleResult(getBattleIdsEvent.BattleIDList);
            }
            else if (evt is GetBattleResultEvent)
            {
                getBattleResultEvent = evt as GetBattleResultEvent;
                getBattleResultEvent.getData();
                GetAllMails();
            }
            else if (evt is GetAllMailEvent)
            {
                getAllMailEvent = evt as GetAllMailEvent;
                getAllMailEvent.getData();
                // During the load chain, items are requested next. A refresh started by
                // UpdateAllMails only updates the inbox and ends there.
                if (!isUpdateMails)
                {
                GetAllItems();
                }
                else
                {
                    CocGameManager.instance.empireAndRankUI.InboxRefreshed();
                }
            }
            else if( evt is GetAllItemsEvent)
            {
                getAllItemsEvent = evt as GetAllItemsEvent;
                getAllItemsEvent.getData();
                GetNextAwardTime();
                
            }        
            else if (evt is GetNextAwardTimeEvent)
            {
                getNextAwardTimeEvent = evt as GetNextAwardTimeEvent;
                getNextAwardTimeEvent.getData();
                // Clearing this flag lets NeedUpdateAwardTime request again. IsLoadDataComplete
                // marks the end of the load chain.
                NeedUpdateRewardTime = false;

                DalteRen.instance.InitFeedBack();
                IsLoadDataComplete = true;

            }     
            else if (evt is AttackAppointPlayerEvent)
            {
              
                attackAppointPlayerEvent = evt as AttackAppointPlayerEvent;
                // On success the battle data is copied and loot and battle time are zeroed before
                // the revenge flow starts. On failure, a tip is shown only for the three target
                // statuses listed; any other status shows nothing.
                if (attackAppointPlayerEvent.getData())
                {
                    PlayerManager.instance.Opponent.GUID = attackAppointPlayerEvent.opponet_id;
                    PlayerManager.instance.battleData.BattleID = attackAppointPlayerEvent.battle_id;
                    PlayerManager.instance.battleData.AttackPoints = attackAppointPlayerEvent.attackPoints;
                    PlayerManager.instance.battleData.BeAttackPoints = attackAppointPlayerEvent.beAttackPoints;
                    PlayerManager.instance.battleData.ExtraAwards = attackAppointPlayerEvent.extra_awards;
                    PlayerManager.instance.battleData.WarPoints = attackAppointPlayerEvent.warPoints;

                    PlayerManager.instance.battleData.LootGold = 0;
                    PlayerManager.instance.battleData.LootOil = 0;
                    PlayerManager.instance.battleData.BattleTime = 0;
                  

                    OnRevengeClick();
                }
                else
                {
                    if (attackAppointPlayerEvent.target_status == "online")
                    {
                        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_NOATTACKFORONLINE"));
                    }
                    else if (attackAppointPlayerEvent.target_status == "onattack")
                    {
                        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_NOATTACKFORUNDERATTACK"));
                    }
                    else if (attackAppointPlayerEvent.target_status == "onshield")
                    {
                        DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_NOATTACKFORSHIELD"));
                    }
                }
            }else if( evt is GetGemEvent)
            {
                // For these replies the dispatcher only calls getData; everything else happens
                // inside the events or the callbacks given to them.
                gemEvt = evt as GetGemEvent;
                gemEvt.getData();
            }else if(evt is GetArchDailyAwardEvent)
            {
            	getArchDailyAwardEvent = evt as GetArchDailyAwardEvent;
            	getArchDailyAwardEvent.getData();
            }else if(evt is CheckWorldBattleRewardEvent)
            {
            	checkWorldBattleReward = evt as CheckWorldBattleRewardEvent;
            	checkWorldBattleReward.getData();
            }
            else if (evt is VipHeroRecoveryEvent)
            {
            	vipHeroRecoveryEvent = evt as VipHeroRecoveryEvent;
	            vipHeroRecoveryEvent.getData();
            }else if (evt is GetDailyIronEvent)
            {
            	getDailyIronEvent = evt as GetDailyIronEvent;
            	getDailyIronEvent.getData();
            }
        }
        else if (toMode == GameMode.MODE_Replay)
        {
            if (evt is GetBattleLogEvent)
            {
                getBattleLogEvent = evt as GetBattleLogEvent;
                getBattleLogEvent.getData();
                
                // The replay starts, then the attacker's blessings are applied with true and the
                // defender's with false. Each side is skipped when its data is null.
                ReplayManager.instance.StartReplay();

                //update Blessing
                SendGetEquipsEvent.EquipsData bAtt = getBattleLogEvent.BlessingAttData;
                SendGetEquipsEvent.EquipsData bDef = getBattleLogEvent.BlessingDefData;

                if (bAtt != null)
                {
                    BlessingItemManager.Instance.UpdateItem(bAtt.equip, BlessingItemManager.ItemPlace.InHero, true);
                    BlessingItemManager.Instance.UpdateItem(bAtt.build, BlessingItemManager.ItemPlace.InBuilding, true);
                    BlessingItemManager.Instance.UpdateItem(bAtt.army, BlessingItemManager.ItemPlace.InArmy, true);
                }

                if (bDef != null)
                {
                    BlessingItemManager.Instance.UpdateItem(bDef.equip, BlessingItemManager.ItemPlace.InHero, false);
                    BlessingItemManager.Instance.UpdateItem(bDef.build, BlessingItemManager.ItemPlace.InBuilding, false);
                    BlessingItemManager.Instance.UpdateItem(bDef.army, BlessingItemManager.ItemPlace.InArmy, false);
                }

                // The defender map stored in Opponent.BuildData is loaded, heroes are hidden in
                // the replay scene, and the replay mode is reported before the lock is released.
                WOEDataManager.instance.LoadFromString(PlayerManager.instance.Opponent.BuildData);

                ReplaySceneManager replayScenManager = WOECamera.instance.activeSceneManager as ReplaySceneManager;
                replayScenManager.HideHeros();

                if (changeModeCompleteDelegate != null)
                {
                    changeModeCompleteDelegate(GameMode.MODE_Replay);
                }
                isLock = false;
            }
        }else if(toMode == GameMode.Mode_Challenge)
        {
            if (evt is GetBattleRoleVarEvent)
            {
                getBattleRoleVarEvt = evt as GetBattleRoleVarEvent;
                getBattleRoleVarEvt.getData();
                SetRoleVatEvent.sReceived = true;
            }
        }
        return true;
    }

    void OnRevengeClick()
    {
        // If the player's shield has not yet expired by server time, a confirmation dialog is
        // shown first, because attacking clears the shield. Otherwise the attack continues
        // directly with true.
        if(PlayerManager.instance.Player.GetShieldTime() > DalteRen.instance.GetServerTime())
        {
            DalteRen.instance.dialogUI.InitComplex(OnClickRevenageContinue, Conf.LangMappingKeys.GetString("WM_LOSTSHIELD"), Conf.LangMappingKeys.GetString("WM_SHIELDACTIVE"));
            return;
        }

        OnClickRevenageContinue(true);
    }

    /// <summary>
    /// Runs only when the dialog was confirmed. A non-zero shield time is cleared, the revenge log
    /// entry is marked, and the battle scene is entered when the cloud fade-in finishes.
    /// </summary>
    void OnClickRevenageContinue(bool ret)
    {
        if(ret == true)
        {
            if(PlayerManager.instance.Player.GetShieldTime() != 0)
            {
                DalteRen.instance.ClearPlayerShield();
            }

			SetRevengeFlag();
			CloudFadeUI.instance.FadeIn();
			CloudFadeUI.instance.animEndDelegate = RevenageCloudFadeInEnd;
        }
    }
    
    /// <summary>
    /// Marks every battle log entry whose id matches the one stored by AttackPlayerWithID.
    /// </summary>
    void SetRevengeFlag()
    {
        foreach( BattleLogData log in PlayerManager.instance.battleLog)
        {
            if(log.BattleId == AttackBattleID)
            {
                log.IsRevenged = true;
            }
        }
    }
	
	void RevenageCloudFadeInEnd()
	{
		CocGameManager.instance.SendMessage("BuildToBattle");
	}



    
    /// <summary>
    /// Resets the phase flags: WaitStartTime 0 holds the viewing countdown until ReadyForBattle
    /// sets it. Normal battles search for a match. Appointed battles skip the search because the
    /// opponent GUID is already set. Local battles finish and unlock at once. Empire war constructs
    /// an EWarEvent.Attack. Other battle types start nothing here.
    /// </summary>
    void GoToBattleMode()
    {
        isBattleRealyStart = false;
        isBattleRealyEnd = false;
        BattleViewMode = true;
        WaitStartTime = 0;

        if (battleType == BattleType.NormalBattle)
        {
            AutoMatchGame(isWorldBattle);
        }
        else if (battleType == BattleType.AppointBattle)
        {
            GetOpponentOrNpcRoleData();
        } else if(battleType == BattleType.LocalBattle)
        {
            WOEDataManager.instance.SetupLocalLevel();
            if ( changeModeCompleteDelegate != null )
            {
                changeModeCompleteDelegate(toMode);
            }
            isLock = false;
        } else if(battleType == BattleType.EmpireWar)
        {
            new EWarEvent.Attack();
        }
    }
    
    /// <summary>
    /// Friend mode only requests data when an opponent GUID is set. That request chain ends with
    /// the map reply that releases the lock.
    /// </summary>
    void GoToFriendMode()
    {
        WOECamera.instance.SetGameMode(GameMode.MODE_Friend);
        string visitId = PlayerManager.instance.Opponent.GUID;
        if(string.IsNullOrEmpty(visitId) == false)
        {
            VisitFriend();
        }
    }

	
    /// <summary>
    /// Ignored while locked. The message id is stored so the reply handler can update that chat
    /// message's soldier count.
    /// </summary>
    public void SendSoldier(string targetID, WOEObjectID soldierID, string messageID)
    {
        if (isLock == true)
            return;

		isLock = true;
        MessageID = messageID;
        SendSoldierEvent newEvent = new SendSoldierEvent();
        newEvent.setData(messageID, targetID, soldierID);
        NSSnsProxy.Instance.addToSendQueue(newEvent);
    }

	
    /// <summary>
    /// Ignored while locked. Empire war changes opponent through its own event. Otherwise the
    /// current opponent's status is ended, and the ChangeStatusEvent reply starts the new search
    /// because isSearchNext is set. The phase returns to viewing.
    /// </summary>
    public void SearchNextOpponet()
    {
        if (isLock == true)
            return;

        isLock = true;
        isSearchNext = true;

        if(instance.battleType== BattleType.EmpireWar)
            new EWarEvent.ChangeOpponent();
        else
        {
        DalteRen.instance.SetOpponentBattleEndStatus();
        }
        isBattleRealyStart = false;
        BattleViewMode = true;
		
    }
    
    /// <summary>
    /// Stores the star count and damage ratio for the replay, except in local and empire-war
    /// battles, and then runs the common end handling.
    /// </summary>
    public void EndBattle(int star, int overallDamageRatio)
    {
        if (battleType != BattleType.LocalBattle && battleType != BattleType.EmpireWar)
        {
            ReplayManager.instance.SetBattleResult(star, overallDamageRatio);
        }
        EndBattle();
    }

	
    /// <summary>
    /// Common end handling. Local battles only flush commands if the fight had started. Empire war
    /// needs nothing. Other battles save the battle data, end the opponent's status when there is a
    /// real opponent, request the battle role data and stop recording. The early return in reset
    /// mode leaves isBattleRealyEnd unchanged.
    /// </summary>
    public void EndBattle()
    {
        SetRoleVatEvent.sReceived = false;

        if (battleType == BattleType.LocalBattle)
        {
            if (isBattleRealyStart == true)
            {
                BindAllSendData();
            }
        }else if(battleType == BattleType.EmpireWar)
        //need nothing
        {
        }
        else
        {
            if (DalteRen.isInResetMode == true)
                return;

            if (isBattleRealyStart == true)
            {
                SaveBattleDataImmediate();
            }

            if (PlayerManager.instance.Opponent.GUID != "-1")
            {
                isSearchNext = false;
                if(battleType == BattleType.Challenge)
                {
                    Pvp.ChallengeManager.Instance.EndBattle();
                }
                else
                {
                	DalteRen.instance.SetOpponentBattleEndStatus();
            	}
                GetBattleRoleData();
                
            }

            ReplayManager.instance.EndRecord();
        }
        isBattleRealyEnd = true;
	} 
	
	//切换大的模式
    public void ChangeGameMode(GameMode mode)
    {
        if (isLock == true)
            return;

        isLock = true;
        fromMode = toMode;
        toMode = mode;

		if(toMode == GameMode.MODE_Build)
		{
            // Leaving battle or challenge for build clears the opponent search history and marks
            // the ladder data as new.
            if (fromMode == GameMode.MODE_Battle || fromMode == GameMode.Mode_Challenge)
			{
                searchQueue.Clear();
                WOECamera.instance.SetGameMode(GameMode.MODE_Build);
				GoToBuildMode();
                UILadderController.sInstance.SetNewDataFlag();
            }
		}

        if (toMode == GameMode.MODE_Build && fromMode == GameMode.MODE_Friend)
        {
            WOECamera.instance.SetGameMode(GameMode.MODE_Build);
            GoToBuildMode();
        }
        else if (toMode == GameMode.MODE_Build && fromMode == GameMode.MODE_Replay)
        {
            // The replay is ended before the camera returns to build mode.
            ReplayManager.instance.EndReplay();

            WOECamera.instance.SetGameMode(GameMode.MODE_Build);
            GoToBuildMode();
        }else if(toMode == GameMode.MODE_Build && fromMode == GameMode.Mode_CustomMap)
        {
			WOECamera.instance.SetGameMode(GameMode.MODE_Build);
			GoToBuildMode();
		}else if(toMode == GameMode.MODE_Build && fromMode == GameMode.Mode_Wonder)
        {
        	WOECamera.instance.SetGameMode(GameMode.MODE_Build);
			GoToBuildMode();
		}
        else if (toMode == GameMode.MODE_Friend)
        {
            //chg to friend mode
            BindAllSendData();

            GoToFriendMode();
        }
        else if (toMode == GameMode.MODE_Battle)
        {
            BindAllSendData();

            WOECamera.instance.SetGameMode(GameMode.MODE_Battle);
            GoToBattleMode();
        }
        else if (toMode == GameMode.MODE_Replay)
        {
            // During the tutorial the replay loads the local map "TutSelf" and sends no server
            // request. Otherwise the battle log request is completed by the replay branch of
            // snsReceived.
            if(TutRoot.sTutorialMode)
            {
                WOEDataManager.instance.LoadLevelMap("TutSelf");
            }
            else
            {
                GetBattleLog(PlayerManager.instance.battleData.BattleID);
            }
        }else if(toMode == GameMode.MODE_PVP_Battle)
        {
            BindAllSendData();

            WOECamera.instance.SetGameMode(GameMode.MODE_PVP_Battle);
            GoToBattleMode();
        }else if(toMode == GameMode.Mode_Challenge)
        {
            WOECamera.instance.SetGameMode(GameMode.Mode_Challenge);
            GoToBattleMode();
        }else if(toMode == GameMode.Mode_CustomMap)
        {
			// Custom map mode needs no server data, so the lock is released immediately.
			isLock = false;
			
			WOECamera.instance.SetGameMode(GameMode.Mode_CustomMap);
			
		}else if(toMode == GameMode.Mode_Wonder)
		{
			isLock = false;
			BindAllSendData();
			GoToWonderMode("abc");
		}		
		
    }
    /// <summary>
    /// Both dialog callbacks ignore the button result and return to build mode.
    /// </summary>
    void OnNoOpponentFind(bool ret)
    {
        CocGameManager.instance.SendMessage("BattleToBuild");
    }
    void OnErrorGameStatus(bool ret)
    {
        CocGameManager.instance.SendMessage("BattleToBuild");
    }


    /// <summary>
    /// Reports the build mode to listeners and releases the lock.
    /// </summary>
    void GoToBuildMode()
    {
        if (changeModeCompleteDelegate != null)
        {
            changeModeCompleteDelegate(GameMode.MODE_Build);
        }
        isLock = false;
    }

    /// <summary>
    /// Runs once per battle. If the player starts while still viewing, the fight timer starts now;
    /// if Update already ended the view, BattleStartTime is kept. realBattleStart is invoked here
    /// whether or not Update already invoked it.
    /// </summary>
    public void StartRealyBattle()
    {
        if (isBattleRealyStart == false)
        {
            if (DalteRen.isInResetMode)
                return;

            isBattleRealyStart = true;

            if (BattleViewMode == true)
            {
                BattleStartTime = System.Convert.ToInt32(DalteRen.instance.GetServerTime());
            }

            BattleViewMode = false;

            if(realBattleStart != null)
            {
                realBattleStart();
            }

            // Achievement points for both sides are initialised with the normal or world-battle
            // variant, matching the variant later used by SaveBattleDataImmediate.
            if (!SnsGameManager.instance.isWorldBattle)
            {
                PlayerManager.instance.Player.InitBattleAcheivePoint();
                PlayerManager.instance.Opponent.InitBattleAcheivePoint();
            }
            else
            {
                PlayerManager.instance.Player.InitWorldBattleAcheivePoint();
                PlayerManager.instance.Opponent.InitWorldBattleAcheivePoint();
            }

            // Real online battles outside the tutorial save the battle map and push an initial
            // data upload as soon as the fight starts.
            if (TutRoot.sTutorialMode == false && battleType != BattleType.LocalBattle && battleType != BattleType.EmpireWar)
            {
				SaveBattleMap();
                SaveBattleDataImmediate();
            }
        }
    }

	//Send SaveBattleMapEvent
	private void SaveBattleMap()
	{
		Pvp.PvpSaveBattleMapEvent saveBattleMapEvt = null;
		SaveBattleMapEvent normalSaveBattleMapEvt = null;

		// Challenge battles use the Pvp event, new union battles the EWar variant held in the
		// base-type variable, and all other types the plain SaveBattleMapEvent.
		if(battleType == BattleType.Challenge)
		{
			saveBattleMapEvt = new Pvp.PvpSaveBattleMapEvent();
			saveBattleMapEvt.setData();
			NSSnsProxy.Instance.addToSendQueue(saveBattleMapEvt);
		}else if(battleType == BattleType.NewUnionBattle)
        {
            normalSaveBattleMapEvt = new EWarSaveBattleMapEvent();
            normalSaveBattleMapEvt.setData();
            NSSnsProxy.Instance.addToSendQueue(normalSaveBattleMapEvt);
        }
		else
		{
			normalSaveBattleMapEvt = new SaveBattleMapEvent();
			normalSaveBattleMapEvt.setData();
			NSSnsProxy.Instance.addToSendQueue(normalSaveBattleMapEvt);
		}
	}

    void GetPlayerMapData()
    {
        GetAllBuildDataEvent getRoleEvt = new GetAllBuildDataEvent();
        // The true flag is the counterpart of the false flag used by GetOpponentMapData.
        getRoleEvt.setData(true);
        NSSnsProxy.Instance.addToSendQueue(getRoleEvt);
    }
    void GetPlayerRoleData()
    {
        GetRoleVatEvent getRoleEvt = new GetRoleVatEvent();
        getRoleEvt.setData(true);
        NSSnsProxy.Instance.addToSendQueue(getRoleEvt);
    }
    void GetBattleRoleData()
    {
        GetBattleRoleVarEvent getRoleEvt = new GetBattleRoleVarEvent();
        getRoleEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getRoleEvt);
    }

    public void GetGemData()
    {
        GetGemEvent gemEvt = new GetGemEvent();
        gemEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(gemEvt);
    }
    public void GetArchDailyAward()
    {
        GetArchDailyAwardEvent getArchDailyAwardEvent = new GetArchDailyAwardEvent();
        getArchDailyAwardEvent.setData();
        NSSnsProxy.Instance.addToSendQueue(getArchDailyAwardEvent);
    }
    public void GetDailyIronAward(BOGetDailyIron.CallbackGetIron delegateFuc)
    {
    	GetDailyIronEvent getDailyIronEvent = new GetDailyIronEvent(delegateFuc);
        getDailyIronEvent.setData();
        NSSnsProxy.Instance.addToSendQueue(getDailyIronEvent);
    }
    
    public void CheckWorldBattleReward(BOGetDailyAward.ReflushUI delegateFuc)
    {
    	CheckWorldBattleRewardEvent checkWorldBattleReward = new CheckWorldBattleRewardEvent(delegateFuc);
        checkWorldBattleReward.setData();
        NSSnsProxy.Instance.addToSendQueue(checkWorldBattleReward);
    }

    void GetOpponentMapData()
    {
        GetAllBuildDataEvent getRoleEvt = new GetAllBuildDataEvent();
        // Requests the map with the false flag. The reply is turned into the opponent's map in
        // both the battle and friend branches.
        getRoleEvt.setData(false);
        NSSnsProxy.Instance.addToSendQueue(getRoleEvt);
    }

    void GetOpppnentRoleData()
    {
        GetRoleVatEvent getRoleEvt = new GetRoleVatEvent();
        getRoleEvt.setData(false);
        NSSnsProxy.Instance.addToSendQueue(getRoleEvt);
    }
    void GetOpponentOrNpcRoleData()
    {
        GetOpponentOrNpcRoleVarEvent getRoleEvt = new GetOpponentOrNpcRoleVarEvent();
        getRoleEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getRoleEvt);
    }

    /// <summary>
    /// The parameter shadows the field of the same name. The callers pass that field.
    /// </summary>
    void AutoMatchGame(bool isWorldBattle)
    {
        SearchOpponentEvent searchOpponent = new SearchOpponentEvent();
        searchOpponent.setData(isWorldBattle);
        NSSnsProxy.Instance.addToSendQueue(searchOpponent);
    }

    void GetFastBattleLogs()
    {
        GetFastBattleLogEvent getEvt = new GetFastBattleLogEvent();
        getEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getEvt);
    }

    void GetBattleIds()
    {
        GetBattleIdsEvent getBattleIds = new GetBattleIdsEvent();
        getBattleIds.setData();
        NSSnsProxy.Instance.addToSendQueue(getBattleIds);
    }
    void GetBattleResult(List<string> battleIDList)
    {
        GetBattleResultEvent getBattleResult = new GetBattleResultEvent();
        getBattleResult.setData(battleIDList);
        NSSnsProxy.Instance.addToSendQueue(getBattleResult);
    }

    void VisitFriend()
    {
        GetOpppnentRoleData();
    }

    void  GetBattleLog(string battleID)
    {
        GetBattleLogEvent getLogEvt = new GetBattleLogEvent();
        getLogEvt.setData(battleID);
        NSSnsProxy.Instance.addToSendQueue(getLogEvt);
    }

    /// <summary>
    /// GetAllMails and UpdateAllMails send the same request; the flag they set decides what the
    /// mail reply handler does next.
    /// </summary>
    public void GetAllMails()
    {
        GetAllMailEvent getMailsEvt = new GetAllMailEvent();
        getMailsEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getMailsEvt);
        isUpdateMails = false;
    }
    public void UpdateAllMails()
    {
        GetAllMailEvent getMailsEvt = new GetAllMailEvent();
        getMailsEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getMailsEvt);
        isUpdateMails= true;
    }
    public void GetAllItems()
    {
        GetAllItemsEvent getItemsEvt = new GetAllItemsEvent();
        getItemsEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getItemsEvt);
    }

    public void GetNewsByLang()
    {
        GetNewsByLangEvent getNewsEvt = new GetNewsByLangEvent();
        getNewsEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getNewsEvt);
    }

    public void GetNextAwardTime()
    {
        GetNextAwardTimeEvent getNextEvt = new GetNextAwardTimeEvent();
        getNextEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(getNextEvt);
    }

    public void GetInputInviteCode()
    {
    }

    /// <summary>
    /// Allows only one award-time request at a time. The flag is cleared when the reply arrives.
    /// </summary>
    public void NeedUpdateAwardTime()
    {
        if (NeedUpdateRewardTime == false)
        {
            NeedUpdateRewardTime = true;
            GetNextAwardTime();
        }
    }

    
    /// <summary>
    /// Setting AppointBattle makes GoToBattleMode skip the match search. The battle id is kept for
    /// SetRevengeFlag.
    /// </summary>
    public void AttackPlayerWithID(string uid, string battleID, bool isWorldBattle)
    {
        battleType = BattleType.AppointBattle;

        AttackAppointPlayerEvent attackApptEvt = new AttackAppointPlayerEvent();
        attackApptEvt.setData(uid, battleID, isWorldBattle);
        NSSnsProxy.Instance.addToSendQueue(attackApptEvt);

        AttackBattleID = battleID;
    }

    public void SetSingleLevelData(int star)
    {
        return;

    }

    //Build and empire building in one list
    public void SaveMapDataImmediate(bool isPlayer = true)
    {
		if(DalteRen.isInResetMode == true)
			return;
		
		if(DalteRen.instance.isEditMode == true)
			return;

        if (TutRoot.sTutorialMode)
        {
            return;
        }

        if (battleType == BattleType.NewUnionBattle)
        {
            return;
        }
        
        {
            SetAndDeleteBuildDatas setBuildEvt = new SetAndDeleteBuildDatas();

            if (setBuildEvt.setData(isPlayer))
            {
                NSSnsProxy.Instance.addToSendQueue(setBuildEvt);
            }
        }
    }

    /// <summary>
    /// Uploads battle progress. Challenge battles only save the challenge log and flush. Replays
    /// upload nothing. Otherwise achievement points are recalculated, mission progress updated,
    /// commands flushed, and the battle commands queued together with star and score.
    /// </summary>
    public void SaveBattleDataImmediate()
    {
		if(DalteRen.isInResetMode == true)
			return;
		
		if(battleType == BattleType.EmpireWar){
			return;
		}
		
		
        BattleSceneManager battleSceneMgr = WOECamera.instance.activeSceneManager as BattleSceneManager;

        if(battleType == BattleType.Challenge)
        {
            Pvp.ChallengeManager.Instance.SaveChallengeLog(battleSceneMgr.star, battleSceneMgr.score);

            BindAllSendData();
            return;
        }
        


        int newPoint = 0;
        if (WOECamera.instance.activeSceneManager is ReplaySceneManager)
        {
            return;
        }

        SetRoleVatEvent.sReceived = false;
        if (!SnsGameManager.instance.isWorldBattle)
        {
            // The points are zero-sum between the two sides: a result of +12 for the player sets
            // -12 for the opponent.
            newPoint = battleSceneMgr.CalcAcheivementPoint();
            PlayerManager.instance.Player.SetBattleAcheivePoint(newPoint);
            PlayerManager.instance.Opponent.SetBattleAcheivePoint(-newPoint);

            int archPoint = PlayerManager.instance.Player.GetAcheivePoint();

            WOEAchievementData archData = PlayerManager.instance.achievements[15];
            // Achievement 15 keeps the highest achievement point total ever reached, so it is only
            // raised, never lowered.
            if (archData.CurrentValue < archPoint)//史上最大
            {
                archData.CurrentValue = archPoint;
                archData.isDirty = true;
            }
        }
        else
        {
            newPoint = battleSceneMgr.CalcAcheivementPoint();
            int newWorldpoint = battleSceneMgr.CalcWorldPoint();
            PlayerManager.instance.Player.SetWorldBattleAcheivePoint(newPoint, newWorldpoint);
            PlayerManager.instance.Opponent.SetWorldBattleAcheivePoint(-newPoint, newWorldpoint);
        }

        WoeTut.WoeTutorialManager.Instance.SetTutPvpMission();

        int battleSessionPoint = 0;
        {
            battleSessionPoint = PlayerManager.instance.Player.GetAcheivePoint();
        }

        WoeTut.WoeTutorialManager.Instance.SetPvpMission(battleSessionPoint);

        BindAllSendData();
		
		// New union battles use the EWar command event. All other types use the base event, which
		// carries the world-battle flag, stars and score.
		NewBattleCmdCallsEvent evt = null;
		if(battleType == BattleType.NewUnionBattle)
		{
			evt = new NewEWarBattleCmdCallsEvent();
		}
		else
		{
			evt = new NewBattleCmdCallsEvent();
		}
        
        evt.SetCmdCallsData(isWorldBattle, battleSceneMgr.star, battleSceneMgr.score);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    /// <summary>
    /// Sends the end-of-battle package in this order: end battle, defender shield, command flush,
    /// the opponent's map save, the opponent's role variables, and the battle log. Each union-war
    /// battle uses the EWar variant of each event.
    /// </summary>
    void SendBattleDatas()
    {
		EndBattleEvent evt1= null;

		if(battleType == BattleType.NewUnionBattle)
		{
			evt1 = new EWarEndBattleEvent();
		}
		else
		{
			evt1 = new EndBattleEvent();
		}
        if (evt1.setData(SnsGameManager.instance.isWorldBattle) )
        {
            NSSnsProxy.Instance.addToSendQueue(evt1);
        }
        BattleSceneManager battleSceneMgr = WOECamera.instance.activeSceneManager as BattleSceneManager;
		
		SetBeAttackedShieldEvent evt2 = null;
		if(battleType == BattleType.NewUnionBattle)
		{
			evt2 = new EWarSetBeAttackedShieldEvent();
		}
		else
		{
			evt2 = new SetBeAttackedShieldEvent();
		}
        
        evt2.SetData(battleSceneMgr.star, battleSceneMgr.score);
        NSSnsProxy.Instance.addToSendQueue(evt2);

        BindAllSendData();

        SaveMapDataImmediate(false);


        DalteRen.instance.SetOpponentRoleVar();

		SaveBattleLogEvent logEvt = null;
		if(battleType == BattleType.NewUnionBattle)
		{
			logEvt = new EWarSaveBattleLogEvent();
		}
		else
		{
			logEvt = new SaveBattleLogEvent();
		}
        if (logEvt.setData())
        {
            NSSnsProxy.Instance.addToSendQueue(logEvt);
        }
    }


    /// <summary>
    /// Queues the pending commands like BindAllSendData, but without the processing-mask check or
    /// the mission upload. The reply drives onGemCheckComplete in snsReceived.
    /// </summary>
    public void UseGemCheck()
    {
		if(DalteRen.isInResetMode == true)
			return;
		
		if(DalteRen.instance.isEditMode == true)
			return;
		
        if (TutRoot.sTutorialMode)
        {
            return;
        }

        CmdCallEvent cmdEvt = new CmdCallEvent();
		if (cmdEvt.setData())
		{
			NSSnsProxy.Instance.addToSendQueue(cmdEvt);
		}

        deltaTime = 0;
    }


    /// <summary>
    /// Central flush of pending commands, skipped in reset mode, edit mode, while the processing
    /// mask is shown, and in the tutorial. Mission data is skipped in the HighLimitSceneManger
    /// scene. Resetting deltaTime restarts the periodic upload interval.
    /// </summary>
    public void BindAllSendData()
    {
		if(DalteRen.isInResetMode == true)
			return;
		
		if(DalteRen.instance.isEditMode == true)
			return;
		
		if(ProcessingMask.IsActive == true)
			return;
		
        if (TutRoot.sTutorialMode)
        {
            return;
        }

        CmdCallEvent cmdEvt = new CmdCallEvent();
        if (cmdEvt.setData())
        {
            NSSnsProxy.Instance.addToSendQueue(cmdEvt);
        }

		if(!(WOECamera.instance.activeSceneManager is HighLimitSceneManger))
		{
			SendMissionDataOnly();
		}
        deltaTime = 0;
    }


    public void QuitSave(bool offline)
    {
		if(DalteRen.isInResetMode == true)
			return;
		
		if(DalteRen.instance.isEditMode == true)
			return;
		


            // Nothing is sent when quitting mid-battle. Build mode flushes commands, using the
            // tutorial-specific command data during the tutorial.
            if (toMode == GameMode.MODE_Battle)
            {
                // 防止退出时无限延长
            }
            else if (toMode == GameMode.MODE_Build)
            {
                if (TutRoot.sTutorialMode)
                {
                    CmdCallEvent cmdEvt = new CmdCallEvent();
                    if (cmdEvt.setDataDurTutorial())
                    {
                        NSSnsProxy.Instance.addToSendQueue(cmdEvt);
                    }
                }
                else
                {
                    BindAllSendData();
                }
            } 
        

        // The offline notice is queued last, so it is sent after the commands above.
        if (offline == true)
        {
            GameOfflineEvent evt = new GameOfflineEvent();
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
		
        // The queued events are sent at once, merged into one send when the configuration field is
        // positive.
        if ( Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField( "isMergeMsgWhenQuitGame" ) > 0 )
        	NSSnsProxy.Instance.SendMergeEventsImmediately();
		else
        	NSSnsProxy.Instance.sendAllEventsImmediately();
    }

    void OnDestroy()
    {
        if (NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
    }

    /// <summary>
    /// True once the fight phase has started, not while still viewing the opponent's base.
    /// </summary>
    public bool IsRealBattle
    {
        get
        {
            return isBattleRealyStart;
        }
    }
	
	public void ReadyForChallenge(System.Collections.Hashtable buildData)
	{
		ReadyForBattle(buildData, GameMode.Mode_Challenge);
	}

    /// <summary>
    /// Prepares an empire-war battle from a building list: it reports battle mode, starts the
    /// viewing countdown and replay recording, and releases the lock.
    /// </summary>
    public void ReadyForUnionBattle(List<ObjectData> blds)
    {
        DalsaVan.VirtualSceneSimulator.Instance.InEWarMap = true;
        WOEDataManager.instance.CreateBuildingData(blds);
        if (changeModeCompleteDelegate != null)
        {
            changeModeCompleteDelegate(GameMode.MODE_Battle);
        }
        if (searchOpponentComplete != null)
        {
            searchOpponentComplete();
        }
        WaitStartTime = System.Convert.ToInt32(DalteRen.instance.GetServerTime());
        ReplayManager.instance.StartRecord();

        isLock = false;
    }

    /// <summary>
    /// Same loading as ReadyForUnionBattle, but reported as friend mode, for viewing only, with no
    /// countdown or recording.
    /// </summary>
    public void ReadyForEWarView(List<ObjectData> blds)
    {
        DalsaVan.VirtualSceneSimulator.Instance.InEWarMap = true;
        WOEDataManager.instance.CreateBuildingData(blds);
        //reset battle
        if (changeModeCompleteDelegate != null)
        {
            changeModeCompleteDelegate(GameMode.MODE_Friend);
        }
        if (searchOpponentComplete != null)
        {
            searchOpponentComplete();
        }

        isLock = false;
    }
	
	/// <summary>
	/// Converts the server map to the local format and loads it. Setting WaitStartTime here is what
	/// starts the viewing countdown in Update. Recording then begins and the lock is released.
	/// </summary>
	private void ReadyForBattle(System.Collections.Hashtable buildData, GameMode gmode)
	{
		PlayerManager.instance.Opponent.BuildData = DalteRen.instance.ToLocalBuildFormat(buildData);
		WOEDataManager.instance.LoadFromString(PlayerManager.instance.Opponent.BuildData);
		
		if (changeModeCompleteDelegate != null)
		{
			changeModeCompleteDelegate(gmode);
		}
		
		if (searchOpponentComplete != null)
		{
			searchOpponentComplete();
		}
		
		WaitStartTime = System.Convert.ToInt32(DalteRen.instance.GetServerTime());
		ReplayManager.instance.StartRecord();
		
		isLock = false;
	}

    /// <summary>
    /// Retries the match search after the given delay in real seconds of WaitForSeconds. The call
    /// does not check isLock.
    /// </summary>
    IEnumerator AsyncFindNextOppoent(float delay)
    {
        yield return new WaitForSeconds(delay);
        AutoMatchGame(isWorldBattle);
    }

    public void GetCurrentUnionStatus()
    {
        GetUnionStatusEvent gusEvt = new GetUnionStatusEvent();
        NSSnsProxy.Instance.addToSendQueue(gusEvt);
    }

	/// <summary>
	/// SeaTime only grows while waves are enabled, and a sound only plays inside a sea area.
	/// Outside it the timer keeps growing, so the sound plays as soon as the player returns, then
	/// every SeaInterval seconds.
	/// </summary>
	void PlaySeaWaveSE()
	{
		if( mWaveCnf.has_sea_wave > 0 )
		{
            SeaTime += Time.deltaTime;
			if(IsSeaArea == true && SeaTime > SeaInterval)
			{
				SeaTime = 0f;
				CocMusicManager.instance.PlaySeaSE();
			}
		}
    }
#region SeaWaveConf
    /// <summary>
    /// Sea-wave settings read from the game config. has_sea_wave stays at -1, meaning disabled,
    /// unless the config supplies a positive value.
    /// </summary>
    public class SeaWaveConf
    {
        public int has_sea_wave = -1;
    }

    private SeaWaveConf mWaveCnf;
#endregion

    /// <summary>
    /// Does nothing until DalteRen exists. OnPayDataReceived handles the reply.
    /// </summary>
    public void SendNativePayNotify()
    {
        if (null == DalteRen.instance)
            return;
        NativePayNotifyEvent notifyEvt = new NativePayNotifyEvent();
        notifyEvt.SetSnsDlg(OnPayDataReceived);
        NSSnsProxy.Instance.addToSendQueue(notifyEvt);
    }

    public void SendRedPacketRequest(SendUnionRedPacketEvent.RedPacketSendData data)
    {
        SendUnionRedPacketEvent evt = new SendUnionRedPacketEvent();
        evt.SetData(data);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public void SendGetUnionRedPacketState(string redpack_id)
    {
        GetUnionRedPacketStateEvent evt = new GetUnionRedPacketStateEvent();
        evt.SetData(redpack_id);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public void SendGetUnionRedPacket(string redpack_id)
    {
        GetUnionRedPacketEvent evt = new GetUnionRedPacketEvent();
        evt.SetData(redpack_id);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public void SendPersonalRedPacket(SendUnionRedPacketEvent.RedPacketSendData data)
    {
        SendPersonalRedPacketEvent evt = new SendPersonalRedPacketEvent();
        evt.SetData(data);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    /// <summary>
    /// Uploads missions only when UpdateMissionEvent reports new ones. The reply is handled in
    /// OnMissionDataReceived.
    /// </summary>
    public void SendMissionDataOnly()
    {
		
		bool mwHasNew = UpdateMissionEvent.HasNewMission;
		
		if(mwHasNew == false)
			return;
		
        UpdateMissionEvent evt = new UpdateMissionEvent();
        evt.SetMissions();
        evt.SetSnsDlg(OnMissionDataReceived);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }
    System.Action mMissionDlg;
    /// <summary>
    /// The callback is stored after the flush and runs only when a mission reply with code 0
    /// arrives. A later call replaces a callback that has not run yet.
    /// </summary>
    public void SendMissionData(System.Action dlg)
    {
        BindAllSendData();
        mMissionDlg = dlg;
    }

    /// <summary>
    /// The processing mask is hidden for every reply. A non-zero code returns before resources
    /// sync, leaving the callback stored.
    /// </summary>
    void OnMissionDataReceived(NSSnsEvent args)
    {
        ProcessingMask.Hide();
        UpdateMissionEvent evt = args as UpdateMissionEvent;

        if (null == evt)
        {
            return;
        }

        var data = evt.Data;

        if (data.code != 0)
        {
            return;
        }

        PlayerManager.instance.Player.ChangeResByServerData(data.res);

        if (null!= mMissionDlg)
        {
            mMissionDlg();
            mMissionDlg = null;
        }
    }

    private void OnPayDataReceived(NSSnsEvent evt)
    {
        // Code -1 or a missing pay result leaves everything unchanged. State 0 updates gems, state
        // 1 delivers items to the backpack, and state 2 only tells the player to check mail.
        NativePayNotifyEvent.PayData newPayData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<NativePayNotifyEvent.PayData>(evt.LuaRecvData);
        if (newPayData.code == -1 || newPayData.pay_result == null)
        { 
        }
        else
        {
            NordaNor.ServerShopData payResult = newPayData.pay_result;
            if (payResult.state == 0)
            {
                string sptext = string.Empty;
                string result = Conf.LangMappingKeys.MSG_PURCHASESUCCESS;
                sptext = IxleRia.WoeLuaProxy.Instance.ShopName;
                // The success text is a format string with the current shop name inserted.
                DalteRen.instance.popupTips.PushTip(string.Format(result, sptext), Color.green, 5f);
                PlayerManager.instance.Player.InitGem(payResult.gem);                
            }
            else if (payResult.state == 1)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.RP_Buy_InBackpack, Color.green,5f);
                if (payResult.items != null)
                {                  
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.WM_Received_RedPacket, Color.green, 2f);
                    foreach(var tmp in payResult.items)
                        ItemDataManager.Instance.setRecvItem(tmp);
                }
                else
                {
                    Debug.LogError("I can not get the items, please check it!");
                }
            }
            else if (payResult.state == 2)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.RP_Buy_InEmail, Color.green, 5f);
            }
        }
    }

    /// <summary>
    /// While a callback from an earlier call is still waiting, new requests are ignored. Calls
    /// without a callback are not blocked by this check. Pending commands are flushed before the
    /// exchange is queued.
    /// </summary>
    public void SendExchangeResEvent(Resource type, int num, System.Action<NSSnsEvent> dlg = null)
    {
        if (null != mExResDlg)//防止过快多次点击
        {
            return;
        }

        mExResDlg = dlg;

        BindAllSendData();
        
        ExchangeResEvent evt = new ExchangeResEvent();
        evt.SetData(type, num);
        evt.SetSnsDlg(OnExchangeResReceived);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    System.Action<NSSnsEvent> mExResDlg;
    /// <summary>
    /// When a callback was given, it receives the reply and handles the result itself; only the
    /// shop refresh happens here. Without one, code 0 syncs resources from the server and code -1
    /// shows a not-enough-diamonds tip.
    /// </summary>
    public void OnExchangeResReceived(NSSnsEvent evt)
    {
        ExchangeResEvent payEvt = evt as ExchangeResEvent;
        if (null == payEvt)
        {
            return;
        }

        if (null != mExResDlg)
        {
            mExResDlg(payEvt);
            mExResDlg = null;

            ShopUI shopUi = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            if (null != shopUi)
            {
                shopUi.ReInitOtherCardsResource();
            }
            return;
        }
        var data = payEvt.Data;
        if (data.code == 0)
        {
            PlayerManager.instance.Player.SyncServerData(data.res);
            ShopUI shopUi = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            if (null != shopUi)
            {
                shopUi.ReInitOtherCardsResource();
            }
        }
        else if (data.code == -1)//error
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_NOTENOUGHDIOMAND);
        }
    }

    public GameMode ToMode
    {
        get
        {
            return toMode;
        }
    }

    /// <summary>
    /// Builds the list of purchase ids: each enabled diamond treasure with an id, written as a
    /// plain decimal number (an id of 1203 becomes "1203"), followed by every id from the new shop
    /// config. Duplicates are kept.
    /// </summary>
    private List<string> AppleShopIds
    {
        get
        {
            Conf.ShopItemConfManager shopcof = Conf.BaseConf<Conf.ShopItemConfManager>.Instance;
            List<string> payIdList = new List<string>();
            foreach (var tmp in shopcof.cnf_treasures)
            {
                if (tmp.enable <= 0)
                    continue;
                if (tmp.m_Resource == Resource.RESOURCE_Diamond && tmp.m_Id != WOEObjectID.ID_None)
                {
                    string sid = ((int)tmp.m_Id).ToString("D");
                    payIdList.Add(sid);
                }
            }

            List<string> newShopCos = Conf.BaseConf<Conf.NewShopConfManager>.Instance.InAppStoreIds;
            foreach (var tmp in newShopCos)
            {
                payIdList.Add(tmp);
            }
            return payIdList;
        }
    }

    static SnsGameManager _instance;
    
    /// <summary>
    /// Switches to wonder mode without taking the lock. The id is only tested for being non-empty
    /// before the wonder is visited.
    /// </summary>
    public void GoToWonderMode(string muid)
	{	
		fromMode = toMode;
		toMode = GameMode.Mode_Wonder;
		WOECamera.instance.SetGameMode(toMode);
		if(string.IsNullOrEmpty(muid) == false)
        {
            VisitWonder();
        }
	}

    void VisitWonder()
	{	
		// The wonder map is loaded from an empty table, and then mode-change and search listeners
		// are notified as for a battle, without starting a countdown.
		System.Collections.Hashtable buildData = new System.Collections.Hashtable();
		ReadyForWonder(buildData, GameMode.Mode_Wonder);
	}
	
	private void ReadyForWonder(System.Collections.Hashtable buildData, GameMode gmode)
	{
		PlayerManager.instance.Opponent.BuildData = DalteRen.instance.ToLocalBuildFormat(buildData);
		WOEDataManager.instance.LoadFromString(PlayerManager.instance.Opponent.BuildData);
		
		if (changeModeCompleteDelegate != null)
		{
			changeModeCompleteDelegate(gmode);
		}
		
		if (searchOpponentComplete != null)
		{
			searchOpponentComplete();
		}	
	}

    /// <summary>
    /// Selects the request and save path. AppointBattle skips the search, LocalBattle uses no
    /// server timers, EmpireWar, Challenge and NewUnionBattle use their own events.
    /// </summary>
    public enum BattleType
    {
        NormalBattle = 0,
        AppointBattle = 1,
        LocalBattle = 2,
        WorldWar = 3,
        EmpireWar = 4,
        Challenge = 5,
        NewUnionBattle = 6,
    }

    /// <summary>
    /// Popup kinds added to popUis in the order they are shown during the load chain.
    /// </summary>
    public enum PopSk
    {
        News = 0,
        FastLog = 1,
        Arch = 2,
    }

    public delegate void ChangeModeCompleteDelegate(GameMode toGameMode);
    public delegate void OnGemCheckComplete();
    public delegate void OnSendSoldierComplete(bool ret);
    public delegate void RealBattleStart();
    public delegate void RealBattleTimeEnd();
    public delegate void SearchOpponentComplete();
    public delegate void SingleEnergyCheckComplete(bool ret);
}
