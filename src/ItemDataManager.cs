/*
 * Holds the player's bag contents as one BagItemData and keeps it in step with server replies.
 * Requests go out through NSSnsProxy's send queue. snsReceived, subscribed in Start, dispatches
 * each reply on its runtime type. Depending on the type, it replaces the bag on a full load,
 * merges, adds or drops items by guid, updates player resources and heroes, or opens red packet
 * and shop popups. Local edits such as addItemToBag and removeItem change the items list directly,
 * and most of them report the touched item through onItemChanged. Nearly every member reads
 * mSelfData without a null check, so a load must have finished first.
 */
using System;
using System.Collections.Generic;
using SgJson;
using System.Collections;
using UnityEngine;
using Inv;
using Conf;

public class ItemDataManager : MonoBehaviour
{
    public Action onEquipmentChanged;
    /// <summary>
    /// Raised by usedItem after a successful InvUseItemEvent reply has been applied to the bag.
    /// </summary>
    public Action<InvUseItemEvent> onItemUsed;
    /// <summary>
    /// Callback for bag loads. getItemsFromServerByUID overwrites it, and it is invoked with 0 when
    /// an InvGetItemsEvent reply or login data is deserialized. It is never cleared, so later loads
    /// call it again.
    /// </summary>
    public Action<int> onLoadItemComplete;

    /// <summary>
    /// The current bag. It is null until a load reply or login data arrives, and each load replaces
    /// it wholesale instead of merging.
    /// </summary>
    private BagItemData mSelfData = null;
    /// <summary>
    /// Fired through NotifyChanged with the item that was added, updated or removed.
    /// </summary>
    public Action<Item> onItemChanged = null;

	private static ItemDataManager _instance = null;
	
	/// <summary>
	/// Resolved lazily through UISingletonManager on first access, but only once that manager
	/// exists; before then this returns null.
	/// </summary>
	public static ItemDataManager Instance {
		get {
			if (null == _instance && UISingletonManager.IsCreated)
				_instance = UISingletonManager.Instance.Singleton<ItemDataManager>();
			return _instance;
		}
	}

	/// <summary>
	/// Reports only whether an instance has already been resolved and, unlike Instance, never
	/// resolves one.
	/// </summary>
	public static bool IsCreated
	{
		get
		{
			if (null != _instance)
				return true;
			return false;
		}
	}

	#region build-in onEvent
    void Awake(){
        loadDataFromServer();
    }
    void Start(){
        // Makes JsonDataReflector build Items through deserializeCustomItem, so each record
        // becomes the concrete subtype named by its config. OnDestroy undoes both this
        // registration and the listener below.
        JsonDataReflector.Instance.RegisterCustomParser(typeof(Item), deserializeCustomItem);
        NSSnsProxy.SnsReceived e = snsReceived;
        NSSnsProxy.Instance.addListener(e, true);
	}

