/*
 * Acts as the scene singleton that moves the game between modes: home build, battle, challenge,
 * PvP, replay, friend visit, custom map and wonder. Start sets up panel visibility from the
 * edit-mode and review flags, offers the tutorial and fills in the world-war unlock level from
 * config. It also registers a completion callback with SnsGameManager and builds the panel
 * toggler. Each public XToY entry checks currentMode, sets the InEWarMap flag, calls SwitchMode to
 * ask SnsGameManager for the change and hide or show panels, and calls ChangedMap to pick the
 * terrain texture. Panels that must wait for the change to finish are shown in
 * ChangeModeCompleteDelegate. The wonder visit chains cloud fade, data request, asset bundle load
 * and scene setup through callbacks.
 */
using System;
using System.Collections;
using Conf;
using IxleRia;
using EWar;
using DalsaVan;
using UnityEngine;
using CocUI;

public class CocGameManager : MonoBehaviour {
	/// <summary>
	/// Serialized start mode handed to the camera in Start; afterwards SwitchMode updates it, and
	/// every entry method checks it before acting.
	/// </summary>
	public GameMode currentMode;
	public CommomUI commomUI;
	public BuildUI buildUI;
	public GameObject ShopUI;
	public BattleUI battleUI;
	public TrainingUI realTrainUI;
	public MagicTrainingUI magicTrainUI;
	public ResultUI resultUI;
	public BuildingInfoUI buildingInfoUI;
	public GameObject ChatUI;
	public EmpireAndRankUI empireAndRankUI;
	public GameObject FriendUI;
	public GameObject FastLogUI;
	public GameObject AnnounceUI;
	public ReplayUI ReplayUI;
	public PvPBattleUI pvpBattleUI;
	public BattleChooseUI battleChooseUI;
	public GemPromptBox gemPrompUI;
	public HeroUI heroUI;
	public HeroSetDefenceUI heroSetDefenceUI;
	private WOEBuilding mSelectedBuilding;
	private DynamicTextureHelper mMapHelper;
	/// <summary>
	/// Set by BuildToFriend and copied into the opponent's GUID when SwitchMode enters friend mode,
	/// so it must be stored before that call.
	/// </summary>
	private string FriendID = string.Empty;

	/// <summary>
	/// Assigned in Awake; instance stays null until then.
	/// </summary>
	private static CocGameManager _instance = null;

	public static CocGameManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{   
		_instance = this; 
	}

    /// <summary>
    /// Cast to int as the texture index for ChangedMap: Home = 0, EWar = 1, InReview = 2.
    /// </summary>
    private enum MapSk
    {
        Home,
        EWar,
        InReview,
    }

	#region MonoBehaviour
	void Start () {
        PlatformConfig.SITE_ID siteId = PlatformConfig.SITE_ID.DEVELOP;
        // The DEVELOP default is replaced by the site id from the loaded server config; this value
        // decides the PPS analytics call below.
        siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;

        // The share SDK is initialised only when sharing is enabled and ServerConfig.SiteID is one
        // of the three listed sites.
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasShared)
        {
            if ((ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Qq
                || ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_WANDOU || ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Offical)
                )
            {
                ShareSDKDevParams.Init();
            }
        }
        if (siteId == PlatformConfig.SITE_ID.PPS)
        {
            SDKPpsProxy.instance.analysisEnterGame();
        }
        
        WOECamera.instance.SetGameMode(currentMode);
        // Outside edit mode, the player's saved build string is loaded and the home panels are
        // shown, with chat hidden while in review. In edit mode all three stay hidden.
        if (!DalteRen.instance.isEditMode)
        {
            WOEDataManager.instance.LoadFromString(PlayerManager.instance.Player.BuildData);

            buildUI.gameObject.SetActive(true);
            commomUI.gameObject.SetActive(true);

            if (IxleRia.WoeLuaProxy.Instance.InReview)
            {
                ChatUI.gameObject.SetActive(false);
            }
            else
            {
                ChatUI.gameObject.SetActive(true);
            }
        }
        else
        {
            buildUI.gameObject.SetActive(false);
            commomUI.gameObject.SetActive(false);
            ChatUI.gameObject.SetActive(false);
        }
			

