/*
 * Drives the main build-scene HUD: the player's level and experience bar, name, gems, points,
 * position, shield time, avatar, badges, and the buttons that open other panels. Start caches
 * PlayerData, draws the initial level, creates the avatar and opens the EWar and custom-map
 * controllers. Each frame, Update handles at most one of PlayerData's NeedUpdate flags and clears
 * it. It then shows or hides the exploit widgets by town center level and animates any pending
 * experience in fixed steps. Every few seconds it refreshes the shield time, log-tip badge and
 * feedback tips. The click handlers mostly reach panels through CocGameManager or NewUIManager.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using IxleRia;
using EWar;
using Conf;
using UnityEngine;

public class BuildUI : MonoBehaviour {
	/// <summary>
	/// An experience gain is split into this many increments, so a gain of 250 animates as steps of
	/// 25.
	/// </summary>
	const int ExpStepNum = 10;

	/// <summary>
	/// Cached in Start; Update reads it every frame, so Start must have run first.
	/// </summary>
	PlayerData ptrPlayerData;

	public UILabel LevelTxt;
	public UISlider ExpBar;
	/// <summary>
	/// The experience currently shown, which trails the real value while a gain is being animated.
	/// </summary>
	private float expCur;
	private float expStep;
	public Animation LevelIcon;

	/// <summary>
	/// Level of the shown experience; each animation step compares against it to detect a level-up.
	/// </summary>
	private float levelBk;
	private bool inAddExp = false;
	public UILabel NameTxt;
	public UILabel WorkerNumTxt;
	public UILabel GemNumTxt;
	public UILabel ReputePointTxt;

	/// <summary>
	/// Seconds between shield, log-tip and feedback refreshes.
	/// </summary>
	private float updateTime = 3;
	private float deltaTime;

	/// <summary>
	/// Seconds between experience animation steps.
	/// </summary>
	private float expUpdateTime = 0.03f;
	private float expDeltaTime;

	//Position & Exploit
	public UILabel ExpolitTxt;
	public UILabel PlayerPositionTxt;
	public UISprite IconExploit;
	public UISprite BGExploit;

	public BattleChooseUI battleChooseUI;
	public ShopUI shopUI;
	public UILabelEx lblShieldTime;

	public GameObject Shield;

	public GameObject OptionUI;

	public GameObject achievementTip;
	public UILabel completeNumTxt;

	public RecAchPopBubbleUI recAchPopup;

	public GameObject NewsUI;

	public GameObject LogTips;
	public UILabel LogTipNum;

	public CocUI.FeedbackPrompt fedTips;//意见反馈tips
	public GameObject Btn_Blessing;

	public UIButtonEx btnOpenBag;
	public UIButtonEx btnTraining;
	public GameObject share;
    public Transform PlayerAvatarPanel;        //玩家自身头像面板
    private PlayerAvatar avatar;            //渲染玩家头像

	void Start() {
		ptrPlayerData = PlayerManager.instance.Player;

		achievementTip.SetActive(false);
		LogTips.SetActive(false);

		//初始化经验值
		expCur = ptrPlayerData.GetExp();
		float percent; 
		// PlayerExp2Level returns the level and, through percent, the fraction toward the next
		// level that fills the bar.
		LevelTxt.text = WOEUtility.PlayerExp2Level((int)expCur, out percent).ToString();
		ExpBar.sliderValue = percent;

		//进行打开祝福系统的判断
		OpenBlessingUI();
        GameObject avatarPrefab = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
        if(avatarPrefab != null)
        {
            avatar = Instantiate<GameObject>(avatarPrefab).GetComponent<PlayerAvatar>();
            avatar.transform.parent = PlayerAvatarPanel;
            avatar.SetUnLock(true);
            avatar.EnableClick(true);

            avatar.ChangeAvatar(PlayerManager.instance.Player.avatar);
            avatar.ChangeAvatarFrame(PlayerManager.instance.Player.avatar_frame);
            avatar.AddEventListener(PlayerAvatarEvent.Click, OnOpenAvatarPanelHandler);
        }

        //游戏开关
        var ewarConf = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetRuntimeConfig("hasEWar");
		// A missing "hasEWar" setting counts as enabled; only a value of 0 or less keeps the EWar
		// UI closed.
		if (ewarConf == null || ewarConf.IntVal > 0)
		{
			EWarUIController.Open(btnTraining.transform.parent);
		}

        EWar.CustomMapUIController.Open(LogTips.transform.parent);
    }

	void OnEnable() {
		ShowRecAchPopup();

		if (share != null)
		{
			if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasShared)
			{
				share.SetActive(true);
			}
			else
			{
				share.SetActive(false);
			}
		}
	}

	void OnDisable() {
		if (recAchPopup != null)
		{
			recAchPopup.Hide(true);
			showTips = false;
			showCompleteTips = false;
		}
	}

    private void OnDestroy()
    {
        if (avatar != null)
        {
            // Removes the click listener added in Start, if the avatar was created.
            avatar.RemoveEventListener(PlayerAvatarEvent.Click, OnOpenAvatarPanelHandler);
        }
    }

    private bool showCompleteTips = false;
	private bool showTips = false;
	public void ShowRecAchPopup()
	{
		// No popup is shown while this component is disabled or the tutorial is running.
		if (!enabled || TutRoot.sTutorialMode)
		{ return; }

		int index = PlayerManager.instance.curRecAchieveIndex;
		// An index past the end of the recommended list means none remain, and nothing is shown.
		if (index < BaseConf<AchievementConfManager>.Instance.cnf_recachievement_cnfs.Count)
		{
			RecAchievementConf recConf = BaseConf<AchievementConfManager>.Instance.cnf_recachievement_cnfs[index];
			WOEAchievementData recAchi = PlayerManager.instance.recAchievements[recConf.id];
			// When complete, it shows the completion text and recounts the badge; otherwise the
			// description is formatted with completeValue as {0}.
			if (recAchi.CurrentValue >= recConf.completeValue)
			{
				recAchPopup.Show(LangMappingKeys.NAMEQUEST_COMPLETE);
				showCompleteTips = true;
				CheckAchievemnet();
			}
			else
			{
				string tip = String.Format(LangMappingKeys.GetString(recConf.description), recConf.completeValue);
				recAchPopup.Show(tip);
				showTips = true;
			}
		}
	}

	// Update Resoures UI Display
	void Update() {
		// Because this is an else-if chain, only the first raised flag is handled per frame, in
		// this order; the others wait for later frames.
		if (ptrPlayerData.NeedUpdateNickNameUI) {
			NameTxt.text = ptrPlayerData.GetNickName();
			ptrPlayerData.NeedUpdateNickNameUI = false;
		} else if (ptrPlayerData.NeedUpdateExpUI) {
			// ExpBK holds the experience gain still to animate; zero just clears the flag.
			if (ptrPlayerData.ExpBK != 0) {
				inAddExp = true;
				// For example, ExpBK 250 gives a step of 25 per tick.
				expStep = ptrPlayerData.ExpBK / ExpStepNum;
				levelBk = WOEUtility.PlayerExp2Level((int)expCur);
                // The level icon animation is not restarted while it is already playing.
                if (!LevelIcon.isPlaying)
				    this.LevelIcon.Play ();
			}
			ptrPlayerData.NeedUpdateExpUI = false;
        } else if (ptrPlayerData.NeedUpdateGemUI) {
			GemNumTxt.text = ptrPlayerData.GetGem().ToString();
			ptrPlayerData.NeedUpdateGemUI = false;
		} else if (ptrPlayerData.NeedUpdateAcheivePointUI) {
			OpenBlessingUI();
			ReputePointTxt.text = ptrPlayerData.GetAcheivePoint().ToString();
			ptrPlayerData.NeedUpdateAcheivePointUI = false;
		} else if (ptrPlayerData.NeedUpdateWAcheivePointUI) {
			ExpolitTxt.text = ptrPlayerData.GetWAcheivePoint().ToString();
			ptrPlayerData.NeedUpdateWAcheivePointUI = false;
		} else if (ptrPlayerData.NeedUpdateWLevelUI) {
			int positionLevel = ptrPlayerData.GetWLevel();
			if (positionLevel < 0) {
				PlayerPositionTxt.text = string.Empty;
			} else {
                // The stored position is shifted up by one to form the text key, so 0 becomes
                // "POSITION_POSITION_1"; a negative value clears the text.
                positionLevel++;
				PlayerPositionTxt.text = LangMappingKeys.GetString("POSITION_POSITION_" + positionLevel.ToString());
			}
			ptrPlayerData.NeedUpdateWLevelUI = false;
        } else if (ptrPlayerData.NeedUpdatePlayerAvatarIcon)
        {
            if (avatar != null)
            {
                avatar.ChangeAvatar(ptrPlayerData.avatar);
            }

            ptrPlayerData.NeedUpdatePlayerAvatarIcon = false;
        }
        else if(ptrPlayerData.NeedUpdatePlayerAvatarFrame)
        {
            if(avatar != null)
                avatar.ChangeAvatarFrame(ptrPlayerData.avatar_frame);
            ptrPlayerData.NeedUpdatePlayerAvatarFrame = false;
        }

            // Defaults to 1 when there is no town center; otherwise the first town center found
            // supplies the level.
            int townCenterLevel = 1;
		List<WOEObject> list = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_TownCenter);
		if (list.Count > 0) {
			townCenterLevel = list[0].level;
		}

		// The exploit and position widgets show only once the town center reaches the player's
		// unlock level.
		if (PlayerManager.instance.Player.UnlockWorldWarLevel <= townCenterLevel) {
				BGExploit.gameObject.SetActive(true);
				IconExploit.gameObject.SetActive(true);
				ExpolitTxt.gameObject.SetActive(true);
				PlayerPositionTxt.gameObject.SetActive(true);
		} else {
				BGExploit.gameObject.SetActive(false);
				IconExploit.gameObject.SetActive(false);
				ExpolitTxt.gameObject.SetActive(false);
				PlayerPositionTxt.gameObject.SetActive(false);
		}
		
		expDeltaTime += Time.deltaTime;
		// Steps run every 0.03 s and pause while the level-up animation object is active.
		if (expDeltaTime > expUpdateTime && !DalteRen.instance.levelupAnimation.gameObject.activeSelf) {
			expDeltaTime = 0;
			if (inAddExp) {
				// Each step moves shown experience up and pending ExpBK down; overshooting the
				// real value clamps to it, zeroes ExpBK and ends the animation.
				expCur += expStep;
				ptrPlayerData.ExpBK -= expStep;
				if (expCur > ptrPlayerData.GetExp()) {
					expCur = ptrPlayerData.GetExp();
					ptrPlayerData.ExpBK = 0;
					inAddExp = false;
				}

				float percent;
				int level = WOEUtility.PlayerExp2Level((int)expCur, out percent);
				// A level change is logged, the label updated and the delayed level-up animation
				// started.
				if (level != levelBk) {
					DalteRen.instance.LogLevelUp((int)levelBk, level);

					levelBk = level;
					LevelTxt.text = level.ToString();
					StartCoroutine(PlayLevelUpAnim(level));
				}
				ExpBar.sliderValue = percent;
			}
		}
		
		deltaTime += Time.deltaTime;
		if (deltaTime > updateTime) {
			deltaTime = 0;
			// The waiting flag takes priority; otherwise it shows the seconds left until the
			// shield's end time passes server time, and after that the "none" text.
			if (PlayerManager.instance.Player.WaitUpdateShieldEndTimeUI) {
				lblShieldTime.text = LangMappingKeys.IRT_CHK_WAIT;
			} else if (ptrPlayerData.GetShieldTime() > DalteRen.instance.GetServerTime()) {
				lblShieldTime.text = WOEUtility.ConvertToString(ptrPlayerData.GetShieldTime() - (int)DalteRen.instance.GetServerTime());
			} else {
				lblShieldTime.text = LangMappingKeys.IRT_NONE;
			}

			// The badge shows the log-tip count and hides at zero.
			int tipCnt = PlayerManager.instance.CheckAllLogTipsCount();
			if (tipCnt > 0) {
				LogTips.SetActive(true);
				LogTipNum.text = tipCnt.ToString();
			} else {
				LogTips.SetActive(false);
			}

			//意见反馈TIPS
			fedTips.OnInitToggle();
		}
    }

	IEnumerator PlayLevelUpAnim(int level) {
		// The 1.5 s delay comes before the animation; once it becomes active, experience steps
		// pause until it ends.
		yield return new WaitForSeconds(1.5f);
		DalteRen.instance.levelupAnimation.Play(level);
		CocMusicManager.instance.PlaySE("05-LevelUp");
	}

	public void OpenBlessingUI(){
		if (BlessingItemManager.Instance.IsOpen) {
			Btn_Blessing.SetActive(true);
		}else{
			Btn_Blessing.SetActive(false);
		}
	}

	public void UpdateWorkerNum(int pre, int post) {
		// Shown as "pre/post", for example 2/5.
		WorkerNumTxt.text = pre + "/" + post;
	}

    void OnOpenAvatarPanelHandler(NewBaseEvent evt)
    {
        NewUIManager.Instance.CreateNewUI(NewUIManager.NewUIType.TypePlayerAvatar);
    }

    void OnClickBuild() {
		PlayerData ptrData = PlayerManager.instance.Player;
		shopUI.Init(ptrData.GetGem(), ptrData.GetGold(), ptrData.GetFood(), ptrData.GetIron());
	}

	void OnClickBattle() {
		PlayerManager.instance.CheckTutDungeon();
		// Without an army only a tip is shown; with one, the battle chooser opens directly.
		if (!WOECamera.instance.buildSceneManager.HasArmy) {
			DalteRen.instance.popupTips.PushTipDefault(LangMappingKeys.SCM_NOARMY);
		} else {
			OnClickBattleMessageBoxHandle(true);
		}
	}

	void OnClickBattleMessageBoxHandle(bool ret) {
		if (ret) {
			battleChooseUI.gameObject.SetActive(true);
			battleChooseUI.Init();
		}
		// The challenge config is cleared whenever this handler runs, even when ret is false.
		SnsGameManager.instance.nChallengeCfg = null;
	}

	void OnClickRank() {
		EmpireAndRankUI ceshiui = CocGameManager.instance.empireAndRankUI;
        ceshiui.Init (EmpireAndRankUI.TabGroup.Rank);
	}
	void OnClickGuildOpen() {
		EmpireAndRankUI ceshiui = CocGameManager.instance.empireAndRankUI;
		ceshiui.Init (EmpireAndRankUI.TabGroup.Mail);
	}

	void OnClickOption() {
		OptionUI.GetComponent<OptionUI>().Display ();
	}

	void OnNewsClick(){
		NewsUI.GetComponent<AnnounceLog>().Display();
	}

	void OnAchievementClick() {
		EmpireAndRankUI empUI = CocGameManager.instance.empireAndRankUI;
		empUI.Init (EmpireAndRankUI.TabGroup.Achievement);
		empUI.SetCompletedAchievementAndTask(1, 0);

		recAchPopup.Hide(true);
	}

	void OnShieldClick() {
		ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
		shopUI.Init();
		shopUI.OnShieldClick();
	}

	void OnBtnDiamondClick() {
		// A positive Lua store flag routes to the Lua in-app store instead of the shop's treasure
		// tab.
		if (WoeLuaProxy.Instance.HasLuaInAppStore > 0) {
			WoeLuaProxy.Instance.OpenLuaInAppStore();
		} else {
			ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
			shopUI.Init();
			shopUI.OnTreasureClick();
		}
	}

	void OnBtnWorkerClick() {
		ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
		shopUI.Init();
		shopUI.OnResourcesClick();
	}

	public void CheckAchievemnet() {
		int num = 0;
		foreach (AchievementConf entity in BaseConf<AchievementConfManager>.Instance.cnf_achievement_cnfs) {
			WOEAchievementData ach = PlayerManager.instance.achievements[entity.id];
			// Achievements at step 3 are skipped; otherwise the needed value is the CompleteValue
			// at the current step, or 0 when the step is past that list, which counts as ready.
			if (ach.CompletedStep == 3) {
				continue;
			}
			
			int needValue = 0;
			if (ach.CompletedStep < entity.CompleteValue.Count) {
				needValue = (int)entity.CompleteValue[ach.CompletedStep];
			}
			if (ach.CurrentValue >= needValue) {
				num++;
			}
		}

		int index = PlayerManager.instance.curRecAchieveIndex;
		// A completed recommended achievement adds one to the badge count.
		if (index < BaseConf<AchievementConfManager>.Instance.cnf_recachievement_cnfs.Count) {
			RecAchievementConf recConf = BaseConf<AchievementConfManager>.Instance.cnf_recachievement_cnfs[index];
			WOEAchievementData recAchi = PlayerManager.instance.recAchievements[recConf.id];
			if (recAchi.CurrentValue >= recConf.completeValue) {
				num++;
			}
		}

		if (num == 0) {
			achievementTip.SetActive(false);
		} else {
			achievementTip.SetActive(true);
			completeNumTxt.text = num.ToString();
		}		
	}

	void OnStrategyClick() {
		OptionUI.GetComponent<OptionUI>().helpUI.GetComponent<HelpLog>().Display(HelpLog.HelpEnum.Strategy);
	}

	void OnBagClick() {
		WOEObjectID hid = WOEObjectID.ID_None;
		HeroUI heroUI = CocGameManager.instance.heroUI;
		heroUI.Init(WOECamera.instance.activeSceneManager.shrine);
		// Opens the first shrine hero slot, or the mercenary when that slot is empty.
		hid = WOECamera.instance.activeSceneManager.shrine.slotHeroList[0];
		if (hid == WOEObjectID.ID_None) {
			hid = WOEObjectID.HID_Mercenary;
		}
		heroUI.GoToSub(hid);
	}

	void OnTrainingClick() {
		// A positive "IntegratedTraining" setting opens the integrated training tab and skips the
		// barracks flow below.
		int need_integrate_training = BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
		if(need_integrate_training > 0)
		{
			CocUI.UIIntegratedCreator.Open(CocUI.UIIntegratedCreator.IntegratedTab.Train);
			return;
		}

		GameObject selected = WOECamera.instance.buildSceneManager.Selected;
		// Any current selection is cancelled first; a building being moved is returned and its old
		// rect restored in the map graph.
		if (selected != null) {
			WOECamera.instance.buildSceneManager.CancelBuild();
			
			WOEBuilding woeBuildingSel = selected.GetComponent<WOEBuilding>();
			if (woeBuildingSel != null
			    && woeBuildingSel.operateState == WOEBuilding.OperateState.Moved) {
				selected.SendMessage("CancelMove");
				MapManager.instance.UpdateGraph(woeBuildingSel, woeBuildingSel.OldBuildingRect, true);
			}
			WOECamera.instance.buildSceneManager.SendMessage("UnSelect");
		}
		
		List<WOEBuilding> volList = WOECamera.instance.buildSceneManager.selectVolList;
		if (volList != null) {
			foreach (var ii in volList) {
				ii.SendMessage("CancelMove");
				MapManager.instance.UpdateGraph(ii, ii.OldBuildingRect, true);
			}
		}

		List<MilitaryCamp> militaryCampList = WOECamera.instance.activeSceneManager.militaryCampList;
		List<WOEObject> barList = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_Barracks, true);
		List<Barracks> barracksObjList = new List<Barracks>(barList.Count);
		foreach (WOEObject ii in barList) {
			barracksObjList.Add(ii as Barracks);
		}
		// Iterates backward so RemoveAt doesn't skip entries; barracks that are upgrading are
		// dropped.
		for (int index = barracksObjList.Count - 1; index >= 0; --index) {
			if (barracksObjList[index].BuildingData.buildingState == (int)WOEStateID.STATE_Upgrade) {
				barracksObjList.RemoveAt(index);
			}
		}

		if (barracksObjList.Count <= 0) {
			DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_WM_BARRACKS_UPDATEING);
			return;
		}

		// Picks the highest-level barracks, and ties keep the earlier one: levels 3, 5, 5 select
		// index 1.
		int ir = 0;
		int lvr = barracksObjList[0].level;
		for (int i = 1; i < barracksObjList.Count; ++i) {
			if (barracksObjList[i].level > lvr) {
				lvr = barracksObjList[i].level;
				ir = i;
			}
		}

		TrainingUI realTrainUI = CocGameManager.instance.realTrainUI;
		realTrainUI.Init(barracksObjList[ir]);
		// That barracks becomes the scene's selection, and the operate buttons are rebuilt for it.
		WOECamera.instance.activeSceneManager.Selected = barracksObjList[ir].gameObject;
		barracksObjList[ir].Select();

		WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
	}

	public void OnClickLieMing() {
		BlessingUI pStrategyUI = NewUIManager.Instance.CreateNewUI(NewUIManager.NewUIType.TypeBlessing) as BlessingUI;
		if (pStrategyUI != null) {
			pStrategyUI.init();
		}
	}

	void OnCustomMapClick(){
		var parent = CocGameManager.instance.ShopUI.transform.parent;
		EWarBattleMap.Open(parent);
	}

    public void OnTutorialClick()
    {
        // The tutorial panel's parent is found by its hierarchy path.
        var layer = GameObject.Find("UI/myChat/Camera/AnchorLeft");
        WoeTut.WoeTutorialSkeletonUI.Open<WoeTut.WoeTutorialSkeletonUI>(Gof.Singleton<WoeTut.WoeTutorialManager>.Instance.Data, "WoeTutorialSkeletonUI", layer.transform);
    }
}
