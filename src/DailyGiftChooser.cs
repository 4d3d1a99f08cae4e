/*
 * Main-scene button for the daily login gift. When game settings enable the feature, Start
 * registers snsReceived with NSSnsProxy and requests the reward state. When the
 * DailyLoginRewardEvent reply arrives, the claimable day is computed and the button flashes if a
 * gift is waiting. A click opens DailyGiftsUI and hands it OnRewardsReceived, which stops the
 * flashing after a claim. When the feature is off, the object deactivates itself and registers
 * nothing.
 */
using System;
using UnityEngine;
using Conf;

// 主场景按键中的的每日礼物
public class DailyGiftChooser : MonoBehaviour
{
	/// <summary>
	/// Number of seconds in one day.
	/// </summary>
	public const int OneDay	=	86400;
	public Transform	dailyGiftRoot;
	public TweenColor	tweener;

	DailyGiftsUI	mDailyGiftsUI;
	DailyLoginRewardEvent.Rewards	dailyRewards;
	int	rewardDay;								// 可领取的奖励天數
	int	nextRewardDay;							// 下一次公告的礼物天数

	void Start()
	{
		// The same setting gates OnDestroy's removeListener, so registering and unregistering stay
		// paired.
		gameObject.SetActive(BaseConf<GameSettingsConfManager>.Instance.hasDailyGift);
		if (BaseConf<GameSettingsConfManager>.Instance.hasDailyGift)
		{
			NSSnsProxy.SnsReceived	snsR	= new NSSnsProxy.SnsReceived(snsReceived);
			NSSnsProxy.Instance.addListener(snsR, false);
			pullDailyGift();
		}
	}

	void OnDestroy()
	{
		if (BaseConf<GameSettingsConfManager>.Instance.hasDailyGift && NSSnsProxy.IsCreated)
			NSSnsProxy.Instance.removeListener(this);
	}

