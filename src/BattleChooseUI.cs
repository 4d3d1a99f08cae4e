/*
 * Drives the battle-mode chooser screen. Init counts stars once, fits the single-player map to the
 * screen, lays out the mode cards by town center level, fills the cost and point labels and opens
 * the panel. Click handlers either start an opponent search (normal or world, after an optional
 * 300th-search or shield-loss prompt) or switch to the single-player map, where OnStageClick and
 * OnNewStageClick rebuild the challenge card grid for one stage. Opening disables some cameras and
 * closing re-enables them. Map textures are loaded on open and unloaded on close and before each
 * battle start.
 */
using System.Collections.Generic;
using UnityEngine;
using Conf;
using CocUI;
using CustomAttributes;

public class BattleChooseUI : CocUIBase
{
	public UILabel m_LblAchievePoint;
	public UILabel m_LblSearchCost;
	public UILabel m_LblTotalStar1;
	public UILabel m_LblTotalStar2;
	public UILabel m_LblEnergy1;
	public UILabel m_LblEnergy2;
	public UILabel m_LblDungeonEnergy;
	public Transform m_TsfSingleMapCard;
	public Transform m_TsfMapSprite;
	public UIGrid m_GridChallengeCard;
	public SinglePlayChallengeCard m_SinglePlayChallengeCardPrefab;
	public UILabel m_LblStageName;
	public UILabel m_LblStageDesc;

	public UILabel m_LblWorldSearchCost;	
	public UILabel m_LBLWorldAchievePoint;
	public GameObject m_SinglePlayerRoot;
	public GameObject m_MultiPlayerRoot;
	public GameObject m_WorldWarRoot;	
	public GameObject m_EmpireRoot;
	public GameObject m_MultiPanel;
	public GameObject m_WorldPanel;
	public GameObject m_SinglePanel;
	public GameObject m_GoChoiceElements;
	public GameObject m_GoSingleElements;
	public GameObject m_GoSingleStageElements;
	public GameObject m_GoPanelChoiceMode;
	public GameObject m_GoPanelSingleMap;
	public GameObject m_GoClipPanelChallenges;
	public ReplaceShopBackground m_ReplaceShopBackground;

	public GameObject btnHeroDungeon;

	private bool mInited = false;
	/// <summary>
	/// Sentinel -1 means the star counts have not been computed yet; Init fills both counts only
	/// while this is still -1.
	/// </summary>
	private int mTotalStar = -1;
	private int mSinglePlayStar = -1;
	private string mEnergyString;
	private List<SinglePlayChallengeCard> mChallengeCards = new List<SinglePlayChallengeCard>();
	/// <summary>
	/// Id of the stage whose challenge cards are currently built; clicking the same id again keeps
	/// the cards, and UpdateSinglePlayStar sets it to null so the next click rebuilds them with
	/// fresh star data.
	/// </summary>
	private string mLastStage;
	private UIDraggablePanel mDraggablePanel;
	/// <summary>
	/// Cameras switched off by OnOpenComplete; OnClose re-enables exactly these and empties the
	/// list.
	/// </summary>
	private List<Camera> mDisabledCameras = new List<Camera>();

