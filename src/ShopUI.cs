/*
 * Drives the shop screen: a first-level category menu and a second-level panel whose cards
 * ShopItemDatabase builds over time into one shared grid. Init fills the resource labels, opens
 * the screen and returns to the first menu. Each category click goes through Goto2ndMenu, which
 * hides other categories' card lists, lays out the grid and starts a new creation process kept in
 * mDCCProcessShop. The VIP tab requests its items from the server, flattens the reply into a
 * custom list and schedules timed reloads, and its overlay has a refresh button that pays for a
 * new set. While the shop is open, cameras that could draw through it are disabled, and closing
 * restores them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Conf;
using SgJson;

public class ShopUI : CocUIBase
{
    public GameObject m_ReturnBtn;
    public ReplaceShopBackground m_ReplaceShopBackground;
    public UILabel m_TitleText;
    public GameObject m_1ndMenuRoot;
    public GameObject m_2ndMenuRoot;
    public GameObject m_2ndMenuItemsRootPanel;
    public UIGrid m_2ndMenuItemsGrid;
    public UILabel m_DiamondCount;
    public UILabel m_GoldCount;
    public UILabel m_FoodCount;
    public UILabel m_IronCount;

    public ShopItemCard_Building m_ShopItemCardBuildingPrefab;
    public ShopItemCard_Other m_ShopItemCardOtherPrefab;
    public ShopItemCard_Treasure m_ShopItemCardTreasurePrefab;

    //列印的地方都不考慮因為不需要直接靜態配置
    public int ShopItemLines = 2;
    /// <summary>
    /// Grid layout applied by Goto2ndMenu. Non-treasure categories use ShopItemLines cards per line
    /// in 350x300 cells at ItemGridPos. Treasure uses shopTreasureLines per line in 620x200 cells
    /// at TreasureGridPos.
    /// </summary>
    public int shopTreasureLines = 3;
    public Vector2 ShopItemCell = new Vector2(350, 300);
    public Vector2 ShopTreasureCell = new Vector2(620, 200);
    public Vector3 ItemGridPos = new Vector3(-435, 150, 0);
    public Vector3 TreasureGridPos = new Vector3(-435, 200, 0);

    /// <summary>
    /// One card list per card family. GetEnableCardsByCategory picks the list a category fills, and
    /// several categories share a list; for example, Defenses, Resources, Army and Decorations all
    /// use the building list.
    /// </summary>
    List<ShopItemCard> mShopItemCards_Building = new List<ShopItemCard>();
    List<ShopItemCard> mShopItemCards_Other = new List<ShopItemCard>();
    List<ShopItemCard> mShopItemCards_Treasure = new List<ShopItemCard>();
    List<ShopItemCard> mShopItemCards_VipItem = new List<ShopItemCard>();
    /// <summary>
    /// Cameras switched off by OnOpenComplete, kept so that OnClose re-enables exactly those and no
    /// others.
    /// </summary>
    List<Camera> mDisabledCameras = new List<Camera>();
    /// <summary>
    /// Handle of the running card creation. It is stopped when the category changes or the screen
    /// closes, so an old category cannot keep adding cards.
    /// </summary>
    DeferredCardsCreator.IProcess mDCCProcessShop;
    GameObject mVipShopUIRoot = null;
    UIEventListener mBtnRefresh = null;
    UISprite sprIcon = null;
    UILabel txtPrice = null;
    /// <summary>
    /// Resource type and amount the VIP refresh button costs. SetVipRefreshUI sets them from the
    /// server reply, and OnRefreshClick checks them.
    /// </summary>
    Resource mReqRes = Resource.RESOURCE_Diamond;
    CryptoIntVar mReqNum = 0;
    /// <summary>
    /// True while a paid refresh request is in flight, which blocks duplicate requests until the
    /// reply arrives. LoadVipItems also resets it.
    /// </summary>
    bool mRefreshProcessing = false;
    const string cVipUIName = "UIVipShop";

    public class RefreshStatus
    {
        public int refresh_count;
        public ServerResData refresh_price;
        public int nextRefreshTime;
    }

    public class VipItemList
    {
        public int vip_shop_index;
        public int next_refresh_time;
        public List<VipShopItemConf> item_list;

        /// <summary>
        /// Copies the group's shop index and next refresh time into every item, so each
        /// VipShopItemConf carries its group's values after parsing. A null list is left untouched.
        /// </summary>
        public void SetRefreshTimes()
        {
            if (item_list == null)
            {
                return;
            }

            for (int i = 0; i < item_list.Count; ++i)
            {
                item_list[i].ShopIndex = vip_shop_index;
                item_list[i].RefreshTime = this.next_refresh_time;
            }
        }
    }

    public class ServerVipItemData
    {
        public int code;
        public List<ShopUI.VipItemList> items;
        public ShopUI.RefreshStatus refresh_status;

        /// <summary>
        /// Stamps refresh data into every group. The event Data getters call this once, right after
        /// parsing.
        /// </summary>
        public void SetRefreshTimes()
        {
            if (items == null)
            {
                return;
            }

            for (int i = 0; i < items.Count; ++i)
            {
                items[i].SetRefreshTimes();
            }
        }
    }

    public class GetVipShopItemsEvent : NSSnsEvent
    {
        private const string api_name = "newshop.getVipItem";
        /// <summary>
        /// Parsed from RecvData on the first read and cached, with refresh times stamped at that
        /// moment. Later reads return the same object.
        /// </summary>
        public ServerVipItemData Data
        {
            get
            {
                if (mData == null)
                {
                    mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<ShopUI.ServerVipItemData>(RecvData);
                    mData.SetRefreshTimes();
                }
                return mData;
            }
        }

        ServerVipItemData mData;
    }

    public class GetVipShopRefreshEvent : NSSnsEvent
    {
        private const string api_name = "newshop.refreshVipItem";
        /// <summary>
        /// The refresh reply adds res to the item reply, and OnVipShopRefreshReceived passes it to
        /// the player's SyncServerData.
        /// </summary>
        public class ServerVipRefreshData : ServerVipItemData
        {
            public ServerResData res;
        }
        public ServerVipRefreshData Data
        {
            get
            {
                if (mData == null)
                {
                    mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerVipRefreshData>(RecvData);
                    mData.SetRefreshTimes();
                }
                return mData;
            }
        }

        ServerVipRefreshData mData;
    }

    /// <summary>
    /// Reads the active player's gem, gold, food and iron and forwards them to the four-value
    /// overload.
    /// </summary>
    public void Init()
    {
        PlayerData pd = PlayerManager.instance.Player;
		Init(pd.GetGem(), pd.GetGold(), pd.GetFood(), pd.GetIron());
    }

	/// <summary>
	/// The labels are filled before opening, and OnReturnClick then shows the first-level menu, so
	/// Init always lands on the category list.
	/// </summary>
	public void Init(int diamond, int gold, int food, int iron)
	{
		SetResource(diamond, gold, food, iron);
        Open(true);
        m_ReplaceShopBackground.Replace();
        OnReturnClick();
	}

    protected override void OnOpenComplete()
    {
        // 因為這個畫面會從建築物中間開啟，因此建築物會是被UIWOE的相機畫到 (因為他畫到這個cullingMask的話 建築物會穿過商店介面畫出來)
        // 這邊的做法是先把介面可能會是互相穿透的地方的相機都關掉，當這個畫面恢復相機都打開。
        int hackMask = 6144;
        // Only enabled cameras whose culling mask shares no bit with hackMask are switched off and
        // recorded. Cameras that were already disabled stay out of the list, so OnClose does not
        // turn them on.
        Camera[] cameras = Camera.allCameras;
        foreach (Camera cam in cameras)
        {
            if (cam.enabled)
            {
                if ((cam.cullingMask & hackMask) == 0)
                {
                    cam.enabled = false;
                    mDisabledCameras.Add(cam);
                }
            }
        }
    }

    /// <summary>
    /// Tears down what the screen built. It destroys the cards in all four lists, re-enables the
    /// cameras recorded at open, and stops any card creation still running.
    /// </summary>
    protected override void OnClose()
    {
        foreach (ShopItemCard item in mShopItemCards_Building)
		{
			Destroy(item.gameObject);
		}
		mShopItemCards_Building.Clear();

		foreach (ShopItemCard item in mShopItemCards_Other)
		{
			Destroy(item.gameObject);
		}
		mShopItemCards_Other.Clear();

		foreach (ShopItemCard item in mShopItemCards_Treasure)
		{
			Destroy(item.gameObject);
		}
		mShopItemCards_Treasure.Clear();
		
		foreach (ShopItemCard item in mShopItemCards_VipItem)
		{
			Destroy(item.gameObject);
		}
		mShopItemCards_VipItem.Clear();

        foreach (Camera cam in mDisabledCameras)
        {
            cam.enabled = true;
        }
        mDisabledCameras.Clear();

        if (null != mDCCProcessShop)
        {
            mDCCProcessShop.Stop();
            mDCCProcessShop = null;
		}
    }

    /// <summary>
    /// The VIP overlay is only deactivated, not destroyed, so AddVipShopUI can reactivate the same
    /// instance next time.
    /// </summary>
    public void OnCloseClick()
    {
		HideVipShopUI();
		Close(false);
    }

    public void OnReturnClick()
    {
        Goto2ndMenu(CategroySk.Shop);
    }

    public void OnTreasureClick()
    {
        Goto2ndMenu(CategroySk.Treasure);
    }

    public void OnResourcesClick()
    {
        Goto2ndMenu(CategroySk.Resources);
    }

    public void OnShieldClick()
    {
        Goto2ndMenu(CategroySk.Shield);
    }

    public void OnHeroAndEquipmentClick()
    {
        Goto2ndMenu(CategroySk.HeroAndEquipment);
    }

    public void OnArmyClick()
    {
        Goto2ndMenu(CategroySk.Army);
    }

    public void OnDefensesClick()
    {
        Goto2ndMenu(CategroySk.Defenses);
    }

    public void OnDecorationsClick()
    {
        Goto2ndMenu(CategroySk.Decorations);
	}

	/// <summary>
	/// Shows the empty VIP panel at once, queues the item request, and creates or reactivates the
	/// overlay with the refresh button. The cards appear only when OnVipShopItemsReceived handles
	/// the reply.
	/// </summary>
	public void OnVipShopClick()
	{
		Set2ndMenu(CategroySk.VipShop);
		LoadVipItems();
		AddVipShopUI();
	}

    /// <summary>
    /// A member's ToString is used both as the title lookup key and as the category name passed to
    /// ShopItemDatabase, so renaming a member changes both lookups.
    /// </summary>
    public enum CategroySk
    {
        Defenses,
        Resources,
        Army,
        Decorations,
        Treasure,
        Fight,
        Shield,
        HeroAndEquipment,
		Shop,
		VipShop
    }

	/// <summary>
	/// Switches the visible menu without building cards. Shop shows the first-level menu. Any other
	/// category shows the second-level panel, with the return button hidden only for VipShop, and
	/// activates only that category's card list. Unfinished card creation is stopped first, and the
	/// build scene selection is cancelled in every case.
	/// </summary>
	void Set2ndMenu(CategroySk catalog)
	{
		m_TitleText.text = CocUIUtility.ConvertShopCatalog(catalog.ToString());

		// 暫時停止上個分類還沒卡完的牌。
		if (null != mDCCProcessShop)
		{
			mDCCProcessShop.Stop();
			mDCCProcessShop = null;
		}

		if (catalog == CategroySk.Shop)
		{
			m_1ndMenuRoot.SetActive(true);
			m_2ndMenuRoot.SetActive(false);
			m_2ndMenuItemsRootPanel.SetActive(false);
		}
		else
		{
			m_1ndMenuRoot.SetActive(false);
			m_2ndMenuRoot.SetActive(true);
			m_2ndMenuItemsRootPanel.SetActive(true);

            m_2ndMenuItemsRootPanel.SetActive(true);
            if (catalog == CategroySk.VipShop)
            {
                m_ReturnBtn.SetActive(false);
            }
            else
            {
                m_ReturnBtn.SetActive(true);
            }

			List<ShopItemCard> enableCards = GetEnableCardsByCategory(catalog);
			ShopItemCard shopItemCard = GetCardPrefabByCategory(catalog);

			SetCardsVisible(enableCards, mShopItemCards_Building);
			SetCardsVisible(enableCards, mShopItemCards_Other);
			SetCardsVisible(enableCards, mShopItemCards_Treasure);
			SetCardsVisible(enableCards, mShopItemCards_VipItem);
        }

        WOECamera.instance.buildSceneManager.CancelSelect();
	}

	/// <summary>
	/// Builds cards after Set2ndMenu, returning early for Shop, which has no cards. The grid is
	/// reset to the item layout on every call and switched to the treasure layout only for
	/// Treasure. A given items list, as on the VIP path, is used as is; otherwise ShopItemDatabase
	/// looks items up by the category name.
	/// </summary>
	void Goto2ndMenu(CategroySk catalog, List<ShopItemDatabase.ItemBase> items = null)
	{
		Set2ndMenu(catalog);
		if (catalog == CategroySk.Shop)
		{
			return;
		}

		UIDraggablePanel draggablePanel = m_2ndMenuItemsRootPanel.GetComponent<UIDraggablePanel>();
        UIGrid grid = m_2ndMenuItemsGrid;
        grid.transform.localPosition = ItemGridPos;
        grid.maxPerLine = ShopItemLines;
        grid.cellWidth = ShopItemCell.x;
        grid.cellHeight = ShopItemCell.y;
        if (catalog == CategroySk.Treasure)
        {
            grid.transform.localPosition = TreasureGridPos;
            grid.maxPerLine = shopTreasureLines;
            grid.cellWidth = ShopTreasureCell.x;
            grid.cellHeight = ShopTreasureCell.y;
        }

        List<ShopItemCard> enableCards = GetEnableCardsByCategory(catalog);
        ShopItemCard shopItemCard = GetCardPrefabByCategory(catalog);

		if (items != null)
		{
			// 如果有使用自定義集合需求。
			mDCCProcessShop = ShopItemDatabase.RefreshItemCardObjects(enableCards, grid, items, shopItemCard, draggablePanel);
		}
		else
		{
			mDCCProcessShop = ShopItemDatabase.RefreshItemCardObjects(enableCards, grid, catalog.ToString(), shopItemCard, draggablePanel);
		}
	}

    void SetResource(int diamond, int gold, int food, int iron)
    {
        m_DiamondCount.text = diamond.ToString();
        m_GoldCount.text = gold.ToString();
        m_FoodCount.text = food.ToString();
        m_IronCount.text = iron.ToString();
    }

    /// <summary>
    /// Compares list references, not contents. Only the list that is the category's enabled list
    /// becomes active, and every card in the other lists is deactivated.
    /// </summary>
    void SetCardsVisible(List<ShopItemCard> enableCards, List<ShopItemCard> shopCards)
    {
        bool visible = false;
        if (enableCards == shopCards)
        {
            visible = true;
        }

        foreach (ShopItemCard shopItemCard in shopCards)
        {
            shopItemCard.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Refreshes the four resource labels from the player, then has each card in the other-cards
    /// list re-read its resources. Treasure cards are handled by ReInitTreasureCardsResource, which
    /// leaves the labels unchanged.
    /// </summary>
    public void ReInitOtherCardsResource()
    {
        if(mShopItemCards_Other == null)
        {
            return;
        }

        PlayerData pd = PlayerManager.instance.Player;
        SetResource(pd.GetGem(), pd.GetGold(), pd.GetFood(), pd.GetIron());

        foreach (ShopItemCard shopItemCard in mShopItemCards_Other)
        {
            shopItemCard.ReInitResource();
        }
    }

    public void ReInitTreasureCardsResource()
    {
        if (mShopItemCards_Treasure == null)
        {
            return;
        }

        foreach (ShopItemCard shopItemCard in mShopItemCards_Treasure)
        {
            shopItemCard.ReInitResource();
        }
    }

    public void OnFightClick()
    {
        Goto2ndMenu(CategroySk.Fight);
    }

	///////////////////VIP model/////////////////////
	void LoadVipItems()
	{
		// Clears the refresh guard, then queues the item request. The reply is handled by
		// OnVipShopItemsReceived.
		mRefreshProcessing = false;
		GetVipShopItemsEvent evt = new GetVipShopItemsEvent();

		evt.SetSnsDlg(OnVipShopItemsReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}

	/// <summary>
	/// Ignores events of other types and any reply carrying an error code. On success, the parsed
	/// data goes to SetVipShopData.
	/// </summary>
	void OnVipShopItemsReceived(NSSnsEvent evt)
	{
		if (!(evt is GetVipShopItemsEvent))
		{
			return;
        }

		GetVipShopItemsEvent getevent = evt as GetVipShopItemsEvent;
		if (getevent.code == NSSnsResponseCode.kNoError)
		{
			ServerVipItemData data = getevent.Data;

			SetVipShopData(data);
		}
	}

	/// <summary>
	/// Queues a paid refresh unless one is already pending. mRefreshProcessing stays true until
	/// OnVipShopRefreshReceived or LoadVipItems clears it.
	/// </summary>
	void LoadRefreshItems()
	{
		if (mRefreshProcessing)
		{
			return;
		}

		mRefreshProcessing = true;
		GetVipShopRefreshEvent evt = new GetVipShopRefreshEvent();

		evt.SetSnsDlg(OnVipShopRefreshReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}

	void OnVipShopRefreshReceived(NSSnsEvent evt)
	{
		if (!(evt is GetVipShopRefreshEvent))
        {
            return;
        }
        
		// The guard is cleared before the error check, so a failed refresh still lets the player
		// try again.
		mRefreshProcessing = false;
		GetVipShopRefreshEvent getevent = evt as GetVipShopRefreshEvent;
		if (getevent.code != NSSnsResponseCode.kNoError)
		{
			return;
		}

		// The old VIP cards are destroyed immediately, so the new set built by SetVipShopData does
		// not mix with them.
		ClearVipItems();

		GetVipShopRefreshEvent.ServerVipRefreshData data = getevent.Data;
		SetVipShopData(data);
		//resource
		PlayerManager.instance.Player.SyncServerData(data.res);

		// Looks up the ShopUI held by CocGameManager and refreshes its labels and other cards from
		// the synced player data.
		ShopUI shopUI = (CocGameManager.instance.ShopUI).GetComponent<ShopUI>();
		shopUI.ReInitOtherCardsResource();
	}

	/// <summary>
	/// Flattens every group's item_list into one list in group order, skipping groups without a
	/// list. For each group, the wait until its next refresh is its timestamp minus the current
	/// server time; for example, 1060 - 1000 = 60 starts a 60-second reload, while zero or less
	/// starts none. It then updates the refresh button and builds the cards through Goto2ndMenu's
	/// custom-list path.
	/// </summary>
	void SetVipShopData(ServerVipItemData dt)
	{
		List<ShopItemDatabase.ItemBase> newList = new List<ShopItemDatabase.ItemBase>();
		if (dt.items != null)
		{
			for (int i = 0; i < dt.items.Count; ++i)
			{
				if (dt.items[i].item_list == null)
				{
					continue;
				}

				for (int j = 0; j < dt.items[i].item_list.Count; ++j)
				{
					newList.Add(dt.items[i].item_list[j]);
				}

				int nextTime = dt.items[i].next_refresh_time - DalteRen.instance.GetIntServerTime();
				if (nextTime > 0)
				{
					StartCoroutine(OnNextAutoRefresh(nextTime));
				}
			}
		}
		SetVipRefreshUI(dt);

		Goto2ndMenu(CategroySk.VipShop, newList);
	}

    /// <summary>
    /// Stops pending auto-refresh coroutines, so a closed shop does not reload VIP items.
    /// </summary>
    protected override void OnCloseComplete()
    {
        base.OnCloseComplete();
        this.StopAllCoroutines();
    }

	/// <summary>
	/// After delay seconds, destroys the VIP cards and requests a fresh list. The final
	/// StopAllCoroutines also ends other groups' pending waits, and the new reply schedules fresh
	/// ones.
	/// </summary>
	IEnumerator OnNextAutoRefresh(float delay)
	{
		yield return new WaitForSeconds(delay);

		ClearVipItems();
		LoadVipItems();//更新vip item

		this.StopAllCoroutines();//在此無法執行下個回合，須執行完這回合的指令才可執行下回合
	}

	void ClearVipItems()
	{
		for (int i = 0; i < mShopItemCards_VipItem.Count; ++i)
		{
			DestroyImmediate(mShopItemCards_VipItem[i].gameObject);
		}
		mShopItemCards_VipItem.Clear();
	}

	/// <summary>
	/// Checks the player's stock of mReqRes against the negated price and requests a refresh only
	/// when that check passes. Otherwise nothing is sent.
	/// </summary>
	void OnRefreshClick(GameObject go)
	{
		bool enoughRes = WOECamera.instance.buildSceneManager.HasEnoughResource(mReqRes, -(int)mReqNum);
		if (enoughRes)
		{
			LoadRefreshItems();
		}
	}

	void HideVipShopUI()
	{
		if (null == mVipShopUIRoot)
		{
			return;
		}
		mVipShopUIRoot.SetActive(false);
	}

	/// <summary>
	/// Builds the overlay once from the UIVipShop resource and parents it under the background's
	/// top-left anchor with zero position and unit scale. It wires the uiRoot/btnRefresh child's
	/// click to OnRefreshClick, adding a UIEventListener if the button has none. Later calls only
	/// reactivate the overlay.
	/// </summary>
	void AddVipShopUI()
	{
		//開啟vip商店
		if (mVipShopUIRoot != null)
		{
			mVipShopUIRoot.SetActive(true);
			return;
		}

		GameObject src = Resources.Load<GameObject>(cVipUIName);
		mVipShopUIRoot = (GameObject)Instantiate(src);
		mVipShopUIRoot.transform.SetParent(m_ReplaceShopBackground.m_TopLeft);
		mVipShopUIRoot.transform.localPosition = Vector3.zero;
		mVipShopUIRoot.transform.localScale = Vector3.one;

		GameObject btn = mVipShopUIRoot.transform.FindChild("uiRoot/btnRefresh").gameObject;
		mBtnRefresh = btn.GetComponent<UIEventListener>();
		if (null == mBtnRefresh)
		{
			mBtnRefresh = btn.AddComponent<UIEventListener>();
		}
		mBtnRefresh.onClick = OnRefreshClick;
	}

	/// <summary>
	/// Caches the refresh button's icon and price widgets on first use, so mBtnRefresh must already
	/// be set by AddVipShopUI. The cost is the first positive amount in the order gem, iron, gold,
	/// oil, with oil shown as food; for example, gem 0 and iron 50 gives Iron and 50. When all four
	/// are zero, the button shows diamonds and 0.
	/// </summary>
	void SetVipRefreshUI(ServerVipItemData dt)
	{
		if (null == sprIcon)
		{
			Transform trnIcon = mBtnRefresh.transform.FindChild("icon");
			sprIcon = trnIcon.GetComponent<UISprite>();
		}
		if (null == txtPrice)
		{
			Transform trnPrice = mBtnRefresh.transform.FindChild("price");
			txtPrice = trnPrice.GetComponent<UILabel>();
		}

		if (dt.refresh_status.refresh_price.gem > 0)
		{
			mReqRes = Resource.RESOURCE_Diamond;
			mReqNum = dt.refresh_status.refresh_price.gem;
		}
		else if (dt.refresh_status.refresh_price.iron > 0)
		{
			mReqRes = Resource.RESOURCE_Iron;
			mReqNum = dt.refresh_status.refresh_price.iron;
		}
		else if (dt.refresh_status.refresh_price.gold > 0)
		{
			mReqRes = Resource.RESOURCE_Gold;
			mReqNum = dt.refresh_status.refresh_price.gold;
		}
		else if (dt.refresh_status.refresh_price.oil > 0)
		{
			mReqRes = Resource.RESOURCE_Food;
			mReqNum = dt.refresh_status.refresh_price.oil;
		}
		else
		{
			mReqRes = Resource.RESOURCE_Diamond;
			mReqNum = 0;
		}
		sprIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(mReqRes);
		txtPrice.text = mReqNum.ToString();
	}

	/// <summary>
	/// Maps a category to the card list it fills. Shop and any unlisted value fall back to the
	/// other-cards list.
	/// </summary>
	List<ShopItemCard> GetEnableCardsByCategory(CategroySk ctg)
	{
		List<ShopItemCard> enableCards = null;
		switch (ctg)
		{
			case CategroySk.Defenses:
			case CategroySk.Resources:
			case CategroySk.Army:
			case CategroySk.Decorations:
				enableCards = mShopItemCards_Building;
				break;
			case CategroySk.Treasure:
				enableCards = mShopItemCards_Treasure;
				break;
			case CategroySk.Fight:
			case CategroySk.Shield:
			case CategroySk.HeroAndEquipment:
				enableCards = mShopItemCards_Other;
				break;
			case CategroySk.VipShop:
				enableCards = mShopItemCards_VipItem;
				break;
			default:
				enableCards = mShopItemCards_Other;
				break;
		}

		return enableCards;
	}

	/// <summary>
	/// Picks the card prefab for a category. VipShop uses the other-card prefab but keeps its own
	/// list, and Shop or any unlisted value also gets the other-card prefab.
	/// </summary>
	ShopItemCard GetCardPrefabByCategory(CategroySk ctg)
	{
        ShopItemCard shopItemCard = null;
        switch (ctg)
        {
            case CategroySk.Defenses:
            case CategroySk.Resources:
            case CategroySk.Army:
            case CategroySk.Decorations:
                shopItemCard = m_ShopItemCardBuildingPrefab;
                break;
            case CategroySk.Treasure:
                shopItemCard = m_ShopItemCardTreasurePrefab;
                break;
            case CategroySk.Fight:
            case CategroySk.Shield:
            case CategroySk.HeroAndEquipment:
			case CategroySk.VipShop:
                shopItemCard = m_ShopItemCardOtherPrefab;
                break;
            default:
                shopItemCard = m_ShopItemCardOtherPrefab;
                break;
        }

		return shopItemCard;
	}
}