    void OnDestroy() {
        // The proxy is only touched if it already exists. Clearing _instance afterwards lets a
        // later Instance call resolve a new singleton.
        if (NSSnsProxy.IsCreated) {
            NSSnsProxy.Instance.removeListener(this);
        }
        
        JsonDataReflector.Instance.UnregisterCustomParser(typeof(Item));
        _instance = null;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Seconds left until next_decompose_ts, clamped at 0. With next_decompose_ts 1000 and a
    /// current stamp of 940 it returns 60, and once the stamp passes 1000 it returns 0. UnixStamp
    /// prefers server time, so this follows the server clock whenever DalteRen.instance exists.
    /// </summary>
    public int CountDown
    {
        get
        {
            int retVal = 0;

            int now = 0;
            now = UnixStamp(DateTime.Now);
            retVal = (int)mSelfData.next_decompose_ts - now;
            if (retVal < 0)
            {
                retVal = 0;
            }

            return retVal;
        }
    }

    public BagItemData SelfData
    {
        get { return mSelfData; }
        set { mSelfData = value; }
    }
    #endregion

	/// <summary>
	/// Merges one item from a server reply by guid. For a known guid, the reply's properties are
	/// copied onto the stored object, so references to it held elsewhere stay current, and the item
	/// is removed if the new stack is 0 or less. An unknown guid is appended only if its stack is
	/// positive, yet it is notified either way, so listeners can see an item with stack 0 that
	/// never entered the bag.
	/// </summary>
	public void setRecvItem(Item itRef)
	{
		int i=0;
		for(i=0;i<mSelfData.items.Count;i++)
		{
			if(itRef.item_guid == (mSelfData.items[i]).item_guid)
			{
				mSelfData.items[i].CopyProperties(itRef);
                if (itRef.stack <= 0)
                {
                    removeItem(itRef);
                }
                else
                {
                    NotifyChanged(mSelfData.items[i]);
                }
				return;
			}
		}
		if(itRef.stack > 0)
		{
			mSelfData.items.Add(itRef);
		}
		
		NotifyChanged(itRef);
	}
	
	public List<Item> MovedItems
	{
		get{
            List<Item> ret = null;
			// The list is created on the first iteration, so an empty bag yields null while a bag
			// with no moved items yields an empty list.
			foreach(Item it in mSelfData.items)
			{
                if(ret == null)
                    ret = new List<Item>();
				if(it.OpType == Item.CType.Moved)
					ret.Add(it);
			}

            return ret;
		}
	}

    public void loadDataFromServer()
	{
	}

    /// <summary>
    /// Searches searchData, or the current bag when none is given, so the same call can look into
    /// another BagItemData.
    /// </summary>
    public Item getItemByGuid(string item_guid, BagItemData searchData = null)
	{
        if (searchData == null)
        {
            searchData = mSelfData;
        }

        return searchData.getItemByGuid(item_guid);
	}

	public List<Item.Benefit> getEquipmentBenefits(string item_guid, BagItemData searchData = null)
	{
		Equipment eq = null;

        if (searchData == null)
        {
            searchData = mSelfData;
        }

        // The as cast makes a missing guid and a non-Equipment item both return null.
        eq = searchData.getItemByGuid(item_guid) as Equipment;
        if (eq == null)
        {
            return null;
        }
		
		return eq.Benefits;
	}

    public Item addItemToBagByCode(string item_code)
    {
        ItemConfig itCf = getItemConfigByCode(item_code);
        return addItemToBag(itCf);
    }

    /// <summary>
    /// Adds one unit locally; nothing is sent to the server. A stackable item with room absorbs it
    /// first: with max_stack 5 and an existing stack of 3, that item becomes 4 and is returned,
    /// without a change notification. Otherwise a new item with stack 1 takes the lowest free
    /// position from getEmptyCell. Null is returned when every capacity slot in place 0 is taken.
    /// </summary>
    public Item addItemToBag(ItemConfig itCf)
    {
        Item itComp = null;
        int emptyPos = -1;
        //search for vacancy.

        itComp = getUnfullItemRef(itCf);

        if (itComp != null)
        {
            itComp.stack += 1;
            return itComp;
        }

        emptyPos = getEmptyCell();
        if (emptyPos < 0)
        {
            Debug.Log("Bag is full.");
            return null;
        }

        itComp = newItemInstance(itCf, emptyPos);
        if (itComp != null)
        {
            mSelfData.items.Add(itComp);
            NotifyChanged(itComp);
        }
        return itComp;
    }

    /// <summary>
    /// The server's post-use copy of the item is applied (new stack, removal at 0) before
    /// onItemUsed runs, so handlers see the updated bag.
    /// </summary>
    private void usedItem(InvUseItemEvent uEvt)
    {
        removeItemWithCheck(uEvt.Data.item);

        if (onItemUsed != null)
        {
            onItemUsed(uEvt);
        }
    }

    /// <summary>
    /// The guid must be in the current bag, because the looked-up item is dereferenced without a
    /// check.
    /// </summary>
    public ItemConfig getItemConfigByGuid(string item_guid)
	{
        Item eq = getItemByGuid(item_guid);

        return getItemConfigByCode(eq.item_code);
	}
	
	public ItemConfig getItemConfigByCode(string item_code)
	{
        return Conf.ItemConfManager.Instance.getItemConfig(item_code);
	}

    /// <summary>
    /// Returns the items in the given place that are not of type T, in bag order. Place 0 is the
    /// place that isOccupied and EmptyCellNumber count against capacity.
    /// </summary>
    public List<Item> getExclusionCategories<T>(int place = 0) where T : Item
	{
        List<Item> retVal = null;

        retVal = new List<Item>();
		foreach(Item it in mSelfData.items)
		{
			if(place!=(int)it.place)
				continue;
			
			if(!(it is T))
			{
				retVal.Add(it);
			}
		}
		
		return retVal;
	}

    /// <summary>
    /// Complement of getExclusionCategories: the items in that place that are T or derive from it,
    /// in bag order.
    /// </summary>
    public List<Item> getCategories<T>(int place = 0) where T : Item
	{
        List<Item> retVal = null;

        retVal = new List<Item>();
        foreach (Item it in mSelfData.items)
		{
			if(place!=(int)it.place)
				continue;
			
			if(it is T)
			{
                retVal.Add(it);
			}
		}
		
		return retVal;
	}
	
    //search same item (equip/prop/material) 
    //by item_guid	(search from the guid)
    /// <summary>
    /// item_guid	(search from the guid)
    /// place	(same category)
    /// level	(0-????)
    /// </summary>
	public List<Item> getSameItemsByGuid(string item_guid, int place, int level)
	{
        // Passes the item's own guid so that the item itself is excluded from the matches.
        Item eq = getItemByGuid(item_guid);
        string item_code = eq.item_code;
        List<Item> ret = getSameItemsByCode(item_guid, item_code, place, level);
        return ret;
	}

    /// <summary>
    /// item_guid	(search from the guid)
    /// item_code	(search from the item code)
    /// place		(same category)
    /// level		(0-????)
    /// </summary>

    public List<Item> getSameItemsByCode(string item_guid, string item_code, int place = 0, int level = 0)
	{
		// Finds other items with the same code and place at the lowest level, from level up to the
		// quality's upgrade count, that has any match. The quality config is chosen by quality
		// and, for equipment, by is_artifact; otherwise -1 is used. Example: level 2 with 5
		// upgrade entries checks levels 2, 3, 4 and 5 in turn and stops at the first level that
		// matches. An empty list means no match in 2..5 or no quality config.
		int isArtifact = -1;
        List<Item> retVal = new List<Item>();
        // item_code must resolve to a config, because itCf.quality is read below without a null
        // check.
        ItemConfig itCf = Conf.ItemConfManager.Instance.getItemConfig(item_code);
		if(itCf is EquipmentConf)
		{
			isArtifact = (itCf as EquipmentConf).is_artifact;
		}

        NewQualityConf qconf = Conf.ItemConfManager.Instance.GetQualityConf(itCf.quality, isArtifact);

        if (qconf == null)
        {
            return retVal;
        }

        int maxLv = qconf.upgradeDatas.Count;
        // The bound is inclusive, so maxLv itself is searched too.
        for(int i = level;i<=maxLv;++i)
		{
			foreach(Item tmp in mSelfData.items)
			{
                if (item_guid == tmp.item_guid)
				    continue;

				if(place!=(int)tmp.place)
					continue;
				
				if(item_code!= tmp.item_code || i!=(int)tmp.level)
					continue;
				
                retVal.Add(tmp);
			
			}
			
            // Stops at the first level with any match, so higher levels are never mixed into the
            // result.
            if (retVal.Count > 0)
				break;
		}

        return retVal;
	}

    //search same item with target level
    //by item_guid	(search from the guid)
    /// <summary>
    /// item_guid	(search from the guid)
    /// item_code	(search from the item code)
    /// place		(same category)
    /// level		(0-????)
    /// </summary>
    public List<Item> GetSameItemsLevelByCode(string item_guid, string item_code, int place, int level)
    {
        // Uses the same filter as getSameItemsByCode, but only for exactly the given level with no
        // upward search. The quality config acts only as a gate: with none for the item's quality,
        // the result is empty.
        int isArtifact = -1;
        List<Item> retVal = new List<Item>();
        ItemConfig itCf = Conf.ItemConfManager.Instance.getItemConfig(item_code);
        if (itCf is EquipmentConf)
        {
            isArtifact = (itCf as EquipmentConf).is_artifact;
        }

        NewQualityConf qconf = Conf.ItemConfManager.Instance.GetQualityConf(itCf.quality, isArtifact);

        if (qconf == null)
        {
            return retVal;
        }
        int i = level;

        foreach (Item tmp in mSelfData.items)
        {
            if (item_guid == tmp.item_guid)
                continue;

            if (place != (int)tmp.place)
                continue;

            if (item_code != tmp.item_code || i != (int)tmp.level)
                continue;

            retVal.Add(tmp);

        }

        return retVal;
    }
	// 通过code找到itemRef
	public  Item GetFirstItemByCode(string item_code)
	{
		// Skips empty stacks and ignores place, so the first matching item in bag order is
		// returned from any place.
		foreach(Item tmp in mSelfData.items)
		{
			if(tmp.stack <= 0)
				continue;
			
			if(item_code == tmp.item_code)
				return tmp;
		}
        return null;
    }
	
	
	/// <summary>
	/// Plain sum of stack over the list; an empty list gives 0.
	/// </summary>
	public int getLeftNumber(List<Item> lst)
	{
		int retVal = 0;
		foreach(Item it in lst)
		{
			retVal += it.stack;
		}
		
		return retVal;
	}

    public int getLeftNumber(string itemCode)
    {
        List<Item> itLst = new List<Item>();
        foreach (Item it in mSelfData.items)
        {
            // Only place 0 stacks count. Two stacks of 3 and 4 in place 0 plus one in another
            // place give 7.
            if (0 == (int)it.place && itemCode == it.item_code)
                itLst.Add(it);
        }
        return getLeftNumber(itLst);
    }

    public void saveData()
    {
        ItemDataTester.saveData();
    }

    
    /// <summary>
    /// The guid must be in the bag. The result is null when the item's config is not a T.
    /// </summary>
    public T getCustomConfigByGuid<T>(string item_guid) where T: ItemConfig
    {
        Item eq = getItemByGuid(item_guid);
        return getCustomConfigByCode<T>(eq.item_code);
    }

    public T getCustomConfigByCode<T>(string item_code) where T: ItemConfig
    {
        ItemConfig itCf = getItemConfigByCode(item_code);
        T retVal = itCf as T;
        return retVal;
    }

    public UIItemRef createTemporaryUIItemRef(string item_code,GameObject rootGo, GameObject dragGo = null)
    {
        ItemConfig itCf = null;
        Item itRef = null;
        
        itCf = Conf.ItemConfManager.Instance.getItemConfig(item_code);
        // Builds a level 0 item with a fresh guid that is never added to the bag, only so a UI
        // slot can display this code.
        itRef = newDefaultItem(itCf, 0);
        return createTemporaryUIItemRef(itRef, rootGo, dragGo);
    }

    /// <summary>
    /// Without a drag parent the view is made non-draggable; with one, that parent is set for
    /// dragging. Unlike createUIItemRef, the view is also refreshed once here, and both reset it to
    /// the parent's origin at unit scale.
    /// </summary>
    public UIItemRef createTemporaryUIItemRef(Item itRef, GameObject rootGo, GameObject dragGo = null)
    {
        UIItemRef uiRef = null;
        uiRef = UnityEngine.Object.Instantiate(PrefabAssets.Instance.prefabUIItemRef);
        uiRef.itRef = itRef;
        if (null == dragGo)
        {
            uiRef.useDrag = false;
        }
        else
        {
            uiRef.setDragParent(dragGo);
        }
        uiRef.setParent(rootGo, true);
        uiRef.transform.localPosition = Vector3.zero;
        uiRef.transform.localScale = Vector3.one;
        uiRef.refresh(0);

        return uiRef;
    }
    
    public UIItemRef createUIItemRef(GameObject rootGo,GameObject dragGo,Item itRef)
    {
        UIItemRef uiRef = null;
        uiRef = UnityEngine.Object.Instantiate(PrefabAssets.Instance.prefabUIItemRef);
        uiRef.itRef = itRef;
        uiRef.setDragParent(dragGo);
        uiRef.setParent(rootGo, true);
        uiRef.transform.localPosition = Vector3.zero;
        uiRef.transform.localScale = Vector3.one;
        return uiRef;
    }
    /// <summary>
    /// Gets the sort U I cells.
    /// </summary>
    /// <returns>The sort U I cells.</returns>
    /// <param name="rootGo">Root go.</param>
    /// <param name="sorted">If set to <c>true</c> sorted.</param>
    public List<UICell> getSortUICells(GameObject rootGo, bool sorted = true)
    {
        // Takes only direct children of rootGo that carry a UICell, in hierarchy order, then
        // optionally orders them with UICell.sortCell.
        UICell itCell = null;
        List<UICell> gridCells = new List<UICell>();
        foreach (Transform child in rootGo.transform)
        {
            itCell = child.GetComponent<UICell>();
            if (null != itCell)
            {
                gridCells.Add(itCell);
            }
        }

        if (sorted)
        {
            gridCells.Sort(UICell.sortCell);
        }
        return gridCells;
    }

    /// <summary>
    /// True when every position from 0 to capacity-1 holds a place 0 item. It scans positions
    /// instead of counting items.
    /// </summary>
    public bool IsFull
    {
        get
        {
            int emptyPos = -1;
            emptyPos = getEmptyCell();
            if (emptyPos < 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Capacity minus the number of place 0 items; capacity 30 with 28 such items gives 2. Unlike
    /// getEmptyCell, this counts items rather than positions.
    /// </summary>
    public int EmptyCellNumber
    {
        get
        {
            int cnt = 0;
            foreach (Item it in mSelfData.items)
            {
                if ((int)it.place == 0)
                {
                    cnt++;
                }
            }

            return (int)mSelfData.capacity - cnt;
        }
    }

    #region private
    /// <summary>
    /// Returns the lowest free position, or -1. Each position check scans the whole item list, so
    /// the cost grows with capacity times item count.
    /// </summary>
    public int getEmptyCell()
    {
        int i = 0;
        for (i = 0; i < (int)mSelfData.capacity; i++)
        {
            if (false == isOccupied(i))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns null when the code has no config. The ItemConfig overload instead expects a config
    /// whose ItemType builds an Item.
    /// </summary>
    public Item newDefaultItem(string prop_code, int level = 0)
    {
        ItemConfig itCf = null;

        itCf = Conf.ItemConfManager.Instance.getItemConfig(prop_code);

        if (itCf == null)
        {
            return null;
        }

        return newDefaultItem(itCf, level);
    }

    /// <summary>
    /// The item gets position 0 and stack 1 and is not added to the bag.
    /// </summary>
    public Item newDefaultItem(ItemConfig itCf, int level)
    {
        Inv.Item retVal = null;
        retVal = newItemInstance(itCf, 0);
        retVal.level = (CryptoIntVar)level;
        return retVal;
    }
    
    /// <summary>
    /// Non-stackable configs (max_stack 1 or less) never merge. Otherwise the first same-code item
    /// below its own config's max_stack is returned, in any place, since place is not checked.
    /// </summary>
    private Item getUnfullItemRef(ItemConfig itCf)
    {
        if (itCf.max_stack <= 1)
        {
            return null;
        }

        foreach (Item it in mSelfData.items)
        {
            if (itCf.item_code != it.item_code)
                continue;

            if (it.stack < it.ItCf.max_stack)
            {
                return it;
            }
        }
        return null;
    }

    private bool isOccupied(int pos)
    {
        foreach (Item it in mSelfData.items)
        {
            // Only items in place 0 take up a position; items in other places are ignored here.
            if ((int)it.place != 0)
                continue;
            if (pos == (int)it.position)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Creates the concrete class named by the config's ItemType through reflection, and gives null
    /// if that type is not an Item. Each instance gets a new random guid, the config's code, the
    /// given position and a stack of 1.
    /// </summary>
    private Item newItemInstance(ItemConfig itCf, int position)
    {
        Item retVal = null;
        retVal = Activator.CreateInstance(itCf.ItemType) as Item;
        if (retVal != null)
        {
            retVal.item_guid = Guid.NewGuid().ToString();
            retVal.item_code = itCf.item_code;
            retVal.position = (CryptoIntVar)position;
            retVal.stack = (CryptoIntVar)1;
            retVal.ItCf = itCf;
        }
        return retVal;
    }
    #endregion

	/// <summary>
	/// Removal is left to BagItemData; the same object is then notified.
	/// </summary>
	public void removeItem(Item itRef)
	{
		mSelfData.removeItem(itRef);
		NotifyChanged(itRef);
	}

    /// <summary>
    /// Applies a server copy instead of removing outright. The stored item with the same guid gets
    /// the new stack and is dropped only at 0 or less. An unknown guid changes nothing but is still
    /// notified.
    /// </summary>
    public void removeItemWithCheck(Item itRef)
    {
        changedItemFromNew(itRef);
        NotifyChanged(itRef);
    }

    /// <summary>
    /// Consumes rmNum units from leftRefs, front first, and calls evtRemove after each item it
    /// changes. Stacks 3 and 5 with rmNum 4 remove the first item entirely, leaving rmNum 1, then
    /// lower the second to 4. leftRefs must hold at least rmNum units in total, since leftRefs[0]
    /// is read on every pass. Each fully used item is also taken out of leftRefs.
    /// </summary>
    public void removeItems(List<Item> leftRefs, int rmNum, System.Action<Item> evtRemove)
    {
        Item itRef = null;
        while (rmNum > 0)
        {
            itRef = leftRefs[0];
            if (itRef.stack > rmNum)
            {
                itRef.stack -= rmNum;
                if (evtRemove != null)
                {
                    evtRemove(itRef);
                }
                break;
            }

            rmNum = rmNum - itRef.stack;
            itRef.stack = (CryptoIntVar)0;
            leftRefs.Remove(itRef);
            removeItem(itRef);
            if (evtRemove != null)
            {
                evtRemove(itRef);
            }
        }
    }

    public void getPlayerItemsFromServer(Action<int> completeCall)
    {
        getItemsFromServerByUID(PlayerManager.instance.Player.GUID, completeCall);
    }

    public void getItemsFromServerByUID(string uid, Action<int> completeCall)
    {
        // Only queues the request. The bag is replaced later, when snsReceived gets the
        // InvGetItemsEvent reply, and completeCall runs then with 0. A second call before that
        // reply replaces the first callback.
        onLoadItemComplete = completeCall;

        InvGetItemsEvent evt = null;
        evt = new InvGetItemsEvent();
        evt.playerUID = uid;
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    /// <summary>
    /// The first branch whose type matches handles the reply, and unmatched types pass through
    /// untouched. The return value is true for every event.
    /// </summary>
    public bool snsReceived(object evt)
	{
		if(evt is InvGetItemsEvent)
		{
			// A load reply discards the previous BagItemData rather than merging into it.
			mSelfData = new BagItemData();
			mSelfData.deserializeBagItems((evt as InvGetItemsEvent).Data);
		    if (onLoadItemComplete != null)
		    {
                onLoadItemComplete(0);
		    }
		}
        else if (evt is InvBuyBagEvent)
        {
            (evt as InvBuyBagEvent).reinitGem();
            UIHerosAndBags.sInstance.refreshBagCapacity((evt as InvBuyBagEvent).Capacity);
        }
        else if (evt is BuyItemEvent)
		{
            BuyItemEvent iEvt = evt as BuyItemEvent;

            List<Item> items = iEvt.Items;

			foreach(Item it in items)
			{
				setRecvItem(it);
			}

            iEvt.reinitGem();
		}
        else if (evt is InvBuyHeroEvent)
        {
            InvBuyHeroEvent iEvt = evt as InvBuyHeroEvent;
            // Codes other than 0 and -7 are handled silently.
            if (iEvt.Data.code == 0)
            {
                PlayerData player = PlayerManager.instance.Player;
                player.ChangeResByServerData(iEvt.Data.res);
                HeroData hd = null;
                // When the reply carries no hero, hid stays HID_Mercenary and hd stays null, and
                // that pair is what the dictionary check and AddHero receive.
                WOEObjectID hid = WOEObjectID.HID_Mercenary;
                if (iEvt.Data.hero != null)
                {
                    hd = iEvt.Data.hero.NewHeroData();
                    hid = (WOEObjectID)hd.objectID;
                }
                // The dictionary check keeps an owned hero from being added twice; the success tip
                // shows either way.
                if (!player.heroDict.ContainsKey(hid))
                {
                    player.heroDict.Add(hid, hd);
                    AddHero(hd);
                }
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_BuyHeroSuccess, Color.green, 3f);
            }
            else if (iEvt.Data.code == -7)
            {
                DalteRen.instance.popupTips.PushTip("The hero is exist!");
            }
        }
        else if (evt is InvUseItemEvent)
        {
            InvUseItemEvent iEvt = evt as InvUseItemEvent;

            // The bag changes only on code 0. On failure, only a use targeting a hero shows a tip.
            if (iEvt.Data.code == 0)
            {
                usedItem(iEvt);
                // usedItem has already notified through removeItemWithCheck, so onItemChanged
                // fires twice for this item.
                NotifyChanged(iEvt.Data.item);
            }
            else
            {
                if(iEvt.UseType == InvUseItemEvent.ToWhat.Hero)
                {
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_HeroMaxLv);
                }
            }
        }
		else if(evt is SendUnionRedPacketEvent)
		{
			SendUnionRedPacketEvent iEvt = evt as SendUnionRedPacketEvent;
			SendUnionRedPacketEvent.RedPacketRecvData data = iEvt.Data;
			if(data.code == 0)
			{
				// The reply holds the server's updated copies of the spent items. They are applied
				// by guid, so stacks that reach 0 drop out.
				foreach(var it in data.items)
				{
        			changedItemFromNew(it);
					NotifyChanged(it);
				}
			}
			else
			{
				DalteRen.instance.popupTips.PushTip("SendUnionRedPacketEvent failed! " + data.code);
			}
			// Runs whether the send succeeded or failed.
			NewChatManagerV2.instance.CheckRedPacketSystem();
		}
		else if(evt is SendPersonalRedPacketEvent)
		{
			SendPersonalRedPacketEvent iEvt = evt as SendPersonalRedPacketEvent;
			SendUnionRedPacketEvent.RedPacketRecvData data = iEvt.Data;
			if(data.code == 0)
			{
				foreach(var it in data.items)
				{
					changedItemFromNew(it);
					NotifyChanged(it);
				}
			}



        	// The tip text comes from the event for every code, including success; only its color
        	// depends on the code.
        	Color color = Color.green;

        	if(data.code != 0)
        	{
        		color = Color.red;
        	}
			DalteRen.instance.popupTips.PushTip(iEvt.GetErrorString(data.code), color);
		}
		else if(evt is GetUnionRedPacketEvent)
		{
			GetUnionRedPacketEvent iEvt = evt as GetUnionRedPacketEvent;
			GetUnionRedPacketEvent.UnionRedPacketRecvData data = iEvt.Data;
			// Nothing happens once the event is marked done.
			if(!iEvt.IsDone)
			{
				if(data.code == 0)
				{
						Transform paTrans = CocGameManager.instance.ShopUI.transform.parent;
						UIPopRedPacketDetails.Open(paTrans, data);
				}
				else
				{
					DalteRen.instance.popupTips.PushTip(GetUnionRedPacketEvent.GetError(data.code));
				}
			}
		}
		else if(evt is GetUnionRedPacketStateEvent)
		{
			GetUnionRedPacketStateEvent iEvt = evt as GetUnionRedPacketStateEvent;
			GetUnionRedPacketEvent.UnionRedPacketRecvData data = iEvt.Data;
			// Codes 0 and -11 open the open-packet popup and -12 opens the details popup with the
			// same data; any other code shows the event's error text.
			if(data.code == 0 || data.code == -11)
			{
				Transform paTrans = CocGameManager.instance.ShopUI.transform.parent;
				UIPopOpenRedPacket.Open(paTrans, data);
			}
			else if(data.code == -12)
			{
				Transform paTrans = CocGameManager.instance.ShopUI.transform.parent;
				UIPopRedPacketDetails.Open(paTrans, data);
			}
			else
			{
				DalteRen.instance.popupTips.PushTip(GetUnionRedPacketEvent.GetError(data.code));
			}
		}
        else if (evt is NewshopBuyItem)
        {
            NewshopBuyItem iEvt = evt as NewshopBuyItem;

            NewshopBuyItem.ServerNewShopData data = iEvt.Data;
            // On success the player's gem, gold, food and iron are initialised from the reply
            // fields. An included hero is added once, and items are merged by guid before the shop
            // cards are re-initialised.
            if (data.code == 0)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_Received_RedPacket, Color.green,2f);
                PlayerData player = PlayerManager.instance.Player;
                player.InitGem(data.gem);
                player.InitGold(data.gold);
                player.InitFood(data.oil);
                player.InitIron(data.iron);

                if (data.hero != null)
                {
                    HeroData hd = data.hero.NewHeroData();
                    WOEObjectID hid = (WOEObjectID)hd.objectID;
                    if (!player.heroDict.ContainsKey(hid))
                    {
                        player.heroDict.Add(hid, hd);
                        AddHero(hd);
                    }
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_BuyHeroSuccess, Color.green,3f);
                }

                if(data.items!=null)
                {
                    foreach (var it in data.items)
                    {
                        ItemDataManager.Instance.setRecvItem(it);
                    }
                }
                ShopUI suComp = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
                suComp.ReInitOtherCardsResource();
            }
            else
            {
                DalteRen.instance.popupTips.PushTip("Purchase new item failed! with {" + data.code + "}.");
            }
        }
        else if (evt is NewshopBuyVipItem)
        {
            // Handled exactly like NewshopBuyItem; its Data has the same ServerNewShopData shape.
            NewshopBuyVipItem iEvt = evt as NewshopBuyVipItem;

            NewshopBuyItem.ServerNewShopData data = iEvt.Data;
            if (data.code == 0)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_Received_RedPacket, Color.green,2f);
                PlayerData player = PlayerManager.instance.Player;
                player.InitGem(data.gem);
                player.InitGold(data.gold);
                player.InitFood(data.oil);
                player.InitIron(data.iron);

                if (data.hero != null)
                {
                    HeroData hd = data.hero.NewHeroData();
                    WOEObjectID hid = (WOEObjectID)hd.objectID;
                    if (!player.heroDict.ContainsKey(hid))
                    {
                        player.heroDict.Add(hid, hd);
                        AddHero(hd);
                    }
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_BuyHeroSuccess, Color.green,3f);
                }

                if (data.items != null)
                {
                    foreach (var it in data.items)
                    {
                        ItemDataManager.Instance.setRecvItem(it);
                    }
                }
                ShopUI suComp = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
                suComp.ReInitOtherCardsResource();
            }
            else
            {
                DalteRen.instance.popupTips.PushTip("Purchase new item failed! with {" + data.code + "}.");
            }
        }
        else if (evt is InvRefineItemsEvent)
        {
            InvRefineItemsEvent iEvt = evt as InvRefineItemsEvent;
            // Refine and sacrifice replies share one flow. Used items are applied by guid first,
            // then gained items are merged, then resources are updated; a non-zero code changes
            // nothing.
            if ((int)iEvt.code == 0)
            {
                RemovedUsedItems(iEvt.Data.UsedItems);

                AddGainItems(iEvt.Data.GainItems);

                PlayerData player = PlayerManager.instance.Player;
                player.ChangeResByServerData(iEvt.Data.svRes);
            }
        }
        else if(evt is InvSacrificeItemsEvent)
        {
            InvSacrificeItemsEvent sEvt = evt as InvSacrificeItemsEvent;
            if ((int)sEvt.code == 0)
            {
                RemovedUsedItems(sEvt.Data.UsedItems);

                AddGainItems(sEvt.Data.GainItems);

                PlayerData player = PlayerManager.instance.Player;
                player.ChangeResByServerData(sEvt.Data.svRes);
            }
        }
		return true;
	}

    void RemovedUsedItems(List<Inv.Item> usedItems)
    {
        for (int i = 0; i < usedItems.Count; ++i)
        {
            removeItemWithCheck(usedItems[i]);
        }
    }

    private void AddGainItems(List<Inv.Item> gainItems)
    {
        foreach (var item in gainItems)
        {
            setRecvItem(item);
        }
    }

    /// <summary>
    /// Queues a bag purchase request. The new capacity reaches the UI when snsReceived handles the
    /// InvBuyBagEvent reply.
    /// </summary>
    public void buyBagCapacity()
    {
        InvBuyBagEvent reqEvt = null;
        reqEvt = new InvBuyBagEvent();
        NSSnsProxy.Instance.addToSendQueue(reqEvt);
    }

    /// <summary>
    /// Anything other than an ArrayList gives an empty list. A record that throws while parsing is
    /// logged with its JSON and skipped, so one bad entry does not lose the rest; null results are
    /// dropped too.
    /// </summary>
    public List<Item> deserializeItems(object sObj)
	{
		ArrayList arrData = sObj as ArrayList;
        List<Item> retVal = new List<Item>();
		if (arrData == null)
        {
            return retVal;
        }

        Item it = null;
		foreach(Hashtable tmp in arrData)
		{
            try
            {
                it = deserializeCustomItem(tmp);
                if (it != null)
                {
                    retVal.Add(it);
                }
            }
            catch (Exception e)
            {
                string err = "Error==>" + e.Message;
                if (tmp != null)
                {
                    err += RuntimeJSON.jsonEncode(tmp);
                }
                Gdb.U(err);
            }
		}

        return retVal;
    }

    public Item deserializeCustomItem(Hashtable tmp)
    {
        Item localItem = null;
        ItemConfig itemConf = null;
        string item_code = null;
        // item_code is read first because it selects the config whose ItemType the whole record is
        // built as. An unknown code throws on itemConf.ItemType, which deserializeItems catches
        // per record.
        item_code = Convert.ToString(tmp["item_code"]);
        itemConf = Conf.ItemConfManager.Instance.getItemConfig(item_code);
        localItem = JsonDataReflector.Instance.getObjectFromJsonData(itemConf.ItemType, tmp) as Item;
        localItem.ItCf = itemConf;

        return localItem;
    }

    /// <summary>
    /// Copies only the stack from the server item onto the stored item with the same guid, removing
    /// it at 0 or less. Returning right after Remove keeps the foreach from continuing over the
    /// changed list. Returns false when the guid is not in the bag.
    /// </summary>
    private bool changedItemFromNew(Item newIt)
    {
        foreach (Item eq in mSelfData.items)
        {
            if (newIt.item_guid == eq.item_guid)
            {
                eq.stack = newIt.stack;
                if (newIt.stack <= 0)
                {
                    mSelfData.items.Remove(eq);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses server time whenever DalteRen.instance exists and ignores dt then. Otherwise it takes
    /// the seconds between dt and the 1970 epoch converted to local time, rounded to an int.
    /// </summary>
    public int UnixStamp(DateTime dt)
    {
        int unixStamp = 0;
        if (null != DalteRen.instance)
        {
            unixStamp = (int)DalteRen.instance.GetServerTime();
        }
        else
        {
            unixStamp = System.Convert.ToInt32((dt - System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1))).TotalSeconds);
        }
        return unixStamp;
    }

	void NotifyChanged(Item itRef)
	{
        if (onItemChanged != null)
        {
            onItemChanged(itRef);
        }
	}

	public void AddHero(HeroData hero){
        // Goes through SelfData, so the bag must already be loaded.
        SelfData.AddHero(hero);
	}

	/// <summary>
	/// Performs the same replacement as the InvGetItemsEvent branch, fed from login data. It also
	/// calls whatever onLoadItemComplete was last set.
	/// </summary>
	public void OnLoginItemDataReceived(System.Collections.Hashtable dt)
	{
		mSelfData = new BagItemData();
		mSelfData.deserializeBagItems(dt);
		if (onLoadItemComplete != null)
		{
			onLoadItemComplete(0);
		}
	}
}