	/// <summary>
	/// The block guarded by mInited runs on the first call only, but every call resets the view to
	/// the mode-choice state, redoes the card layout, reopens the panel and refreshes the labels.
	/// </summary>
	public void Init()
	{
		if (!mInited)
		{
			mInited = true;

			// Star number
			if (mTotalStar == -1)
			{
				mTotalStar = 0;
				mSinglePlayStar = 0;

				// Each challenge of a save-data stage whose id starts with "Stage" adds 3 possible
				// stars and its earned stars; for example two such stages with 4 and 5 challenges
				// add 27 to the total.
				foreach (LevelSaveData.Stage stage in LevelSaveData.Instance.m_Stages)
				{
					// Add to total star
					if (stage.m_Id.StartsWith("Stage"))
					{
						foreach (LevelSaveData.Challenge challenge in stage.mChallenges)
						{
							mTotalStar += 3;
							mSinglePlayStar += challenge.mStar;
						}
					}
				}

				// Configured single dungeon stages add 3 possible stars per challenge, and the
				// player's single challenge records add their earned stars.
				List<Conf.StageConf> confs = Conf.BaseConf<Conf.DungeonConfManager>.Instance.GetStages(Conf.DungeonSK.Single);
				for (int i = 0; i < confs.Count; i++)
				{
					mTotalStar += confs[i].challenges.Count * 3;
				}

				List<SingleChallengeData> sdata = PlayerManager.instance.singleData.challenge_data;
				for (int i = 0; i < sdata.Count; i++)
				{
					mSinglePlayStar += sdata[i].star;
				}
			}
			string starString = mSinglePlayStar.ToString() + "/" + mTotalStar.ToString();
			m_LblTotalStar1.text = starString;
			m_LblTotalStar2.text = starString;

			// Replace background
			m_ReplaceShopBackground.Replace();

			// Single
			UIPanel panel = m_GoPanelChoiceMode.GetComponent<UIPanel>();
			Vector4 clip = panel.clipRange;
			// Clip width is the screen aspect scaled to a height of 640, less 30; a 1136x640
			// screen gives 1106.
			clip.z = (float)Screen.width / (float)Screen.height * 640 - 30;
			panel.clipRange = clip;

			UIRoot uiRoot = m_ReplaceShopBackground.mUIRoot;
			if (null != uiRoot)
			{
				float height = uiRoot.activeHeight;
				// Viewport width in UI units, derived from the root's active height and the screen
				// aspect.
				float width = height / Screen.height * Screen.width;

				Transform scaleObj = m_TsfMapSprite.parent;
				UIPanel sPanel = scaleObj.parent.GetComponent<UIPanel>();
				// The map is enlarged so it covers the viewport, first to fill the width and then
				// further if it is still short in height; a 1000x500 map in a 1136x640 view gets
				// 1.136, becomes 1136x568, then 1.136*640/568, about 1.28.
				Vector3 realSize = Vector3.Scale(m_TsfMapSprite.localScale, scaleObj.localScale);
				float scale = 1.0f;
				if (realSize.x < width)
				{
					scale = width / realSize.x;
					realSize *= scale;
				}
				if (realSize.y < height)
				{
					scale *= height / realSize.y;
				}
				scaleObj.localScale = Vector3.Scale(scaleObj.localScale, new Vector3(scale, scale, 1));
				// Clip area is 10 units smaller than the viewport in each direction.
				sPanel.clipRange = new Vector4(0, 0, width - 10, height - 10); 

				mDraggablePanel = sPanel.GetComponent<UIDraggablePanel>();
			}

			SinglePlayData singleData = PlayerManager.instance.singleData;
			// At full energy the label shows "-" in place of a countdown; below that, nothing is
			// written here, and OnClickSingle fills in the countdown.
			if (singleData.mCurrentEnergy >= singleData.mMaxEnergy)
			{
				UpdateEnergyString(singleData.mCurrentEnergy, "-");
			}

			// Init ui
			m_GoChoiceElements.SetActive(true);
			m_GoSingleElements.SetActive(false);
			m_GoSingleStageElements.SetActive(false);
			m_GoPanelChoiceMode.SetActive(true);
			m_GoPanelSingleMap.SetActive(false);
			m_GoClipPanelChallenges.SetActive(false);
		}

		// Repeated on every call so that reopening always starts at the mode choice.
		m_GoChoiceElements.SetActive(true);
		m_GoSingleElements.SetActive(false);
		m_GoSingleStageElements.SetActive(false);
		m_GoPanelChoiceMode.SetActive(true);
		m_GoPanelSingleMap.SetActive(false);
		m_GoClipPanelChallenges.SetActive(false);

        m_EmpireRoot.SetActive(false);

        //临时限制世界争霸解锁等级
        //取大本等级
        int buildLv = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_TownCenter)[0].level;
        // With world war unlocked there are three cards, so each is scaled to 0.8, the grid cell
        // is 300 wide and the single-player hit box shrinks; otherwise two full-size cards use
        // 500-wide cells.
        if (PlayerManager.instance.Player.UnlockWorldWarLevel <= buildLv)
        {
            m_WorldWarRoot.gameObject.SetActive(true);

            Vector3 scale = new Vector3(0.8f, 0.8f, 0.8f);
            m_SinglePanel.transform.localScale = m_MultiPanel.transform.localScale = m_WorldPanel.transform.localScale = scale;

            m_GoPanelChoiceMode.GetComponent<UICenterGrid>().cellWidth = 300.0f;
            m_SinglePlayerRoot.GetComponent<BoxCollider>().size = new Vector3(285, 408);
        }
        else
        {
            m_WorldWarRoot.gameObject.SetActive(false);
            m_SinglePanel.transform.localScale = m_MultiPanel.transform.localScale = m_WorldPanel.transform.localScale = Vector3.one;
            m_GoPanelChoiceMode.GetComponent<UICenterGrid>().cellWidth = 500.0f;
            m_SinglePlayerRoot.GetComponent<BoxCollider>().size = new Vector3(355, 502);
        }

