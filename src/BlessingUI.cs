/*
 * Runs the blessing screen. init builds one god button per configured price entry, registers
 * snsReceived with the network proxy and requests the current blessing state. The click handlers
 * check cached gold, gem, VIP count and free space, then usually show the screen mask and queue a
 * request. snsReceived applies each reply to the cached values and item lists, or asks for full
 * state again on some error codes. Picked-up items move from listHoroscopes to listMoveHoroscopes,
 * and FixedUpdate animates them until each one is destroyed. The lists are created in init and set
 * to null by Close, so init must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;

public class BlessingUI : NewBaseUI
{
	public GodOfBlessing GodOfBlessing;
	public HoroscopeItem HoroscopePrefab;
	public PopClickHoroscope PopClickUI;
	public PopBlessTip PopTip;
	public UILabel PlayerGem;
	public UILabel PlayerGold;
	public UILabel TxtVipTime;
	public Transform GodGird;
	public Transform PrefabGird;
	public Transform BtnMingGe;
	public GameObject NoClickPanel;
	public GameObject ScreenMask;

	/// <summary>
	/// Buttons in config order; setGodStatus and ClickVipBless both depend on that order matching
	/// the server's open_blessing list.
	/// </summary>
	private List<GodOfBlessing> listGods;
	/// <summary>
	/// Items currently shown in the grid; one entry per OnUI item that has been spawned.
	/// </summary>
	private List<HoroscopeItem> listHoroscopes;
	/// <summary>
	/// Items flying toward BtnMingGe after a pick-up; move() destroys each one when its flight
	/// ends.
	/// </summary>
	private List<HoroscopeItem> listMoveHoroscopes;
	private List<HoroscopeItem> listSellHoroscopes;
	private PopClickHoroscope popClickPanel;
	private string baseVipTimes = string.Empty;
	/// <summary>
	/// Slot capacity for OnUI items, as sent by the server; checkPlaceIsEnough compares the OnUI
	/// item count against it.
	/// </summary>
	private int maxSize;
	/// <summary>
	/// Free bag places; reduced locally on each pick-up and reset from every full state reply.
	/// </summary>
	private int freeBagSize;
	/// <summary>
	/// Remaining VIP blessings; refreshVipTimes displays it and each successful bless lowers it.
	/// </summary>
	private int vipTimes;
	private int gold;
	private int gem;

    public GameObject Btn_Bless;

	/// <summary>
	/// Greater than zero only when the player's VIP level enables the VIP bless button.
	/// </summary>
	private int mEnableVipBlessing = 0;

	private bool isStart;
	private bool isMoving;
	
	/// <summary>
	/// Once a summon is confirmed with noTip set, later summon clicks skip the confirmation popup.
	/// </summary>
	private bool mNoGemTip;
	
    /// <summary>
    /// Static, so the captured cameras outlive this instance; captured once in init and restored
    /// and cleared in OnCloseClick.
    /// </summary>
    public static List<Camera> sSceneCameras = null;

	public void init()
	{
        // Cameras are captured only when none are held, so a second init cannot overwrite the
        // saved state.
        if (sSceneCameras == null)
        {
             sSceneCameras = CocUIUtility.SetSceneCameras();
        }

		//初始化
		mNoGemTip = false;
		baseVipTimes = Conf.LangMappingKeys.GetString("BS_VIP_TIME");
		// Every network reply reaches snsReceived until Close or OnDestroy removes this listener.
		NSSnsProxy.SnsReceived onReceived = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(onReceived, false);
		SnsGameManager.instance.BindAllSendData();
        //预加载所有配置
		BaseConf<CnfBlessingManager>.Instance.GetConfig();
		listHoroscopes = new List<HoroscopeItem>();
		listMoveHoroscopes = new List<HoroscopeItem>();
		listSellHoroscopes = new List<HoroscopeItem>();
		listGods = new List<GodOfBlessing>();

		//生成GodBtn
		BleesingConfigManager.CnfBlessing cnf = BaseConf<BleesingConfigManager>.Instance.GetConfig();
		// Spawns one god button per price entry, each closed until the server reports
		// open_blessing.
		foreach(Conf.GodData gdData in cnf.cnf_blessing_price)
		{
			GodOfBlessing god = (GodOfBlessing)Instantiate(GodOfBlessing);
			god.transform.SetParent(this.GodGird);
			god.transform.localScale = Vector3.one;
			god.transform.localPosition = Vector3.zero;
			god.init(gdData);
			god.setStatus(false);
			god.AddEventListener(BlessOnceEvent.BLESS, onBlessOnceHandler);
			god.AddEventListener(BlessOnceEvent.SUMMON, onSummonHandler);
			listGods.Add(god);
		}

		// The VIP level comes from the player's VIP cost value, and its VIP entry decides whether
		// Btn_Bless is shown; with no entry the button stays hidden.
		int vipVal = PlayerManager.instance.Player.vip.cost;
		int level = BaseConf<VipConfManager>.Instance.GetVipLevel(vipVal);
		BleesingConfigManager.BlessingVipData vipData = BaseConf<BleesingConfigManager>.Instance.GetVipData(level);
		if(vipData != null)
		{
			mEnableVipBlessing = vipData.enable_vip_bless;
		}

		if(mEnableVipBlessing > 0)
		{
			Btn_Bless.SetActive(true);
		}else{
			Btn_Bless.SetActive(false);
		}
		
		
		this.isStart = false;
		this.isMoving = false;
		// Blocks input until the first successful state reply hides it.
		NoClickPanel.SetActive(true);

		//拉取服务器数据
		sendGetBlessingData();
	}
	
    
	//所有网络端返回事件写这里
	public bool snsReceived(object evt)
	{
		// Full state reply: replaces the OnUI items, rebuilds the grid, and resets gold, gem, VIP
		// count and bag space.
		if(evt is GetBlessingDataEvent)
		{
			GetBlessingDataEvent getOneEvent = evt as GetBlessingDataEvent;
			if(getOneEvent.Data.code == 0)
			{
				GetBlessingDataEvent.BlessingData data = getOneEvent.Data;
				maxSize = data.lottery_bag_size;
				freeBagSize = data.bag_free_place;
				// UpdateItem replaces the OnUI set, and the list is read back from the manager so
				// the grid matches the stored items.
				BlessingItemManager.Instance.UpdateItem(data.lottery_bag, BlessingItemManager.ItemPlace.OnUI);
				List<BlessingItemData> list = BlessingItemManager.Instance.GetAppointItems(BlessingItemManager.ItemPlace.OnUI);
				this.setGodStatus(data.open_blessing);
				// Existing items are destroyed first so the rebuild does not duplicate them.
				this.clearSybom<HoroscopeItem>(listHoroscopes);
				createHoroscopeItem(list);
				PlayerManager.instance.Player.InitGold((int)data.gold);
				PlayerManager.instance.Player.InitGem((int)data.gem);
				gold = (int)data.gold;
				gem = (int)data.gem;
				vipTimes = data.vip_times;
				PlayerGold.text = gold.ToString();
				PlayerGem.text = gem.ToString();
				this.isStart = true;
				this.NoClickPanel.SetActive(false);
				clearPopClick();
				refreshVipTimes();
			}
		}
		else if(evt is SendBlessOnceEvent || evt is SendBlessVipEvent)
		{
			// Both bless replies carry the same data type, so one block below handles either
			// success.
			SendBlessOnceEvent.BlessData bdata = null;
		
			if(evt is SendBlessOnceEvent)
			{
				SendBlessOnceEvent isEvent = evt as SendBlessOnceEvent;
				// Codes that call sendGetBlessingData leave the mask shown, because that request
				// shows it again and the full reply hides it after the grid is rebuilt.
				if(isEvent.Data.code == 0)
				{
					bdata = isEvent.Data;
				}
				else if(isEvent.Data.code == -30005)
				{
					this.isShowMask(false);
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_RES, Color.red, 2f);
				}
				else if(isEvent.Data.code == -30001)
				{
					//类型不存在
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30002)
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_BAG_ENOUGH, Color.red, 2f);
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30003)
				{
					//类型不存在
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30010)
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_VIP_TIMES, Color.red, 2f);
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30011)
				{
					//职业等级过低
					this.isShowMask(false);
				}
				else
				{
					this.isShowMask(false);
				}
			}
			else
			{
				SendBlessVipEvent isEvent = evt as SendBlessVipEvent;
				if(isEvent.Data.code == 0)
				{
					bdata = isEvent.Data;
				}
				else if(isEvent.Data.code == -30005)
				{
					this.isShowMask(false);
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_RES, Color.red, 2f);
				}
				else if(isEvent.Data.code == -30002)
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_BAG_ENOUGH, Color.red, 2f);
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30003)
				{
					//类型不存在
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30011)
				{
					//职业等级过低
					this.isShowMask(false);
				}
				else
				{
					this.isShowMask(false);
				}
			}

			// On success the mask is not hidden here; createHoroscopeItemAsync hides it after the
			// last new item spawns.
			if(bdata != null)
			{
				gold = (int)bdata.gold;
				PlayerManager.instance.Player.InitGold((int)bdata.gold);
				PlayerGold.text = PlayerManager.instance.Player.GetGold().ToString();
				BlessingItemManager.Instance.SaveItem(bdata.items, BlessingItemManager.ItemPlace.OnUI);
				createHoroscopeItem(bdata.items);
				this.setGodStatus(bdata.open_blessing);
				// Lowered by the number of items returned, e.g. vipTimes 20 and 5 items gives 15;
				// a single bless lowers it too.
				vipTimes -= bdata.items.Count;
				refreshVipTimes();
			}
		}
		else if(evt is SendSellOnceEvent || evt is SendSellLowsEvent)
		{
			// Sell-one and sell-lows replies share one data type; only sell-one re-requests state,
			// on -30004.
			SendSellOnceEvent.BlessSellOnceData sdata = null;
			if(evt is SendSellOnceEvent)
			{
				SendSellOnceEvent isEvent = evt as SendSellOnceEvent;
				if(isEvent.Data.code == 0)
				{
					sdata = isEvent.Data;
				}
				else if(isEvent.Data.code == -30004)
				{
					sendGetBlessingData();
				}
			}
			else
			{
				SendSellLowsEvent isEvent = evt as SendSellLowsEvent;
				if(isEvent.Data.code == 0)
				{
					sdata = isEvent.Data;
				}
			}

			if(sdata != null)
			{
				gold = (int)sdata.gold;
				PlayerManager.instance.Player.InitGold((int)sdata.gold);
				PlayerGold.text = PlayerManager.instance.Player.GetGold().ToString();
				BlessingItemManager.Instance.RemoveItem(sdata.items, BlessingItemManager.ItemPlace.OnUI);
				// Removes the sold items from the manager first, then destroys their grid objects.
				this.sellHoroscope(sdata.items);
			}
		}
		else if(evt is SendToBagOnceEvent || evt is SendToBagHighsEvent)
		{
			// To-bag replies share one data type; any failed pick-all reply triggers a full state
			// request.
			SendToBagOnceEvent.ToBagOnceData sdata = null;
			if(evt is SendToBagOnceEvent)
			{
				SendToBagOnceEvent isEvent = evt as SendToBagOnceEvent;
				if(isEvent.Data.code == 0)
				{
					sdata = isEvent.Data;
				}
				else if(isEvent.Data.code == -30002)
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_BAG_ENOUGH, Color.red, 2f);
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30004)
				{
					//列表不存在
					sendGetBlessingData();
				}
				else if(isEvent.Data.code == -30007)
				{
					sendGetBlessingData();
				}

			}
			else
			{
				SendToBagHighsEvent isEvent = evt as SendToBagHighsEvent;
				if(isEvent.Data.code == 0)
				{
					sdata = isEvent.Data;
				}
				else
				{
					sendGetBlessingData();
				}
				
			}

			if(sdata != null)
			{
				// An empty success only hides the mask; with items, the mask is hidden by move()
				// when the last flight ends.
				if(sdata.items.Count == 0)
				{
					this.isShowMask(false);
				}
				else
				{
					BlessingItemManager.Instance.RemoveItem(sdata.items, BlessingItemManager.ItemPlace.OnUI);
					// Clamped at zero, e.g. 3 free places and 5 items gives 0.
					this.freeBagSize = Mathf.Max(0, this.freeBagSize - sdata.items.Count);
					
					if(freeBagSize >= 0)
					{
						foreach(BlessingItemData bd in sdata.items)
						{
							// Each item starts flying toward BtnMingGe and is recorded as InBag.
							onPickUpHandler(bd);
							BlessingItemManager.Instance.SaveItem(bd, BlessingItemManager.ItemPlace.InBag);
						}
					}
				}

				PrefabGird.GetComponent<UIGrid>().repositionNow = true;
			}

		}
		else if(evt is SendBlessSummonEvent)
		{
			// A successful summon updates gem and the god buttons; gold and items are untouched.
			SendBlessSummonEvent isEvent = evt as SendBlessSummonEvent;
			if(isEvent.Data.code == 0)
			{
				SendBlessSummonEvent.BlessSummonData data = isEvent.Data;
				gem = (int)data.gem;
				PlayerManager.instance.Player.InitGem((int)data.gem);
				PlayerGem.text = PlayerManager.instance.Player.GetGem().ToString();
				this.setGodStatus(data.open_blessing);
			}
		}
		else if(evt is GetBlessBagEvent)
		{
			// Reply to the request sent by OnCloseClick: stores the bag, hero, army and building
			// items, then clears the UI, which ends the screen.
			GetBlessBagEvent getOneEvent = evt as GetBlessBagEvent;
			if(getOneEvent.Data.code == 0)
			{
				GetBlessBagEvent.BlessBagData data = getOneEvent.Data;
				BlessingItemManager.Instance.UpdateItem(data.player_bag, BlessingItemManager.ItemPlace.InBag);
				BlessingItemManager.Instance.UpdateItem(data.equip, BlessingItemManager.ItemPlace.InHero);
				BlessingItemManager.Instance.UpdateItem(data.army, BlessingItemManager.ItemPlace.InArmy);
				BlessingItemManager.Instance.UpdateItem(data.build, BlessingItemManager.ItemPlace.InBuilding);
				NewUIManager.Instance.ClearUI();
			}
		}

		return true;
	}

	private void OnDestroy()
	{
		if(NSSnsProxy.IsCreated)
			NSSnsProxy.Instance.removeListener(this);
	}

	//##### 交互 #####
	public void ClickVipBless()
	{
		// Same checks as onBlessOnceHandler, except the god is chosen automatically.
		if(vipTimes <= 0)
		{
			DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_VIP_TIMES, Color.red, 2f);
			return;
		}

		//判断雕纹位置是否都有东西
		if(!checkPlaceIsEnough(BlessingItemManager.ItemPlace.OnUI))
		{
			// The loop stops at the first closed god, so this ends as the last of the leading open
			// gods. Open, open, closed, open picks the second; if the first is closed it stays
			// null and nothing is sent.
			GodOfBlessing maxGodBtn = null;
			//找出所有开启的按钮中最值钱的一个
			foreach(GodOfBlessing god in listGods)
			{
				if(god.IsOpen)
				{
					maxGodBtn = god;
				}
				else
				{
					break;
				}
			}
			
			if(maxGodBtn != null)
			{
				//判断是否有足够的钱
				if(checkConditionIsOK(maxGodBtn.GodData, Resource.RESOURCE_Gold))
				{
					//发VIP请求
					sendBlessVip();
				}
				else
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_RES, Color.red, 2f);
				}
			}
		}
	}

	//一键捡起
	public void ClickPickUpAll()
	{
		sendBlessToBagHighs();
	}
	
	//一键出售
	public void ClickSaleAll()
	{
		sendBlessSellLows();
	}
	
	//进背包
	public void ClickGoBag()
	{
		// Stops any grid-spawning coroutine before the horoscope UI opens.
		StopAllCoroutines();
		HoroscopeUIRoot ui = NewUIManager.Instance.CreateNewUI(NewUIManager.NewUIType.TypeHoroscope) as HoroscopeUIRoot;
		if(ui != null)
		{
			ui.init(HoroscopeUIRoot.ModelType.Hero);
		}
	}
	
	/// <summary>
	/// Removes the listener and destroys all spawned objects; the lists become null, so any later
	/// handler call would need init again.
	/// </summary>
	public override void Close()
	{
		base.Close();

		//移除网络事件，清除数据
		if(NSSnsProxy.IsCreated)
			NSSnsProxy.Instance.removeListener(this);
		
		this.clearSybom<HoroscopeItem>(listHoroscopes);
		this.clearSybom<GodOfBlessing>(listGods);
		this.clearSybom<HoroscopeItem>(listMoveHoroscopes);
		this.clearSybom<HoroscopeItem>(listSellHoroscopes);
		
		listHoroscopes = null;
		listGods = null;
		listMoveHoroscopes = null;
		listSellHoroscopes = null;
		clearPopClick();
	}

	public void OnCloseClick()
	{
        // Restores the scene cameras saved in init and clears the static so the next init captures
        // them again.
        if (sSceneCameras != null)
        {
            CocUIUtility.ResetSceneCameras(sSceneCameras, true);
            sSceneCameras = null;
        }
        
    	StopAllCoroutines();
    	
		//推出时给他发请求，将装备装到装备栏
		sendBlessBag();
	}
	
	//##### 逻辑 #####
	
	//移动
	private void FixedUpdate()
	{
		// Runs move() only while a pick-up flight is in progress.
		if(isMoving)
		{
			move();
		}
	}

	private void createHoroscopeItem(List<BlessingItemData> listData)
	{
		// Items appear one at a time, 0.05 s apart.
		StartCoroutine(createHoroscopeItemAsync(listData, 0.05f));
	}
	
	private IEnumerator createHoroscopeItemAsync(List<BlessingItemData> lst, float delay)
	{
		// A null list skips straight to hiding the mask.
		if(lst != null)
		{
			UIGrid tGd = PrefabGird.GetComponent<UIGrid>();
			for(int i=0; i<lst.Count ;i++)
			{
				HoroscopeItem obj = (HoroscopeItem)Instantiate(HoroscopePrefab);
				obj.AddEventListener(HoroscopeItemEvent.CLICK, onClickHoroscopeHandler);
				obj.transform.SetParent(PrefabGird);
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.init(lst[i]);
				obj.SetBlessMask(false);
				obj.SetNameVisible(true);
				listHoroscopes.Add(obj);
				// Repositions after each spawn so the grid lays out as items arrive.
				tGd.repositionNow = true;
				yield return new WaitForSeconds(delay);
			}
		}
		
		isShowMask(false);
	}
	
	private void isShowMask(bool isShow)
	{
		// Skips a null mask and skips SetActive when the state already matches.
		if(ScreenMask != null && ScreenMask.activeSelf != isShow)
		{
			ScreenMask.SetActive(isShow);
		}
	}

	/// <summary>
	/// Each entry is a numeric string for the button at the same index; "0" means closed and any
	/// other value means open and is passed to SetGodEffect. Entries past the last button are
	/// ignored, and int.Parse throws on non-numeric text.
	/// </summary>
	private void setGodStatus(List<string> list)
	{
		if(list != null)
		{
			for(int i=0; i<list.Count; i++)
			{
				if(i < listGods.Count)
				{
					bool isOpen = int.Parse(list[i]) == 0 ? false : true;
					listGods[i].setStatus(isOpen);
					listGods[i].SetGodEffect(int.Parse(list[i]));
				}
			}
		}
	}
	
	//##### 网络逻辑 #####
	
	//获取初始化数据
	private void sendGetBlessingData()
	{
		// The mask stays up until the reply rebuilds the grid.
		this.isShowMask(true);
		GetBlessingDataEvent evt = new GetBlessingDataEvent();
		evt.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	//祈祷一次
	private void sendBlessOnce(Conf.GodData data)
	{
		this.isShowMask(true);
		SendBlessOnceEvent evt = new SendBlessOnceEvent();
		evt.SetRequestData((int)data.rank);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	//VIP祈祷
	private void sendBlessVip()
	{
		this.isShowMask(true);
		SendBlessVipEvent evt = new SendBlessVipEvent();
		evt.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	//一键出售较差的
	private void sendBlessSellLows()
	{
		// Unlike other requests, selling shows no mask.
		SendSellLowsEvent evt = new SendSellLowsEvent();
		evt.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	//卖一个
	private void sendBlessSellOnce(NewBaseEvent evt)
	{
		// The popup's current item supplies the guid; the popup is then destroyed.
		string item_guid = (evt.target as PopClickHoroscope).Item.Data.item_guid;
		
		SendSellOnceEvent nEvt = new SendSellOnceEvent();
		nEvt.SetRequestData(new List<string>(){item_guid});
		NSSnsProxy.Instance.addToSendQueue(nEvt);
		clearPopClick();
	}
	
	//一键捡起
	private void sendBlessToBagHighs()
	{
		// checkPlaceIsEnough returns true when the bag is full and shows its own tip, so no
		// request is sent.
		if(checkPlaceIsEnough(BlessingItemManager.ItemPlace.InBag))
		{
			return;
		}
		
		SendToBagHighsEvent evt = new SendToBagHighsEvent();
		evt.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(evt);
		this.isShowMask(true);
	}

	//捡起一个
	private void sendBlessToBagOnce(NewBaseEvent evt)
	{
		// The popup closes even when the bag is full.
		clearPopClick();
		if(checkPlaceIsEnough(BlessingItemManager.ItemPlace.InBag))
		{
			return;
		}
		
		string item_guid = (evt.target as PopClickHoroscope).Item.Data.item_guid;
		SendToBagOnceEvent nEvt = new SendToBagOnceEvent();
		nEvt.SetRequestData(new List<string>(){item_guid});
		NSSnsProxy.Instance.addToSendQueue(nEvt);
		this.isShowMask(true);
	}

	//购买希望之星 
	private void sendBlessSummon(int gem, bool noTip)
	{
		// The no-tip choice is stored before the gem check, so it sticks even when the purchase is
		// refused.
		mNoGemTip = noTip;
		// Compares cached gem (this.gem) with the price passed in as gem.
		if(this.gem >= gem)
		{
			SendBlessSummonEvent evt = new SendBlessSummonEvent();
			evt.SetRequestData();
			NSSnsProxy.Instance.addToSendQueue(evt);
		}
		else
		{
			DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_SUMMON_NO_RES, Color.red, 2f);
		}
	}
	
	//携带雕纹
	private void sendBlessBag()
	{
		GetBlessBagEvent evt = new GetBlessBagEvent();
		evt.SetRequestData();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}

	
	private void closePopClickPanel(NewBaseEvent evt)
	{
		clearPopClick();
	}

	//刷新VIP次数
	private void refreshVipTimes()
	{
		string show = string.Empty;
		// The display cap comes from the VIP entry looked up with 13; a missing entry would throw
		// here.
		BleesingConfigManager.BlessingVipData vdata = BaseConf<BleesingConfigManager>.Instance.GetVipData(13);
		int max = vdata.time;
		
		// Counts above the cap show as the cap plus "+", e.g. cap 10 and vipTimes 12 show "10+".
		if (this.vipTimes > max)
		{
			show = max + "+";
		}
		else
		{
			show = this.vipTimes.ToString();
		}
		
		TxtVipTime.text = string.Format(this.baseVipTimes, show);
	}
	
	//点击祈祷一次事件
	private void onBlessOnceHandler(NewBaseEvent evt)
	{
		// Each bless needs at least one VIP time left, even a regular single bless.
		if(vipTimes <= 0)
		{
			DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_VIP_TIMES, Color.red, 2f);
			return;
		}
		
		//判断雕纹位置是否都有东西
		if(!checkPlaceIsEnough(BlessingItemManager.ItemPlace.OnUI))
		{
			// The clicked button's own price decides whether gold is enough.
			GodOfBlessing btn = evt.target as GodOfBlessing;
			//判断是否有足够的钱
			if(checkConditionIsOK(btn.GodData, Resource.RESOURCE_Gold))
			{
				sendBlessOnce(btn.GodData);
			}
			else
			{
				DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_NO_RES, Color.red, 2f);
			}
		}
	}
	
	//点击购买希望之星事件
	private void onSummonHandler(NewBaseEvent evt)
	{
		//弹窗提示信息~
		string showNum = (evt.target as GodOfBlessing).GodData.sale2.ToString();
		string msg = string.Format(Conf.LangMappingKeys.MSG_BLESS_SUMMON_MSG, showNum);
		
		// The price is parsed back from its string form and used both for the direct send and the
		// popup.
		int num = int.Parse(showNum);
		if(mNoGemTip)
		{
			sendBlessSummon(num, mNoGemTip);
		}
		else
		{
			// The popup receives sendBlessSummon as its callback and sends the request only
			// through it.
			PopBlessTip tip = Instantiate(PopTip);
			tip.transform.SetParent(transform);
			tip.transform.localScale = Vector3.one;
			tip.transform.localPosition = Vector3.zero;
			//注册发送请求的方法
			tip.init(sendBlessSummon, int.Parse(showNum), Conf.LangMappingKeys.MSG_BLESS_SUMMON_TITLE, msg);
		}
	}
	
	//点击雕纹
	private void onClickHoroscopeHandler(NewBaseEvent evt)
	{
		// Reuses one popup, created on first click and destroyed by clearPopClick.
		if(popClickPanel == null)
		{
			popClickPanel = Instantiate(PopClickUI);
			popClickPanel.AddEventListener(HoroscopeItemEvent.SELL, sendBlessSellOnce);
			popClickPanel.AddEventListener(HoroscopeItemEvent.PICK_UP, sendBlessToBagOnce);
			popClickPanel.AddEventListener(HoroscopeItemEvent.CLICK_BG, closePopClickPanel);
			popClickPanel.transform.SetParent(transform);
			popClickPanel.transform.localScale = Vector3.one;
		}
		// The popup moves to the clicked item and is rebound to it.
		popClickPanel.transform.position = evt.target.transform.position;
		popClickPanel.init(evt.target as HoroscopeItem);
	}
	
	//捡起雕纹
	private void onPickUpHandler(BlessingItemData data)
	{
		// Finds the grid item with the same guid; items with no match are ignored.
		foreach(HoroscopeItem hi in listHoroscopes)
		{
			if(string.Equals(hi.Data.item_guid, data.item_guid))
			{
				// Scale and world position are saved before reparenting so the item does not jump
				// when leaving the grid.
				Vector3 to = hi.transform.localScale;
				Vector3 copy = hi.transform.position;
				hi.transform.SetParent(transform);
				hi.transform.localScale = to;
				hi.transform.position = copy;
				//拉飞脚本
				hi.SetMove(transform.InverseTransformPoint(BtnMingGe.position));
				hi.SetNameVisible(false);
				listMoveHoroscopes.Add(hi);
				// Removing inside foreach is allowed only because the loop breaks right after.
				listHoroscopes.Remove(hi);
				
				// The first flight turns on movement and blocks input until move() ends it.
				if(!isMoving)
				{
					isMoving = true;
					NoClickPanel.SetActive(true);
				}
				break;
			}
		}
	}
	
	//出售雕纹
	private void sellHoroscope(List<BlessingItemData> listDatas)
	{
		foreach(BlessingItemData data in listDatas)
		{
			foreach(HoroscopeItem hi in listHoroscopes)
			{
				// Matches by guid; break is needed because the list changed inside the foreach.
				if(string.Equals(hi.Data.item_guid, data.item_guid))
				{
					listHoroscopes.Remove(hi);
					hi.SetNameVisible(false);
					hi.transform.SetParent(transform);
					hi.RemoveEventListeners();
					Destroy(hi.gameObject);
					break;
				}
			}
		}
		PrefabGird.GetComponent<UIGrid>().repositionNow = true;
	}
	
	private void move()
	{
		// Runs backward so RemoveAt does not shift the items still to be visited.
		for(int i=listMoveHoroscopes.Count-1;i>=0;i--)
		{
			HoroscopeItem hi = listMoveHoroscopes[i];
			if(hi.IsMoveOver)
			{
				listMoveHoroscopes.RemoveAt(i);
				hi.RemoveEventListeners();
				hi.Clear();
				Destroy(hi.gameObject);
			}
			else
			{
				hi.Move();
			}
		}
		
		// When the last flight ends, movement stops and the input block and mask are lifted.
		if(listMoveHoroscopes.Count == 0 && isMoving)
		{
			isMoving = false;
			this.NoClickPanel.SetActive(false);
			isShowMask(false);
		}
	}

	//判断雕纹位置是否有物品
	private bool checkPlaceIsEnough(BlessingItemManager.ItemPlace type)
	{
		// Returns true when the place is full and pushes a tip; places other than OnUI and InBag
		// always return false.
		bool result = false;

		if(type == BlessingItemManager.ItemPlace.OnUI)
		{
			if(BlessingItemManager.Instance.GetAppointItems(type).Count >= this.maxSize)
			{
				result = true;
				DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_UI_ENOUGH, Color.red, 2f);
			}
		}
		else if(type == BlessingItemManager.ItemPlace.InBag)
		{
			if(freeBagSize <= 0)
			{
				result = true;
				DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BLESS_BAG_ENOUGH, Color.red, 2f);
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Gold is checked against sale, diamonds against sale2; any other resource gives false.
	/// </summary>
	private bool checkConditionIsOK(GodData godData, Resource resType)
	{
		bool result = false;
		if(resType == Resource.RESOURCE_Gold)
		{
			if(this.gold >= godData.sale)
			{
				result = true;
			}
		}
		else if(resType == Resource.RESOURCE_Diamond)
		{
			if(this.gem >= godData.sale2)
			{
				result = true;
			}
		}
		return result;
	}
	
	private void clearPopClick()
	{
		if(popClickPanel != null)
		{
			popClickPanel.RemoveEventListeners();
			Destroy(popClickPanel.gameObject);
			popClickPanel = null;
		}
	}
	
	/// <summary>
	/// Maps a quality value to a text color; Yellow and Eat share one color, and unknown values
	/// stay white.
	/// </summary>
	public static Color GetBlessingColor(int quality)
	{
		Color mColor = Color.white;
		switch((HoroscopeComposeSetting.SettingType)quality)
		{
		case HoroscopeComposeSetting.SettingType.Green:
			mColor = new Color(50f/255f, 178f/255f, 37f/255f);
			break;
		case HoroscopeComposeSetting.SettingType.Blue:
			mColor = new Color(4f/255f, 130f/255f, 1f);
			break;
		case HoroscopeComposeSetting.SettingType.Purple:
			mColor = new Color(212f/255f, 24f/255f, 1f);
			break;
		case HoroscopeComposeSetting.SettingType.Yellow:
			mColor = new Color(236f/255f, 174f/255f, 10f/255f);
			break;
		case HoroscopeComposeSetting.SettingType.Eat:
			mColor = new Color(236f/255f, 174f/255f, 10f/255f);
			break;
		default:
			break;
		}
		
		return mColor;
	}
	
	public static string GetBlessingLevelVal(BlessingItemData dt)
	{
		return GetBlessingLevelVal(dt.item_code, (int)dt.level);
	}
	
	/// <summary>
	/// Looks up the item's config and fills the "BS_Info_" string for its ID with the value at the
	/// given level.
	/// </summary>
	public static string GetBlessingLevelVal(string item_code, int lv)
	{
		BlessingData hs = BaseConf<BleesingConfigManager>.Instance.GetHoroscopeData(item_code);
		string langStr = Conf.LangMappingKeys.GetString("BS_Info_"+hs.ID);
		return string.Format(langStr, hs.GetLevelVal(lv));
	}
}