        ShopUI.SetActive(false);
        FriendUI.SetActive(false);
        // SendMessage with DontRequireReceiver asks the panel to close without raising an error
        // when no OnCloseClick handler exists.
        empireAndRankUI.SendMessage("OnCloseClick", SendMessageOptions.DontRequireReceiver);
        FastLogUI.SetActive(false);
        ReplayUI.gameObject.SetActive(false);
        battleUI.gameObject.SetActive(false);
        battleChooseUI.gameObject.SetActive(false);

        if (!DalteRen.instance.isEditMode)
        {
            CheckChatUIStatus();

            if (PlayerManager.instance.Player.GuildInfo.HasGuild)
            {
                DalteRen.instance.JoinChatGuild();
            }
        }

        // Registered here so the battle, friend and PvP panels are shown only after SnsGameManager
        // reports that a mode change has finished.
        SnsGameManager.instance.changeModeCompleteDelegate = new SnsGameManager.ChangeModeCompleteDelegate(ChangeModeCompleteDelegate);
		
		// Tutorial mode is on when the tutorial step is 0 or more. The prompt appears only if the
		// role name also passes the empty-name format check. For example, step 0 with a name that
		// fails that check skips the prompt and runs the incompatible-data check instead.
		TutRoot.sTutorialMode = (PlayerManager.instance.Player.GetTutorial() >= 0);
        string name = PlayerManager.instance.Player.roleName;
        bool emptyName = SnsGameManager.instance.CheckEmptyNameFormat(name);
        bool check = TutRoot.sTutorialMode;
        if (TutRoot.sTutorialMode && !emptyName)
        {
            check = false;
        }
        if (check)
        {
            if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasInvitation)
            {
                DalteRen.instance.dialogUI.InitComplex(
                    new DialogUI.deResult(TutRoot.sInstance.LearnTutorialResult),
                    LangMappingKeys.TUT_Hint,
                    LangMappingKeys.TUT_Tutorial,
                    LangMappingKeys.DC_YES,
                    LangMappingKeys.DC_NO,
                    false
                    );
            }
            else
            {
                DalteRen.instance.InvitationCodeUi.Init();
            }
            // In review the tutorial is declined at once, right after the prompt or invitation UI
            // has been opened.
            if (IxleRia.WoeLuaProxy.Instance.InReview)
            {
                TutRoot.sInstance.LearnTutorialResult(false);
            }
        }
        else
        {
            UpdateCompatUtility.CheckIncompatData();
        }

        // A level of 0 means it is not yet set. The first BID_Arch entry scans allowCounts for the
        // first level whose count casts to 1 and stores index + 1; allowCounts [0, 0, 1] gives 3.
        // If no level matches, the value stays 0. isFind breaks out of the outer loop as well.
        if (PlayerManager.instance.Player.UnlockWorldWarLevel == 0)
        {
            bool isFind = false;
            TownLimitedConfManager townLimitedConfMgr = BaseConf<TownLimitedConfManager>.Instance;
            foreach (BuildingCountConf build in townLimitedConfMgr.townLimitedCfgs)
            {
                if (build.objectID == WOEObjectID.BID_Arch)
                {
                    for (int level = 0; level < build.allowCounts.Count; ++level)
                    {
                        if ((int)build.allowCounts[level].allowCount == 1)
                        {
                            isFind = true;
                            PlayerManager.instance.Player.UnlockWorldWarLevel = level + 1;
                            break;
                        }
                    }
                }
                if (isFind)
                {
                    break;
                }
            }
        }

        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasInvitation)
        {
            InvitationManager.Instance().init();
            InvitationManager.Instance().RequireInvitationMessage();
        }

        FlurryManager.Instance.EnterGame();
        

        // The game starts on the home map, so the flag is cleared before ChangedMap picks the
        // texture.
        VirtualSceneSimulator.Instance.InEWarMap = false;
        ChangedMap();
        ToggleGameobjects tg = ToggleGameobjects.sInstance;
        // The toggler is created only once, on the UI/InGameUI object, and the panels are
        // registered with it. A wonder panel is opened under the FriendUI parent when none exists;
        // the Mode_Wonder branch of SwitchMode depends on both.
        if (null == tg)
        {

            GameObject inGameUi = GameObject.Find("UI/InGameUI");
            tg = inGameUi.AddComponent<ToggleGameobjects>();

            tg.AddDisplay(FriendUI);
            tg.AddDisplay(pvpBattleUI.gameObject);
            tg.AddDisplay(battleUI.gameObject);
            tg.AddDisplay(ReplayUI.gameObject);
            tg.AddDisplay(buildUI.gameObject);
            tg.AddDisplay(commomUI.gameObject);

            if (null == WonderUI.sInstance)
            {
                WonderUI wui = WonderUI.Open(FriendUI.transform.parent);
                tg.AddDisplay(wui.gameObject);
            }
        }
	}

    /// <summary>
    /// While SnsGameManager is locked, nothing changes, not even the asset unload. Battle,
    /// challenge and PvP panels are not shown here; the completion callback shows them. In edit
    /// mode, build mode only resets the camera. A mode with no branch still gets the material
    /// refresh and unload at the end.
    /// </summary>
    private void SwitchMode(GameMode toMode)
    {
        if (SnsGameManager.instance.isLock)
        {
            return;
        }
        if (toMode == GameMode.MODE_Battle || toMode == GameMode.Mode_Challenge)
        {
            currentMode = toMode;
            SnsGameManager.instance.ChangeGameMode(currentMode);

            buildUI.gameObject.SetActive(false);
            ShopUI.SetActive(false);
            FastLogUI.SetActive(false);
            ReplayUI.gameObject.SetActive(false);
            ChatUI.SetActive(false);
            this.FriendUI.SetActive(false);
            battleChooseUI.gameObject.SetActive(false);
        }
        else if (toMode == GameMode.MODE_PVP_Battle)
        {
            currentMode = GameMode.MODE_PVP_Battle;
            SnsGameManager.instance.ChangeGameMode(currentMode);
            buildUI.gameObject.SetActive(false);
            ShopUI.SetActive(false);
            FastLogUI.SetActive(false);
            ReplayUI.gameObject.SetActive(false);
            ChatUI.SetActive(false);
            battleChooseUI.gameObject.SetActive(false);
        }
        else if (toMode == GameMode.MODE_Build)
        {
            currentMode = GameMode.MODE_Build;
            if (!DalteRen.instance.isEditMode)
            {
                SnsGameManager.instance.ChangeGameMode(GameMode.MODE_Build);
            }
            else 
            {
                WOECamera.instance.SetGameMode(currentMode);
            }

            buildUI.gameObject.SetActive(true);
            ShopUI.SetActive(false);
            battleUI.gameObject.SetActive(false);
            pvpBattleUI.gameObject.SetActive(false);
            this.FriendUI.SetActive(false);
            ReplayUI.gameObject.SetActive(false);

            commomUI.gameObject.SetActive(true);

            if (IxleRia.WoeLuaProxy.Instance.InReview)
            {
                ChatUI.SetActive(false);
            }
            else
            {
                ChatUI.SetActive(true);
            }
            CheckChatUIStatus();
        }
        else if (toMode == GameMode.MODE_Replay)
        {
            currentMode = GameMode.MODE_Replay;
            WOECamera.instance.SetGameMode(currentMode);
            SnsGameManager.instance.ChangeGameMode(currentMode);

            buildUI.gameObject.SetActive(false);
            ShopUI.SetActive(false);
            battleUI.gameObject.SetActive(false);
            this.FriendUI.SetActive(false);
            ReplayUI.gameObject.SetActive(true);
            ChatUI.SetActive(false);
            commomUI.gameObject.SetActive(false);
        }
        else if (toMode == GameMode.MODE_Friend)
        {
            // The friend's id is passed to the opponent before the mode change is requested.
            PlayerManager.instance.Opponent.GUID = FriendID;
            currentMode = GameMode.MODE_Friend;
            SnsGameManager.instance.ChangeGameMode(currentMode);

            empireAndRankUI.SendMessage("OnCloseClick", SendMessageOptions.DontRequireReceiver);
            buildUI.gameObject.SetActive(false);
            ShopUI.SetActive(false);
            FriendUI.SetActive(true);
            FastLogUI.SetActive(false);
            if (IxleRia.WoeLuaProxy.Instance.InReview)
            {
                ChatUI.SetActive(false);
            }
            else
            {
                ChatUI.SetActive(true);
            }
        }
        else if (toMode == GameMode.Mode_CustomMap)
        {
            currentMode = GameMode.Mode_CustomMap;
            SnsGameManager.instance.ChangeGameMode(currentMode);

            empireAndRankUI.SendMessage("OnCloseClick", SendMessageOptions.DontRequireReceiver);
            buildUI.gameObject.SetActive(false);
            this.ShopUI.SetActive(false);
            this.FriendUI.SetActive(false);
            FastLogUI.SetActive(false);
            ChatUI.SetActive(false);
        }
        else if (toMode == GameMode.Mode_Wonder)
        {
            currentMode = GameMode.Mode_Wonder;
            SnsGameManager.instance.ChangeGameMode(currentMode);

            empireAndRankUI.SendMessage("OnCloseClick", SendMessageOptions.DontRequireReceiver);
            ShopUI.SetActive(false);
            FastLogUI.SetActive(false);
            ChatUI.SetActive(false);
            
            // Shows the wonder panel through the toggler set up in Start.
            ToggleGameobjects.sInstance.SetDisplay(WonderUI.sInstance.gameObject);

        }
        //释放Avatar不需要的3D材质
        WoeArmyMaterialsUtil.Instance.Update3DAvatarMaterial();

        // Runs after every unlocked switch, releasing assets the previous mode no longer
        // references.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Called by SnsGameManager when the change finishes. Battle UI is both activated and enabled;
    /// friend mode initialises the friend panel with the opponent set earlier.
    /// </summary>
    private void ChangeModeCompleteDelegate(GameMode toGameMode)
    {
        if (toGameMode == GameMode.MODE_Battle || toGameMode == GameMode.Mode_Challenge)
        {
            if (!battleUI.gameObject.activeSelf)
            {
                battleUI.gameObject.SetActive(true);
            }
            battleUI.enabled = true;
        }
        else if (toGameMode == GameMode.MODE_Friend)
        {
            FriendUI.GetComponent<FriendUI>().Init();

        }
        else if (toGameMode == GameMode.MODE_PVP_Battle)
        {
            pvpBattleUI.gameObject.SetActive(true);
        }
    }

    public void showTutorialUI()
    {
        DalteRen.instance.dialogUI.InitComplex(
            new DialogUI.deResult(TutRoot.sInstance.LearnTutorialResult),
            LangMappingKeys.TUT_Hint,
            LangMappingKeys.TUT_Tutorial,
            LangMappingKeys.DC_YES,
            LangMappingKeys.DC_NO,
            false
            );
    }
	#endregion
	
	#region CallEntrance
    /// <summary>
    /// Only the NewUnionBattle type switches to the union-war map. ChangedMap runs before
    /// SwitchMode, so the texture is chosen before the battle starts.
    /// </summary>
    public void BuildToBattle()
    {
        if (currentMode == GameMode.MODE_Build)
        {
            if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.NewUnionBattle)
            {
                VirtualSceneSimulator.Instance.InEWarMap = true;
            }
            else
            {
                VirtualSceneSimulator.Instance.InEWarMap = false;
            }
            ChangedMap();

            SwitchMode(GameMode.MODE_Battle);
        }
    }

    //friend battle
    public void FriendToBattle()
    {
        if (currentMode == GameMode.MODE_Friend)
        {
            if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.NewUnionBattle)
            {
                VirtualSceneSimulator.Instance.InEWarMap = true;
            }
            else
            {
                VirtualSceneSimulator.Instance.InEWarMap = false;
            }

            ChangedMap();

            SwitchMode(GameMode.MODE_Battle);
        }
    }

    public void BuildToPVPBattle()
    {
        if (currentMode == GameMode.MODE_Build)
        {
            SwitchMode(GameMode.MODE_PVP_Battle);
        }
    }

    /// <summary>
    /// The union-war flag is cleared and the map refreshed in every case. The extra chest is
    /// dropped and the mode switched only when leaving battle or challenge.
    /// </summary>
    public void BattleToBuild()
    {
        VirtualSceneSimulator.Instance.InEWarMap = false;
        if (currentMode == GameMode.MODE_Battle || currentMode == GameMode.Mode_Challenge)
        {
            PlayerManager.instance.battleData.ExtraChest = null;

            SwitchMode(GameMode.MODE_Build);
        }
        EWarBattleMap.Reopen();
        ChangedMap();
    }

    /// <summary>
    /// Also allowed from friend mode to move between visits. A null or empty id means the union-war
    /// map. In that case chat is hidden after SwitchMode, which had set chat visibility from the
    /// review flag alone.
    /// </summary>
    public void BuildToFriend(string friendId)
    {
        if (currentMode == GameMode.MODE_Build || currentMode == GameMode.MODE_Friend)
        {
            FriendID = friendId;

            SwitchMode(GameMode.MODE_Friend);
            if (String.IsNullOrEmpty(friendId))
            {
                VirtualSceneSimulator.Instance.InEWarMap = true;
            }
            else
            {
                VirtualSceneSimulator.Instance.InEWarMap = false;
            }

            if (VirtualSceneSimulator.Instance.InEWarMap)
            {
                ChatUI.SetActive(false);
            }
            

            ChangedMap();
        }
    }

    /// <summary>
    /// The battle map is reopened even when the current mode is not friend.
    /// </summary>
    public void FriendToBuild()
    {

        if (currentMode == GameMode.MODE_Friend)
        {
            SwitchMode(GameMode.MODE_Build);
            VirtualSceneSimulator.Instance.InEWarMap = false;
            ChangedMap();
        }
        EWarBattleMap.Reopen();
    }

    public void BuildToReplay()
    {
        if (currentMode == GameMode.MODE_Build)
        {
            SwitchMode(GameMode.MODE_Replay);
            ChangedMap();
        }
    }

    public void ReplayToBuild()
    {
        if (currentMode == GameMode.MODE_Replay)
        {
            SwitchMode(GameMode.MODE_Build);
            VirtualSceneSimulator.Instance.InEWarMap = false;
            ChangedMap();
        }
    }

    /// <summary>
    /// Does nothing unless the active scene manager is a BattleSceneManager.
    /// </summary>
    public void CreateAvatar(WOEObjectID objectID)
    {

        BattleSceneManager battleScene = WOECamera.instance.activeSceneManager as BattleSceneManager;
        if (battleScene == null)
        {
            return;
        }
        battleScene.curArmyID = objectID;
    }

    /// <summary>
    /// Only military camps open the info panel; any other selection, or no panel, is ignored.
    /// </summary>
    void Info()
    {
        MilitaryCamp battleBuilding = (mSelectedBuilding as MilitaryCamp);
        if (battleBuilding != null && buildingInfoUI != null)
        {
            buildingInfoUI.Init(battleBuilding);
        }
    }

    /// <summary>
    /// The NewChat setting decides which chat manager receives the guild flag.
    /// </summary>
    public void CheckChatUIStatus()
    {
        if (PlayerManager.instance.Player.GuildInfo.HasGuild)
        {
            if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
            {
                ChatManager.instance.SetGuildStatus(true);//chat ui guild status
            }
            else
            {
                NewChatManagerV2.instance.SetGuildStatus(true);
            }
        }
        else
        {
            if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
            {
                ChatManager.instance.SetGuildStatus(false);//chat ui guild status
            }
            else
            {
                NewChatManagerV2.instance.SetGuildStatus(false);
            }
        }
        
    }
	
	public SubPopupUpwardsUI popuUpwardsUI;

	#endregion

    #region EventCallback

    public void OnClickFeedback()
    {
        if (DalteRen.instance.feedBack != null)
        {
            DalteRen.instance.feedBack.SetActive(true);
        }
    }

    #endregion

    #region NewBattle

    //build to challenge
    public void BuildToChallenge()
    {
        // Unlike the other entries, this one leaves the map texture and the union-war flag as they
        // are.
        if (currentMode != GameMode.MODE_Build)
        {
            return;
        }
        SwitchMode(GameMode.Mode_Challenge);
    }

    #endregion

    #region CustomMap

    public void BuildToCustomMap()
    {
        if (currentMode == GameMode.MODE_Build)
        {
            SwitchMode(GameMode.Mode_CustomMap);
            ChangedMap();
        }
    }

    public void CustomMapToBuild()
    {
        if (currentMode == GameMode.Mode_CustomMap)
        {
            VirtualSceneSimulator.Instance.InEWarMap = false;
            SwitchMode(GameMode.MODE_Build);
            ChangedMap();
        }
    }

    #endregion

    #region map box

    

    /// <summary>
    /// The terrain helper is looked up on the Terrains object on first use and cached. Index 0 is
    /// home and the union-war map gives 1; review forces 2 after the gold bar's visibility is
    /// already set. For example, union-war in review gives 2 with the bar hidden. A virtual scene
    /// hides the bar regardless.
    /// </summary>
    private void ChangedMap()
    {
        if(null == mMapHelper)
        {
            GameObject terrain = GameObject.Find("Terrains");
            mMapHelper = terrain.GetComponent<DynamicTextureHelper>();
        }

        int index = 0;
        if (VirtualSceneSimulator.Instance.InEWarMap)
        {
            index = (int)MapSk.EWar;
            //commomUI
            commomUI.GoldBar.transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            commomUI.GoldBar.transform.parent.parent.gameObject.SetActive(true);
        }

        if (IxleRia.WoeLuaProxy.Instance.InReview)
        {
            index = ((int)MapSk.InReview);
        }

        mMapHelper.SwitchTexture(index);

        if (VirtualSceneSimulator.Instance.IsInVirtualScene)
        {
            commomUI.GoldBar.transform.parent.parent.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 世界奇观

    public void BuildToWonder(string uid)
    {
        //home to wonder
        if (currentMode == GameMode.MODE_Build)
        {
            //收集数据后发送协议
            SwitchMode(GameMode.Mode_Wonder);
            VirtualSceneSimulator.Instance.InEWarMap = false;
            if (VirtualSceneSimulator.Instance.InEWarMap)
            {
                ChatUI.SetActive(false);
            }
            ChangedMap();

            // The fade passes uid through to OnWonderCloudEnd once the cloud has covered the
            // screen.
            CloudFadeUI.instance.FadeInWithArgs(OnWonderCloudEnd, uid);
        }
    }
    //Wonder to home
    public void WonderToBuild()
    {
        // free factory
        WonderFactory.Instance.FreeAssetbundle();
        if (currentMode == GameMode.Mode_Wonder)
        {
            //如果我自己的世界奇观，检查是否需要更新数据
            WonderSceneManager curWonderScene = WOECamera.instance.activeSceneManager as WonderSceneManager;
            // Only for the player's own wonder: a non-empty map data list is queued for saving
            // before leaving.
            if (curWonderScene.InHomeWonder)
            {
                System.Collections.ArrayList wonderMapData = curWonderScene.GetWonderMapData();
                if (wonderMapData != null && wonderMapData.Count > 0)
                {
                    string uid = curWonderScene.WonderUid;
                    SnsWonder.SaveWonderBuildingEvent evt = new SnsWonder.SaveWonderBuildingEvent();
                    evt.SetData(uid, wonderMapData);

                    NSSnsProxy.Instance.addToSendQueue(evt);
                }
            }
            //退出奇观场景 目前WonderData的释放时间在外面
            SwitchMode(GameMode.MODE_Build);
            ChangedMap();
        }

        EWarBattleMap.Reopen();
        if (null != WonderUI.sInstance)
        {
            WonderUI.sInstance.gameObject.SetActive(false);
        }
        PlayerManager.instance.WonderData = null;
    }

    /// <summary>
    /// A null argument gives an empty uid. The request is dropped when the active scene is not a
    /// wonder scene.
    /// </summary>
    private void OnWonderCloudEnd(System.Object args)
    {
        string uid = string.Empty;
        if (args != null)
        {
            uid = args.ToString();
        }

        WonderSceneManager wsm = WOECamera.instance.activeSceneManager as WonderSceneManager;
        if (null == wsm)
        {
            return;
        }
        wsm.SetWonderUid(uid);

        SnsWonder.GetWonderDataEvent evt = new SnsWonder.GetWonderDataEvent();
        evt.SetData(uid);
        evt.SetSnsDlg(new Action<NSSnsEvent>(OnWonderDataReceived));

        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    /// <summary>
    /// Events of any other type are ignored. A non-zero code fades out and returns home; on success
    /// the data is stored before the asset bundle load, whose callback sets up the scene.
    /// </summary>
    private void OnWonderDataReceived(NSSnsEvent evt)
    {
        if (!(evt is SnsWonder.GetWonderDataEvent))
        {
            return;
        }

        SnsWonder.GetWonderDataEvent sw = evt as SnsWonder.GetWonderDataEvent;

        if (sw.code != 0)
        {
            CloudFadeUI.instance.FadeOut();
            WonderToBuild();
            return;
        }

        PlayerManager.instance.WonderData = sw.Data;

        WonderFactory.Instance.LoadAssetbundle(OnWonderAssetbundleLoaded);
    }

    /// <summary>
    /// The fade is lifted first, then the wonders are built from the stored data and the shop view
    /// refreshed.
    /// </summary>
    private void OnWonderAssetbundleLoaded()
    { 
        CloudFadeUI.instance.FadeOut();
        WonderSceneManager wsm = WOECamera.instance.activeSceneManager as WonderSceneManager;
        wsm.SetupWonders();
        //刷新商店界面
        WonderUI.sInstance.SetShopView();
    }
    #endregion
}
