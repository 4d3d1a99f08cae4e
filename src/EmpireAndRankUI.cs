/*
 * Drives a tabbed window for empires, rankings, mail, achievements and the empire challenge. Init
 * picks one CTabGroup strip, TabName2IndexAndPage turns a tab object's name into a tab index and a
 * Page, and SwitchPage records the return page, stops any deferred card creation and calls the
 * matching InitPage method. An InitPage method calls CloseAll, shows its own roots and usually
 * clears its card list. It then either asks GuildManager for fresh data, throttled by per-list
 * timestamps, or fills cards at once from data already held in PlayerManager. Server replies come
 * back through GuildOperateCompleteCallback, subscribed only between OnOpen and OnClose, and many
 * FillPage methods check mCurrPage before drawing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Conf;
using CustomAttributes;
using EWar;
using Gof;
using Pvp;
using Sns;
using UnityEngine;

public class EmpireAndRankUI : CocUIBase
{
	/// <summary>
	/// One tab of a strip. m_FackTab is active only on the selected tab, m_FackTab_Back is an
	/// optional backing object that may be left unassigned, and the caption color of m_Text also
	/// marks the selection.
	/// </summary>
	[System.Serializable]
	public class CTab
	{
		public GameObject m_FackTab;

		public GameObject m_FackTab_Back;

		public UILabel m_Text;
	}

	/// <summary>
	/// A strip of tabs with one selected index. Init lays out every tab from m_SelectedTabIndex;
	/// Switch moves the selection by touching only the old and the new tab.
	/// </summary>
	[System.Serializable]
	public class CTabGroup
	{
		public GameObject m_Root;

		public EmpireAndRankUI.CTab[] m_Tabs;

		/// <summary>
		/// Index into m_Tabs of the selected tab. Switch treats -1 as "nothing selected", but Init
		/// and EmpireAndRankUI.Init index m_Tabs with it directly, so it must be in range when they
		/// run.
		/// </summary>
		public int m_SelectedTabIndex;

		public Color m_FrontTextColor = Color.white;

		public Color m_BackTextColor = Color.gray;

		/// <summary>
		/// With isRank true, the back object and the caption's visibility are set for every tab as
		/// well. With false, only m_FackTab and the caption color change, and back objects keep
		/// whatever state they had.
		/// </summary>
		public void Init(bool isRank)
		{
			if (isRank)
			{
				// Indices listed here get all three parts of their tab hidden. The list starts
				// empty and nothing is added to it in this method.
				List<int> list = new List<int>();
				for (int i = 0; i != this.m_Tabs.Length; i++)
				{
					bool hidden = false;
					for (int j = 0; j < list.Count; j++)
					{
						if (i == list[j])
						{
							this.m_Tabs[i].m_FackTab.SetActive(false);
							// The bool conversion of a UnityEngine.Object is false when the field
							// is unassigned or destroyed, so strips without back objects skip this
							// step.
							if (this.m_Tabs[i].m_FackTab_Back)
							{
								this.m_Tabs[i].m_FackTab_Back.SetActive(false);
							}
							this.m_Tabs[i].m_Text.gameObject.SetActive(false);
							hidden = true;
							break;
						}
					}
					if (!hidden)
					{
						// The selected tab shows all three parts in the front color.
						if (i == this.m_SelectedTabIndex)
						{
							this.m_Tabs[i].m_FackTab.SetActive(true);
							if (this.m_Tabs[i].m_FackTab_Back)
							{
								this.m_Tabs[i].m_FackTab_Back.SetActive(true);
							}
							this.m_Tabs[i].m_Text.gameObject.SetActive(true);
							this.m_Tabs[i].m_Text.color = this.m_FrontTextColor;
						}
						else
						{
							// An unselected tab keeps its back object and caption but hides
							// m_FackTab and uses the back color, so the selection shows through
							// m_FackTab and the text color.
							this.m_Tabs[i].m_FackTab.SetActive(false);
							if (this.m_Tabs[i].m_FackTab_Back)
							{
								this.m_Tabs[i].m_FackTab_Back.SetActive(true);
							}
							this.m_Tabs[i].m_Text.gameObject.SetActive(true);
							this.m_Tabs[i].m_Text.color = this.m_BackTextColor;
						}
					}
				}
			}
			else
			{
				// Non-rank layout: only m_FackTab and the caption color follow the selection.
				for (int k = 0; k != this.m_Tabs.Length; k++)
				{
					if (k == this.m_SelectedTabIndex)
					{
						this.m_Tabs[k].m_FackTab.SetActive(true);
						this.m_Tabs[k].m_Text.color = this.m_FrontTextColor;
					}
					else
					{
						this.m_Tabs[k].m_FackTab.SetActive(false);
						this.m_Tabs[k].m_Text.color = this.m_BackTextColor;
					}
				}
			}
		}

		/// <summary>
		/// Sets the selection, then redraws with the non-rank layout. For example, Init(2) on a
		/// four-tab strip leaves m_FackTab active only on tab 2.
		/// </summary>
		public void Init(int index)
		{
			this.m_SelectedTabIndex = index;
			this.Init(false);
		}

		/// <summary>
		/// Returns false with no change when index is already selected, so OnTabClick skips
		/// reloading that page. Otherwise the old tab is turned off (skipped when the old index is
		/// -1), the new one is turned on, and index is stored. index itself is not range-checked.
		/// </summary>
		public bool Switch(int index)
		{
			if (index == this.m_SelectedTabIndex)
			{
				return false;
			}
			if (this.m_SelectedTabIndex != -1)
			{
				this.m_Tabs[this.m_SelectedTabIndex].m_FackTab.SetActive(false);
				this.m_Tabs[this.m_SelectedTabIndex].m_Text.color = this.m_BackTextColor;
			}
			this.m_Tabs[index].m_FackTab.SetActive(true);
			this.m_Tabs[index].m_Text.color = this.m_FrontTextColor;
			this.m_SelectedTabIndex = index;
			return true;
		}
	}

	/// <summary>
	/// Pages the window can show. Empty means "no page" and doubles as "no return page" in
	/// SwitchPage and mLastPage.
	/// </summary>
	public enum Page
	{
		Empty,
		TopEmpires,
		TopPlayers,
		TopCaesars,
		TopWorld,
		JoinEmpire,
		CreateEmpire,
		SearchEmpires,
		MyEmpire,
		EmpireChallenge,
		InvitePlayer,
		EmpireDetail,
		EditEmpire,
		BannerSelection,
		BattleLog,
		Inbox,
		Achievement,
		DailyTask,
		EmpireAwardsDetail,
		PlayerAwardsDetail
	}

	/// <summary>
	/// Position in m_TabGroups. Its int value is kept in mTabGroup and selects which set of tab
	/// names TabName2IndexAndPage accepts. Rank (0) is the only group laid out with
	/// CTabGroup.Init(true).
	/// </summary>
	public enum TabGroup
	{
		Rank,
		Joined,
		NoEmpire,
		Mail,
		Achievement
	}

	/// <summary>
	/// Bit flags, so several buttons combine with |. For example, Visit | View is 0x5.
	/// </summary>
	[System.Flags]
	public enum PopupButton
	{
		None = 0x0,
		Visit = 0x1,
		Kick = 0x2,
		View = 0x4,
		Promote = 0x8,
		PromoteGoddess = 0x10,
		Demote = 0x20,
		Invite = 0x40,
		Provoke = 0x80,
		RedPacket = 0x100,
		Fight = 0x200,
		Wonder = 0x400
	}

	/// <summary>
	/// Diamond payment for creating an empire. It captures the form values when the prompt opens,
	/// so Confirm still has them after OnCreateEmpireClick closes the window right after handing
	/// this object over.
	/// </summary>
	[CustomAttributes.PayByServerInterface]
	private class CConfirmCreateEmpire : GemPromptBox.IConfirmUseDiamond
	{
		private string mCreateEmpireName;

		private string mCreateEmpireDescription;

		private string mCreateEmpireSelectedBanner;

		private int mCurrRequirement;

		/// <summary>
		/// Price in diamonds, kept as CryptoIntVar and cast to int wherever it is spent or logged.
		/// </summary>
		private CryptoIntVar mCost = (CryptoIntVar)0;

		public CryptoIntVar payDiamondCount
		{
			get
			{
				return this.mCost;
			}
		}

		public CConfirmCreateEmpire(int cost, string createEmpireName, string createEmpireDescription, string createEmpireSelectedBanner, int currRequirement)
		{
			this.mCost = (CryptoIntVar)cost;
			this.mCreateEmpireName = createEmpireName;
			this.mCreateEmpireDescription = createEmpireDescription;
			this.mCreateEmpireSelectedBanner = createEmpireSelectedBanner;
			this.mCurrRequirement = currRequirement;
		}

		/// <summary>
		/// Deducts the diamonds locally first. The name then passes through CheckBanString and
		/// ConstrainPlayerName and the description through CheckBanString before CreateGuild.
		/// Afterwards the spend is recorded twice: in StatisticsLog and as an exchange instruction.
		/// </summary>
		public void Confirm()
		{
			WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Diamond, (CryptoIntVar)(-(int)this.mCost));
			string text = this.mCreateEmpireName;
			text = DalteRen.instance.CheckBanString(text);
			text = DalteRen.instance.ConstrainPlayerName(text);
			// Banner sprite names in this class have a two-character prefix ("ES"), so
			// Substring(2) leaves the numeric banner id; "ES7" gives 7. Convert.ToInt32 throws if
			// the rest is not numeric. The requirement index is converted through CocUIUtility
			// before sending.
			GuildManager.instance.CreateGuild(text, DalteRen.instance.CheckBanString(this.mCreateEmpireDescription), Convert.ToInt32(this.mCreateEmpireSelectedBanner.Substring(2)), CocUIUtility.ConvertJoinEmpireRequirement(this.mCurrRequirement));
			StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.CreateEmpire, string.Empty, (int)this.payDiamondCount, null, null);
			Gof.Singleton<InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.CreateEmpire, (int)this.mCost, WOEObjectID.ID_None, -1, Resource.RESOURCE_Diamond, (int)this.payDiamondCount);
		}
	}

	/// <summary>
	/// Diamond payment for extra empire challenge attempts. The price is computed once, in the
	/// constructor, from the donate count at that moment.
	/// </summary>
	[CustomAttributes.PayByServerInterface]
	private class CConfirmDonate : GemPromptBox.IConfirmUseDiamond
	{
		private CryptoIntVar mOutgoCount = (CryptoIntVar)0;

		public CryptoIntVar payDiamondCount
		{
			get
			{
				return this.mOutgoCount;
			}
		}

		public CConfirmDonate()
		{
			PlayerData player = PlayerManager.instance.Player;
			GuildInfoData guildInfo = player.GuildInfo;
			// The price table is indexed by the number of donations already made, so it needs an
			// entry for that count. InitPageEmpireChallenge shows the donate button only for
			// counts 0 to 2.
			int num = LevelSaveData.Instance.m_ChallengeDonateValue[guildInfo.EmpireChallengeDonateCount];
			// Scales the base price by the first resource formula coefficient through float and
			// truncates. For example, 100 with a coefficient of 1.5 gives 150.
			num = (int)((float)num * (float)Conf.BaseConf<FormulaConfManager>.Instance.cnf_reses[0].main_coefficient);
			this.mOutgoCount = (CryptoIntVar)num;
		}

		/// <summary>
		/// Calls BindAllSendData and shows the processing mask before the purchase event is created
		/// with the price. The window is then closed through SendMessage with DontRequireReceiver,
		/// so a missing handler raises no error.
		/// </summary>
		public void Confirm()
		{
			SnsGameManager.instance.BindAllSendData();
			ProcessingMask.Show();
			new EmpireChallengeEvents.PurchaseChallenge((int)this.mOutgoCount);
			CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Star-paid level-up. payDiamondCount reads LevelUpStars from guildDetail on every access
	/// instead of storing it, and Confirm only creates the Levelup event.
	/// </summary>
	[CustomAttributes.PayByServerInterface]
	private class CConfirmLevelUp : GemPromptBox.IConfirmUseDiamond
	{
		public CryptoIntVar payDiamondCount
		{
			get
			{
				return (CryptoIntVar)PlayerManager.instance.guildDetail.LevelUpStars;
			}
		}

		public CConfirmLevelUp()
		{
		}

		public void Confirm()
		{
			new EmpireEvents.Levelup();
		}
	}

	/// <summary>
	/// Resource-paid level-up. It carries the resource and price for the prompt; Confirm creates
	/// the same Levelup event as the star version.
	/// </summary>
	[CustomAttributes.PayByServerInterface]
	private class CConfirmLevelUpByRes : GemPromptBox.IConfirmUseDiamond
	{
		private CryptoIntVar m_price = (CryptoIntVar)0;

		private Resource m_res;

		public CryptoIntVar payDiamondCount
		{
			get
			{
				return this.m_price;
			}
		}

		public CConfirmLevelUpByRes(Resource res, int price)
		{
			this.m_res = res;
			this.m_price = (CryptoIntVar)price;
		}

		public void Confirm()
		{
			new EmpireEvents.Levelup();
		}
	}

	/// <summary>
	/// Minimum seconds between server fetches of each list. Inside this interval a page refills
	/// from the data PlayerManager already holds. Awake backdates every fetch timestamp by this
	/// value so that the first open always fetches.
	/// </summary>
	public float m_GetDataInterval = 30f;

	/// <summary>
	/// Minimum seconds between server searches. Hits from EmpireDataCache bypass it.
	/// </summary>
	public float m_SearchInterval = 10f;

	public EWar.EWarHistoryCard pfbEWarHistory;

	/// <summary>
	/// Fixed set of flag reward cards placed in the scene. InitFlags fills at most this many
	/// badges, and the first card's parent grid becomes mRewardGrid.
	/// </summary>
	public List<EWar.EWarFlagRewardCard> mFlagCards;

	public GameObject goActivityFlags;

	public List<GameObject> ewarControllerBtns;

	public UILabel txtAwardsHint;

	/// <summary>
	/// History cards created by FillEWarHistory. The list is null until ClearEWarCards first runs.
	/// </summary>
	private List<EWar.EWarHistoryCard> mEWarCards;

	/// <summary>
	/// True while the flag reward view is shown over the empire detail list. OnReturnClick and
	/// CloseAll use it to take that view down.
	/// </summary>
	private bool mDisplayFlags;

	/// <summary>
	/// True while the war history view is shown over the empire detail list.
	/// </summary>
	private bool mDisplayHistory;

	/// <summary>
	/// Last badge list received from the server. It is null until OnSnsGetBadgeListReceived runs,
	/// and InitFlags returns early while it is null.
	/// </summary>
	private EWarData.BadgeData mRewards;

	/// <summary>
	/// Found lazily, the first time the flag view opens.
	/// </summary>
	private UIGrid mRewardGrid;

	/// <summary>
	/// Found lazily, the first time the history view opens.
	/// </summary>
	private UIGrid mHistoryGrid;

	/// <summary>
	/// True when the viewed empire's id matches the player's own, compared case-insensitively in
	/// LoadBadgeList. It is handed to each flag card.
	/// </summary>
	private bool mIsMyUnion;

	public SubPopupUpwardsUI m_SubUpwardsUI;

	public EmpireAndRankUI.CTabGroup[] m_TabGroups;

	public GameObject m_ReturnButton;

	public GameObject m_EmpireDetailsClipRoot;

	public GameObject m_EmpireDetailsUIRoot;

	public GameObject m_TopListUIRoot;

	public GameObject m_TopEmpiresUIRoot;

	public GameObject m_TopPlayerUIRoot;

	public UISprite m_TopRewardBG;

	public UILabel m_TopCaesarInfo;

	public GameObject m_TopCaesarUIRoot;

	public UIGrid m_TopListGrid;

	public UISprite m_EmpireBanner;

	public UILabel m_EmpireName;

	public UILabel m_EmpirePoint;

	public UILabel m_EmpireMembers;

	public UILabel m_EmpireJoinRequirement;

	public UILabel m_EmpireDescription;

	public UILabel m_JoinButtonText;

	public UISprite m_JoinButtonBackground;

	public UIButtonMessage m_JoinButtonRoot;

	public GameObject m_DismissBtn;

	public UILabel m_ProvokeDelay;

	public UILabel m_EmpireLevel;

	public UILabel m_EmpireStars;

	public UILabel m_TopEmpireTotalAwardTip;

	public UILabel m_EmpireDetailTip;

	public UILabel m_PlayerDetailTip;

	public GameObject m_JoinEmpireRoot;

	public GameObject m_JoinEmpireClipRoot;

	public UIGrid m_JoinEmpireGrid;

	public GameObject m_CreateEmpireUIRoot;

	public UILabel m_CreateRequirement;

	public UIInput m_CreateEmpireName;

	public UIInput m_CreateEmpireDescription;

	public UISprite m_CreateEmpireSelectedBanner;

	public UILabel m_CreateEmpireRequirement;

	public GameObject m_CreateEmpireIconGold;

	public GameObject m_CreateEmpireIconFood;

	public GameObject m_CreateEmpireIconDiamond;

	public GameObject m_CreateEmpireIconIron;

	public UILabel m_TxtCreatedCd;

	public GameObject m_BtnCreateEmpire;

	public GameObject m_EditEmpireUIRoot;

	public UILabel m_EditRequirement;

	public UILabel m_EditEmpireName;

	public UIInput m_EditEmpireDescription;

	public UISprite m_EditEmpireSelectedBanner;

	public UILabel m_EditEmpireStars;

	public UILabel m_EditEmpireMembers;

	public UILabel m_EditEmpireLevel;

	public UISprite m_EditBtnEmpireLevelup;

	public GameObject m_EditBtnLevelup;

	public GameObject m_SearchEmpiresRoot;

	public GameObject m_SearchEmpiresClipRoot;

	public UIInput m_InputSearchEmpiresName;

	public UIGrid m_SearchEmpiresGrid;

	public GameObject m_SelectEmpireBannerRoot;

	public GameObject m_BattleLogRoot;

	public GameObject m_BattleLogClipRoot;

	public UIGrid m_BattleLogGrid;

	public UILabel m_BattleLogTip;

	public UILabel m_AchievementRewardTip;

	public UILabel m_DailyTaskRewardTip;

	public GameObject m_AchievementRewardTipBg;

	public GameObject m_DailyTaskRewardTipBg;

	public GameObject m_PopupPanelRoot;

	public EmpirePopupUI m_PopupUI;

	public EmpireJoinCardUI m_EmpireJoinCardPrefab;

	public EmpireMemberCardUI m_EmpireMemberCardPrefab;

	public EmpireTopCardUI m_EmpireTopCardPrefab;

	public UILabel m_EmpireTopTime;

	public PlayerTopCardUI m_PlayerTopCardPrefab;

	public UILabel m_PlayerTopTime;

	public BattleLogCardUI m_BattleLogCardPrefab;

	public InboxInviteCardUI m_InboxInviteCardPrefab;

	public InboxSysGiftCardUI m_InboxSysGiftCardPrefab;

	public AchievementCardUI m_AchievementCardPrefab;

	public RecAchievementCardUI m_RecAchievementCardPrefab;

	public AchievementRewardCardUI m_AchievementRewardCardPrefab;

	public InvitePlayerCardUI m_InvitePlayerCardPrefab;

	public EmpireChallengeCard m_EmpireChallengeCardPrefab;

	public EmpireDetailCardUI m_EmpireCardLoadingBarPrefab;

	public EmpireAwardDetailCardUI m_EmpireAwardDetailTitleCardPrefab;

	public EmpireAwardDetailCardUI m_EmpireAwardDetailCardPrefab;

	public GameObject m_BattleLogTips;

	public UILabel m_BattleLogTipNum;

	public GameObject m_MailTips;

	public UILabel m_MailTipNum;

	/// <summary>
	/// Language keys for each join-requirement index that the previous and next buttons step
	/// through. The index wraps over the length of this array, which is 7, and indices 2 to 5 share
	/// one format key whose number comes from CocUIUtility.
	/// </summary>
	public readonly static string[] s_RequirementString = new string[]
	{
		"IET_REQ_ANYONE",
		"IET_REQ_INVITE",
		"IET_REQ_EP_Val",
		"IET_REQ_EP_Val",
		"IET_REQ_EP_Val",
		"IET_REQ_EP_Val",
		"IET_REQ_CLOSED",
	};
	/// <summary>
	/// Cards on the shared top list grid: ranking rows, award rows and member rows. ClearCards
	/// destroys them whenever one of those pages opens.
	/// </summary>
	private List<EmpireDetailCardUI> mListTopListCards = new List<EmpireDetailCardUI>();

	/// <summary>
	/// Cards on the join grid, shared by the join page and the invite page.
	/// </summary>
	private List<EmpireDetailCardUI> mListJoinEmpireCards = new List<EmpireDetailCardUI>();

	/// <summary>
	/// Cards on the search grid. FillPageSearchEmpires clears them itself on each search result.
	/// </summary>
	private List<EmpireDetailCardUI> mListSearchEmpireCards = new List<EmpireDetailCardUI>();

	/// <summary>
	/// Cards on the battle log grid, shared by the battle log, inbox and achievement pages. The
	/// achievement flip can leave a null slot here, and ClearCards skips null slots.
	/// </summary>
	private List<InboxCardUI> mListBattleLogCards = new List<InboxCardUI>();

	public GameObject m_EmpireChallengeRoot;

	public GameObject m_EmpireChallengeClipRoot;

	public GameObject m_EmpireChallengeDonateButton;

	public UIGrid m_EmpireChallengeGrid;

	public UILabel m_EmpireChallengeCount;

	public UILabel m_EmpireChallengeStars;

	public UILabel m_EmpireChallegeSweepTickets;

    public UILabel m_Lbl_PrefixUpgrade;

    public UILabel m_Lbl_UpgradeNum;

    /// <summary>
    /// Challenge cards built by InitPageEmpireChallenge and disabled together by DisableAllCards.
    /// </summary>
    private List<EmpireChallengeCard> mListEmpireChallengeCards = new List<EmpireChallengeCard>();

	/// <summary>
	/// Int value of the active TabGroup, set in Init(TabGroup).
	/// </summary>
	private int mTabGroup;

	private EmpireAndRankUI.Page mCurrPage;

	/// <summary>
	/// Page the return button goes back to. SwitchPage shows the button only when it is given a
	/// non-Empty return page.
	/// </summary>
	private EmpireAndRankUI.Page mLastPage;

	/// <summary>
	/// Index into s_RequirementString chosen on the create or edit form. It is carried into the
	/// create and save calls.
	/// </summary>
	private int mCurrRequirement;

	/// <summary>
	/// Achievements completed while the achievement page is open. It is reset each time the page
	/// opens and shown by UpdateAchievementUI.
	/// </summary>
	private int mCompleteCount;

	/// <summary>
	/// Banner, name and id of the empire being viewed, copied from whichever card was clicked. Its
	/// GuildID is also the key for EmpireDataCache and the target of join, provoke and badge
	/// requests.
	/// </summary>
	private GuildInfoData mEmpireData = new GuildInfoData();

	/// <summary>
	/// Deferred card creation running for the current page. It is stopped on every page change and
	/// on close, so it cannot keep adding cards to a list that has been cleared.
	/// </summary>
	private DeferredCardsCreator.IProcess mDCCProcessEmpire;

	/// <summary>
	/// Value of realtimeSinceStartup at the last fetch of each list, compared against
	/// m_GetDataInterval; the fields below follow the same rule.
	/// </summary>
	private float mLastTimeGetInvitePlayer;

	private float mLastTimeGetJoinEmpire;

	private float mLastTimeGetTopEmpires;

	private float mLastTimeGetTopPlayers;

	private float mLastTimeGetTopWorld;

	private float mLastTimeGetTopCaesars;

	private float mLastTimeSearch;

	/// <summary>
	/// One timestamp shared by every empire's detail, so viewing a second empire within the
	/// interval first tries the cache.
	/// </summary>
	private float mLastTimeGetEmpireDetail;

	private EmpireDetailCardUI mNeedMoreCard;

	/// <summary>
	/// End of the day on which the challenge page was last opened. It starts in the far future, so
	/// the first open never resets the counters; once server time passes it, the daily counts reset
	/// to zero.
	/// </summary>
	private DateTime mEmpireChallengeLSOD = new DateTime(9999, 12, 31, 23, 59, 59);

	/// <summary>
	/// Set while CoroutineUpdateEmpireChallengeCooldown runs, so reopening the challenge page
	/// starts no second copy.
	/// </summary>
	private bool mCoroutineUpdateEmpireChallengeCooldown;

	/// <summary>
	/// Text for m_PlayerDetailTip, chosen by the award or rule click before switching to
	/// PlayerAwardsDetail.
	/// </summary>
	private string mPlayerDetailText = string.Empty;

	/// <summary>
	/// Last union status that disallowed creation. RefreshCreateUI counts its next_time down by one
	/// each second.
	/// </summary>
	private GetUnionStatusEvent.UnionStatus mUnionData;

	/// <summary>
	/// The running RefreshCreateUI enumerator, kept so GetCurrentUnionStatus can stop it.
	/// </summary>
	private IEnumerator mRefreshCreateUIRoutine;

	public EmpireAndRankUI.Page CurrentPage
	{
		get
		{
			return this.mCurrPage;
		}
	}

	/// <summary>
	/// Opens the flag reward view on top of the empire detail list. It hides the controller
	/// buttons, sets EmpireDetail as the return target, clears the member cards and requests the
	/// badge list; InitFlags fills the cards when the reply arrives.
	/// </summary>
	public void OnActivityEWarFlags()
	{
		this.m_EmpireDetailTip.text = string.Empty;
		this.SetControllerButtons(false);
		this.mLastPage = EmpireAndRankUI.Page.EmpireDetail;
		this.mDisplayFlags = true;
		this.m_ReturnButton.SetActive(true);
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		this.goActivityFlags.SetActive(true);
		if (null == this.mRewardGrid)
		{
			// The reward grid is taken from the parent of the first flag card, so mFlagCards needs
			// at least one entry.
			this.mRewardGrid = this.mFlagCards[0].transform.parent.GetComponent<UIGrid>();
		}
		this.LoadBadgeList();
	}

	/// <summary>
	/// Opens the war history view over the empire detail list in the same way as the flag view,
	/// then loads history for the viewed empire.
	/// </summary>
	public void OnShowEWarHistory()
	{
		this.m_EmpireDetailTip.text = string.Empty;
		this.SetControllerButtons(false);
		this.mLastPage = EmpireAndRankUI.Page.EmpireDetail;
		this.mDisplayHistory = true;
		this.m_ReturnButton.SetActive(true);
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		if (null == this.mHistoryGrid)
		{
			this.mHistoryGrid = this.pfbEWarHistory.transform.parent.GetComponent<UIGrid>();
		}
		// The callback builds the cards only once EWarDataManager has the history data.
		Gof.Singleton<EWarDataManager>.Instance.LoadUnionHistoryData(new System.Action(this.OnSnsLoadedHistoryTrigger), this.mEmpireData.GuildID);
	}

	private void OnSnsLoadedHistoryTrigger()
	{
		this.FillEWarHistory();
	}

	/// <summary>
	/// Shows or hides every war controller button. Awake uses it to hide them when the war feature
	/// is switched off.
	/// </summary>
	private void SetControllerButtons(bool bActive)
	{
		using (List<GameObject>.Enumerator enumerator = this.ewarControllerBtns.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject current = enumerator.Current;
				current.SetActive(bActive);
			}
		}
	}

	/// <summary>
	/// Resets every flag card to its unreached state. InitFlags then fills only as many cards as
	/// there are badges, so any extra cards stay unreached.
	/// </summary>
	private void HideFlagCards()
	{
		using (List<EWarFlagRewardCard>.Enumerator enumerator = this.mFlagCards.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				EWarFlagRewardCard current = enumerator.Current;
				current.SetUnreached(this.mIsMyUnion);
			}
		}
	}

	/// <summary>
	/// Builds the flag view from mRewards. Nothing happens until the badge list has arrived.
	/// </summary>
	private void InitFlags()
	{
		if (this.mRewards == null)
		{
			return;
		}
		this.HideFlagCards();
		// The first card receives first_reward here; the loop below then also initialises it with
		// badge 0.
		this.mFlagCards[0].SetFirstReward(this.mRewards.first_reward);
		for (int i = 0; i < this.mRewards.bagde_list.Count; i++)
		{
			// lastOne is true for every badge except the final one. With 3 badges, indices 0 and 1
			// pass true and index 2 passes false.
			bool lastOne = true;
			if (i == this.mRewards.bagde_list.Count - 1)
			{
				lastOne = false;
			}
			EWarData.FlagRewards flagRewards = this.mRewards.bagde_list[i];
			EWarFlagRewardCard eWarFlagRewardCard = null;
			// Badges beyond mFlagCards.Count are dropped: the loop stops at the first index that
			// has no card.
			if (i < this.mFlagCards.Count)
			{
				eWarFlagRewardCard = this.mFlagCards[i];
			}
			if (eWarFlagRewardCard == null)
			{
				break;
			}
			eWarFlagRewardCard.Init(flagRewards, new System.Action<EWarData.FlagRewards>(this.LoadEWarRewards), lastOne, this.mIsMyUnion);
		}
		// Both grids are repositioned and the scroll panel is reset, so the view starts at the top
		// with the new layout.
		this.mRewardGrid.Reposition();
		this.m_TopListGrid.Reposition();
		UIDraggablePanel component = this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>();
		component.ResetPosition();
	}

	/// <summary>
	/// Does nothing unless the flag view is showing, which lets CloseAll call it on every page
	/// change.
	/// </summary>
	private void HideActivityFlags()
	{
		if (!this.mDisplayFlags)
		{
			return;
		}
		this.SetControllerButtons(true);
		this.mDisplayFlags = false;
		this.goActivityFlags.SetActive(false);
	}

	/// <summary>
	/// Same guard as HideActivityFlags. It also destroys the history cards.
	/// </summary>
	private void HideActivityHistory()
	{
		if (!this.mDisplayHistory)
		{
			return;
		}
		this.SetControllerButtons(true);
		this.mDisplayHistory = false;
		this.ClearEWarCards();
	}

	/// <summary>
	/// Rebuilds the history cards from EWarDataManager.HistoryData. A nonzero code leaves the list
	/// empty and the tip unchanged.
	/// </summary>
	private void FillEWarHistory()
	{
		this.ClearEWarCards();
		EWarData.UnionBattleHistoryData historyData = Gof.Singleton<EWarDataManager>.Instance.HistoryData;
		if (historyData.code != 0)
		{
			return;
		}
		this.m_EmpireDetailTip.gameObject.SetActive(true);
		// Fills the record line with the win count, best win streak and current streak of the
		// viewed union.
		this.m_EmpireDetailTip.text = string.Format(Conf.LangMappingKeys.EWar_record, historyData.my_union.win, historyData.my_union.best_win_streak, historyData.my_union.win_streak);
		UIDraggablePanel component = this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>();
		for (int i = 0; i < historyData.history.Count; i++)
		{
			// Each card is a clone of the prefab placed under the prefab's own parent grid.
			// SetParent keeps the world transform by default, so local position and scale are
			// reset here before the grid lays the card out.
			EWarHistoryCard eWarHistoryCard = UnityEngine.Object.Instantiate<EWarHistoryCard>(this.pfbEWarHistory);
			eWarHistoryCard.transform.SetParent(this.pfbEWarHistory.transform.parent);
			eWarHistoryCard.gameObject.SetActive(true);
			eWarHistoryCard.transform.localPosition = Vector3.zero;
			eWarHistoryCard.transform.localScale = Vector3.one;
			eWarHistoryCard.Init(historyData.history[i]);
			this.mEWarCards.Add(eWarHistoryCard);
		}
		this.m_TopListGrid.Reposition();
		component.ResetPosition();
		this.mHistoryGrid.Reposition();
	}

	/// <summary>
	/// On first use this only creates the list. Otherwise each card is deactivated before Destroy,
	/// because Destroy takes effect only after the current frame.
	/// </summary>
	private void ClearEWarCards()
	{
		if (null == this.mEWarCards)
		{
			this.mEWarCards = new List<EWarHistoryCard>();
			return;
		}
		using (List<EWarHistoryCard>.Enumerator enumerator = this.mEWarCards.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				EWarHistoryCard current = enumerator.Current;
				current.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(current.gameObject);
			}
		}
		this.mEWarCards.Clear();
	}

	/// <summary>
	/// Leaves the flag and history views closed, so the next open starts from a normal page.
	/// </summary>
	protected override void OnCloseComplete()
	{
		base.OnCloseComplete();
		this.HideActivityFlags();
		this.HideActivityHistory();
	}

	/// <summary>
	/// Both guild ids must be non-null, since ToLower is called on each. The request carries the
	/// viewed union's id, and its reply goes to OnSnsGetBadgeListReceived.
	/// </summary>
	private void LoadBadgeList()
	{
		string guildID = PlayerManager.instance.Player.GuildInfo.GuildID;
		string guildID2 = this.mEmpireData.GuildID;
		if (guildID.ToLower().Equals(guildID2.ToLower()))
		{
			this.mIsMyUnion = true;
		}
		else
		{
			this.mIsMyUnion = false;
		}
		EWarGetBadgeListEvent eWarGetBadgeListEvent = new EWarGetBadgeListEvent();
		eWarGetBadgeListEvent.SetSnsDlg(new System.Action<NSSnsEvent>(this.OnSnsGetBadgeListReceived));
		eWarGetBadgeListEvent.SetJsonData("union_id", guildID2);
		NSSnsProxy.Instance.addToSendQueue(eWarGetBadgeListEvent);
	}

	/// <summary>
	/// On an error code, the generic error popup is shown and the previous mRewards is kept.
	/// </summary>
	private void OnSnsGetBadgeListReceived(NSSnsEvent evt)
	{
		EWarGetBadgeListEvent eWarGetBadgeListEvent = evt as EWarGetBadgeListEvent;
		if (eWarGetBadgeListEvent.code != SNSErrorCode.WOE_OK)
		{
			DalteRen.instance.PopupUnkowError((int)eWarGetBadgeListEvent.code);
			return;
		}
		this.mRewards = eWarGetBadgeListEvent.Data;
		this.InitFlags();
		// The hint text depends only on whether the union has any badges.
		if (this.mRewards.bagde_list.Count > 0)
		{
			this.txtAwardsHint.text = Conf.LangMappingKeys.EWar_LblLoseHint;
		}
		else
		{
			this.txtAwardsHint.text = Conf.LangMappingKeys.EWar_LblEmptyHint;
		}
	}

	/// <summary>
	/// A badge with at most one reward is claimed directly through a send event. A badge with more
	/// opens EWarUIGetRewards next to the activity info UI, which reports back to the same
	/// OnSnsRewardsReceived.
	/// </summary>
	private void LoadEWarRewards(EWarData.FlagRewards dt)
	{
		if (dt.rewards.Count <= 1)
		{
			SnsGameManager.instance.BindAllSendData();
			EWarSendBadgeRewardEvent eWarSendBadgeRewardEvent = new EWarSendBadgeRewardEvent();
			eWarSendBadgeRewardEvent.SetIndex(dt.index);
			eWarSendBadgeRewardEvent.SetSnsDlg(new System.Action<NSSnsEvent>(this.OnSnsRewardsReceived));
			NSSnsProxy.Instance.addToSendQueue(eWarSendBadgeRewardEvent);
		}
		else
		{
			Transform parent = DalteRen.instance.activityInfoUI.transform.parent;
			EWarUIGetRewards.Open(parent, -50f, dt, new System.Action<EWarSendBadgeRewardEvent>(this.OnSnsRewardsReceived));
		}
	}

	/// <summary>
	/// On success, the badge with the returned index is marked claimed (can_reward = 0) and its
	/// listeners are notified, so the card can redraw; then a tip is shown.
	/// </summary>
	private void OnSnsRewardsReceived(NSSnsEvent evt)
	{
		EWarSendBadgeRewardEvent eWarSendBadgeRewardEvent = evt as EWarSendBadgeRewardEvent;
		if (eWarSendBadgeRewardEvent.code != SNSErrorCode.WOE_OK)
		{
			DalteRen.instance.PopupUnkowError((int)eWarSendBadgeRewardEvent.code);
			return;
		}
		// GetRewards returns null when no badge carries that index.
		EWarData.FlagRewards rewards = this.GetRewards(eWarSendBadgeRewardEvent.Data.index);
		rewards.can_reward = 0;
		rewards.NotifyChanged();
		DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.EWar_RewardHint);
	}

	/// <summary>
	/// Searches by each badge's index field, not by list position.
	/// </summary>
	private EWarData.FlagRewards GetRewards(int idx)
	{
		using (List<EWarData.FlagRewards>.Enumerator enumerator = this.mRewards.bagde_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				EWarData.FlagRewards current = enumerator.Current;
				if (idx == current.index)
				{
					return current;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// TopWorld page. CloseAll deactivates the SubPopupUpwardsUI object, and the list roots are
	/// turned off before that sub-window is opened in their place.
	/// </summary>
	private void InitPageLadder()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(false);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(false);
		this.m_TopEmpiresUIRoot.SetActive(false);
		this.m_TopCaesarUIRoot.SetActive(false);
		this.m_TopPlayerUIRoot.SetActive(false);
		this.m_SubUpwardsUI.Open();
	}

	/// <summary>
	/// Ignored unless the ladder sub-window is active.
	/// </summary>
	public void OnShowPopup(LadderRankData data)
	{
		if (!this.m_SubUpwardsUI.gameObject.activeSelf)
		{
			return;
		}
		this.m_PopupUI.Init(data);
	}

	/// <summary>
	/// Negative ids fall back to the last entry, so -1 becomes 6; callers must pass ids below the
	/// array length. The converted requirement is formatted into the text, and string.Format
	/// ignores the argument for keys that have no placeholder.
	/// </summary>
	public static string GetRequirementString(int selectedId)
	{
		string text = string.Empty;
		int requirement = 0;
		if (selectedId < 0)
		{
			selectedId = EmpireAndRankUI.s_RequirementString.Length - 1;
		}
		requirement = CocUIUtility.ConvertJoinEmpireRequirement(selectedId);
		text = Conf.LangMappingKeys.GetString(EmpireAndRankUI.s_RequirementString[selectedId]);
		text = string.Format(text, CocUIUtility.CalculateJoinEmpireRequirement(requirement));
		return text;
	}

	/// <summary>
	/// A tab name the current group does not know gives Page.Empty and is ignored. Switch returns
	/// false for the tab that is already selected, so clicking it again reloads nothing. Opening
	/// Inbox also clicks the inbox refresh button.
	/// </summary>
	private void OnTabClick(GameObject tab)
	{
		int tabIndex;
		EmpireAndRankUI.Page page;
		this.TabName2IndexAndPage(tab.name, out tabIndex, out page);
		if (page != EmpireAndRankUI.Page.Empty && this.m_TabGroups[this.mTabGroup].Switch(tabIndex))
		{
			this.SwitchPage(page, EmpireAndRankUI.Page.Empty, null);
			if (page == EmpireAndRankUI.Page.Inbox)
			{
				InboxRefreshButton.AutoClickInboxRefreshButton();
			}
		}
	}

	/// <summary>
	/// Leaving from the achievement page makes the build UI recheck achievements and show its popup
	/// before the window closes.
	/// </summary>
	private void OnCloseClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.Achievement)
		{
			CocGameManager.instance.buildUI.CheckAchievemnet();
			CocGameManager.instance.buildUI.ShowRecAchPopup();
		}
		this.Close(false);
	}

	/// <summary>
	/// An open flag or history view is taken down first. SwitchPage is then called with Empty,
	/// which hides the return button, so return goes back only one level.
	/// </summary>
	private void OnReturnClick()
	{
		if (this.mLastPage != EmpireAndRankUI.Page.Empty)
		{
			if (this.mDisplayHistory)
			{
				this.HideActivityHistory();
			}
			else if (this.mDisplayFlags)
			{
				this.HideActivityFlags();
			}
			this.SwitchPage(this.mLastPage, EmpireAndRankUI.Page.Empty, null);
			this.mLastPage = EmpireAndRankUI.Page.Empty;
		}
	}

	/// <summary>
	/// The current form page is passed as the return target, so OnBannerClick can go back to it.
	/// </summary>
	private void OnBannerBrowseClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.CreateEmpire || this.mCurrPage == EmpireAndRankUI.Page.EditEmpire)
		{
			this.SwitchPage(EmpireAndRankUI.Page.BannerSelection, this.mCurrPage, null);
		}
	}

	/// <summary>
	/// Returns to the form page with the clicked sprite name as the extra argument;
	/// InitPageCreateEmpire and InitPageEditEmpire show it as the chosen banner.
	/// </summary>
	private void OnBannerClick(GameObject banner)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.BannerSelection)
		{
			UISprite component = banner.GetComponent<UISprite>();
			this.SwitchPage(this.mLastPage, EmpireAndRankUI.Page.Empty, component.spriteName);
		}
	}

	/// <summary>
	/// Steps the requirement back and wraps, so 0 becomes 6. Any page other than CreateEmpire
	/// updates the edit form's label.
	/// </summary>
	private void OnPreviousReqClick()
	{
		this.mCurrRequirement--;
		if (this.mCurrRequirement < 0)
		{
			this.mCurrRequirement = EmpireAndRankUI.s_RequirementString.Length - 1;
		}
		if (this.mCurrPage == EmpireAndRankUI.Page.CreateEmpire)
		{
			this.m_CreateRequirement.text = EmpireAndRankUI.GetRequirementString(this.mCurrRequirement);
		}
		else
		{
			this.m_EditRequirement.text = EmpireAndRankUI.GetRequirementString(this.mCurrRequirement);
		}
	}

	/// <summary>
	/// Steps the requirement forward and wraps, so 6 becomes 0.
	/// </summary>
	private void OnNextReqClick()
	{
		this.mCurrRequirement++;
		if (this.mCurrRequirement >= EmpireAndRankUI.s_RequirementString.Length)
		{
			this.mCurrRequirement = 0;
		}
		if (this.mCurrPage == EmpireAndRankUI.Page.CreateEmpire)
		{
			this.m_CreateRequirement.text = EmpireAndRankUI.GetRequirementString(this.mCurrRequirement);
		}
		else
		{
			this.m_EditRequirement.text = EmpireAndRankUI.GetRequirementString(this.mCurrRequirement);
		}
	}

	/// <summary>
	/// An empty name only shows a tip. With enough of the castle's create resource, diamonds go
	/// through the gem prompt and CConfirmCreateEmpire, other resources are spent at once by
	/// CreateEmpire, and the window closes in both cases. The amount is passed as a negative
	/// change, matching the sign ChangeResource uses for spending.
	/// </summary>
	private void OnCreateEmpireClick()
	{
		if (this.m_CreateEmpireName.text.Length > 0)
		{
			if (this.mCurrPage == EmpireAndRankUI.Page.CreateEmpire)
			{
				EmpireCastleConf empireCastleConf = Conf.BaseConf<BuildingConfManager>.Instance.GetData(WOEObjectID.BID_EmpireCastle) as EmpireCastleConf;
				Resource createRes = empireCastleConf.CreateRes;
				int num = (int)empireCastleConf.CreatePrice;
				if (WOECamera.instance.buildSceneManager.HasEnoughResource(createRes, -num))
				{
					if (createRes == Resource.RESOURCE_Diamond)
					{
						CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new EmpireAndRankUI.CConfirmCreateEmpire(num, this.m_CreateEmpireName.text, this.m_CreateEmpireDescription.text, this.m_CreateEmpireSelectedBanner.spriteName, this.mCurrRequirement));
					}
					else
					{
						this.CreateEmpire();
					}
					this.OnCloseClick();
				}
				else
				{
					// When the resource is short, EventCreateEmpire is handed to the scene manager
					// as the gem exchange callback; it calls this method again afterwards.
					WOECamera.instance.buildSceneManager.gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(this.EventCreateEmpire);
				}
			}
		}
		else
		{
			DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_INPUTNAME);
		}
	}

	/// <summary>
	/// Same steps as CConfirmCreateEmpire.Confirm, but for any create resource and with no
	/// statistics logging. It reads the live form inputs.
	/// </summary>
	private void CreateEmpire()
	{
		EmpireCastleConf empireCastleConf = Conf.BaseConf<BuildingConfManager>.Instance.GetData(WOEObjectID.BID_EmpireCastle) as EmpireCastleConf;
		Resource createRes = empireCastleConf.CreateRes;
		int num = (int)empireCastleConf.CreatePrice;
		WOECamera.instance.buildSceneManager.ChangeResource(createRes, (CryptoIntVar)(-num));
		string text = this.m_CreateEmpireName.text;
		text = DalteRen.instance.CheckBanString(text);
		text = DalteRen.instance.ConstrainPlayerName(text);
		GuildManager.instance.CreateGuild(text, DalteRen.instance.CheckBanString(this.m_CreateEmpireDescription.text), Convert.ToInt32(this.m_CreateEmpireSelectedBanner.spriteName.Substring(2)), CocUIUtility.ConvertJoinEmpireRequirement(this.mCurrRequirement));
	}

	/// <summary>
	/// Asks for confirmation; the dismissal itself happens in OnDismissDialogResult.
	/// </summary>
	private void OnDismissEmpireClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.EditEmpire)
		{
			DalteRen.instance.dialogUI.InitComplex(new DialogUI.deResult(this.OnDismissDialogResult), Conf.LangMappingKeys.IET_DISMISS_MSG);
		}
	}

	/// <summary>
	/// Sends the ban-filtered description, the converted requirement and the banner id. Here the
	/// requirement comes before the banner, the reverse of CreateGuild's order.
	/// </summary>
	private void OnSaveEmpireClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.EditEmpire)
		{
			GuildManager.instance.SetGuildInfo(DalteRen.instance.CheckBanString(this.m_EditEmpireDescription.text), CocUIUtility.ConvertJoinEmpireRequirement(this.mCurrRequirement), Convert.ToInt32(this.m_EditEmpireSelectedBanner.spriteName.Substring(2)));
			this.OnCloseClick();
		}
	}

	/// <summary>
	/// Runs only on a positive answer and only while still on the edit page. It leaves the guild
	/// and drops the cached detail for the player's guild id.
	/// </summary>
	private void OnDismissDialogResult(bool r)
	{
		if (!r)
		{
			return;
		}
		if (this.mCurrPage == EmpireAndRankUI.Page.EditEmpire)
		{
			GuildManager.instance.LeaveGuild();
			EmpireDataCache.RemoveGuildDetailData(PlayerManager.instance.Player.GuildInfo.GuildID);
			this.OnCloseClick();
		}
	}

	/// <summary>
	/// A cached result from EmpireDataCache is shown at once, with no throttling. Otherwise a
	/// server search runs only when m_SearchInterval seconds have passed: with 10 s and a search at
	/// 100 s, a click at 105 s does nothing and a click at 110 s searches again.
	/// </summary>
	private void OnSearchClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.SearchEmpires)
		{
			List<GuildJoinData> list = EmpireDataCache.SearchData(this.m_InputSearchEmpiresName.text);
			if (list != null)
			{
				PlayerManager.instance.guildSearch = list;
				this.FillPageSearchEmpires();
			}
			else
			{
				float realtimeSinceStartup = Time.realtimeSinceStartup;
				if (realtimeSinceStartup - this.mLastTimeSearch >= this.m_SearchInterval)
				{
					this.mLastTimeSearch = realtimeSinceStartup;
					GuildManager.instance.SearchGuild(this.m_InputSearchEmpiresName.text, 10);
				}
			}
		}
	}

	/// <summary>
	/// Opens the award table with TopEmpires as the return target.
	/// </summary>
	private void OnAwardsClick(GameObject a)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopEmpires)
		{
			this.SwitchPage(EmpireAndRankUI.Page.EmpireAwardsDetail, this.mCurrPage, null);
		}
	}

	/// <summary>
	/// There are three overloads because cards pass different data types. Each copies banner, name
	/// and id into mEmpireData, which InitPageEmpireDetail reads, and opens the detail page with
	/// the current page as return target, but only from pages that show that type of card.
	/// </summary>
	private void OnViewEmpireDetail(GuildRankData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopEmpires)
		{
			this.mEmpireData.BannerId = data.BannerId;
			this.mEmpireData.GuildName = data.GuildName;
			this.mEmpireData.GuildID = data.GuildID;
			this.SwitchPage(EmpireAndRankUI.Page.EmpireDetail, this.mCurrPage, data);
		}
	}

	/// <summary>
	/// Entry point for join and search result cards.
	/// </summary>
	private void OnViewEmpireDetail(GuildJoinData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.JoinEmpire || this.mCurrPage == EmpireAndRankUI.Page.SearchEmpires)
		{
			this.mEmpireData.BannerId = data.BannerId;
			this.mEmpireData.GuildName = data.GuildName;
			this.mEmpireData.GuildID = data.GuildID;
			this.SwitchPage(EmpireAndRankUI.Page.EmpireDetail, this.mCurrPage, data);
		}
	}

	/// <summary>
	/// Entry point for cards on ranking, battle log and inbox pages.
	/// </summary>
	private void OnViewEmpireDetail(GuildInfoData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopPlayers || this.mCurrPage == EmpireAndRankUI.Page.BattleLog || this.mCurrPage == EmpireAndRankUI.Page.Inbox || this.mCurrPage == EmpireAndRankUI.Page.TopCaesars || this.mCurrPage == EmpireAndRankUI.Page.TopWorld)
		{
			this.mEmpireData.BannerId = data.BannerId;
			this.mEmpireData.GuildName = data.GuildName;
			this.mEmpireData.GuildID = data.GuildID;
			this.SwitchPage(EmpireAndRankUI.Page.EmpireDetail, this.mCurrPage, data);
		}
	}

	/// <summary>
	/// The popup also receives mEmpireData, so it knows which empire the member belongs to.
	/// </summary>
	private void OnShowPopup(GuildMemberDetailData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.EmpireDetail || this.mCurrPage == EmpireAndRankUI.Page.MyEmpire)
		{
			this.m_PopupUI.Init(data, this.mEmpireData);
		}
	}

	/// <summary>
	/// Player popups respond only on the three player ranking pages.
	/// </summary>
	private void OnShowPopup(PlayerRankData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopPlayers || this.mCurrPage == EmpireAndRankUI.Page.TopCaesars || this.mCurrPage == EmpireAndRankUI.Page.TopWorld)
		{
			this.m_PopupUI.Init(data);
		}
	}

	private void OnShowPopup(BattleLogData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.BattleLog)
		{
			this.m_PopupUI.Init(data);
		}
	}

	private void OnShowPopup(WOEMailData.Invite data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.Inbox)
		{
			this.m_PopupUI.Init(data);
		}
	}

	private void OnShowPopup(InvitePlayerData data)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.InvitePlayer)
		{
			this.m_PopupUI.Init(data);
		}
	}

	/// <summary>
	/// Requests joining, then drops the cached detail for that empire so the next view fetches
	/// fresh data.
	/// </summary>
	private void OnJoinClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.EmpireDetail)
		{
			GuildManager.instance.JoinGuild(this.mEmpireData.GuildID);
			EmpireDataCache.RemoveGuildDetailData(this.mEmpireData.GuildID);
			this.OnCloseClick();
		}
	}

	/// <summary>
	/// Passes the current banner as a sprite name, so the edit form opens with it selected.
	/// </summary>
	private void OnEditClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.MyEmpire)
		{
			this.SwitchPage(EmpireAndRankUI.Page.EditEmpire, this.mCurrPage, "ES" + this.mEmpireData.BannerId);
		}
	}

	/// <summary>
	/// Closes the window first; the provoke uses the name still held in mEmpireData.
	/// </summary>
	private void OnProvokeClick()
	{
		this.OnCloseClick();
		NewChatManagerV2.instance.ProvokeGuild(this.mEmpireData.GuildName);
	}

	/// <summary>
	/// The default leave message is used unless the limit config exists and the town center level
	/// has reached union_join_limit_town. In that case the prompt shows the two rejoin limits
	/// converted from seconds to hours, together with the weekly join limit.
	/// </summary>
	private void OnLeaveClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.MyEmpire)
		{
            string promt = Conf.LangMappingKeys.IET_LEAVE_MSG;
            GameplayConfManager.EmpireLimitedData config = Conf.BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.EmpireLimitedData>();
            if (config != null)
            {
                TownCenter townCenterBuild = WOECamera.instance.buildSceneManager.townCenter;
                if (townCenterBuild.level >= config.union_join_limit_town)
                {
                    int oldTime = CocUIUtility.SecondToHour(config.union_join_old_limit);
                    int normalTime = CocUIUtility.SecondToHour(config.union_join_other_limit);
                    promt = string.Format(Conf.LangMappingKeys.IET_Leave_Prompt, normalTime, oldTime, config.union_weekly_join_limit);
                }
            }
			DalteRen.instance.dialogUI.InitComplex(new DialogUI.deResult(this.OnLeaveConfirm), promt, Conf.LangMappingKeys.DC_Prompt);
		}
	}

    /// <summary>
    /// Runs only on a positive answer while on MyEmpire. Cache removal comes before LeaveGuild
    /// here, while the player's guild id is still read from GuildInfo.
    /// </summary>
    private void OnLeaveConfirm(bool r)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.MyEmpire && r)
		{
			EmpireDataCache.RemoveGuildDetailData(PlayerManager.instance.Player.GuildInfo.GuildID);
			GuildManager.instance.LeaveGuild();
			this.OnCloseClick();
		}
	}

	private void HidePopup()
	{
		this.m_PopupPanelRoot.SetActive(false);
	}

	/// <summary>
	/// Flips an achievement card to its reward card. The old card flies 900 units left and is
	/// destroyed when it arrives, and the reward card starts 900 units right and flies into the old
	/// place. A card at x 0 goes to -900 while the new one moves from 900 to 0.
	/// </summary>
	internal void OnReplaceAchievementCard(AchievementCardUI card, AchievementConf preData)
	{
		// The card must be in the list: IndexOf returns -1 otherwise, and the indexer below would
		// throw.
		int index = this.mListBattleLogCards.IndexOf(card);
		Transform parent = this.m_BattleLogGrid.transform;
		Transform transform = card.transform;
		// The slot is left null rather than removed, so indices stay stable. The reward card is
		// told the index so it can be swapped back through OnReplaceAchievementRewardCard.
		this.mListBattleLogCards[index] = null;
		Vector3 localPosition = transform.localPosition;
		localPosition.x -= 900f;
		CardFlyEffect cardFlyEffect = card.GetComponent<CardFlyEffect>();
		if (cardFlyEffect == null)
		{
			cardFlyEffect = card.gameObject.AddComponent<CardFlyEffect>();
		}
		cardFlyEffect.Play(localPosition, 1800f, new System.Action<CardFlyEffect>(this.DestroyOnFlyout));
		if (card.GetComponent<DestroyOnDisable>() == null)
		{
			card.gameObject.AddComponent<DestroyOnDisable>();
		}
		Vector3 localPosition2 = transform.localPosition;
		localPosition2.x += 900f;
		AchievementRewardCardUI achievementRewardCardUI = CocUIUtility.CreateInstance<AchievementRewardCardUI>(this.m_AchievementRewardCardPrefab, parent, localPosition2, Vector3.one);
		achievementRewardCardUI.Init(this, preData, index);
		Vector3 localPosition3 = transform.localPosition;
		CardFlyEffect cardFlyEffect2 = achievementRewardCardUI.GetComponent<CardFlyEffect>();
		// CardFlyEffect is not added here, so the reward card prefab must already carry one.
		cardFlyEffect2.Play(localPosition3, 1800f, null);
	}

	/// <summary>
	/// Reverse of OnReplaceAchievementCard: the reward card flies 900 units right and is destroyed,
	/// and a new achievement card enters from 900 units left and takes back the saved slot
	/// replaceIndex.
	/// </summary>
	internal void OnReplaceAchievementRewardCard(AchievementRewardCardUI card, AchievementConf preData, int replaceIndex)
	{
		Transform parent = this.m_BattleLogGrid.transform;
		Transform transform = card.transform;
		Vector3 localPosition = transform.localPosition;
		localPosition.x += 900f;
		CardFlyEffect component = card.GetComponent<CardFlyEffect>();
		component.Play(localPosition, 1800f, new System.Action<CardFlyEffect>(this.DestroyOnFlyout));
		Vector3 localPosition2 = transform.localPosition;
		localPosition2.x -= 900f;
		AchievementCardUI achievementCardUI = CocUIUtility.CreateInstance<AchievementCardUI>(this.m_AchievementCardPrefab, parent, localPosition2, Vector3.one);
		achievementCardUI.Init(this, preData);
		this.mListBattleLogCards[replaceIndex] = achievementCardUI;
		Vector3 localPosition3 = transform.localPosition;
		CardFlyEffect cardFlyEffect = achievementCardUI.GetComponent<CardFlyEffect>();
		if (cardFlyEffect == null)
		{
			cardFlyEffect = achievementCardUI.gameObject.AddComponent<CardFlyEffect>();
		}
		cardFlyEffect.Play(localPosition3, 1800f, null);
	}

	/// <summary>
	/// The required job is 0 here, so only a negative Job shows the error dialog; otherwise the
	/// diamond prompt opens with CConfirmDonate.
	/// </summary>
	private void OnDonateClick()
	{
		GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
		int num = 0;
		if (guildInfo.Job < num)
		{
			DalteRen.instance.dialogUI.InitSimple(string.Format(Conf.LangMappingKeys.IET_EMPIRECHALL_JOBERR, CocUIUtility.ConvertJob(num)));
		}
		else
		{
			CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new EmpireAndRankUI.CConfirmDonate(), Conf.LangMappingKeys.IET_EMPIRECHALL_Juanxiantishi, false);
		}
	}

	private void OnMemberInfoClick()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.EditEmpire)
		{
			DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.IET_DLG_MEMBERINFO);
		}
	}

	/// <summary>
	/// In the flag or history view the war rewards info opens; otherwise the general activity info
	/// opens.
	/// </summary>
	private void OnActicityInfoClick()
	{
		if (this.mDisplayHistory || this.mDisplayFlags)
		{
			EWarRewardsInfo.Open(DalteRen.instance.activityInfoUI.transform.parent);
		}
		else
		{
			DalteRen.instance.activityInfoUI.Init();
		}
	}

	/// <summary>
	/// Star upgrades confirm through the star prompt when enough stars are held. Otherwise the
	/// server is asked for the price of the shortfall: LevelUpStars 50 with 30 stars asks for 20,
	/// and the reply reaches ShowBuyEmpireStar. Resource upgrades prompt only when the player can
	/// afford them; otherwise the click does nothing.
	/// </summary>
	private void OnLevelupClick()
	{
		GuildDetailData guildDetail = PlayerManager.instance.guildDetail;
		if (this.mCurrPage == EmpireAndRankUI.Page.EditEmpire)
		{
			if (guildDetail.isUpgradeByStar())
			{
				if (guildDetail.Stars >= guildDetail.LevelUpStars)
				{
					CocGameManager.instance.gemPrompUI.ConfirmUseStar(new EmpireAndRankUI.CConfirmLevelUp(), string.Format(Conf.LangMappingKeys.IET_DLG_LEVELUP, guildDetail.LevelUpStars));
				}
				else
				{
					int num = guildDetail.LevelUpStars - guildDetail.Stars;
					GuildManager.instance.GetStarPrice(num);
				}
			}
			else
			{
				Resource upgradeResType = guildDetail.upgradeResType;
				int upgradeCost = guildDetail.upgradeCost;
				if (WOECamera.instance.buildSceneManager.HasEnoughResource(upgradeResType, -upgradeCost))
				{
					CocGameManager.instance.gemPrompUI.ConfirmUseRes(new EmpireAndRankUI.CConfirmLevelUpByRes(upgradeResType, upgradeCost), string.Format(Conf.LangMappingKeys.IET_DLG_LEVELUP_BYRES, CocUIUtility.ConvertResourceType(upgradeResType), upgradeCost), upgradeResType);
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the shortfall from the current detail and uses the price GuildManager stored with
	/// the GetStarPrice reply.
	/// </summary>
	private void ShowBuyEmpireStar()
	{
		GuildDetailData guildDetail = PlayerManager.instance.guildDetail;
		int count = guildDetail.LevelUpStars - guildDetail.Stars;
		Resource buyStarRes = GuildManager.instance.buyStarRes;
		int buyStarPrice = GuildManager.instance.buyStarPrice;
		DalteRen.instance.buyResUpEmpireUI.Init(count, buyStarRes, buyStarPrice);
	}

	/// <summary>
	/// The player detail tip is hidden before anything else, even when the call ends early. A call
	/// with page equal to lastPage, including both Empty, changes nothing else.
	/// </summary>
	private void SwitchPage(EmpireAndRankUI.Page page, EmpireAndRankUI.Page lastPage, object extra)
	{
		this.m_PlayerDetailTip.gameObject.SetActive(false);
		if (page == lastPage)
		{
			return;
		}
		// A non-Empty lastPage becomes the return target and shows the return button. Empty hides
		// the button but leaves mLastPage unchanged.
		if (lastPage != EmpireAndRankUI.Page.Empty)
		{
			this.mLastPage = lastPage;
			this.m_ReturnButton.SetActive(true);
		}
		else
		{
			this.m_ReturnButton.SetActive(false);
		}
		this.mCurrPage = page;
		// Deferred creation for the old page is stopped before the new page clears and rebuilds
		// its lists.
		if (this.mDCCProcessEmpire != null)
		{
			this.mDCCProcessEmpire.Stop();
			this.mDCCProcessEmpire = null;
		}
		this.mNeedMoreCard = null;
		switch (page)
		{
		case EmpireAndRankUI.Page.TopEmpires:
			this.InitPageTopEmpires();
			break;
		case EmpireAndRankUI.Page.TopPlayers:
			this.InitPageTopPlayers();
			break;
		case EmpireAndRankUI.Page.TopCaesars:
			this.InitPageTopCaesars();
			break;
		case EmpireAndRankUI.Page.TopWorld:
			// TopWorld opens the ladder sub-window rather than the shared list grid.
			this.InitPageLadder();
			break;
		case EmpireAndRankUI.Page.JoinEmpire:
			this.InitPageJoinEmpire();
			break;
		case EmpireAndRankUI.Page.CreateEmpire:
			this.InitPageCreateEmpire(extra as string);
			break;
		case EmpireAndRankUI.Page.SearchEmpires:
			this.InitPageSearchEmpires();
			break;
		case EmpireAndRankUI.Page.MyEmpire:
			this.InitPageMyEmpire();
			break;
		case EmpireAndRankUI.Page.EmpireDetail:
			this.InitPageEmpireDetail();
			break;
		case EmpireAndRankUI.Page.InvitePlayer:
			this.InitPageInvitePlayer();
			break;
		case EmpireAndRankUI.Page.EditEmpire:
			this.InitPageEditEmpire(extra as string);
			break;
		case EmpireAndRankUI.Page.BannerSelection:
			this.InitPageBannerSelection();
			break;
		case EmpireAndRankUI.Page.BattleLog:
			this.InitPageBattleLog();
			break;
		case EmpireAndRankUI.Page.Inbox:
			this.InitPageInbox();
			break;
		case EmpireAndRankUI.Page.Achievement:
			this.InitPageAchievement();
			break;
		case EmpireAndRankUI.Page.EmpireChallenge:
			this.InitPageEmpireChallenge();
			break;
		case EmpireAndRankUI.Page.EmpireAwardsDetail:
			this.InitPageEmpiresAwardsDetail();
			break;
		case EmpireAndRankUI.Page.PlayerAwardsDetail:
			this.InitPagePlayerAwardsDetail();
			break;
		}
	}

	/// <summary>
	/// Hides the root of every page and both overlay views. The top list's sub-roots are not
	/// touched here; each InitPage sets those itself.
	/// </summary>
	private void CloseAll()
	{
		this.m_EmpireDetailsClipRoot.SetActive(false);
		this.m_JoinEmpireRoot.SetActive(false);
		this.m_JoinEmpireClipRoot.SetActive(false);
		this.m_CreateEmpireUIRoot.SetActive(false);
		this.m_EditEmpireUIRoot.SetActive(false);
		this.m_SearchEmpiresRoot.SetActive(false);
		this.m_SearchEmpiresClipRoot.SetActive(false);
		this.m_SelectEmpireBannerRoot.SetActive(false);
		this.m_PopupPanelRoot.SetActive(false);
		this.m_BattleLogRoot.SetActive(false);
		this.m_BattleLogClipRoot.SetActive(false);
		this.m_EmpireChallengeRoot.SetActive(false);
		this.m_EmpireChallengeClipRoot.SetActive(false);
		this.m_SubUpwardsUI.gameObject.SetActive(false);
		this.HideActivityFlags();
		this.HideActivityHistory();
	}

	/// <summary>
	/// Shows either freshly fetched or cached empire rankings, then makes sure the award table is
	/// requested. FillPageEmpiresAwardsDetail returns at once here, since the current page is
	/// TopEmpires.
	/// </summary>
	private void InitPageTopEmpires()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(true);
		this.m_TopEmpiresUIRoot.SetActive(true);
		this.m_TopPlayerUIRoot.SetActive(false);
		this.m_TopCaesarUIRoot.SetActive(false);
		this.m_EmpireDetailTip.text = Conf.LangMappingKeys.IET_TIP;
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// With a 30 s interval and a fetch at 100 s, opening at 120 s draws the cached list, while
		// opening at 130 s or later fetches again. The reply arrives as GetGuildList.
		if (realtimeSinceStartup - this.mLastTimeGetTopEmpires >= this.m_GetDataInterval)
		{
			GuildManager.instance.GetGuildList();
			this.mLastTimeGetTopEmpires = realtimeSinceStartup;
		}
		else
		{
			this.FillPageTopEmpires();
		}
		// The award data is held statically on GetTopUnionsAwardsDetailEvent and counts as missing
		// when its array is null or mTotalCount is negative.
		if (GetTopUnionsAwardsDetailEvent.mTopEmpiresAwardsDetail == null || GetTopUnionsAwardsDetailEvent.mTotalCount < 0)
		{
			new GetTopUnionsAwardsDetailEvent();
		}
		else
		{
			this.FillPageEmpiresAwardsDetail();
		}
	}

	/// <summary>
	/// Award table page. It reuses the top list grid and draws from the static award data, or
	/// requests it first.
	/// </summary>
	private void InitPageEmpiresAwardsDetail()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(true);
		this.m_TopEmpiresUIRoot.SetActive(true);
		this.m_TopPlayerUIRoot.SetActive(false);
		this.m_EmpireDetailTip.text = Conf.LangMappingKeys.IET_AWARD_TOP_TIP;
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		if (GetTopUnionsAwardsDetailEvent.mTopEmpiresAwardsDetail == null || GetTopUnionsAwardsDetailEvent.mTotalCount < 0)
		{
			new GetTopUnionsAwardsDetailEvent();
		}
		else
		{
			this.FillPageEmpiresAwardsDetail();
		}
	}

	/// <summary>
	/// Reuses the top player layout, shows m_PlayerDetailTip with the text chosen by the award or
	/// rule click, and gives the label a collider matching the widget.
	/// </summary>
	private void InitPagePlayerAwardsDetail()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(true);
		this.m_TopEmpiresUIRoot.SetActive(false);
		this.m_TopCaesarUIRoot.SetActive(false);
		this.m_TopPlayerUIRoot.SetActive(true);
		// Children are looked up by name. If one is renamed in the prefab, FindChild returns null
		// and the next call throws.
		this.m_TopPlayerUIRoot.transform.FindChild("L2-Lbl-Tournament").gameObject.SetActive(true);
		this.m_TopPlayerUIRoot.transform.FindChild("L3-Lbl-Time").gameObject.SetActive(true);
		this.m_TopPlayerUIRoot.transform.FindChild("L4-Lbl-Info").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("L6-Lbl-Value").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("Sprite (IconChest1)").gameObject.SetActive(false);
		this.m_TopRewardBG.gameObject.SetActive(false);
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		this.m_PlayerDetailTip.gameObject.SetActive(true);
		this.m_PlayerDetailTip.text = this.mPlayerDetailText;
		NGUITools.AddWidgetCollider(this.m_PlayerDetailTip.gameObject);
	}

	/// <summary>
	/// Like the other ranking pages, but shows the tournament and time labels. UIOperation.HasPvp
	/// is set true here and false on the world and Caesar pages.
	/// </summary>
	private void InitPageTopPlayers()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(true);
		this.m_TopEmpiresUIRoot.SetActive(false);
		this.m_TopCaesarUIRoot.SetActive(false);
		this.m_TopPlayerUIRoot.SetActive(true);
		this.m_TopPlayerUIRoot.transform.FindChild("L2-Lbl-Tournament").gameObject.SetActive(true);
		this.m_TopPlayerUIRoot.transform.FindChild("L3-Lbl-Time").gameObject.SetActive(true);
		this.m_TopPlayerUIRoot.transform.FindChild("L4-Lbl-Info").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("L6-Lbl-Value").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("Sprite (IconChest1)").gameObject.SetActive(false);
		this.m_TopRewardBG.gameObject.SetActive(false);
		this.m_PlayerDetailTip.gameObject.SetActive(false);
		this.m_EmpireDetailTip.gameObject.SetActive(true);
		this.m_EmpireDetailTip.text = Conf.LangMappingKeys.IET_TIP;
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		UIOperation.HasPvp = true;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup - this.mLastTimeGetTopPlayers >= this.m_GetDataInterval)
		{
			GuildManager.instance.GetPlayerList();
			this.mLastTimeGetTopPlayers = realtimeSinceStartup;
		}
		else
		{
			this.FillPageTopPlayers();
		}
	}

	/// <summary>
	/// World ranking layout: both the tournament and time labels are hidden, and the fetch uses its
	/// own timestamp.
	/// </summary>
	private void InitPageTopWorld()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(true);
		this.m_TopEmpiresUIRoot.SetActive(false);
		this.m_TopCaesarUIRoot.SetActive(false);
		this.m_TopPlayerUIRoot.SetActive(true);
		this.m_TopPlayerUIRoot.transform.FindChild("L2-Lbl-Tournament").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("L3-Lbl-Time").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("L4-Lbl-Info").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("L6-Lbl-Value").gameObject.SetActive(false);
		this.m_TopPlayerUIRoot.transform.FindChild("Sprite (IconChest1)").gameObject.SetActive(false);
		this.m_TopRewardBG.gameObject.SetActive(false);
		this.m_EmpireDetailTip.text = Conf.LangMappingKeys.IET_TIP;
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		UIOperation.HasPvp = false;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup - this.mLastTimeGetTopWorld >= this.m_GetDataInterval)
		{
			GuildManager.instance.GetWorldList();
			this.mLastTimeGetTopWorld = realtimeSinceStartup;
		}
		else
		{
			this.FillPageTopPlayers();
		}
	}

	/// <summary>
	/// Caesar ranking page. It shows its own info line with the required point value and the reward
	/// background.
	/// </summary>
	private void InitPageTopCaesars()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(false);
		this.m_TopListUIRoot.SetActive(true);
		this.m_TopEmpiresUIRoot.SetActive(false);
		this.m_TopPlayerUIRoot.SetActive(false);
		this.m_TopCaesarUIRoot.SetActive(true);
		this.m_TopCaesarInfo.text = string.Format(Conf.LangMappingKeys.WM_TopCaesarRewardInfo, PlayerManager.instance.CaesarReqiredPoint);
		this.m_EmpireDetailTip.text = Conf.LangMappingKeys.IET_TIP;
		this.m_TopRewardBG.gameObject.SetActive(true);
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		UIOperation.HasPvp = false;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup - this.mLastTimeGetTopCaesars >= this.m_GetDataInterval)
		{
			GuildManager.instance.GetCaesarList();
			this.mLastTimeGetTopCaesars = realtimeSinceStartup;
		}
		else
		{
			this.FillPageTopPlayers();
		}
	}

	/// <summary>
	/// Lists empires open to join, from a fetch or from the held list.
	/// </summary>
	private void InitPageJoinEmpire()
	{
		this.CloseAll();
		this.m_JoinEmpireRoot.SetActive(true);
		this.m_JoinEmpireClipRoot.SetActive(true);
		this.ClearCards<EmpireDetailCardUI>(this.mListJoinEmpireCards);
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup - this.mLastTimeGetJoinEmpire >= this.m_GetDataInterval)
		{
			GuildManager.instance.GetCanJoinGuildList();
			this.mLastTimeGetJoinEmpire = realtimeSinceStartup;
		}
		else
		{
			this.FillPageJoinEmpire();
		}
	}

	/// <summary>
	/// Shows the create price, and the icon for the create resource; an unlisted resource shows no
	/// icon. The requirement label follows mCurrRequirement, so it survives a trip to banner
	/// selection. The banner defaults to ES0. GetCurrentUnionStatus hides the create button until
	/// the status reply allows creation.
	/// </summary>
	private void InitPageCreateEmpire(string banner)
	{
		this.CloseAll();
		this.m_CreateEmpireUIRoot.SetActive(true);
		EmpireCastleConf empireCastleConf = Conf.BaseConf<BuildingConfManager>.Instance.GetData(WOEObjectID.BID_EmpireCastle) as EmpireCastleConf;
		Resource createRes = empireCastleConf.CreateRes;
		int num = (int)empireCastleConf.CreatePrice;
		this.m_CreateEmpireRequirement.text = string.Format(Conf.LangMappingKeys.IET_CREATEEMPIRE, num.ToString());
		this.m_CreateEmpireIconGold.SetActive(false);
		this.m_CreateEmpireIconFood.SetActive(false);
		this.m_CreateEmpireIconDiamond.SetActive(false);
		this.m_CreateEmpireIconIron.SetActive(false);
		if (createRes == Resource.RESOURCE_Gold)
		{
			this.m_CreateEmpireIconGold.SetActive(true);
		}
		else if (createRes == Resource.RESOURCE_Food)
		{
			this.m_CreateEmpireIconFood.SetActive(true);
		}
		else if (createRes == Resource.RESOURCE_Diamond)
		{
			this.m_CreateEmpireIconDiamond.SetActive(true);
		}
		else if (createRes == Resource.RESOURCE_Iron)
		{
			this.m_CreateEmpireIconIron.SetActive(true);
		}
		this.m_CreateRequirement.text = EmpireAndRankUI.GetRequirementString(this.mCurrRequirement);
		this.m_CreateEmpireSelectedBanner.spriteName = ((banner == null) ? "ES0" : banner);
		this.m_CreateEmpireSelectedBanner.MakePixelPerfect();
		this.GetCurrentUnionStatus();
	}

	/// <summary>
	/// Loads name, description and requirement from the player's own guild. The requirement index
	/// comes from the inverse conversion of the stored RequirementId.
	/// </summary>
	private void InitPageEditEmpire(string banner)
	{
		this.CloseAll();
		this.m_EditEmpireUIRoot.SetActive(true);
		this.m_CreateEmpireUIRoot.SetActive(false);
		this.m_EditEmpireUIRoot.SetActive(true);
		GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
		this.m_EditEmpireName.text = guildInfo.GuildName;
		this.m_EditEmpireDescription.text = guildInfo.Description;
		this.mCurrRequirement = CocUIUtility.ConvertJoinEmpireRequirementInv(guildInfo.RequirementId);
		this.m_EditRequirement.text = EmpireAndRankUI.GetRequirementString(this.mCurrRequirement);
		this.m_EditEmpireSelectedBanner.spriteName = ((banner == null) ? "ES0" : banner);
		this.m_EditEmpireSelectedBanner.MakePixelPerfect();
		this.RefrushEmpireDetail();
	}

	/// <summary>
	/// Fills the edit form's stats and upgrade cost. The level-up button turns green when
	/// affordable and red otherwise, and is hidden at max level: level 9 with unionMaxLevel 10
	/// shows it, level 10 hides it. The BuyStar reply also calls this.
	/// </summary>
	private void RefrushEmpireDetail()
	{
		GuildDetailData guildDetail = PlayerManager.instance.guildDetail;
		this.m_EditEmpireStars.text = guildDetail.Stars.ToString();
		this.m_EditEmpireMembers.text = guildDetail.guildMemberDetail.Count.ToString() + "/" + guildDetail.MaxCount;
		this.m_EditEmpireLevel.text = guildDetail.Level.ToString();
		if (guildDetail.isUpgradeByStar())
		{
			this.m_Lbl_PrefixUpgrade.text = Conf.LangMappingKeys.IET_Star;
			this.m_Lbl_UpgradeNum.text = guildDetail.upgradeCost.ToString();
            this.m_EditBtnEmpireLevelup.spriteName = ((guildDetail.Stars >= guildDetail.LevelUpStars) ? "BtnGreen" : "BtnRed");
		}
		else
		{
			string upgradeResName = CocUIUtility.ConvertResourceType(guildDetail.upgradeResType);
			this.m_Lbl_PrefixUpgrade.text = string.Format(Conf.LangMappingKeys.IET_Upgrade_Empire_Need, upgradeResName);
			this.m_Lbl_UpgradeNum.text = guildDetail.upgradeCost.ToString();
			bool enoughRes = false;
			// Any other resource type leaves enoughRes false, so the button stays red.
			switch (guildDetail.upgradeResType)
			{
			case Resource.RESOURCE_Food:
				enoughRes = (PlayerManager.instance.Player.GetFood() >= guildDetail.upgradeCost);
				break;
			case Resource.RESOURCE_Gold:
				enoughRes = (PlayerManager.instance.Player.GetGold() >= guildDetail.upgradeCost);
				break;
			case Resource.RESOURCE_Diamond:
				enoughRes = (PlayerManager.instance.Player.GetGem() >= guildDetail.upgradeCost);
				break;
			case Resource.RESOURCE_Iron:
				enoughRes = (PlayerManager.instance.Player.GetIron() >= guildDetail.upgradeCost);
				break;
			}
			this.m_EditBtnEmpireLevelup.spriteName = ((!enoughRes) ? "BtnRed" : "BtnGreen");
		}
		this.m_EditBtnEmpireLevelup.MakePixelPerfect();
		GameplayConfManager.NormalConfig config = Conf.BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.NormalConfig>();
		int unionMaxLevel = config.unionMaxLevel;
		if (guildDetail.Level < unionMaxLevel)
		{
			this.m_EditBtnLevelup.SetActive(true);
		}
		else
		{
			this.m_EditBtnLevelup.SetActive(false);
		}
	}

	/// <summary>
	/// Only shows the search panel; results appear after OnSearchClick.
	/// </summary>
	private void InitPageSearchEmpires()
	{
		this.CloseAll();
		this.m_SearchEmpiresRoot.SetActive(true);
		this.m_SearchEmpiresClipRoot.SetActive(true);
	}

	/// <summary>
	/// Copies the player's own guild into mEmpireData, then shares the detail page.
	/// </summary>
	private void InitPageMyEmpire()
	{
		GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
		this.mEmpireData.BannerId = guildInfo.BannerId;
		this.mEmpireData.GuildName = guildInfo.GuildName;
		this.mEmpireData.GuildID = guildInfo.GuildID;
		this.InitPageEmpireDetail();
	}

	/// <summary>
	/// Text fields are blanked until data arrives. Within the interval, the cache is tried first
	/// and a fetch happens only on a miss. Because the timestamp is shared, a second empire viewed
	/// within 30 s is also served from the cache when present.
	/// </summary>
	private void InitPageEmpireDetail()
	{
		this.CloseAll();
		this.m_EmpireDetailsClipRoot.SetActive(true);
		this.m_EmpireDetailsUIRoot.SetActive(true);
		this.m_TopListUIRoot.SetActive(false);
		this.m_EmpireDetailTip.text = Conf.LangMappingKeys.IET_TIP;
		this.m_EmpireBanner.spriteName = "ES" + this.mEmpireData.BannerId;
		this.m_EmpireBanner.MakePixelPerfect();
		this.m_EmpireName.text = this.mEmpireData.GuildName;
		this.m_JoinButtonRoot.gameObject.SetActive(false);
		this.m_EmpirePoint.text = string.Empty;
		this.m_EmpireMembers.text = string.Empty;
		this.m_EmpireJoinRequirement.text = string.Empty;
		this.m_EmpireDescription.text = string.Empty;
		this.m_EmpireLevel.text = string.Empty;
		this.m_EmpireStars.text = string.Empty;
		this.ClearCards<EmpireDetailCardUI>(this.mListTopListCards);
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup - this.mLastTimeGetEmpireDetail >= this.m_GetDataInterval)
		{
			this.mLastTimeGetEmpireDetail = realtimeSinceStartup;
			GuildManager.instance.GetGuildMembers(this.mEmpireData.GuildID);
		}
		else if (EmpireDataCache.GetDetail(this.mEmpireData.GuildID, PlayerManager.instance.guildDetail))
		{
			this.FillPageEmpireDetail(false);
		}
		else
		{
			GuildManager.instance.GetGuildMembers(this.mEmpireData.GuildID);
		}
		this.HideActivityFlags();
		this.HideActivityHistory();
	}

	/// <summary>
	/// Fetching is allowed only with a guild, Job 2 or higher and a RequirementId other than 0;
	/// otherwise a tip is shown. The page shares the join grid and its card list.
	/// </summary>
	private void InitPageInvitePlayer()
	{
		this.CloseAll();
		this.m_JoinEmpireRoot.SetActive(true);
		this.m_JoinEmpireClipRoot.SetActive(true);
		this.ClearCards<EmpireDetailCardUI>(this.mListJoinEmpireCards);
		GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
		if (guildInfo.HasGuild && guildInfo.Job >= 2 && guildInfo.RequirementId != 0)
		{
			float realtimeSinceStartup = Time.realtimeSinceStartup;
			if (realtimeSinceStartup - this.mLastTimeGetInvitePlayer >= this.m_GetDataInterval)
			{
				GuildManager.instance.GetInvitePlayerList(10);
				this.mLastTimeGetInvitePlayer = realtimeSinceStartup;
			}
			else
			{
				this.FillPageInvitePlayer();
			}
		}
		else
		{
			DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.MSG_CANNOTINVITEPLAYER);
		}
	}

	private void InitPageBannerSelection()
	{
		this.CloseAll();
		this.m_SelectEmpireBannerRoot.SetActive(true);
	}

	/// <summary>
	/// Saves the current server time as the battle log timestamp and hides its badge, then
	/// recomputes the mail badge count.
	/// </summary>
	private void InitPageBattleLog()
	{
		this.CloseAll();
		this.m_BattleLogRoot.SetActive(true);
		this.m_BattleLogClipRoot.SetActive(true);
		this.ClearCards<InboxCardUI>(this.mListBattleLogCards);
		if (PlayerManager.instance.battleLog.Count > 0)
		{
			this.m_BattleLogTip.text = Conf.LangMappingKeys.IET_BATTLELOGTIP;
			this.FillPageBattleLog();
		}
		else
		{
			this.m_BattleLogTip.text = Conf.LangMappingKeys.IET_NOBATTLELOG;
		}
		SaveDataManager.instance.SaveTimeStamp(SaveDataManager.SAVETIMESTAMP.BattleLog, Convert.ToInt32(DalteRen.instance.GetServerTime()));
		this.m_BattleLogTips.SetActive(false);
		int mailTipsCount = PlayerManager.instance.CheckMailTipsCount();
		if (mailTipsCount > 0)
		{
			this.m_MailTips.SetActive(true);
			this.m_MailTipNum.text = mailTipsCount.ToString();
		}
		else
		{
			this.m_MailTips.SetActive(false);
		}
	}

	/// <summary>
	/// Mirror of InitPageBattleLog for the mail list and its badge.
	/// </summary>
	private void InitPageInbox()
	{
		this.CloseAll();
		this.m_BattleLogRoot.SetActive(true);
		this.m_BattleLogClipRoot.SetActive(true);
		this.ClearCards<InboxCardUI>(this.mListBattleLogCards);
		if (PlayerManager.instance.mails.Count > 0)
		{
			this.m_BattleLogTip.text = string.Empty;
			this.FillPageInbox();
		}
		else
		{
			this.m_BattleLogTip.text = Conf.LangMappingKeys.IET_NOMAIL;
		}
		SaveDataManager.instance.SaveTimeStamp(SaveDataManager.SAVETIMESTAMP.Mail, Convert.ToInt32(DalteRen.instance.GetServerTime()));
		this.m_MailTips.SetActive(false);
		int battleLogTipsCount = PlayerManager.instance.CheckBattleLogTipsCount();
		if (battleLogTipsCount > 0)
		{
			this.m_BattleLogTips.SetActive(true);
			this.m_BattleLogTipNum.text = battleLogTipsCount.ToString();
		}
		else
		{
			this.m_BattleLogTips.SetActive(false);
		}
	}

	/// <summary>
	/// The counter is reset before the tip text is drawn as 0 out of the total.
	/// </summary>
	private void InitPageAchievement()
	{
		this.CloseAll();
		this.m_BattleLogRoot.SetActive(true);
		this.m_BattleLogClipRoot.SetActive(true);
		this.ClearCards<InboxCardUI>(this.mListBattleLogCards);
		this.mCompleteCount = 0;
		this.UpdateAchievementUI();
		if (PlayerManager.instance.achievements.Count > 0)
		{
			this.FillPageAchievement();
		}
	}

	/// <summary>
	/// Rebuilds the challenge page: the daily counter reset, the donate button, the attempts line
	/// and one card per saved and configured challenge. It also keeps a single cooldown coroutine
	/// and a single sweep subscription.
	/// </summary>
	private void InitPageEmpireChallenge()
	{
		this.CloseAll();
		this.m_EmpireChallengeRoot.SetActive(true);
		this.m_EmpireChallengeClipRoot.SetActive(true);
		this.ClearCards<EmpireChallengeCard>(this.mListEmpireChallengeCards);
		PlayerData player = PlayerManager.instance.Player;
		GuildInfoData guildInfo = player.GuildInfo;
		long serverTime = (long)DalteRen.instance.GetServerTime();
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
		// Server time is in Unix seconds and DateTime ticks are 100 ns, so seconds are multiplied
		// by 10,000,000 and added to the epoch's ticks; 86400 gives one day after the epoch.
		DateTime now = new DateTime(serverTime * 10000000L + epoch.Ticks);
		if (now > this.mEmpireChallengeLSOD)
		{
			player.EmpireChallengeCount = 0;
			guildInfo.EmpireChallengeDonateCount = 0;
		}
		// Marks 23:59:59 of the current day, so the next open after that time resets the counters.
		this.mEmpireChallengeLSOD = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
		// The donate button shows only with no cooldown and a donate count from 0 to 2, which
		// allows at most three donations a day.
		this.m_EmpireChallengeDonateButton.SetActive(player.EmpireChallengeCooldown == 0 && guildInfo.EmpireChallengeDonateCount >= 0 && guildInfo.EmpireChallengeDonateCount <= 2);
		// The attempt limit is the base count plus donations; 3 plus 1 gives 4. Cards are active
		// while fewer than 4 attempts are used and there is no cooldown. The line reads "2/4", and
		// a count above the limit gets a red color prefix.
		int challengeLimit = LevelSaveData.Instance.m_PlayerChallengeMinCount + guildInfo.EmpireChallengeDonateCount;
		bool active = player.EmpireChallengeCount < challengeLimit && player.EmpireChallengeCooldown == 0;
		string text = string.Format("{0}/{1}", player.EmpireChallengeCount, challengeLimit);
		if (player.EmpireChallengeCount > challengeLimit)
		{
			text = "[FF0000]" + text;
		}
		this.m_EmpireChallengeCount.text = Conf.LangMappingKeys.IET_EMPIRECHALL_COUNT + text;
		this.m_EmpireChallengeStars.text = string.Format(Conf.LangMappingKeys.IET_EMPIRECHALL_STARS, player.EmpireChallengeStars);
		this.m_EmpireChallegeSweepTickets.text = string.Format(Conf.LangMappingKeys.VIP_LeftEmpireOfRand, PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.EmpireOfRaids));
		Transform parent = this.m_EmpireChallengeGrid.transform;
		UIDraggablePanel component = this.m_EmpireChallengeClipRoot.GetComponent<UIDraggablePanel>();
		int cardIndex = 0;
		LevelSaveData.Stage stage;
		// Saved challenges are sorted by unique id and get cards first; configured challenges are
		// appended after them. cardIndex is 1-based and continues across both loops, and each
		// card's name ends with what its Init returns.
		if (LevelSaveData.Instance.mDictStages.TryGetValue("EmpireChallenge", out stage))
		{
			stage.mChallenges.Sort(new Comparison<LevelSaveData.Challenge>(LevelSaveData.ChallengeUniqueIdComparer));
			using (List<LevelSaveData.Challenge>.Enumerator enumerator = stage.mChallenges.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LevelSaveData.Challenge current = enumerator.Current;
					EmpireChallengeCard empireChallengeCard = CocUIUtility.CreateInstance<EmpireChallengeCard>(this.m_EmpireChallengeCardPrefab, parent);
					empireChallengeCard.name = this.m_EmpireChallengeCardPrefab.name + "_" + empireChallengeCard.Init(this, current, ++cardIndex, active);
					this.mListEmpireChallengeCards.Add(empireChallengeCard);
				}
			}
		}
		List<Conf.StageConf> stages = Conf.BaseConf<DungeonConfManager>.Instance.GetStages(DungeonSK.Empire);
		List<Conf.ChallengeConf> list = new List<Conf.ChallengeConf>();
		for (int i = 0; i < stages.Count; i++)
		{
			for (int j = 0; j < stages[i].challenges.Count; j++)
			{
				list.Add(stages[i].challenges[j]);
			}
		}
		for (int k = 0; k < list.Count; k++)
		{
			ChallengeConf challengeConf = list[k];
			EmpireChallengeCard empireChallengeCard2 = CocUIUtility.CreateInstance<EmpireChallengeCard>(this.m_EmpireChallengeCardPrefab, parent);
			empireChallengeCard2.name = this.m_EmpireChallengeCardPrefab.name + "_" + empireChallengeCard2.Init(this, challengeConf, ++cardIndex, active);
			this.mListEmpireChallengeCards.Add(empireChallengeCard2);
		}
		component.ResetPosition();
		this.m_EmpireChallengeGrid.Reposition();
		// The flag prevents a second cooldown loop when the page is reopened.
		if (!this.mCoroutineUpdateEmpireChallengeCooldown)
		{
			this.mCoroutineUpdateEmpireChallengeCooldown = true;
			base.StartCoroutine(this.CoroutineUpdateEmpireChallengeCooldown());
		}
		// Removing before adding keeps exactly one subscription however often the page opens.
		SweepUI.sInstance.evtComplete -= new System.Action<VipAssets.PrivilegeType>(this.OnSweepChanged);
		SweepUI.sInstance.evtComplete += new System.Action<VipAssets.PrivilegeType>(this.OnSweepChanged);
	}

	/// <summary>
	/// Routes each finished GuildManager operation to the fill method of its page. FindGuild
	/// replies are ignored here.
	/// </summary>
	private void GuildOperateCompleteCallback(GuildOperate opt)
	{
		switch (opt)
		{
		case GuildOperate.GetGuildList:
			this.FillPageTopEmpires();
			break;
		case GuildOperate.GetGuildMemberList:
			this.FillPageEmpireDetail(true);
			break;
		case GuildOperate.FindGuild:
			break;
		case GuildOperate.SearchGuild:
			this.FillPageSearchEmpires();
			break;
		case GuildOperate.GetPlayerList:
			this.FillPageTopPlayers();
			break;
		case GuildOperate.GetCanJoinGuildList:
			this.FillPageJoinEmpire();
			break;
		case GuildOperate.GetInvitePlayerList:
			this.FillPageInvitePlayer();
			break;
		case GuildOperate.GetTopEmpiresAwardsDetail:
			this.FillPageEmpiresAwardsDetail();
			break;
		case GuildOperate.GetStarPrice:
			this.ShowBuyEmpireStar();
			break;
		case GuildOperate.BuyStar:
			this.RefrushEmpireDetail();
			break;
		}
	}

	/// <summary>
	/// Creates the first kPageCardCount_Empire cards directly. At the first index past that, the
	/// whole list goes to DeferredCardsCreator and the loop stops, so a list of 50 with a page size
	/// of 20 builds 20 now and leaves the rest to the creator.
	/// </summary>
	private void FillPageTopEmpires()
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.TopEmpires)
		{
			return;
		}
		List<GuildRankData> list = PlayerManager.instance.guildRank;
		Transform parent = this.m_TopListGrid.transform;
		int count = list.Count;
		UIDraggablePanel component = this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>();
		for (int i = 0; i != count; i++)
		{
			GuildRankData player = list[i];
			if (i < DeferredCardsCreator.kPageCardCount_Empire)
			{
				EmpireTopCardUI empireTopCardUI = CocUIUtility.CreateInstance<EmpireTopCardUI>(this.m_EmpireTopCardPrefab, parent);
				empireTopCardUI.Init(this, player);
				this.mListTopListCards.Add(empireTopCardUI);
			}
			else
			{
				this.mDCCProcessEmpire = DeferredCardsCreator.sInstance.SetTopEmpireCards(this, list, this.m_TopListGrid, parent, this.m_EmpireTopCardPrefab, component, this.mListTopListCards);
				break;
			}
		}
		this.m_TopListGrid.Reposition();
		this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	/// <summary>
	/// Adds one title card named "B", then one card per rank named C01, C02 and so on. The sorted
	/// grid orders children by name, so the title comes first.
	/// </summary>
	private void FillPageEmpiresAwardsDetail()
	{
		int[] mTopEmpiresAwardsDetail = GetTopUnionsAwardsDetailEvent.mTopEmpiresAwardsDetail;
		if (mTopEmpiresAwardsDetail == null || GetTopUnionsAwardsDetailEvent.mTotalCount < 0)
		{
			return;
		}
		if (this.mCurrPage != EmpireAndRankUI.Page.EmpireAwardsDetail)
		{
			return;
		}
		Transform parent = this.m_TopListGrid.transform;
		UIDraggablePanel component = this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>();
		EmpireAwardDetailCardUI empireAwardDetailCardUI = CocUIUtility.CreateInstance<EmpireAwardDetailCardUI>(this.m_EmpireAwardDetailTitleCardPrefab, parent);
		empireAwardDetailCardUI.name = "B";
		this.mListTopListCards.Add(empireAwardDetailCardUI);
		int rank = 1;
		int i = 0;
		// Each rank reads five values starting at i; 15 values give ranks 1 to 3 at offsets 0, 5
		// and 10. The array length must be a multiple of 5, because the loop stops only when i
		// equals the length exactly.
		while (i != mTopEmpiresAwardsDetail.Length)
		{
			EmpireAwardDetailCardUI empireAwardDetailCardUI2 = CocUIUtility.CreateInstance<EmpireAwardDetailCardUI>(this.m_EmpireAwardDetailCardPrefab, parent);
			empireAwardDetailCardUI2.Init(mTopEmpiresAwardsDetail, i, rank);
			empireAwardDetailCardUI2.name = "C" + rank.ToString("d2");
			this.mListTopListCards.Add(empireAwardDetailCardUI2);
			i += 5;
			rank++;
		}
		// Name sorting is switched on for this one reposition only, so other pages keep their
		// insertion order.
		this.m_TopListGrid.sorted = true;
		this.m_TopListGrid.Reposition();
		this.m_TopListGrid.sorted = false;
	}

	/// <summary>
	/// Picks the ranking list of the current page; any other page draws nothing.
	/// </summary>
	private void FillPageTopPlayers()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopPlayers)
		{
			this.FillPageTopPlayers(PlayerManager.instance.playerRank);
		}
		else if (this.mCurrPage == EmpireAndRankUI.Page.TopCaesars)
		{
			this.FillPageTopPlayers(PlayerManager.instance.caesarRank);
		}
		else if (this.mCurrPage == EmpireAndRankUI.Page.TopWorld)
		{
			this.FillPageTopPlayers(PlayerManager.instance.worldRank);
		}
	}

	/// <summary>
	/// Draws a player ranking list and records the player's own rank. A player not in the list gets
	/// the list length: 100 entries gives rank 100.
	/// </summary>
	private void FillPageTopPlayers(List<PlayerRankData> ld)
	{
		Transform parent = this.m_TopListGrid.transform;
		int count = ld.Count;
		UIDraggablePanel component = this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>();
		PlayerManager.instance.curPlayerRank = ld.Count;
		using (List<PlayerRankData>.Enumerator enumerator = ld.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				PlayerRankData current = enumerator.Current;
				if (current.UID == PlayerManager.instance.Player.GUID)
				{
					PlayerManager.instance.curPlayerRank = current.Rank;
					break;
				}
			}
		}
		for (int i = 0; i != count; i++)
		{
			PlayerRankData playerRankData = ld[i];
			if (i < DeferredCardsCreator.kPageCardCount_Empire)
			{
				PlayerTopCardUI playerTopCardUI = CocUIUtility.CreateInstance<PlayerTopCardUI>(this.m_PlayerTopCardPrefab, parent);
				playerTopCardUI.Init(this, playerRankData);
				this.mListTopListCards.Add(playerTopCardUI);
			}
			else
			{
				this.mDCCProcessEmpire = DeferredCardsCreator.sInstance.SetTopPlayerCards(this, ld, this.m_TopListGrid, parent, this.m_PlayerTopCardPrefab, component, this.mListTopListCards, DeferredCardsCreator.kPageCardCount_Empire);
				break;
			}
		}
		this.m_TopListGrid.Reposition();
		component.ResetPosition();
		// Avatars load in a coroutine rather than all in one frame.
		base.StartCoroutine(this.setPlayerAvatar(0.05f));
	}

	/// <summary>
	/// Waits delay after every entry, player card or not, so 20 cards at 0.05 s take about 1 s.
	/// </summary>
	private IEnumerator setPlayerAvatar(float delay)
	{
		for (int i = 0; i < this.mListTopListCards.Count; i++)
		{
			if (this.mListTopListCards[i] is PlayerTopCardUI)
			{
				(this.mListTopListCards[i] as PlayerTopCardUI).InitPlayerAvatar();
			}
			yield return new WaitForSeconds(delay);
		}
	}

	/// <summary>
	/// Builds every join card at once, with no page check or deferred creation.
	/// </summary>
	private void FillPageJoinEmpire()
	{
		List<GuildJoinData> guildJoin = PlayerManager.instance.guildJoin;
		Transform parent = this.m_JoinEmpireGrid.transform;
		using (List<GuildJoinData>.Enumerator enumerator = guildJoin.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GuildJoinData current = enumerator.Current;
				EmpireJoinCardUI empireJoinCardUI = CocUIUtility.CreateInstance<EmpireJoinCardUI>(this.m_EmpireJoinCardPrefab, parent);
				empireJoinCardUI.Init(this, current);
				this.mListJoinEmpireCards.Add(empireJoinCardUI);
			}
		}
		this.m_JoinEmpireGrid.Reposition();
		this.m_JoinEmpireClipRoot.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	/// <summary>
	/// Clears its own cards first, since each search result redraws the list.
	/// </summary>
	private void FillPageSearchEmpires()
	{
		this.ClearCards<EmpireDetailCardUI>(this.mListSearchEmpireCards);
		List<GuildJoinData> guildSearch = PlayerManager.instance.guildSearch;
		Transform parent = this.m_SearchEmpiresGrid.transform;
		using (List<GuildJoinData>.Enumerator enumerator = guildSearch.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GuildJoinData current = enumerator.Current;
				EmpireJoinCardUI empireJoinCardUI = CocUIUtility.CreateInstance<EmpireJoinCardUI>(this.m_EmpireJoinCardPrefab, parent);
				empireJoinCardUI.Init(this, current);
				this.mListSearchEmpireCards.Add(empireJoinCardUI);
			}
		}
		this.m_SearchEmpiresGrid.Reposition();
		this.m_SearchEmpiresClipRoot.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	/// <summary>
	/// Draws members and stats for the empire in mEmpireData. Replies that arrive after the player
	/// has left the detail pages are ignored.
	/// </summary>
	private void FillPageEmpireDetail(bool cacheData)
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.MyEmpire && this.mCurrPage != EmpireAndRankUI.Page.EmpireDetail)
		{
			return;
		}
		GuildDetailData guildDetail = PlayerManager.instance.guildDetail;
		// True for server replies, which are stored under mEmpireData; false when the data came
		// from the cache.
		if (cacheData)
		{
			EmpireDataCache.CacheData(this.mEmpireData, guildDetail);
		}
		List<GuildMemberDetailData> guildMemberDetail = guildDetail.guildMemberDetail;
		Transform parent = this.m_TopListGrid.transform;
		int count = guildMemberDetail.Count;
		UIDraggablePanel component = this.m_EmpireDetailsClipRoot.GetComponent<UIDraggablePanel>();
		// Starts at 10 and is passed by ref through each member card; the value left after the
		// direct cards is handed on to the deferred creator.
		int remainKnightCount = 10;
		for (int i = 0; i != count; i++)
		{
			GuildMemberDetailData playerData = guildMemberDetail[i];
			if (i < DeferredCardsCreator.kPageCardCount_Empire)
			{
				EmpireMemberCardUI empireMemberCardUI = CocUIUtility.CreateInstance<EmpireMemberCardUI>(this.m_EmpireMemberCardPrefab, parent);
				empireMemberCardUI.Init(this, playerData, i, ref remainKnightCount);
				this.mListTopListCards.Add(empireMemberCardUI);
			}
			else
			{
				this.mDCCProcessEmpire = DeferredCardsCreator.sInstance.SetEmpireDetailCards(this, guildMemberDetail, this.m_TopListGrid, parent, this.m_EmpireMemberCardPrefab, component, this.mListTopListCards, remainKnightCount);
				break;
			}
		}
		this.m_TopListGrid.Reposition();
		component.ResetPosition();
		string text = EmpireAndRankUI.GetRequirementString(CocUIUtility.ConvertJoinEmpireRequirementInv(guildDetail.RequirementId));
		this.m_EmpirePoint.text = guildDetail.ReputationPoint.ToString();
		this.m_EmpireMembers.text = string.Format(Conf.LangMappingKeys.IET_MEMBERS, guildDetail.guildMemberDetail.Count, guildDetail.MaxCount);
		this.m_EmpireJoinRequirement.text = text;
		this.m_EmpireDescription.text = guildDetail.Description;
		this.m_EmpireStars.text = Conf.LangMappingKeys.IET_EDIT_STAR + " " + guildDetail.Stars;
		this.m_EmpireLevel.text = guildDetail.Level.ToString();
		GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
		this.m_DismissBtn.SetActive(false);
		// Viewing one's own empire turns the page into MyEmpire, so the edit and leave handlers
		// work even when the page was opened as EmpireDetail. Jobs 4 and 3 get Edit and Dismiss;
		// other jobs get Leave.
		if (guildInfo.GuildID == this.mEmpireData.GuildID)
		{
			this.mCurrPage = EmpireAndRankUI.Page.MyEmpire;
			guildInfo.Description = guildDetail.Description;
			this.m_JoinButtonRoot.gameObject.SetActive(true);
			this.showProvokeBtn(false);
			if (guildInfo.Job == 4 || guildInfo.Job == 3)
			{
				this.m_JoinButtonBackground.spriteName = "BtnGreen";
				this.m_JoinButtonText.text = Conf.LangMappingKeys.IET_EDIT;
				// UIButtonMessage sends this method name to its target when clicked, so the same
				// button serves edit, leave, join and provoke.
				this.m_JoinButtonRoot.functionName = "OnEditClick";
				this.m_DismissBtn.SetActive(true);
			}
			else
			{
				this.m_JoinButtonBackground.spriteName = "BtnRed";
				this.m_JoinButtonText.text = Conf.LangMappingKeys.IET_LEAVE_EMPIRE;
				this.m_JoinButtonRoot.functionName = "OnLeaveClick";
			}
			// The role counts are rebuilt from the member list: Job 2 counts as elder, 3 as
			// praetor and 100 as goddess.
			guildDetail.ElderCount = 0;
			guildDetail.PraetorCount = 0;
			guildDetail.GoddessCount = 0;
			using (List<GuildMemberDetailData>.Enumerator enumerator = guildMemberDetail.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GuildMemberDetailData current = enumerator.Current;
					if (current.Job == 2)
					{
						guildDetail.ElderCount++;
					}
					else if (current.Job == 3)
					{
						guildDetail.PraetorCount++;
					}
					else if (current.Job == 100)
					{
						guildDetail.GoddessCount++;
					}
				}
			}
			guildInfo.Level = guildDetail.Level;
			if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && ChatManager.instance != null)
			{
				ChatManager.instance.GuildLevel.text = guildDetail.Level.ToString();
			}
		}
		else
		{
			int acheivePoint = PlayerManager.instance.Player.GetAcheivePoint();
			// Joining requires no current guild, a castle level above 0, and a requirement of -1
			// or a positive one where achievement points are strictly above its threshold. With a
			// threshold of 1000, 1000 points fail and 1001 pass. A requirement of 0 never passes.
			if ((!guildInfo.HasGuild && (guildDetail.RequirementId == -1 || (guildDetail.RequirementId > 0 && acheivePoint > CocUIUtility.CalculateJoinEmpireRequirement(guildDetail.RequirementId)))) && WOECamera.instance.buildSceneManager.empireCastle.level > 0)
			{
				this.m_JoinButtonRoot.gameObject.SetActive(true);
				this.m_JoinButtonBackground.spriteName = "BtnGreen";
				this.m_JoinButtonText.text = Conf.LangMappingKeys.IET_JOIN;
				this.m_JoinButtonRoot.functionName = "OnJoinClick";
				this.showProvokeBtn(false);
			}
			else if (!Conf.BaseConf<GameSettingsConfManager>.Instance.HideHorn)
			{
				if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
				{
					this.m_JoinButtonRoot.gameObject.SetActive(true);
					this.m_JoinButtonBackground.spriteName = "BtnRed";
					this.m_JoinButtonText.text = Conf.LangMappingKeys.IET_PROVOKE;
					this.m_JoinButtonRoot.functionName = "OnProvokeClick";
					this.showProvokeBtn(true);
				}
			}
			else
			{
				this.showProvokeBtn(false);
			}
		}
	}
    
	/// <summary>
	/// Builds every invite card at once, on the join grid.
	/// </summary>
	private void FillPageInvitePlayer()
	{
		List<InvitePlayerData> invitePlayers = PlayerManager.instance.invitePlayers;
		Transform parent = this.m_JoinEmpireGrid.transform;
		using (List<InvitePlayerData>.Enumerator enumerator = invitePlayers.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				InvitePlayerData current = enumerator.Current;
				InvitePlayerCardUI invitePlayerCardUI = CocUIUtility.CreateInstance<InvitePlayerCardUI>(this.m_InvitePlayerCardPrefab, parent);
				invitePlayerCardUI.Init(this, current);
				this.mListJoinEmpireCards.Add(invitePlayerCardUI);
			}
		}
		this.m_JoinEmpireGrid.Reposition();
		this.m_JoinEmpireClipRoot.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	/// <summary>
	/// Sorts the shared battle log newest first, in place, then builds the first
	/// kPageCardCount_Inbox cards directly and hands the rest to the deferred creator.
	/// </summary>
	private void FillPageBattleLog()
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.BattleLog)
		{
			return;
		}
		List<BattleLogData> battleLog = PlayerManager.instance.battleLog;
		Transform parent = this.m_BattleLogGrid.transform;
		int count = battleLog.Count;
		UIDraggablePanel component = this.m_BattleLogClipRoot.GetComponent<UIDraggablePanel>();
		battleLog.Sort(new Comparison<BattleLogData>(this.BattleLogDataComparer));
		for (int i = 0; i != count; i++)
		{
			BattleLogData data = battleLog[i];
			if (i < DeferredCardsCreator.kPageCardCount_Inbox)
			{
				BattleLogCardUI battleLogCardUI = CocUIUtility.CreateInstance<BattleLogCardUI>(this.m_BattleLogCardPrefab, parent);
				battleLogCardUI.Init(this, data);
				this.mListBattleLogCards.Add(battleLogCardUI);
			}
			else
			{
				this.mDCCProcessEmpire = DeferredCardsCreator.sInstance.SetBattleLogCards(this, battleLog, this.m_BattleLogGrid, parent, this.m_BattleLogCardPrefab, component, this.mListBattleLogCards);
				break;
			}
		}
		this.m_BattleLogGrid.Reposition();
		component.ResetPosition();
	}

	/// <summary>
	/// Called from InitPageInbox only when there is at least one mail. Only Invite and SystemGift
	/// mails get cards.
	/// </summary>
	private void FillPageInbox()
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.Inbox)
		{
			return;
		}
		List<WOEMailData> mails = PlayerManager.instance.mails;
		Transform parent = this.m_BattleLogGrid.transform;
		int count = mails.Count;
		UIDraggablePanel component = this.m_BattleLogClipRoot.GetComponent<UIDraggablePanel>();
		// Pads each card index to the digit count of the mail total, so name sorting matches index
		// order. 150 mails gives Log10 of about 2.18, which becomes "D3", so index 7 becomes
		// "_007".
		string numFormat = "D" + ((int)Mathf.Log10((float)count) + 1);
		for (int i = 0; i != count; i++)
		{
			WOEMailData d = mails[i];
			if (i < DeferredCardsCreator.kPageCardCount_Inbox)
			{
				if (d is WOEMailData.Invite)
				{
					InboxInviteCardUI inboxInviteCardUI = CocUIUtility.CreateInstance<InboxInviteCardUI>(this.m_InboxInviteCardPrefab, parent);
					inboxInviteCardUI.Init(this, d as WOEMailData.Invite);
					inboxInviteCardUI.name = this.m_InboxInviteCardPrefab.name + "_" + i.ToString(numFormat);
					this.mListBattleLogCards.Add(inboxInviteCardUI);
				}
				else if (d is WOEMailData.SystemGift)
				{
					InboxSysGiftCardUI inboxSysGiftCardUI = CocUIUtility.CreateInstance<InboxSysGiftCardUI>(this.m_InboxSysGiftCardPrefab, parent);
					inboxSysGiftCardUI.Init(this, d as WOEMailData.SystemGift);
					inboxSysGiftCardUI.name = this.m_InboxSysGiftCardPrefab.name + "_" + i.ToString(numFormat);
					this.mListBattleLogCards.Add(inboxSysGiftCardUI);
				}
			}
			else
			{
				this.mDCCProcessEmpire = DeferredCardsCreator.sInstance.SetInboxCards(this, mails, this.m_BattleLogGrid, parent, this.m_InboxInviteCardPrefab, this.m_InboxSysGiftCardPrefab, component, this.mListBattleLogCards);
				break;
			}
		}
		this.m_BattleLogGrid.sorted = true;
		this.m_BattleLogGrid.Reposition();
		this.m_BattleLogGrid.sorted = false;
		// After the sorted reposition, cards are restacked by their own heights, and only then is
		// the scroll panel reset.
		this.ResetPosition(this.mListBattleLogCards);
		component.ResetPosition();
	}

	/// <summary>
	/// The recommended achievement card goes first, named "0_" so it sorts ahead; achievement cards
	/// follow, named after what Init returns plus their index.
	/// </summary>
	private void FillPageAchievement()
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.Achievement)
		{
			return;
		}
		Transform parent = this.m_BattleLogGrid.transform;
		int curRecAchieveIndex = PlayerManager.instance.curRecAchieveIndex;
		int count = Conf.BaseConf<AchievementConfManager>.Instance.cnf_recachievement_cnfs.Count;
		// The recommended card appears only while its index is inside the config list.
		if (curRecAchieveIndex < count)
		{
			RecAchievementConf cnf = Conf.BaseConf<AchievementConfManager>.Instance.cnf_recachievement_cnfs[curRecAchieveIndex];
			WOEAchievementData data = PlayerManager.instance.recAchievements[cnf.id];
			RecAchievementCardUI recAchievementCardUI = CocUIUtility.CreateInstance<RecAchievementCardUI>(this.m_RecAchievementCardPrefab, parent);
			recAchievementCardUI.Init(this, cnf, data);
			recAchievementCardUI.gameObject.name = "0_" + this.m_RecAchievementCardPrefab.name;
			this.mListBattleLogCards.Add(recAchievementCardUI);
		}
		List<AchievementConf> achievementConfs = Conf.BaseConf<AchievementConfManager>.Instance.cnf_achievement_cnfs;
		UIDraggablePanel component = this.m_BattleLogClipRoot.GetComponent<UIDraggablePanel>();
		for (int i = 0; i != achievementConfs.Count; i++)
		{
			AchievementConf achievementConf = achievementConfs[i];
			if (i < DeferredCardsCreator.kPageCardCount_Inbox)
			{
				AchievementCardUI achievementCardUI = CocUIUtility.CreateInstance<AchievementCardUI>(this.m_AchievementCardPrefab, parent);
				achievementCardUI.gameObject.name = achievementCardUI.Init(this, achievementConf) + i.ToString() + "_" + this.m_AchievementCardPrefab.name;
				this.mListBattleLogCards.Add(achievementCardUI);
			}
			else
			{
				this.mDCCProcessEmpire = DeferredCardsCreator.sInstance.SetAchievementCards(this, achievementConfs, this.m_BattleLogGrid, parent, this.m_AchievementCardPrefab, component, this.mListBattleLogCards);
				break;
			}
		}
		this.m_BattleLogGrid.sorted = true;
		this.m_BattleLogGrid.Reposition();
		this.m_BattleLogGrid.sorted = false;
		component.ResetPosition();
	}

	/// <summary>
	/// Maps a tab object's name, within the current group, to its position in the strip and its
	/// page. Unknown names leave index at -1 and page at Empty.
	/// </summary>
	private void TabName2IndexAndPage(string tabName, out int index, out EmpireAndRankUI.Page page)
	{
		index = -1;
		page = EmpireAndRankUI.Page.Empty;
		switch ((EmpireAndRankUI.TabGroup)this.mTabGroup)
		{
		case EmpireAndRankUI.TabGroup.Rank:
			if (!(tabName == "TopEmpire2"))
			{
				if (!(tabName == "TopCaesar2"))
				{
					if (!(tabName == "TopPlayer2"))
					{
						if (tabName == "TopWorld2")
						{
							index = 3;
							page = EmpireAndRankUI.Page.TopWorld;
						}
					}
					else
					{
						index = 2;
						page = EmpireAndRankUI.Page.TopPlayers;
					}
				}
				else
				{
					index = 1;
					page = EmpireAndRankUI.Page.TopCaesars;
				}
			}
			else
			{
				index = 0;
				page = EmpireAndRankUI.Page.TopEmpires;
			}
			break;
		case EmpireAndRankUI.TabGroup.Joined:
			if (!(tabName == "MyEmpire2"))
			{
				if (!(tabName == "EmpireChallenge3"))
				{
					if (tabName == "InvitePlayer3")
					{
						index = 2;
						page = EmpireAndRankUI.Page.InvitePlayer;
					}
				}
				else
				{
					index = 1;
					page = EmpireAndRankUI.Page.EmpireChallenge;
				}
			}
			else
			{
				index = 0;
				page = EmpireAndRankUI.Page.MyEmpire;
			}
			break;
		case EmpireAndRankUI.TabGroup.NoEmpire:
			if (!(tabName == "JoinEmpire3"))
			{
				if (!(tabName == "CreateEmpire3"))
				{
					if (tabName == "SearchEmpire3")
					{
						index = 2;
						page = EmpireAndRankUI.Page.SearchEmpires;
					}
				}
				else
				{
					index = 1;
					page = EmpireAndRankUI.Page.CreateEmpire;
				}
			}
			else
			{
				index = 0;
				page = EmpireAndRankUI.Page.JoinEmpire;
			}
			break;
		case EmpireAndRankUI.TabGroup.Mail:
			if (!(tabName == "BattleLog2"))
			{
				if (tabName == "Inbox2")
				{
					index = 1;
					page = EmpireAndRankUI.Page.Inbox;
				}
			}
			else
			{
				index = 0;
				page = EmpireAndRankUI.Page.BattleLog;
			}
			break;
		case EmpireAndRankUI.TabGroup.Achievement:
			if (!(tabName == "Achievement2"))
			{
				if (tabName == "DailyTask2")
				{
					index = 1;
					page = EmpireAndRankUI.Page.DailyTask;
				}
			}
			else
			{
				index = 0;
				page = EmpireAndRankUI.Page.Achievement;
			}
			break;
		}
	}

	/// <summary>
	/// Newest first: timestamps 200 and 100 compare as -1, so 200 sorts ahead.
	/// </summary>
	private int BattleLogDataComparer(BattleLogData d1, BattleLogData d2)
	{
		if (d1.TimeStamp == d2.TimeStamp)
		{
			return 0;
		}
		if (d1.TimeStamp > d2.TimeStamp)
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// Also clears DeferredCardsCreator, whatever list is passed. Null slots, including destroyed
	/// objects, which Unity compares as null, are skipped, and each object is deactivated before
	/// its deferred Destroy.
	/// </summary>
	private void ClearCards<T>(List<T> list) where T : MonoBehaviour
	{
		DeferredCardsCreator.sInstance.Clear();
		using (List<T>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				T current = enumerator.Current;
				if (current != null)
				{
					GameObject gameObject = current.gameObject;
					gameObject.SetActive(false);
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
		list.Clear();
	}

	/// <summary>
	/// Each badge is hidden at zero; any other value, negative included, is shown.
	/// </summary>
	public void SetCompletedAchievementAndTask(int achievement, int task)
	{
		if (achievement == 0)
		{
			this.m_AchievementRewardTipBg.SetActive(false);
		}
		else
		{
			this.m_AchievementRewardTipBg.SetActive(true);
			this.m_AchievementRewardTip.text = achievement.ToString();
		}
		if (task == 0)
		{
			this.m_DailyTaskRewardTipBg.SetActive(false);
		}
		else
		{
			this.m_DailyTaskRewardTipBg.SetActive(true);
			this.m_DailyTaskRewardTip.text = task.ToString();
		}
	}

	/// <summary>
	/// Fades out every invite card and slides the cards below it up. Walking backwards lets
	/// RemoveAt run without skipping entries, and firstMovedIndex ends at the lowest removed index.
	/// </summary>
	public void RemoveInviteCards()
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.Inbox)
		{
			return;
		}
		int i = this.mListBattleLogCards.Count;
		int firstMovedIndex = i;
		float posY = 0f;
		for (int j = i - 1; j >= 0; j--)
		{
			InboxCardUI inboxCardUI = this.mListBattleLogCards[j];
			if (inboxCardUI is InboxInviteCardUI)
			{
				CardFadeEffect cardFadeEffect = inboxCardUI.GetComponent<CardFadeEffect>();
				if (cardFadeEffect == null)
				{
					cardFadeEffect = inboxCardUI.gameObject.AddComponent<CardFadeEffect>();
				}
				cardFadeEffect.Play(0f, 4f, new System.Action<CardFadeEffect>(this.RemoveInboxCardCallback));
				this.mListBattleLogCards.RemoveAt(j);
				firstMovedIndex = j;
				// posY ends at the top edge plus the 10-unit gap of the topmost removed card. A
				// card at y -200 with height 100 gives -140.
				posY = inboxCardUI.transform.localPosition.y + inboxCardUI.Height / 2f + 10f;
			}
		}
		i = this.mListBattleLogCards.Count;
		float cellHeight = this.m_BattleLogGrid.cellHeight;
		// Each remaining card is centred half its height plus the gap below posY, then posY moves
		// to its bottom edge. From -140, a card of height 80 lands at -190 and posY becomes -230.
		// A card at index 0 goes to y 0, as in ResetPosition.
		for (int k = firstMovedIndex; k < i; k++)
		{
			InboxCardUI inboxCardUI2 = this.mListBattleLogCards[k];
			CardFlyEffect cardFlyEffect = inboxCardUI2.GetComponent<CardFlyEffect>();
			if (cardFlyEffect == null)
			{
				cardFlyEffect = inboxCardUI2.gameObject.AddComponent<CardFlyEffect>();
			}
			if (k == 0)
			{
				posY = 0f;
			}
			else
			{
				posY -= inboxCardUI2.Height / 2f + 10f;
			}
			cardFlyEffect.Play(new Vector3(0f, posY, 0f), 400f, null);
			posY -= inboxCardUI2.Height / 2f;
		}
		// With no mail left the empty text is shown; otherwise the scroll panel is pulled back
		// within its bounds.
		if (PlayerManager.instance.mails.Count == 0)
		{
			this.m_BattleLogTip.text = Conf.LangMappingKeys.IET_NOMAIL;
		}
		else
		{
			this.m_BattleLogClipRoot.GetComponent<UIDraggablePanel>().RestrictWithinBounds(false);
		}
	}

	/// <summary>
	/// Removes the first card whose mail id matches and slides the following cards up using the
	/// same spacing as RemoveInviteCards. Cards without mail data are skipped.
	/// </summary>
	public void RemoveInboxCard(string mailId)
	{
		if (this.mCurrPage != EmpireAndRankUI.Page.Inbox)
		{
			return;
		}
		int i = this.mListBattleLogCards.Count;
		int j = 0;
		while (j != i)
		{
			float posY = 0f;
			InboxCardUI inboxCardUI = this.mListBattleLogCards[j];
			if (inboxCardUI.mMailData != null && inboxCardUI.mMailData.MailId == mailId)
			{
				posY = inboxCardUI.transform.localPosition.y + inboxCardUI.Height / 2f + 10f;
				this.mListBattleLogCards.RemoveAt(j);
				CardFadeEffect cardFadeEffect = inboxCardUI.GetComponent<CardFadeEffect>();
				if (cardFadeEffect == null)
				{
					cardFadeEffect = inboxCardUI.gameObject.AddComponent<CardFadeEffect>();
				}
				cardFadeEffect.Play(0f, 4f, new System.Action<CardFadeEffect>(this.RemoveInboxCardCallback));
				float cellHeight = this.m_BattleLogGrid.cellHeight;
				int remainingCount = i - 1;
				int k = j;
				while (k < remainingCount)
				{
					InboxCardUI inboxCardUI2 = this.mListBattleLogCards[k];
					CardFlyEffect cardFlyEffect = inboxCardUI2.GetComponent<CardFlyEffect>();
					if (cardFlyEffect == null)
					{
						cardFlyEffect = inboxCardUI2.gameObject.AddComponent<CardFlyEffect>();
					}
					if (k == 0)
					{
						posY = 0f;
					}
					else
					{
						posY -= inboxCardUI2.Height / 2f + 10f;
					}
					cardFlyEffect.Play(new Vector3(0f, posY, 0f), 400f, null);
					posY -= inboxCardUI2.Height / 2f;
					k++;
				}
				break;
			}
			j++;
		}
		if (PlayerManager.instance.mails.Count == 0)
		{
			this.m_BattleLogTip.text = Conf.LangMappingKeys.IET_NOMAIL;
		}
		else
		{
			this.m_BattleLogClipRoot.GetComponent<UIDraggablePanel>().RestrictWithinBounds(false);
		}
	}

	/// <summary>
	/// Destroys the card once its fade has finished.
	/// </summary>
	private void RemoveInboxCardCallback(CardFadeEffect fx)
	{
		UnityEngine.Object.Destroy(fx.gameObject);
	}

	/// <summary>
	/// Gem exchange callback for creating an empire. With enough gems, it spends them, credits the
	/// exchanged resource, optionally reports the cost, hides the prompt and runs
	/// OnCreateEmpireClick again, which now finds enough resource. Without enough gems it opens the
	/// gem shop.
	/// </summary>
	private void EventCreateEmpire(Resource resource, CryptoIntVar gemNum, CryptoIntVar resourceNum)
	{
		int num = (int)PlayerManager.instance.Player.GetGem();
		if (num >= (int)gemNum)
		{
			WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Diamond, (CryptoIntVar)(-(int)gemNum));
			CryptoIntVar changedNum = WOECamera.instance.buildSceneManager.ChangeResource(resource, resourceNum);
			if (Conf.BaseConf<GameSettingsConfManager>.Instance.HasCheckGoldFood)
			{
				DalteRen.instance.CreateEmpireCost(resource, (int)changedNum);
			}
			CocGameManager.instance.gemPrompUI.gameObject.SetActive(false);
            OnCreateEmpireClick();
		}
		else
		{
			CocGameManager.instance.gemPrompUI.EnterGemShop();
		}
	}

	/// <summary>
	/// Destroys a card once its fly-out has finished.
	/// </summary>
	private void DestroyOnFlyout(CardFlyEffect fx)
	{
		UnityEngine.Object.Destroy(fx.gameObject);
	}

	/// <summary>
	/// Called from outside as achievements complete on the open page; the tip redraws at once.
	/// </summary>
	public void AchievementCompletes()
	{
		this.mCompleteCount++;
		this.UpdateAchievementUI();
	}

	/// <summary>
	/// Shows completed versus total achievements, such as 3 of 40.
	/// </summary>
	private void UpdateAchievementUI()
	{
		int count = PlayerManager.instance.achievements.Count;
		this.m_BattleLogTip.text = string.Format(Conf.LangMappingKeys.IET_ACHIEVEMENTTIP, this.mCompleteCount, count);
	}

	/// <summary>
	/// Stacks cards from the top with a 10-unit gap; the first card is centred at y 0. Heights 100
	/// and 80 give y 0 and -100: the first card's bottom is at -50 and the second card's top at
	/// -60.
	/// </summary>
	public void ResetPosition(List<InboxCardUI> list)
	{
		float nextTop = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 zero = Vector3.zero;
			zero.y -= nextTop;
			if (i > 0)
			{
				zero.y -= list[i].Height / 2f;
			}
			list[i].transform.localPosition = zero;
			nextTop = Math.Abs(zero.y) + list[i].Height / 2f + 10f;
		}
	}

	/// <summary>
	/// Rebuilds the inbox only while it is the current page.
	/// </summary>
	public void InboxRefreshed()
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.Inbox)
		{
			this.InitPageInbox();
		}
	}

	/// <summary>
	/// Does nothing without NewChat. While the horn delay is running, the button is greyed, its
	/// collider disabled and the delay label shown. Hiding the provoke button restores the collider
	/// only if it had been greyed.
	/// </summary>
	private void showProvokeBtn(bool isShow)
	{
		if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
		{
			return;
		}
		if (isShow)
		{
			if (GlobalTimerManager.instance.ProvokeGuildHornDelay > 0f)
			{
				this.m_JoinButtonRoot.GetComponent<BoxCollider>().enabled = false;
				this.m_JoinButtonBackground.grayScale = 1f;
				this.m_ProvokeDelay.gameObject.SetActive(true);
			}
			else
			{
				this.m_JoinButtonRoot.GetComponent<BoxCollider>().enabled = true;
				this.m_JoinButtonBackground.grayScale = 0f;
				this.m_ProvokeDelay.gameObject.SetActive(false);
			}
		}
		else
		{
			if (this.m_JoinButtonBackground.grayScale == 1f)
			{
				this.m_JoinButtonRoot.GetComponent<BoxCollider>().enabled = true;
				this.m_JoinButtonBackground.grayScale = 0f;
			}
			this.m_ProvokeDelay.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Remaining cooldown is the stored cooldown minus the seconds since its timestamp: 600 with
	/// 150 s passed shows 450. Each tick starts a fresh copy of this coroutine after 1 s, with the
	/// flag staying set throughout. At zero it clears the cooldown and rebuilds the challenge page
	/// if it is open.
	/// </summary>
	private IEnumerator CoroutineUpdateEmpireChallengeCooldown()
	{
		PlayerData pd = PlayerManager.instance.Player;
		int cooldown = pd.EmpireChallengeCooldown;
		if (cooldown > 0)
		{
			int timediff = (int)DalteRen.instance.GetServerTime() - pd.EmpireChallengeUpdateTimestamp;
			cooldown -= timediff;
			if (cooldown > 0)
			{
				this.m_EmpireChallengeCount.text = "[FF0000]" + Conf.LangMappingKeys.IST_COOLDOWN + WOEUtility.ConvertToStringShort(cooldown);
				yield return new WaitForSeconds(1f);
				base.StartCoroutine(this.CoroutineUpdateEmpireChallengeCooldown());
			}
			else
			{
				pd.EmpireChallengeCooldown = 0;
				this.mCoroutineUpdateEmpireChallengeCooldown = false;
				if (this.mCurrPage == EmpireAndRankUI.Page.EmpireChallenge)
				{
					this.InitPageEmpireChallenge();
				}
			}
		}
		else
		{
			this.mCoroutineUpdateEmpireChallengeCooldown = false;
		}
		yield break;
	}

	/// <summary>
	/// Opens the window with only the chosen strip visible; the Rank strip uses the rank layout.
	/// The first page comes from the name of the selected tab's m_FackTab object, so those object
	/// names must match the names in TabName2IndexAndPage.
	/// </summary>
	public void Init(EmpireAndRankUI.TabGroup tabGroup)
	{
		this.Open(true);
		EmpireAndRankUI.CTabGroup[] array = this.m_TabGroups;
		for (int i = 0; i < array.Length; i++)
		{
			EmpireAndRankUI.CTabGroup cTabGroup = array[i];
			cTabGroup.m_Root.SetActive(false);
		}
		this.mTabGroup = (int)tabGroup;
		this.m_TabGroups[this.mTabGroup].m_Root.SetActive(true);
		if (this.mTabGroup == 0)
		{
			this.m_TabGroups[this.mTabGroup].Init(true);
		}
		else
		{
			this.m_TabGroups[this.mTabGroup].Init(false);
		}
		int tabIndex;
		EmpireAndRankUI.Page page;
		this.TabName2IndexAndPage(this.m_TabGroups[this.mTabGroup].m_Tabs[this.m_TabGroups[this.mTabGroup].m_SelectedTabIndex].m_FackTab.name, out tabIndex, out page);
		if (page != EmpireAndRankUI.Page.Empty)
		{
			this.SwitchPage(page, EmpireAndRankUI.Page.Empty, null);
		}
	}

	/// <summary>
	/// Opens straight onto one empire's detail with every tab strip hidden and no return target.
	/// mTabGroup keeps its previous value.
	/// </summary>
	public void Init(GuildInfoData data)
	{
		this.Open(true);
		EmpireAndRankUI.CTabGroup[] array = this.m_TabGroups;
		for (int i = 0; i < array.Length; i++)
		{
			EmpireAndRankUI.CTabGroup cTabGroup = array[i];
			cTabGroup.m_Root.SetActive(false);
		}
		this.mEmpireData.BannerId = data.BannerId;
		this.mEmpireData.GuildName = data.GuildName;
		this.mEmpireData.GuildID = data.GuildID;
		this.SwitchPage(EmpireAndRankUI.Page.EmpireDetail, EmpireAndRankUI.Page.Empty, data);
	}

	/// <summary>
	/// Subscribes for GuildManager replies while the window is open.
	/// </summary>
	protected override void OnOpen()
	{
		GuildManager.instance.guildOperateCompleteDelegate += new GuildManager.GuildOperateCompleteDelegate(this.GuildOperateCompleteCallback);
	}

	/// <summary>
	/// Unsubscribes from GuildManager; removing a delegate built from the same method on this
	/// instance matches the one added in OnOpen. Stopping all coroutines ends the cooldown, avatar
	/// and create countdown loops, so the cooldown flag is cleared for the next open.
	/// </summary>
	protected override void OnClose()
	{
		GuildManager.instance.guildOperateCompleteDelegate -= new GuildManager.GuildOperateCompleteDelegate(this.GuildOperateCompleteCallback);
		if (this.mDCCProcessEmpire != null)
		{
			this.mDCCProcessEmpire.Stop();
			this.mDCCProcessEmpire = null;
		}
		this.mNeedMoreCard = null;
		base.StopAllCoroutines();
		this.mCoroutineUpdateEmpireChallengeCooldown = false;
	}

	/// <summary>
	/// Backdates every fetch timestamp by one interval, so the first visit to each list fetches
	/// from the server. A hasEWar runtime value of 0 or less hides the war buttons; a missing
	/// config leaves them as they are.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.mLastTimeGetInvitePlayer = -this.m_GetDataInterval;
		this.mLastTimeGetJoinEmpire = -this.m_GetDataInterval;
		this.mLastTimeGetTopEmpires = -this.m_GetDataInterval;
		this.mLastTimeGetTopPlayers = -this.m_GetDataInterval;
		this.mLastTimeGetTopWorld = -this.m_GetDataInterval;
		this.mLastTimeGetTopCaesars = -this.m_GetDataInterval;
		this.mLastTimeSearch = -this.m_SearchInterval;
		this.mLastTimeGetEmpireDetail = -this.m_GetDataInterval;
		GameSettingsConfManager.DataCfg runtimeConfig = Conf.BaseConf<GameSettingsConfManager>.Instance.GetRuntimeConfig("hasEWar");
		if (runtimeConfig != null && runtimeConfig.IntVal <= 0)
		{
			this.SetControllerButtons(false);
		}
	}

	/// <summary>
	/// Redraws the attempt, star and sweep ticket lines after a raid sweep completes. Once attempts
	/// reach the limit, every challenge card is disabled.
	/// </summary>
	private void OnSweepChanged(VipAssets.PrivilegeType type)
	{
		if (type == VipAssets.PrivilegeType.EmpireOfRaids)
		{
			PlayerData player = PlayerManager.instance.Player;
			int number = player.vip.GetNumber(type);
			int challengeLimit = LevelSaveData.Instance.m_PlayerChallengeMinCount + player.GuildInfo.EmpireChallengeDonateCount;
			string text = string.Format("{0}/{1}", player.EmpireChallengeCount, challengeLimit);
			if (player.EmpireChallengeCount > challengeLimit)
			{
				text = "[FF0000]" + text;
			}
			this.m_EmpireChallengeCount.text = Conf.LangMappingKeys.IET_EMPIRECHALL_COUNT + text;
			this.m_EmpireChallengeStars.text = string.Format(Conf.LangMappingKeys.IET_EMPIRECHALL_STARS, player.EmpireChallengeStars);
			this.m_EmpireChallegeSweepTickets.text = string.Format(Conf.LangMappingKeys.VIP_LeftEmpireOfRand, number);
			if (player.EmpireChallengeCount >= challengeLimit)
			{
				this.DisableAllCards();
			}
		}
	}

	private void DisableAllCards()
	{
		using (List<EmpireChallengeCard>.Enumerator enumerator = this.mListEmpireChallengeCards.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				EmpireChallengeCard current = enumerator.Current;
				current.Disable(Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT);
			}
		}
	}

	/// <summary>
	/// From TopPlayers, opens the detail page with the award text; on the detail page itself, only
	/// the text is swapped.
	/// </summary>
	private void OnPlayerAwardsClick(GameObject a)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopPlayers)
		{
			this.m_EmpireDetailTip.gameObject.SetActive(false);
			this.mPlayerDetailText = Conf.LangMappingKeys.IET_PlayerAwardsInfo;
			this.SwitchPage(EmpireAndRankUI.Page.PlayerAwardsDetail, this.mCurrPage, null);
		}
		else if (this.mCurrPage == EmpireAndRankUI.Page.PlayerAwardsDetail)
		{
			this.m_PlayerDetailTip.text = Conf.LangMappingKeys.IET_PlayerAwardsInfo;
			NGUITools.AddWidgetCollider(this.m_PlayerDetailTip.gameObject);
		}
	}

	/// <summary>
	/// Same as OnPlayerAwardsClick, but with the rule text.
	/// </summary>
	private void OnPlayerRuleClick(GameObject a)
	{
		if (this.mCurrPage == EmpireAndRankUI.Page.TopPlayers)
		{
			this.m_EmpireDetailTip.gameObject.SetActive(false);
			this.mPlayerDetailText = Conf.LangMappingKeys.IET_PlayerRuleInfo;
			this.SwitchPage(EmpireAndRankUI.Page.PlayerAwardsDetail, this.mCurrPage, null);
		}
		else if (this.mCurrPage == EmpireAndRankUI.Page.PlayerAwardsDetail)
		{
			this.m_PlayerDetailTip.text = Conf.LangMappingKeys.IET_PlayerRuleInfo;
			NGUITools.AddWidgetCollider(this.m_PlayerDetailTip.gameObject);
		}
	}

	/// <summary>
	/// Stops any running countdown and hides both the cooldown text and the create button until
	/// EnableCreateButton receives a status event.
	/// </summary>
	public void GetCurrentUnionStatus()
	{
		if (this.mRefreshCreateUIRoutine != null)
		{
			base.StopCoroutine(this.mRefreshCreateUIRoutine);
			this.mRefreshCreateUIRoutine = null;
		}
		this.m_TxtCreatedCd.gameObject.SetActive(false);
		this.m_BtnCreateEmpire.SetActive(false);
		SnsGameManager.instance.GetCurrentUnionStatus();
	}

	/// <summary>
	/// A positive allow value shows the create button. Otherwise the status is kept and a countdown
	/// starts; StopAllCoroutines here stops every coroutine on this component, including the
	/// challenge cooldown and the avatar loader.
	/// </summary>
	public void EnableCreateButton(GetUnionStatusEvent evt)
	{
		GetUnionStatusEvent.UnionStatus data = evt.Data;
		if (data.allow > 0)
		{
			this.m_BtnCreateEmpire.SetActive(true);
		}
		else
		{
			this.mUnionData = evt.Data;
			base.StopAllCoroutines();
			this.mRefreshCreateUIRoutine = this.RefreshCreateUI();
			base.StartCoroutine(this.mRefreshCreateUIRoutine);
		}
	}

	/// <summary>
	/// Each pass waits 1 s, shows the remaining time (negative values shown as 0), decrements
	/// next_time and starts a new pass. With next_time 3 it shows 3, 2, 1, then 0 after 4 s, when
	/// the text is hidden and the create button appears.
	/// </summary>
	private IEnumerator RefreshCreateUI()
	{
		yield return new WaitForSeconds(1f);
		int leftTime = this.mUnionData.next_time;
		if (leftTime < 0)
		{
			leftTime = 0;
		}
		string fmt = Conf.LangMappingKeys.WM_CreatedUnionHint;
		string strTime = WOEUtility.ConvertToString(leftTime);
		string hint = string.Format(fmt, strTime);
		this.m_TxtCreatedCd.gameObject.SetActive(true);
		this.m_TxtCreatedCd.text = hint;
		if (leftTime <= 0)
		{
			this.m_TxtCreatedCd.gameObject.SetActive(false);
			this.m_BtnCreateEmpire.SetActive(true);
			base.StopCoroutine(this.RefreshCreateUI());
		}
		else
		{
			this.mUnionData.next_time--;
			this.mRefreshCreateUIRoutine = this.RefreshCreateUI();
			base.StartCoroutine(this.mRefreshCreateUIRoutine);
		}
	}
}