		// Repositions after cellWidth changes so the new spacing takes effect.
		m_GoPanelChoiceMode.GetComponent<UICenterGrid>().Reposition();
		
		Open(true);

        PlayerData data = PlayerManager.instance.Player;
		m_LblAchievePoint.text = data.GetAcheivePoint().ToString();
		m_LblSearchCost.text = WOEUtility.GetMatchCost(data.GetTownCenterLevel()).ToString();

        m_LBLWorldAchievePoint.text = data.GetWAcheivePoint().ToString();
        m_LblWorldSearchCost.text = WOEUtility.GetMatchCost(data.GetTownCenterLevel()).ToString();


		bool hasArtifact = Conf.BaseConf<GameSettingsConfManager>.Instance.HasArtifact;
		btnHeroDungeon.SetActive(hasArtifact);
	}

	protected override void OnOpenComplete()
	{
		// An enabled camera whose culling mask contains none of bits 11, 12 and 15 is disabled
		// while this screen is open and is remembered for OnClose.
		int ignoreCullingMask = (1 << 11) | (1 << 12) | (1 << 15);
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.enabled && (cam.cullingMask & ignoreCullingMask) == 0)
			{
				mDisabledCameras.Add(cam);
				cam.enabled = false;
			}
		}
	}

	protected override void OnClose()
	{
		foreach (Camera cam in mDisabledCameras)
		{
			cam.enabled = true;
		}
		mDisabledCameras.Clear();
	}

	void OnClickNormalFind()
	{
		Debug.Log("OnClickNormalFind");
		Debug.Log("OnClickNormalFind " + PlayerManager.instance.Player.GetShieldTime() + "  " + DalteRen.instance.GetServerTime());

		///如果重搜索达到300次弹出购买跳过的提示
		if (PlayerManager.instance.Player.SerOpponentV2.count + 1 == 300)
		{
			// Only the search whose number is exactly 300 asks first; the dialog passes its answer
			// to ClickNormalFind.
			DalteRen.instance.dialogUI.InitComplex(ClickNormalFind, string.Format(LangMappingKeys.GetString("WM_SearchToMore"), PlayerManager.instance.Player.SerOpponentV2.count + 1));
		}
		else
		{
			ClickNormalFind(true);
		}
	}

	/// <summary>
	/// A false answer cancels. Outside the tutorial, a shield that ends after the current server
	/// time asks for confirmation first, and the search runs only if that is accepted. The
	/// analytics event is logged only on the path without that dialog.
	/// </summary>
	void ClickNormalFind(bool ret)
	{
		if (!ret)
		{
			return;
		}

		if (!TutRoot.sTutorialMode && PlayerManager.instance.Player.GetShieldTime() > DalteRen.instance.GetServerTime())
		{
			DalteRen.instance.dialogUI.InitComplex(OnClickNormalFindHandle, LangMappingKeys.GetString("WM_LOSTSHIELD"), LangMappingKeys.GetString("WM_SHIELDACTIVE"));
			return;
		}

		OnClickNormalFindHandle(true);
		FlurryManager.Instance.LogEvent(FlurryManager.FEvent.PvpSearch);
	}

	void OnClickNormalFindHandle(bool ret)
	{
		if (ret)
		{
			// Marks the search as a normal battle before FindOpponent; outside the tutorial any
			// nonzero shield time is cleared when the search starts.
			SnsGameManager.instance.isWorldBattle = false;
			WOECamera.instance.activeSceneManager.FindOpponent();
			if (0 != PlayerManager.instance.Player.GetShieldTime() && !TutRoot.sTutorialMode)
			{
				DalteRen.instance.ClearPlayerShield();
			}
		}
	}

	void OnClickSingle()
	{
		m_GoChoiceElements.SetActive(false);
		m_GoSingleElements.SetActive(true);
		m_GoPanelChoiceMode.SetActive(false);
		m_GoPanelSingleMap.SetActive(true);
		// mDraggablePanel is assigned in Init only when the background has a UIRoot.
		mDraggablePanel.RestrictWithinBounds(false);
		FlurryManager.Instance.LogEvent(FlurryManager.FEvent.PveSearch);

		// Refreshes the energy label with a recovery countdown when energy is below max.
		CocGameManager.instance.battleChooseUI.UpdateEnergyString(PlayerManager.instance.singleData.mCurrentEnergy);
	}

	void OnClickEmpireWar(GameObject sender)
	{
		// Forwards the click back to the sender object, passing this UI.
		sender.SendMessage("OnClickEmpireWar", this);
	}

	void OnClickWorldWar()
	{
		// Same shield check as ClickNormalFind, leading to the world search handler.
		if (!TutRoot.sTutorialMode && PlayerManager.instance.Player.GetShieldTime() > DalteRen.instance.GetServerTime())
		{
			DalteRen.instance.dialogUI.InitComplex(OnClickWorldWarHandle, LangMappingKeys.GetString("WM_LOSTSHIELD"), LangMappingKeys.GetString("WM_SHIELDACTIVE"));
			return;
		}

		OnClickWorldWarHandle(true);
	}

	void OnClickWorldWarHandle(bool ret)
	{
		if (ret)
		{
			// Marks the search as a world battle before FindOpponent; shield clearing matches
			// OnClickNormalFindHandle.
			SnsGameManager.instance.isWorldBattle = true;
			WOECamera.instance.activeSceneManager.FindOpponent();
			if (0 != PlayerManager.instance.Player.GetShieldTime() && !TutRoot.sTutorialMode)
			{
				DalteRen.instance.ClearPlayerShield();
			}
		}
	}

	void OnCloseClick()
	{
		// Hides the stage detail elements before closing.
		OnClickSingleBattleClose();
		Close(false);
	}

	void OnReturnClick()
	{
		m_GoChoiceElements.SetActive(true);
		m_GoSingleElements.SetActive(false);
		m_GoSingleStageElements.SetActive(false);
		m_GoPanelChoiceMode.SetActive(true);
		m_GoPanelSingleMap.SetActive(false);
		m_GoClipPanelChallenges.SetActive(false);
	}

	/// <summary>
	/// Repeated clicks on the stage already shown keep the existing cards. An id missing from the
	/// save data hides the detail panels and deactivates the clicked stage object itself.
	/// </summary>
	void OnStageClick(GameObject sender)
	{
		LevelSaveData.Stage stage = null;

		// The last pressed object name is stage id
		string now = sender.name;
		m_GoSingleStageElements.SetActive(true);
		m_GoClipPanelChallenges.SetActive(true);

		// Show normal dungeon
		{
			// Dictionary lookup
			if (now != mLastStage)
			{
				if (LevelSaveData.Instance.mDictStages.TryGetValue(now, out stage))
				{
					mLastStage = now;

					// Old cards are deactivated before Destroy so they vanish this frame even
					// though destruction is deferred.
					foreach (SinglePlayChallengeCard challengeCard in mChallengeCards)
					{
						GameObject go = challengeCard.gameObject;
						go.SetActive(false);
						Destroy(go);
					}
					mChallengeCards.Clear();

					Transform gridTransform = m_GridChallengeCard.transform;
					int i = 0;
					LevelSaveData.Challenge lastChallenge = null;
					foreach (LevelSaveData.Challenge challenge in stage.mChallenges)
					{
						SinglePlayChallengeCard challengeCard = CocUIUtility.CreateInstance<SinglePlayChallengeCard>(m_SinglePlayChallengeCardPrefab, gridTransform);
						// Only Normal, Elite and Boss challenges get cards. Other difficulties are
						// destroyed and skipped without advancing the number, so visible cards are
						// numbered 1..n in order, each linked to the previous shown challenge.
						switch (challenge.m_Difficulty)
						{
							case LevelSaveData.Difficulty.Normal:
							case LevelSaveData.Difficulty.Elite:
							case LevelSaveData.Difficulty.Boss:
								challengeCard.Init(challenge, ++i, lastChallenge);
								lastChallenge = challenge;
								break;
							default:
								{
									GameObject go = challengeCard.gameObject;
									go.SetActive(false);
									Destroy(go);
								}
								continue;
						}

						UIDragPanelContents dragThis = challengeCard.GetComponent<UIDragPanelContents>();

						mChallengeCards.Add(challengeCard);
					}

					m_GridChallengeCard.Reposition();

					// Stage name and description
					string stageName = LangMappingKeys.GetString("SSN_" + now);
					string stageDesc = LangMappingKeys.GetString("SSD_" + now);
					// A missing localization entry shows the "+_+" or "..." placeholder.
					m_LblStageName.text = stageName == null ? "+_+" : stageName;
					m_LblStageDesc.text = stageDesc == null ? "..." : stageDesc;
				}
				else
				{
					stage = null;
				}

				if (stage == null)
				{
					m_GoSingleStageElements.SetActive(false);
					m_GoClipPanelChallenges.SetActive(false);
					sender.SetActive(false);
				}
			}
		}

	}

	void OnClickSingleBattleClose()
	{
		m_GoSingleStageElements.SetActive(false);
		m_GoClipPanelChallenges.SetActive(false);
	}

	/// <summary>
	/// The format is built once from max energy; with max 30, count 12 and countdown "5m50s" the
	/// labels read "12/30 (5m50s)". The dungeon label shows the VIP dungeon privilege count only
	/// when VIP data exists.
	/// </summary>
	public void UpdateEnergyString(int count, string countdown)
	{
		if (null == mEnergyString)
		{
			SinglePlayData data = PlayerManager.instance.singleData;
			mEnergyString = "{0}/" + data.mMaxEnergy.ToString() + " ({1})";
		}

		string energyString = string.Format(mEnergyString, count, countdown);
		m_LblEnergy1.text = energyString;
		m_LblEnergy2.text = energyString;

        PlayerData playerData = PlayerManager.instance.Player;
        if (playerData.vip != null)
        {
            m_LblDungeonEnergy.text = string.Empty + playerData.vip.GetNumber(VipAssets.PrivilegeType.Dungeons);
        }
	}

	public void UpdateEnergyString(int count)
	{
		SinglePlayData data = PlayerManager.instance.singleData;
		if (count < data.mMaxEnergy)
		{
			// Counts down to the next recovery tick. With interval 600 and 1450 s since the last
			// recovery: (2+1)*600-1450 = 350 s, shown as "5m50s". Exactly on a tick, such as 1200
			// s, a full 600 s is shown.
			int ticks = (int)DalteRen.instance.GetServerTime();
			int lrtk = ticks - data.mLastRecoverTime;
			int sec = (lrtk / data.mServerRecoverInterval + 1) * data.mServerRecoverInterval - lrtk;
			int hour = sec / 3600;
			int min = (sec - hour * 3600) / 60;
			int s = sec - hour * 3600 - min * 60;
			// Hours appear only when nonzero.
			string countdown = hour == 0 ? min.ToString() + "m" + s + "s" : hour.ToString() + "h" + min.ToString() + "m" + s + "s";
			UpdateEnergyString(count, countdown);
		}
		else
		{
			UpdateEnergyString(count, "-");
		}
	}

	public void UpdateSinglePlayStar(int addStar)
	{
		// Adds newly earned stars and relabels both star counters.
		mSinglePlayStar += addStar;
		string starString = mSinglePlayStar.ToString() + "/" + mTotalStar.ToString();
		m_LblTotalStar1.text = starString;
		m_LblTotalStar2.text = starString;

		mLastStage = null;
	}

	[PayByServerInterface]
	class CConfirmUseDiamond_BuyEnergy : GemPromptBox.IConfirmUseDiamond
	{
		public void Confirm()
		{
			int cost = LevelSaveData.Instance.m_EnergyCost;
            cost = (int)(cost * (float)BaseConf<FormulaConfManager>.Instance.cnf_reses[0].main_coefficient);
			// The request goes out only when the diamond check passes. Send data is bound and the
			// processing mask shown before the purchase event object is created.
			if (WOECamera.instance.buildSceneManager.HasEnoughResource(Resource.RESOURCE_Diamond, -cost))
			{
				SnsGameManager.instance.BindAllSendData();
				ProcessingMask.Show();

                new SinglePlayEvents.PurchaseEnergyData();
			}
		}

        /// <summary>
        /// Repeats the formula in Confirm, so both must change together.
        /// </summary>
        public CryptoIntVar payDiamondCount
        {
            get
            {
                int cost = LevelSaveData.Instance.m_EnergyCost;
                cost = (int)(cost * (float)BaseConf<FormulaConfManager>.Instance.cnf_reses[0].main_coefficient);
                return cost;
            }
        }
	}

	public void PopupBuyEnergyDialog()
	{
		CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUseDiamond_BuyEnergy(), LangMappingKeys.IBT_PURCHASEENERGYTIP, false);
	}

	/// <summary>
	/// With no energy left, the cloud transition fades out and the purchase prompt appears;
	/// otherwise the map is unloaded, the screen closed and the battle started.
	/// </summary>
	public void RequestEnergyDataReturn()
	{
		SinglePlayData data = PlayerManager.instance.singleData;
		if (data.mCurrentEnergy <= 0)
		{
            CloudFadeUI.instance.FadeOut();
			PopupBuyEnergyDialog();
			return;
		}

        UnloadSingleMap();
        OnCloseClick();
        CocGameManager.instance.BuildToBattle();
        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.ChallengeSingleDungeon);
	}

	/// <summary>
	/// The tutorial uses the first "Tutorial_TutMap" challenge when one exists and runs a local
	/// battle; otherwise a normal battle starts. Either way the screen is closed afterwards.
	/// </summary>
	public void CloudFadeInEnd()
	{
		if (TutRoot.sTutorialMode)
		{
			SnsGameManager game = SnsGameManager.instance;

			List<LevelSaveData.Challenge> list;
			if (LevelSaveData.Instance.mDictChallenges.TryGetValue("Tutorial_TutMap", out list))
			{
				game.challenge = list[0];
			}
			UnloadSingleMap();
			game.battleType = SnsGameManager.BattleType.LocalBattle;
			CocGameManager.instance.BuildToBattle();
		}
		else
		{
			UnloadSingleMap();
			SnsGameManager.instance.battleType = SnsGameManager.BattleType.NormalBattle;
			CocGameManager.instance.BuildToBattle();
		}

		OnCloseClick();
	}

	void OnPvpBattleClick()
	{
		LevelSaveData.Stage stage = null;
		LevelSaveData.Challenge challenge = null;
		// Looks for the "Stage1_PvpBattle" challenge in "Stage1"; if it is not found the click
		// does nothing.
		stage = LevelSaveData.Instance.mDictStages["Stage1"];
		// Find pvp battle challenge
		foreach (LevelSaveData.Challenge c in stage.mChallenges)
		{
			if ("Stage1_PvpBattle" == c.ChallengeId)
			{
				challenge = c;
				break;
			}
		}
		if (challenge == null)
		{
			return;
		}

		OnCloseClick();
		UnloadSingleMap();
		SnsGameManager.instance.challenge = challenge;
		SnsGameManager.instance.battleType = SnsGameManager.BattleType.LocalBattle;
		CocGameManager.instance.BuildToBattle();
	}

	protected override void OnOpen()
	{
		base.OnOpen();

		// Loads the map and map card textures when they have a texture helper; UnloadSingleMap
		// reverses this.
		UITextureHelper uiTex = m_TsfMapSprite.GetComponent<UITextureHelper>();
		if (null != uiTex)
		{
			uiTex.Load();
		}

		uiTex = m_TsfSingleMapCard.GetComponent<UITextureHelper>();
		if (null != uiTex)
		{
			uiTex.Load();
		}
	}

	protected override void OnCloseComplete()
	{
		base.OnCloseComplete();

		UnloadSingleMap();
	}

	void UnloadSingleMap()
	{
		UITextureHelper uiTex = m_TsfMapSprite.GetComponent<UITextureHelper>();
		if (null != uiTex)
		{
			uiTex.Unload();
		}

		uiTex = m_TsfSingleMapCard.GetComponent<UITextureHelper>();
		if (null != uiTex)
		{
			uiTex.Unload();
		}
	}

	private void OpenDungeonsUI()
	{
		// Clears the selected challenge config, then opens the new dungeon UI under this screen's
		// parent with this screen passed in.
		SnsGameManager.instance.nChallengeCfg = null;

		Transform uiParent = this.transform.parent;
		NewDungeonsUI newUI = NewDungeonsUI.Open(uiParent, this);
		newUI.SetStageView();
	}

	/// <summary>
	/// Config-driven version of OnStageClick. Hero challenges also get cards, and any new stage id
	/// rebuilds the grid with no lookup failure path.
	/// </summary>
	public void OnNewStageClick(StageConf data)
	{
		m_GoSingleStageElements.SetActive(true);
		m_GoClipPanelChallenges.SetActive(true);

		string stageID = data.stage_id;
		// Show normal dungeon
		{
			if (stageID != mLastStage)
			{
				mLastStage = stageID;

				foreach (SinglePlayChallengeCard challengeCard in mChallengeCards)
				{
					GameObject go = challengeCard.gameObject;
					go.SetActive(false);
					Destroy(go);
				}
				mChallengeCards.Clear();

				Transform gridTransform = m_GridChallengeCard.transform;
				int i = 0;
				ChallengeConf lastChallenge = null;
				foreach (ChallengeConf challenge in data.challenges)
				{
					SinglePlayChallengeCard challengeCard = CocUIUtility.CreateInstance<SinglePlayChallengeCard>(m_SinglePlayChallengeCardPrefab, gridTransform);
					switch (challenge.difficulty)
					{
						case LevelSaveData.Difficulty.Normal:
						case LevelSaveData.Difficulty.Elite:
						case LevelSaveData.Difficulty.Boss:
						case LevelSaveData.Difficulty.Hero:
							challengeCard.Init(challenge, ++i, lastChallenge);
							lastChallenge = challenge;
							break;
						default:
							{
								GameObject go = challengeCard.gameObject;
								go.SetActive(false);
								Destroy(go);
							}
							continue;
					}

					UIDragPanelContents dragThis = challengeCard.GetComponent<UIDragPanelContents>();

					mChallengeCards.Add(challengeCard);
				}

				m_GridChallengeCard.Reposition();

				// Stage name and description
				string stageName = LangMappingKeys.GetString("SSN_" + stageID);
				string stageDesc = LangMappingKeys.GetString("SSD_" + stageID);
				m_LblStageName.text = stageName == null ? "+_+" : stageName;
				m_LblStageDesc.text = stageDesc == null ? "..." : stageDesc;
			}
		}
	}
}
