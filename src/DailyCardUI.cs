/*
 * Shows one day's login reward card. setDailyConfig stores the configured day and builds its gold,
 * oil and gem blocks and item icons. initData later compares that day with the server's reward
 * state to mark the card as claimable, already received or coming next. Every other member reads
 * the stored config, so setDailyConfig must run first. A click is passed to the owner through
 * evtOnAcceptClick.
 */
using UnityEngine;
using System;

public class DailyCardUI : MonoBehaviour
{
	public UICenterGrid		itemGrids;
	public UISprite			spriteBg;
	public UILabel			txtDays;
	public SystemGiftBlockUI	giftGold;
	public SystemGiftBlockUI	giftOil;
	public SystemGiftBlockUI	giftGem;
	public UIButton			btnAccept;
	public UILabel			txtNextAccept;
	public UILabel			txtReceived;

	/// <summary>
	/// OnAcceptClick calls this with the card itself; if it is left null, the click does nothing.
	/// </summary>
	public Action<DailyCardUI>	evtOnAcceptClick;			// 登陆日回调

	/// <summary>
	/// Only setDailyConfig assigns this, and getGiftValue, ItemNumber, HasItems and initData all
	/// dereference it.
	/// </summary>
	DailyConfig	mDailyCfg;				// 配表的每日奖励

	/// <summary>
	/// Ids other than gold, food and diamond return 0. Food reads the oil field, matching how
	/// setDailyConfig fills the oil block.
	/// </summary>
	public int getGiftValue(WOEObjectID id)
	{
		if (WOEObjectID.GID_GOLD == id)
			return mDailyCfg.gold;
		else if (WOEObjectID.GID_FOOD == id)
			return mDailyCfg.oil;
		else if (WOEObjectID.GID_DIAMOND == id)
			return mDailyCfg.gem;
		return 0;
	}

	// 礼物数量
	public int ItemNumber
	{
		get
		{
			if (null != mDailyCfg.items)
				return mDailyCfg.items.Count;
			return 0;
		}
	}
	// 是否存在任意礼物
	public bool HasItems
	{
		get
		{
			if (null != mDailyCfg.items && mDailyCfg.items.Count > 0)
				return true;
			return false;
		}
	}
	// 设置配表信息
	public void setDailyConfig(DailyConfig dCfg)
	{
		Inv.Item	it = null;
		UIItemRef	uiItem = null;
		ItemConfig	itCfg = null;

		mDailyCfg	= dCfg;

		txtDays.text= string.Format(Conf.LangMappingKeys.DAILY_Days, mDailyCfg.day);
		setGiftValue(giftGold, WOEObjectID.GID_GOLD, mDailyCfg.gold);
		setGiftValue(giftOil, WOEObjectID.GID_FOOD, mDailyCfg.oil);
		// Each configured item becomes a non-draggable icon under itemGrids with the configured
		// stack. The grid is repositioned once, after all icons exist.
		foreach (AssetsItem asItem in mDailyCfg.items)
		{
			it = ItemDataManager.Instance.newDefaultItem(asItem.item_code, asItem.level);
			uiItem	= ItemDataManager.Instance.createUIItemRef(itemGrids.gameObject, null, it);
			uiItem.itRef.stack	= (CryptoIntVar)asItem.stack;
			uiItem.useDrag	= false;
			uiItem.refresh(0);
		}
		setGiftValue(giftGem, WOEObjectID.GID_DIAMOND, mDailyCfg.gem);
		itemGrids.Reposition();
	}
	// 以可领取的礼物信息，来刷新界面
	public bool initData(DailyLoginRewardEvent.Rewards reward, int rewardDay, int nextRewardDay)
	{
		UIButton	btn = null;
		UIWidget	ref1 = null;

		// Nothing is claimable and this card is the next day. Its button is shown but disabled and
		// greyed so the player can see what comes next.
		if (rewardDay < 0 && nextRewardDay == mDailyCfg.day)
		{
			txtNextAccept.text	= Conf.LangMappingKeys.DAILY_WillAccept;
			txtReceived.gameObject.SetActive(false);
			btnAccept.gameObject.SetActive(true);
			btn = btnAccept.GetComponent<UIButton>();
			ref1	= btnAccept.GetComponentInChildren<UIWidget>();
			btn.isEnabled	= false;
			ref1.grayScale	= 1f;
			return false;
		}
		// Hides the button by default; only the two branches that need it show it again.
		btnAccept.gameObject.SetActive(false);
		if (rewardDay > 0)
		{
			if (rewardDay == mDailyCfg.day)
			{
				txtNextAccept.text	= Conf.LangMappingKeys.DAILY_Accept;
				btnAccept.gameObject.SetActive(true);
				btn = btnAccept.GetComponent<UIButton>();
				ref1	= btnAccept.GetComponentInChildren<UIWidget>();
				btn.isEnabled	= true;
				ref1.grayScale	= 0f;
				return true;
			}
			else if (mDailyCfg.day < rewardDay)
			{
				spriteBg.grayScale	= 1f;
				txtReceived.gameObject.SetActive(true);
			}
			else if (mDailyCfg.day > rewardDay)
			{
				spriteBg.grayScale	= 0f;
				txtReceived.gameObject.SetActive(false);
			}
		}
		else
		{
			// This branch also runs when rewardDay is 0. reward.day is then the last day claimed,
			// so every card up to that day counts as received.
			if (mDailyCfg.day <= reward.day)
			{
				spriteBg.grayScale	= 1f;
				txtReceived.gameObject.SetActive(true);
			}
			else if (mDailyCfg.day > reward.day)
			{
				spriteBg.grayScale	= 0f;
				txtReceived.gameObject.SetActive(false);
			}
		}
		return false;
	}
	/// <summary>
	/// An amount of zero or less hides the block and skips Init, so getGiftValue's 0 and a hidden
	/// block go together.
	/// </summary>
	void setGiftValue(SystemGiftBlockUI uiRef, WOEObjectID id, int val)
	{
		bool	bOpen = val > 0 ? true : false;
		
		uiRef.gameObject.SetActive(bOpen);
		if (bOpen)
			uiRef.Init(id, val);
	}
	void OnAcceptClick()
	{
		if (null != evtOnAcceptClick)
			evtOnAcceptClick(this);
	}
}
