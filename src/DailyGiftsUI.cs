/*
 * Popup that lists every configured daily login reward as a DailyCardUI. Open creates one shared
 * instance under the given root, or reopens the existing one. Init queues a DailyLoginRewardEvent,
 * and its reply builds the cards once, computes the claimable and next days, refreshes every card
 * and scrolls to the claimable one. Clicking that card sends DailyReceiveRewardEvent. On success
 * the local day advances, the cards refresh, the reward icons fly to the HUD counters, player
 * resources are overwritten and the caller's callback runs. Achievement claims use the same
 * request and reply path through DailyAchieveEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Conf;

public class DailyGiftsUI : CocUIBase
{
	// 礼物动画时长与滚动步长
	public float	animDuration = 1.0f;
	/// <summary>
	/// Scroll distance per card index in moveToSpecialDay. For example, index 3 moves the panel by
	/// 360.
	/// </summary>
	public float	moveStamp = 120f;
	public Color	acceptClr = Color.green;
	public UIGrid		dailyGiftsGrid;
	public SystemGiftBlockUI	giftGold;
	public SystemGiftBlockUI	giftOil;
	public SystemGiftBlockUI	giftGem;
	public UIDraggablePanel		contextRoots;
	public DailyAchieveCardUI	mAchieveCard;						// 领取奖励的成就

	Action 				mDlgRewards;
	List<DailyCardUI>	mGiftCards;
	CommomUI			mCommomUI;
	BuildUI				mBuildUI;
	/// <summary>
	/// RefreshCardUIs assigns the card whose initData returned true, and acceptRewards clears it
	/// after starting the fly-in animation.
	/// </summary>
	DailyCardUI			mClickedCard;						// 已领取的登陆的日度奖励
	/// <summary>
	/// Parent of the three fly-in gift blocks, found in Start. It is shown while they animate and
	/// hidden by onAnimEnd.
	/// </summary>
	GameObject			mAnimRoot;
	int		rewardDay;								// 可领取的奖励天數
	int		nextRewardDay;							// 下一次公告的礼物天数
	DailyLoginRewardEvent.Rewards	dailyRewards;

	/// <summary>
	/// OnClose only deactivates the object, so later Open calls find this instance and refresh it
	/// instead of creating another.
	/// </summary>
	static DailyGiftsUI sInstance = null;
	/// <summary>
	/// When reusing the instance, dlg is not stored again; the callback given on first creation
	/// stays in mDlgRewards.
	/// </summary>
	public static void Open(Transform root, System.Action dlg)
	{
		if (null != sInstance)
		{
			sInstance.RefreshUI();
		}
		else
		{
			sInstance = Instantiate(PrefabAssets.Instance.prefabDailyGifts);
			sInstance.transform.parent = root;
			sInstance.transform.localPosition = Vector3.zero;
			sInstance.transform.localScale = Vector3.one;
			sInstance.Init(dlg);
		}
	}

	/// <summary>
	/// If either HUD object is missing, playGiftAnimations returns without animating.
	/// </summary>
	void Start()
	{
		mAnimRoot	= giftGold.transform.parent.gameObject;
		mCommomUI	= FindObjectOfType<CommomUI>();
		mBuildUI	= FindObjectOfType<BuildUI>();
	}
	
	/// <summary>
	/// SetSnsDlg sends the reply to OnSnsDailyDataReceived rather than to a global listener.
	/// </summary>
	void Init(System.Action dlg)
	{
		DailyLoginRewardEvent evt = new DailyLoginRewardEvent();
		evt.SetSnsDlg(OnSnsDailyDataReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
		mDlgRewards = dlg;
		mAchieveCard.evtOnAcceptClick	= OnAchieveClick;
	}
	// 成就点击
	void OnAchieveClick(DailyAchieveCardUI card)
	{
		DailyAchieveEvent	evt	= null;

		SnsGameManager.instance.BindAllSendData();
		evt	= new DailyAchieveEvent();
		evt.SetSnsDlg(OnSnsDailyDataReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}

	/// <summary>
	/// Handles three reply types. A login reply with a nonzero code is ignored silently. Claim and
	/// achievement failures show their code in a tip.
	/// </summary>
	void OnSnsDailyDataReceived(NSSnsEvent evt)
	{
		if (evt is DailyLoginRewardEvent)
		{
			DailyLoginRewardEvent dlRE = (evt as DailyLoginRewardEvent);
			if (null == dlRE || dlRE.code != 0)
				return;
			// InitCards returns early once the cards exist, so later login replies reuse them.
			InitCards();
			InitGiftDatas(dlRE.RecvReward);
			RefreshUI();
		}
		else if (evt is DailyReceiveRewardEvent)
		{
			DailyReceiveRewardEvent.Rewards rewards = (evt as DailyReceiveRewardEvent).RecvReward;
			if (0 == rewards.code)
			{
				// Setting rewardDay to -1 stops every card being claimable. The card equal to
				// nextRewardDay, already rewardDay+1, then shows the disabled "will accept" state.
				// The local day moves to the claimed day, wrapping after the last config. With 7
				// configs, day 7 becomes 1, and day 0 becomes 1.
				rewardDay	= -1;
				if (dailyRewards.day <= 0)
					dailyRewards.day = 1;
				else
				{
					++dailyRewards.day;
					if (dailyRewards.day > DailyAssets.Instance.dailyCfgs.Count)
						dailyRewards.day	= 1;
				}
				// With rewardDay now -1, RefreshCardUIs cannot replace mClickedCard, so the
				// animation still uses the claimed card. reinitGoldFoodGem then reports the
				// already advanced day.
				acceptRewards();
				reinitGoldFoodGem(rewards);
				if (null != mDlgRewards)
					mDlgRewards();
			}
			else
			{
				string errStr = string.Format(LangMappingKeys.ITEM_WarningGift, rewards.code);
				DalteRen.instance.popupTips.PushTip(errStr);
			}
		}
		else if (evt is DailyAchieveEvent)
		{
			DailyAchieveEvent.Rewards	reward	= (evt as DailyAchieveEvent).RecvReward;
			if (0 == reward.code)
			{
				PlayerManager.instance.Player.ChangeResByServerData(reward.res);
				dailyRewards.achieve	= -1;
			}
			else
			{
				string errStr = string.Format(LangMappingKeys.ITEM_WarningGift, reward.code);
				DalteRen.instance.popupTips.PushTip(errStr);
			}
		}
	}

	void RefreshUI()
	{
		Open(true);
	}
	
	protected override void OnOpenComplete()
	{
		Vector3	contextRootPos = Vector3.zero;

		base.OnOpenComplete();
		moveToSpecialDay();
		enabled = true;
	}
	
	/// <summary>
	/// Only deactivates the object, keeping sInstance and its cards for the next Open.
	/// </summary>
	protected override void OnClose()
	{
		gameObject.SetActive(false);
	}
	public DailyCardUI AcceptCard
	{
		get
		{
			return mClickedCard;
		}
	}
	// 根据接收回来的数据，刷新界面
	public void InitGiftDatas(DailyLoginRewardEvent.Rewards rewards)
	{
		dailyRewards	= rewards;
		CountRewardDay();
		RefreshCardUIs();
		moveToSpecialDay();
	}
	public void acceptRewards()
	{
		RefreshCardUIs();
		playGiftAnimations();
		mClickedCard = null;
	}
	// 刷新CardUI的表现
	void RefreshCardUIs()
	{
		DailyLoginRewardEvent.Rewards	reward = dailyRewards;

		if (null == reward)
			return;
		bool	bFindIt = false;
		foreach (DailyCardUI ddUI in mGiftCards)
		{
			if (null == ddUI)
				continue;
			bFindIt	= ddUI.initData(reward, rewardDay, nextRewardDay);
			if (bFindIt)
				mClickedCard	= ddUI;
		}
	}
	// 打开当天的奖励数据
	public void OnDailyCardUIClick(DailyCardUI card)
	{
		DailyReceiveRewardEvent	evt = null;
		ItemDataManager	itemMgr		= null;

		itemMgr	= UISingletonManager.Instance.Singleton<ItemDataManager>();
		if (itemMgr.EmptyCellNumber < card.ItemNumber)
		{
			DalteRen.instance.dialogUI.InitSimple(onBagFullConfirm, LangMappingKeys.ITEM_BagFullHint);
			return;
		}
		SnsGameManager.instance.BindAllSendData();
		evt	= new DailyReceiveRewardEvent();
		evt.SetSnsDlg(OnSnsDailyDataReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	void onBagFullConfirm(bool bConfirm)
	{
	}

	// 实例化所有的配置数据
	void InitCards()
	{
		DailyCardUI	card;

		if (null != mGiftCards)
			return;
		mGiftCards = new List<DailyCardUI>();
		foreach (DailyConfig dd in DailyAssets.Instance.dailyCfgs)
		{
			card = Instantiate(PrefabAssets.Instance.prefabDailyCard);
			card.transform.parent	= dailyGiftsGrid.transform;
			card.transform.localPosition = Vector3.zero;
			card.transform.localScale	 = Vector3.one;
			card.setDailyConfig(dd);
			card.evtOnAcceptClick	= OnDailyCardUIClick;
			mGiftCards.Add(card);
		}
		dailyGiftsGrid.Reposition();
	}
	// 主内容上关闭界面事件
	void OnClickClose()
	{
		Close(false);
	}

	public static int LocalTime
	{
		get
		{
			int		clientTime = 0;
			
			// Seconds from the 1970-01-01 epoch, converted to local time, until now, so the count
			// follows the local clock. Convert.ToInt32 rounds the double to an int.
			clientTime = Convert.ToInt32((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1))).TotalSeconds);
			
			return clientTime;
		}
	}
	// 由物件的世界座标转換到本地座标系
	Vector3 getObjectToTargetLocalPosition(Transform targetTrans, Transform localTrans)
	{
		Vector3 pos = Vector3.zero;
		Vector3 screenTargWorldPos = Vector3.zero;
		Vector3 worldPos = Vector3.zero;
		Camera cameraTarg = NGUITools.FindCameraForLayer(targetTrans.gameObject.layer);
		Camera cameraLocal = NGUITools.FindCameraForLayer(localTrans.gameObject.layer);
		screenTargWorldPos	= cameraTarg.WorldToScreenPoint(targetTrans.position);
		worldPos = cameraLocal.ScreenToWorldPoint(screenTargWorldPos);
		pos	= localTrans.InverseTransformPoint(worldPos);
		return pos;
	}

	/// <summary>
	/// Each fly-in block is shown only when the claimed card showed that block, which means its
	/// amount is above 0. Gold and oil fly to the CommomUI animations, and gems fly to the BuildUI
	/// gem text.
	/// </summary>
	void playGiftAnimations()
	{
		int	giftValue	= 0;

		if (null == mClickedCard || null == mBuildUI || null == mCommomUI)
			return;
		mAnimRoot.SetActive(true);
		giftGold.gameObject.SetActive(mClickedCard.giftGold.gameObject.activeSelf);
		if (giftGold.gameObject.activeSelf)
		{
			giftValue	= mClickedCard.getGiftValue(WOEObjectID.GID_GOLD);
			giftGold.Init(WOEObjectID.GID_GOLD, giftValue);
			playGiftAnimation(giftGold.transform, mClickedCard.giftGold.transform, mCommomUI.GoldAnim.transform);
		}		
		giftOil.gameObject.SetActive(mClickedCard.giftOil.gameObject.activeSelf);
		if (giftOil.gameObject.activeSelf)
		{
			giftValue	= mClickedCard.getGiftValue(WOEObjectID.GID_FOOD);
			giftOil.Init(WOEObjectID.GID_FOOD, giftValue);
			playGiftAnimation(giftOil.transform, mClickedCard.giftOil.transform, mCommomUI.FoodAnim.transform);
		}
		giftGem.gameObject.SetActive(mClickedCard.giftGem.gameObject.activeSelf);
		if (giftGem.gameObject.activeSelf)
		{
			giftValue	= mClickedCard.getGiftValue(WOEObjectID.GID_DIAMOND);
			giftGem.Init(WOEObjectID.GID_DIAMOND, giftValue);
			playGiftAnimation(giftGem.transform, mClickedCard.giftGem.transform, mBuildUI.GemNumTxt.transform);
		}
	}
	// 播放其中一个礼物的动画
	void playGiftAnimation(Transform animTrans, Transform fromTrans, Transform toTrans)
	{
		Vector3 animPos	= Vector3.zero;
		Vector3	toPos		= Vector3.zero;
		TweenPosition	tweener = null;
		
		// Both ends are expressed in the animation root's local space, with z set to 0, so the
		// tween moves only in the UI plane.
		animPos		= animTrans.parent.InverseTransformPoint(fromTrans.position);
		toPos		= getObjectToTargetLocalPosition(toTrans, animTrans.parent);
		animPos.z	= 0f;
		toPos.z	= 0f;
		animTrans.localPosition	= animPos;
		tweener	= TweenPosition.Begin(animTrans.gameObject, animDuration, toPos);
		tweener.method	= UITweener.Method.EaseInOut;
		// The handler is attached only when none is set, so a tweener reused on a later claim
		// keeps a single handler.
		if (null == tweener.onFinished)
			tweener.onFinished = onAnimEnd;
	}

	void onAnimEnd(UITweener tweener)
	{
		// The first block tween to finish hides the shared root.
		if (mAnimRoot.activeSelf)
			mAnimRoot.SetActive(false);
	}
	// 将指定天数加入中间
	void moveToSpecialDay()
	{
		int	 dayIndex = 0;
		Vector3 centerPos	= Vector3.zero;
		
		if (null == mClickedCard)
			return;
		dayIndex = mGiftCards.IndexOf(mClickedCard);
		if (dayIndex > 0)
		{
			// 上移
			centerPos.y	+= dayIndex * moveStamp;
			contextRoots.ResetPosition();
			contextRoots.MoveRelative(centerPos);
			contextRoots.RestrictWithinBounds(true);
		}
	}
	// 计算可可领取的每日奖励
	void CountRewardDay()
	{
		DailyLoginRewardEvent.Rewards	reward = dailyRewards;
		DailyAssets dAs = DailyAssets.Instance;
		
		if (null == reward)
			return;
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
		if (nextRewardDay > dAs.dailyCfgs.Count)
			nextRewardDay	= 1;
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
}