	void OnClick()
	{
		DailyCardUI	card = null;

		DailyGiftsUI.Open(dailyGiftRoot, OnRewardsReceived);
	}
	/// <summary>
	/// Returns true for every event. The login branch stores the rewards object and updates the
	/// flashing. The achievement branch applies server resources when the code is 0, or shows the
	/// code in a tip.
	/// </summary>
	public bool snsReceived(object evt)
	{
		string	errStr = null;
		DailyReceiveRewardEvent.Rewards	resultReward = null;

		if (evt is DailyLoginRewardEvent)
		{
			dailyRewards	= (evt as DailyLoginRewardEvent).RecvReward;
			countRewardDay(dailyRewards);
			checkGiftStatus();
		}
		else if (evt is DailyAchieveEvent)
		{
			DailyAchieveEvent.Rewards	achieveReward = (evt as DailyAchieveEvent).RecvReward;
			if (0 == achieveReward.code)
			{
				PlayerManager.instance.Player.ChangeResByServerData(achieveReward.res);
				// Relies on dailyRewards having been stored by an earlier DailyLoginRewardEvent
				// reply.
				dailyRewards.achieve	= -1;
			}
			else
			{
				errStr	= string.Format(LangMappingKeys.ITEM_WarningGift, achieveReward.code);
				DalteRen.instance.popupTips.PushTip(errStr);
			}
		}
		return true;
	}
	void onBagFullConfirm(bool	bConfirm)
	{
	}
	// 登陆礼物点击
	void onDailyCardUIClick(DailyCardUI card)
	{
		DailyReceiveRewardEvent	evt	= null;
		ItemDataManager	itemMgr	= null;

		itemMgr	= UISingletonManager.Instance.Singleton<ItemDataManager>();
		// Refuses the claim when there are fewer free bag cells than the card has items. For
		// example, 2 empty cells and 3 items shows the bag-full dialog, and no request is queued.
		if (itemMgr.EmptyCellNumber < card.ItemNumber)
		{
			DalteRen.instance.dialogUI.InitSimple(onBagFullConfirm, LangMappingKeys.ITEM_BagFullHint);
			return;
		}
		SnsGameManager.instance.BindAllSendData();
		evt	= new DailyReceiveRewardEvent();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	// 拉取登录奖励数据
	void pullDailyGift()
	{
		DailyLoginRewardEvent	evt = null;

		evt	= new DailyLoginRewardEvent();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	// 重新刷新角色本地化GOLD,FOOD,GEM数据
	void reinitGoldFoodGem(DailyReceiveRewardEvent.Rewards	rewards)
	{
		PlayerData	pd		= null;
		ItemDataManager	itemMgr		= null;
		int		maxV = 0;

		if (null == PlayerManager.instance)
			return;
		pd	= PlayerManager.instance.Player;
		// 金币
		maxV	= pd.GetGoldMax();
		int	goldDelta = 0;
		if (rewards.gold > maxV)
		{
			goldDelta = maxV - pd.GetGold();
			pd.InitGold(maxV);
		}
		else
		{
			goldDelta	= rewards.gold - pd.GetGold();
			pd.InitGold(rewards.gold);
		}
		// 油
		maxV	= pd.GetFoodMax();
		int	foodDelta	 = 0;
		if (rewards.oil > maxV)
		{
			foodDelta = maxV - pd.GetFood();
			pd.InitFood(maxV);
		}
		else
		{
			foodDelta	= rewards.oil - pd.GetFood();
			pd.InitFood(rewards.oil);
		}
		// The deltas are reported together with the current reward day only when HasCheckGoldFood
		// is set.
		if (BaseConf<GameSettingsConfManager>.Instance.HasCheckGoldFood)
			DalteRen.instance.DailyLoginReward(dailyRewards.day, goldDelta, foodDelta);
		// 宝石
		if (rewards.gem > 0)
			pd.InitGem(rewards.gem);
		// 物品
		if (null != rewards.items && rewards.items.Count > 0)
		{
			itemMgr	= UISingletonManager.Instance.Singleton<ItemDataManager>();
			foreach (Inv.Item item in rewards.items)
			{
				itemMgr.setRecvItem(item);
			}
		}
	}
	// 刷新每日的奖励数据
	void refreshDailyRewards()
	{
		DailyAssets	dAs = null;
		
		dAs	= DailyAssets.Instance;
		++dailyRewards.day;
		if (dailyRewards.day > dAs.dailyCfgs.Count)
		{
		}
	}
	// 是否有可领取的礼物
	bool hasGift
	{
		// True only when countRewardDay found a positive interval, because the other branch sets
		// rewardDay to -1.
		get
		{
			if (rewardDay > 0)
				return true;
			return false;
		}
	}
	// 计算可可领取的每日奖励
	void countRewardDay(DailyLoginRewardEvent.Rewards	reward)
	{
		DailyAssets dAs = null;

		dAs		= DailyAssets.Instance;
		// 防止时间错乱
		if (reward.day < 0)
		{
			reward.day		= 0;
			reward.interval	= 1;
		}
		// 间隔大于0，表示可以领取当前的
		if (reward.interval > 0)
		{
			rewardDay	= reward.day + 1;
			if (rewardDay > dAs.dailyCfgs.Count)
				rewardDay	= 1;
			nextRewardDay	= rewardDay + 1;
		}
		else
		{
			rewardDay		= -1;
			nextRewardDay	= reward.day + 1;
		}
		// Covers both branches, so day+1 in the else path also wraps back to 1 past the last
		// config.
		if (nextRewardDay > dAs.dailyCfgs.Count)
			nextRewardDay	= 1;
	}
	// 显示礼物闪烁状态
	void checkGiftStatus()
	{
		checkGiftStatus(hasGift);
	}
	/// <summary>
	/// Turning the flash off resets the tween and forces the widget back to white, so it does not
	/// stay on a mid-tween colour.
	/// </summary>
	void checkGiftStatus(bool bFlicker)
	{
		tweener.enabled	= bFlicker;
		if (bFlicker)
		{
			tweener.style	= UITweener.Style.PingPong;
			tweener.Play(true);
		}
		else
		{
			tweener.Reset();
			tweener.GetComponent<UIWidget>().color = Color.white;
		}
	}
	// 点击成就
	void OnAchieveClick(DailyAchieveCardUI card)
	{
		DailyAchieveEvent	evt	= null;

		SnsGameManager.instance.BindAllSendData();
		evt	= new DailyAchieveEvent();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	// 数据领取获得
	void OnRewardsReceived()
	{
		checkGiftStatus(false);
	}
}
