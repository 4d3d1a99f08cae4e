/*
 * Builds one row per ladder tier by grouping the upward configs by ladder_level into LadderRefData
 * summaries, and keeps the row views across opens. The summaries are cached and rebuilt only when
 * the player's upward_level changes, because the in_ladder flags depend on it. Each refresh
 * re-initialises existing rows, instantiates rows for any extra tiers and then repositions the
 * grid and resets its scroll position.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpwardsLadderListViewUI : MonoBehaviour
{
	/// <summary>
	/// One summary for all configs that share a ladder_level. number counts those configs, and
	/// in_ladder and has_promotion are 0 or 1 flags.
	/// </summary>
	public class LadderRefData
	{
		public string name = string.Empty;
		public string icon_pic = string.Empty;
		public int ladder_level;
		public int h_entry;
		public int number;
		public int promotion_bonus;	// 晋级奖励
		public int in_ladder;	// 是否在本级天梯中
		public int has_promotion;	// 是否拥有晋级奖励
	}

	public LadderViewUI pfbLadderUI;
	public UIGrid rootViewGrid;

	private LadderData mData;
	private LadderConfgData mLdrCfg;

	private LadderConfig mCurCfg;

	private List<LadderRefData> mLadderRefs;
	private bool mIsLadderViewCreated = false;
	private List<LadderViewUI> mLadderViews;

	private int mLastUpwardsLevel = -1;

	public void Open(LadderData dt, LadderConfgData cfg, LadderConfig curCfg)
	{
		gameObject.SetActive(true);
		mData = dt;
		mLdrCfg = cfg;
		mCurCfg = curCfg;

		// Dropping the cache here forces LadderRefs to rebuild with the new level.
		if (mLastUpwardsLevel != mData.upward_level)
		{
			mLastUpwardsLevel = mData.upward_level;
			mLadderRefs = null;
			mIsLadderViewCreated = false;
		}
		gameObject.SetActive(true);
		InitLadderView();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void InitLadderView()
	{
		if (mIsLadderViewCreated)
		{
			SetLadderViews();
			return;
		}
		SetLadderViews();
		mIsLadderViewCreated = true;
	}

	private void SetLadderViews()
	{
		var tRefs = LadderRefs;
		LadderViewUI tView = null;
		if (mLadderViews == null)
		{
			mLadderViews = new List<LadderViewUI>();
		}

		for (int i = 0; i < tRefs.Count; i++)
		{
			var data = tRefs[i];
			// Existing rows are reused with Init(data, false). Only rows past the current count
			// are instantiated, with Init(data, true).
			if (i < mLadderViews.Count)
			{
				mLadderViews[i].Init(data, false);
			}
			else
			{
				tView = Instantiate(pfbLadderUI);
				tView.transform.SetParent(rootViewGrid.transform);
				tView.transform.localPosition = Vector3.zero;
				tView.transform.localScale = Vector3.one;

				tView.Init(data, true);
				mLadderViews.Add(tView);
			}
		}
		rootViewGrid.Reposition();
		var panle = rootViewGrid.GetComponent<UIDraggablePanel>();
		panle.ResetPosition();
	}

	private List<LadderRefData> LadderRefs
	{
		get
		{
			if (mLadderRefs == null)
			{
				mLadderRefs = new List<LadderRefData>();
				// Ladder levels are probed from 1 upward and collection stops at the first level
				// that has no configs. The config count only bounds the loop.
				for (int i = 1; i < mLdrCfg.upward_configs.Count; i++)
				{
					var data = GetLadderRef(i, mData.upward_level, mData.best_upward_level);
					if (data == null)
					{
						break;
					}
					mLadderRefs.Add(data);
				}
			}
			return mLadderRefs;
		}
	}

	/// <summary>
	/// Scans every config with the given ladder_level. Name, icon, bonus and has_promotion come
	/// from the first match. h_entry keeps the minimum and promotion_bonus the maximum. For
	/// example, entries of 800, 900 and 1000 give h_entry 800 and number 3.
	/// </summary>
	private LadderRefData GetLadderRef(int level, int curUpwardsLv, int bestLv)
	{
		LadderRefData result = null;
		foreach (var cfg in mLdrCfg.upward_configs)
		{
			if (level != cfg.ladder_level)
			{
				continue;
			}

			if (result == null)
			{
				result = new LadderRefData();
				result.name = cfg.Name;
				result.icon_pic = cfg.icon_pic;
				result.ladder_level = level;
				result.h_entry = cfg.h_entry;
				result.promotion_bonus = cfg.promotion_bonus;
				// has_promotion is judged only against the first matching config's level.
				if (bestLv < cfg.level)
				{
					result.has_promotion = 1;
				}
			}
			else
			{
				if (cfg.h_entry < result.h_entry)
				{
					result.h_entry = cfg.h_entry;
				}
				if (cfg.promotion_bonus > result.promotion_bonus)
				{
					result.promotion_bonus = cfg.promotion_bonus;
				}
			}
			result.number++;

			// Marks the tier the player is in when any of its configs has the player's current
			// level.
			if (curUpwardsLv == cfg.level)
			{
				result.in_ladder = 1;
			}
		}

		return result;
	}
}
