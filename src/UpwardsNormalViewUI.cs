/*
 * Drives the main ladder panel, which shows the current tier's icon, score range and bonuses, a
 * preview of the next tier, the leaderboard players and the tiers below the player. Open only
 * stores data and activates the view. SetToNewUIs starts a rebuild that Update runs as a small
 * state machine: one frame clears old rows and fills labels, and later frames each add at most one
 * player row and one tier row until both sets are exhausted. Update also refreshes the next-time
 * countdown once per server second.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpwardsNormalViewUI : MonoBehaviour
{
	private const float PerfectSize = 60f;

	[System.Serializable]
	public class LevelInfoRefs
	{
		public UIGrid rootGrid;

		public UISprite sprLadderIcon;
		public UILabel txtNextLv;
		public UILabel txtNextBonusGold;
		public UILabel txtNextBonusFood;
		public GameObject rootHasPromotion;
		public GameObject rootNoPromotion;
	}

	[System.Serializable]
	public class UIPlayerRankRefs
	{
		public UIGrid rootGrid;

		public UISprite sprLadderIcon;
		public UILabel txtUpwardsLv;
		public UILabel txtRequired;
		public UILabel txtPromotion;
		public UILabel txtNextTime;
		public UILabel txtBonusGold;
		public UILabel txtBonusFood;
	}

	public UpwardsLevelInfoUI pfbLevelInfo;
	public UpwardPlayerRankUI pfbPlayerRank;

	public LevelInfoRefs levelRefs;
	public UIPlayerRankRefs mRankRefs;

	private UIState mState;

	private LadderData mLdrData;
	private LadderConfgData mLdrCfg;

	private LadderConfig mCurCfg;
	private LadderConfig mNextCfg;

	private float mLastTimeGetUpwardData = 0;

	private List<UpwardsLevelInfoUI> mLstLevelInfos;
	private List<UpwardPlayerRankUI> mLstPlayerRanks;

	/// <summary>
	/// Per-frame build index into the leaderboard, also used counted down from the end of the
	/// config list.
	/// </summary>
	private int mCreateIdx = 0;

	public void Open(LadderData dt, LadderConfgData cfg, LadderConfig curCfg, LadderConfig nextCfg)
	{
		mLdrData = dt;
		mLdrCfg = cfg;
		mCurCfg = curCfg;
		mNextCfg = nextCfg;

		gameObject.SetActive(true);
	}

	/// <summary>
	/// Must follow Open for anything to be built; until then the state stays as it was (None at
	/// first) and no rows appear.
	/// </summary>
	public void SetToNewUIs()
	{
		mCreateIdx = 0;
		mState = UIState.Reload;
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	private void Update()
	{

		switch (mState)
		{
			// Clears the old rows and fills all labels within this single frame, then row creation
			// starts on the next frame.
			case UIState.Reload:
				mCreateIdx = 0;
				Refresh();
				mState = UIState.CreateRankUIs;
				break;
			case UIState.CreateRankUIs:
				CreateTopRankOneByOne();
				break;
			case UIState.Done:
				break;
			default:
				break;
		}

		UpdateNextTime();
	}

	private void Refresh()
	{
		InitTopPlayers();
		InitLevelInfos();
		InitBonus();
	}

	private void InitTopPlayers()
	{
		if ( mLstPlayerRanks == null)
		{
			mLstPlayerRanks = new List<UpwardPlayerRankUI>();
		}
		else
		{
			ClearAndDestroyUIList<UpwardPlayerRankUI>(mLstPlayerRanks);
		}
	}

	private void CreateTopRankOneByOne()
	{
		UpwardPlayerRankUI tPlayer = null;
		List<LadderRankData> tPlayers = mLdrData.leaderboard_players;
		if (mCreateIdx < tPlayers.Count)
		{
			tPlayer = Instantiate(pfbPlayerRank);
			tPlayer.transform.SetParent(mRankRefs.rootGrid.transform);
			tPlayer.transform.localPosition = Vector3.zero;
			tPlayer.transform.localScale = Vector3.one;

			tPlayer.Init(tPlayers[mCreateIdx]);
			mLstPlayerRanks.Add(tPlayer);
		}
		mRankRefs.rootGrid.Reposition();

		UpwardsLevelInfoUI tLevel = null;
		int obLevel = mLdrData.upward_level ;
		// Walks configs from the top down. For example, with 10 configs and upward_level 4,
		// mCreateIdx 7, 8 and 9 give diffIdx 3, 2 and 1, which add rows for configs 3, 2 and 1.
		// Every other index is skipped.
		int diffIdx = mLdrCfg.upward_configs.Count - mCreateIdx;
		if( diffIdx > 0 && diffIdx < obLevel && diffIdx < mLdrCfg.upward_configs.Count)
		{
			tLevel = Instantiate(pfbLevelInfo);
			tLevel.transform.SetParent(levelRefs.rootGrid.transform);
			tLevel.transform.localPosition = Vector3.zero;
			tLevel.transform.localScale = Vector3.one;

			tLevel.Init(mLdrCfg.upward_configs[diffIdx]);
			mLstLevelInfos.Add(tLevel);
		}
		levelRefs.rootGrid.Reposition();


		mCreateIdx++;
		// The scroll positions are reset only after the first pass, so both lists start at their
		// top.
		if(mCreateIdx <= 1)
		{
			UIDraggablePanel drag = mRankRefs.rootGrid.GetComponent<UIDraggablePanel>();
			drag.ResetPosition ();
			drag = levelRefs.rootGrid.GetComponent<UIDraggablePanel>();
			drag.ResetPosition ();
		}
		// Ends only when the index has passed both the player count and the config count, since
		// the config walk can outlast the leaderboard.
		if (mCreateIdx >= tPlayers.Count && mCreateIdx >= mLdrCfg.upward_configs.Count)
		{
			mState = UIState.Done;
		}
	}

	private void InitLevelInfos()
	{
		if ( mLstLevelInfos == null)
		{
			mLstLevelInfos = new List<UpwardsLevelInfoUI>();
		}
		else
		{
			ClearAndDestroyUIList<UpwardsLevelInfoUI>(mLstLevelInfos);
		}
	}

	private int mLastCurTime = 0;
	private void UpdateNextTime()
	{
		if (mLdrData == null)
		{
			return;
		}
		// Whole seconds are compared, so the label is rewritten at most once per server second
		// even though Update runs every frame.
		int cTime = (int)DalteRen.instance.GetServerTime();
		if (mLastCurTime == cTime)
		{
			return;
		}
		mLastCurTime = cTime;
		// Hides the countdown once next_time is reached, and shows it again while time remains.
		if (mLdrData.next_time <= cTime)
		{
			if (mRankRefs.txtNextTime.gameObject.activeSelf)
			{
				mRankRefs.txtNextTime.gameObject.SetActive(false);
			}
		}
		else
		{
			if (!mRankRefs.txtNextTime.gameObject.activeSelf)
			{
				mRankRefs.txtNextTime.gameObject.SetActive(true);
			}
			string tipOrg = Conf.LangMappingKeys.Upwards_LeftTime;
			string tip = WOEUtility.ConvertToString(mLdrData.next_time - cTime);
			mRankRefs.txtNextTime.text = string.Format(tipOrg, tip);
		}
	}

	private void InitBonus()
	{
		LadderConfig cfg = mCurCfg;
		if( cfg != null)
		{
			mRankRefs.sprLadderIcon.spriteName = cfg.icon_pic;
			mRankRefs.sprLadderIcon.MakePixelPerfect();
			if (cfg.sub_level > 0)
			{
				mRankRefs.txtUpwardsLv.text = cfg.Name + cfg.sub_level;
			}
			else
			{
				mRankRefs.txtUpwardsLv.text = cfg.Name;
			}
			string tmp = cfg.h_max.ToString();
			// Compared by reference, so the open-ended "h_entry+" form appears only when mCurCfg
			// is the very last entry of the player's ladder config list. Otherwise the range from
			// h_entry to h_max is formatted.
			if (cfg == PlayerManager.instance.mLadderCfg.upward_configs[PlayerManager.instance.mLadderCfg.upward_configs.Count - 1])
			{
				mRankRefs.txtRequired.text = cfg.h_entry.ToString() + "+";
			}
			else
			{
				mRankRefs.txtRequired.text = string.Format(Conf.LangMappingKeys.Upwards_RequiredScores, cfg.h_entry, tmp);
			}

			if (cfg.bouns_att_gold <= 0)
			{
				mRankRefs.txtBonusGold.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				mRankRefs.txtBonusGold.transform.parent.gameObject.SetActive(true);
				mRankRefs.txtBonusGold.text = cfg.bouns_att_gold.ToString();
			}
			mRankRefs.txtBonusFood.text = cfg.bouns_att_food.ToString();
		}


		// cfg now refers to the next tier and is reused below for the promotion line. When it is
		// null the no-promotion root is shown instead.
		cfg = mNextCfg;
		if( cfg != null)
		{
			levelRefs.rootHasPromotion.SetActive(true);
			levelRefs.rootNoPromotion.SetActive(false);

			levelRefs.sprLadderIcon.spriteName = cfg.icon_pic;
			WOEUtility.SetSpritePerfectScale(levelRefs.sprLadderIcon, PerfectSize);
			if (cfg.sub_level > 0)
			{
				levelRefs.txtNextLv.text = cfg.Name + cfg.sub_level;
			}
			else
			{
				levelRefs.txtNextLv.text = cfg.Name;
			}
			if (cfg.bouns_att_gold <= 0)
			{
				levelRefs.txtNextBonusGold.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				levelRefs.txtNextBonusGold.transform.parent.gameObject.SetActive(true);
				levelRefs.txtNextBonusGold.text = cfg.bouns_att_gold.ToString();
			}
			levelRefs.txtNextBonusFood.text = cfg.bouns_att_food.ToString();
		}
		else
		{
			levelRefs.rootHasPromotion.SetActive(false);
			levelRefs.rootNoPromotion.SetActive(true);
		}

		bool showPromoStr = false;
		if( cfg != null)
		{
			// show the promotion bonus only when the next level is above the best level reached.
			if (cfg.level > mLdrData.best_upward_level && cfg.promotion_bonus > 0)
			{
				showPromoStr = true;
			}
		}
		if (showPromoStr)
		{
			mRankRefs.txtPromotion.transform.parent.gameObject.SetActive(true);
			mRankRefs.txtPromotion.text = string.Format(Conf.LangMappingKeys.Upwards_NextPromotionAwards, cfg.promotion_bonus);
		}
		else
		{
			mRankRefs.txtPromotion.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroys each row's GameObject at once rather than at the end of the frame, then empties the
	/// list for the next build.
	/// </summary>
	private void ClearAndDestroyUIList<T>(List<T> srcLst) where T : MonoBehaviour
	{
		foreach (T t in srcLst)
		{
            DestroyImmediate(t.gameObject);
		}
		srcLst.Clear();
	}

	private enum UIState
	{
		None = 0, WaitData, Init, Reload,
		CreateRankUIs, Done,
	}

	enum DataState
	{
		NotStart = -1,
		NotInLeaderBoard = -2,
		NoChanged = -3,
		NeedRefresh = 0,
	}
}
