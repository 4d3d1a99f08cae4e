/*
 * Runs an equipment decomposition screen. Eligible bag equipment is shown one page at a time, and
 * Update creates one item per frame through a small state machine. Clicking or dropping an item
 * puts a non-draggable copy into a decomposition slot and marks the bag original with a hammer,
 * and each change recomputes a preview of the items and resources the queue yields. The decompose
 * button checks the queue, the cooldown and the iron cap before queuing a network request. Replies
 * arrive in snsReceived, which updates inventory and cooldown and sets a state that rebuilds the
 * page.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class UIDecompose : MonoBehaviour
{
    public GameObject   rootUIBagCells;
    public GameObject   rootUIEquipments;
    public GameObject   rootUIDrag;
    public GameObject   rootUIDecompositions;
    public List<UICell> dropUICells;
    public List<UIBrokenRef> uiBrokendowns;
    public UIEventListener btnDecomposed;
    public UILabel txtCD;
    public UIEventListener btnClearCD;
    public UICheckboxEx ckDecomposition;
    /// <summary>
    /// Result of addToDecompositionViews: Add on success, Exist if the item is already queued,
    /// Occupancy if the target slot is taken, Full if no free slot remains.
    /// </summary>
    private enum DP_Result
    {
        None = 0,
        Add,
        Exist,
        Occupancy,
        Full,
    }
    /// <summary>
    /// Bag cells sorted by the data manager; their count is the page size, and the n-th item loaded
    /// on a page goes into the n-th cell.
    /// </summary>
    private List<UICell> mBagCells;
    private ItemDataManager mDataMgr;
    /// <summary>
    /// Bag equipment eligible for decomposition across all pages; the current page is the slice
    /// starting at mCurPage * mNumOfPage.
    /// </summary>
    private List<Inv.Item> mLoadedBagRefs;
    /// <summary>
    /// Holds only the bag item refs of the current page; the slot copies are kept in
    /// mUIDecompositions.
    /// </summary>
    private List<UIItemRef> mUIEquipmentsAndDecompositions;
    /// <summary>
    /// Copies placed in decomposition slots; each has a cell from dropUICells and shares its itRef
    /// object with the bag entry.
    /// </summary>
    private List<UIItemRef> mUIDecompositions;
    /// <summary>
    /// Drives Update: Init and RearrangeItems rebuild the data, and Loading creates one bag item
    /// per frame until Ready.
    /// </summary>
    private UIItemEnums.EnumSk mStatus;
    private UIPageNavigator pageNavigator;
    private int mCurPage;
    private int mNumOfPage;
    private int mLoadCount;
    /// <summary>
    /// Real time of the last countdown text update, used to limit updates to once per second.
    /// </summary>
    private float lastRealTime;
    /// <summary>
    /// Resource total from the last preview, checked against the player's iron cap before a request
    /// is sent.
    /// </summary>
    private int addIronNumber = 0;
    /// <summary>
    /// Gem cost computed for the clear-cooldown dialog and sent if the player confirms.
    /// </summary>
    private int mCostGem = 0;

    /// <summary>
    /// Only prepares managers, cells and events; nothing loads until a page change or a tab check
    /// sets Init.
    /// </summary>
    void Start()
    {
        initPreloadData();
        mStatus = UIItemEnums.EnumSk.None;
    }

    void OnDestroy()
    {
        detachUIEvents();
        // The proxy is touched only while the singleton manager still exists.
        if (UISingletonManager.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
            
    }

    /// <summary>
    /// Each frame runs one step of the load state machine, then the countdown display. Init and
    /// RearrangeItems both lead to Loading, which repeats until loadEquipments sets Ready.
    /// </summary>
    void Update()
    {
        switch (mStatus)
        {
            case UIItemEnums.EnumSk.None:
                break;
            case UIItemEnums.EnumSk.Init:
                initDatas();
                mStatus = UIItemEnums.EnumSk.Loading;
                break;
            case UIItemEnums.EnumSk.RearrangeItems:
                rearrangeDatas();
                mStatus = UIItemEnums.EnumSk.Loading;
                break;
            case UIItemEnums.EnumSk.Loading:
                loadEquipments();
                break;
            case UIItemEnums.EnumSk.Ready:
                break;
            case UIItemEnums.EnumSk.Done:
                break;
            default:
                break;
        }
        // mDataMgr is set in Start, which Unity runs before the first Update, so this check runs
        // in every state.
        if(mDataMgr.CountDown > 0)
        {
            setCountDown(true);
            updateCountdown();
        }else
        {
            setCountDown(false);
        }
    }

    private void updateCountdown()
    {
        // realtimeSinceStartup ignores timeScale, so the text still updates once per real second
        // when the game is paused or slowed.
        if((Time.realtimeSinceStartup - lastRealTime)<1.0f)
            return;
        lastRealTime = Time.realtimeSinceStartup;
        txtCD.text = WOEUtility.ConvertToString(mDataMgr.CountDown);
    }

    private void setCountDown(bool visible)
    {
        // The button's activeSelf stands for the current visibility, so objects are toggled only
        // on a change; the label's parent object is shown or hidden with it.
        if(btnClearCD.gameObject.activeSelf != visible)
        {
            txtCD.transform.parent.gameObject.SetActive(visible);
            btnClearCD.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Creates one bag item per call, taking item offset + mLoadCount and placing it in cell
    /// mLoadCount. Example: with 12 cells on page 2, offset is 24; loading reaches Ready after 12
    /// items or at the end of the list.
    /// </summary>
    private void loadEquipments()
    {
        int offset = 0;
        UIItemRef uiRef = null;

        offset = mCurPage * mNumOfPage;
        if ((mLoadCount+offset) >= mLoadedBagRefs.Count ||
            mLoadCount >= mNumOfPage)
        {
            mStatus = UIItemEnums.EnumSk.Ready;
            return;
        }
        uiRef = createUIEquipment(rootUIEquipments, mLoadedBagRefs[mLoadCount + offset]);
        uiRef.cell = mBagCells[mLoadCount];
        uiRef.refresh();
        mLoadCount++;
        mUIEquipmentsAndDecompositions.Add(uiRef);

        // Items already in the queue get their hammer mark back after the page is rebuilt.
        SetHammer(uiRef);
    }

    #region UI preparation
    /// <summary>
    /// Every bag item made here sends its clicks to onEquipmentClick; slot copies replace that
    /// handler afterwards.
    /// </summary>
    private UIItemRef createUIEquipment(GameObject rootGo,Inv.Item itRef)
    {
        UIItemRef uiRef = null;

        uiRef = mDataMgr.createUIItemRef(rootGo, rootUIDrag, itRef);
        uiRef.evtOnBagRefClick = new System.Action<UIItemRef>(onEquipmentClick);
        
        return uiRef;
    }

    /// <summary>
    /// GameObject.Destroy is deferred to the end of the frame, so the click callback is cleared
    /// first to stop clicks in the meantime; the list is then emptied.
    /// </summary>
    private void clearUIs(List<UIItemRef> uiLst)
    {
        foreach (UIItemRef uiRef in uiLst)
        {
            uiRef.evtOnBagRefClick = null;
            GameObject.Destroy(uiRef.gameObject);
        }
        uiLst.Clear();
    }
    #endregion

    #region Data preparation

    private void initPreloadData()
    {
        pageNavigator = UIBlacksmithshopCreator.sInstance.pageNavigator;
        mDataMgr = ItemDataManager.Instance;
        mUIEquipmentsAndDecompositions = new List<UIItemRef>();
        mUIDecompositions = new List<UIItemRef>();

        mBagCells = mDataMgr.getSortUICells(rootUIBagCells);
        // The page size is the number of bag cells.
        mNumOfPage = mBagCells.Count;
        attachUIEvents();
    }

    private void initDatas()
    {
        // A full init also hides the decomposition preview, while a rearrange after a server
        // result keeps it.
        rearrangeDatas();
        hideUIBrokenRefs();
    }

    private void rearrangeDatas()
    {
        int numOfPage = 0;

        List<Inv.Item> categoryBagRefs = mDataMgr.getCategories<Inv.Equipment>();
        mLoadedBagRefs = new List<Inv.Item>();
        foreach (Inv.Item itRef in categoryBagRefs)
        {
            // Equipment whose sacrifice is greater than zero is left out; items whose config is
            // not EquipmentConf are kept.
            if (itRef.ItCf is Conf.EquipmentConf)
            {
                Conf.EquipmentConf equip = itRef.ItCf as Conf.EquipmentConf;
                if (equip.sacrifice > 0)
                    continue;
            }
            mLoadedBagRefs.Add(itRef);
        }
        mLoadCount = 0;
        // Existing bag refs are destroyed, and loading restarts at the first item of the page.
        clearUIs(mUIEquipmentsAndDecompositions);

        // Ceiling division with at least one page: 25 items with 12 cells give (25+11)/12 = 3
        // pages, and 0 items still give 1. The current page is clamped so that a shorter list
        // cannot leave it past the end.
        numOfPage = Mathf.Max(1, (mLoadedBagRefs.Count + mNumOfPage - 1) / mNumOfPage);
        mCurPage = Mathf.Min(mCurPage, numOfPage - 1);
        pageNavigator.initPage(mCurPage, numOfPage);
    }

    /// <summary>
    /// Page changes are hooked up later, in onTabDecomposeChanged, and only when the tab becomes
    /// checked.
    /// </summary>
    private void attachUIEvents()
    {
        foreach (UICell uiCell in dropUICells)
        {
            uiCell.evtOnCellDrop       = onCellDrop;
        }
        ckDecomposition.onStateChanged = onTabDecomposeChanged;
        btnDecomposed.onClick = onDecomposedClick;
        btnClearCD.onClick    = onClearCD;
    }

    private void detachUIEvents()
    {
        // Clears every handler set by attachUIEvents, plus the page navigator handler set when the
        // tab was checked.
        pageNavigator.onPageChanged = null;
        foreach (UICell uiCell in dropUICells)
        {
            uiCell.evtOnCellDrop = null;
        }
        ckDecomposition.onStateChanged = null;
        btnDecomposed.onClick = null;
        btnClearCD.onClick = null;
    }
    #endregion

    #region BrokenRef
    private void addBrokenItem(string item_code)
    {
        // Only visible preview slots receive the chip.
        foreach(UIBrokenRef ref1 in uiBrokendowns)
        {
            if(!ref1.IsVisible)
                continue;
            ref1.addBrokenChip(item_code);
        }
    }

    private void refreshBrokenClipUis()
    {
        foreach(UIBrokenRef ref1 in uiBrokendowns)
        {
            ref1.refresh();
        }
    }
    /// <summary>
    /// Sums the yields of all queued items. Each configured amount is multiplied by level+1, and
    /// entries with the same item code or resource type are merged. Example: two level-1 items that
    /// each yield 3 of one code give 3*2 + 3*2 = 12. Item yields fill the preview slots first and
    /// resource yields follow; entries beyond the slot count are not shown.
    /// </summary>
    private void initUIBrokenRefs()
    {
        int index = 0;
        EquipmentConf equip = null;
        List<Item_BreakdownConfig> item_decompositions = new List<Item_BreakdownConfig>();
        Item_BreakdownConfig item_decomp = null;
        List<Resouce_BreakdownConfig> resouce_decompositions = new List<Resouce_BreakdownConfig>();
        Resouce_BreakdownConfig resouce_decomp = null;

        foreach (UIItemRef uiRef in mUIDecompositions)
        {
            equip = uiRef.itRef.ItCf as EquipmentConf;
            if (null == equip)
                continue;

            foreach (Item_BreakdownConfig ibdc in equip.Item_decompositions)
            {
                item_decomp = getBreakdownConfigByItemCode(item_decompositions, ibdc.item_code);
                item_decomp.number += ibdc.number * (uiRef.itRef.level+1);
            }

            foreach (Resouce_BreakdownConfig rsbdc in equip.Resouce_decompositions)
            {
                resouce_decomp = getBreakdownConfigByResouce(resouce_decompositions, rsbdc.resouce_type);
                resouce_decomp.number += rsbdc.number * (uiRef.itRef.level + 1);
            }
        }

        // addIronNumber takes the total of the resource entry updated last; with no resource
        // yields it is 0.
        if (resouce_decomp != null)
        {
            addIronNumber = (int)resouce_decomp.number;
        }else
        {
            addIronNumber = 0; 
        }

        for (index = 0; index < item_decompositions.Count && index<uiBrokendowns.Count; index++)
        {
            uiBrokendowns[index].setVisible(true);
            uiBrokendowns[index].uiRef.itRef = mDataMgr.newDefaultItem(item_decompositions[index].item_code);
            uiBrokendowns[index].setNumber((int)item_decompositions[index].number);
            uiBrokendowns[index].refresh();
        }

        // Resource slots start right after the item slots: with 2 item entries, resource entry 0
        // goes into slot 2.
        for (index = item_decompositions.Count; (index - item_decompositions.Count) < resouce_decompositions.Count
            && index < uiBrokendowns.Count; index++)
        {
            uiBrokendowns[index].setVisible(true);
            uiBrokendowns[index].CreateBrokenResouce(resouce_decompositions[index - item_decompositions.Count].resouce_type);
            uiBrokendowns[index].setNumber((int)resouce_decompositions[index - item_decompositions.Count].number);
            uiBrokendowns[index].refresh();
        }
    }

    /// <summary>
    /// Find-or-create: returns the entry for itemCode, or appends a new entry and returns it, so
    /// callers can add to its number directly.
    /// </summary>
    private Item_BreakdownConfig getBreakdownConfigByItemCode(List<Item_BreakdownConfig> srcArr, string itemCode)
    {
        Item_BreakdownConfig bdc = null;
        if (srcArr.Count > 0)
        {
            foreach (Item_BreakdownConfig ibdc in srcArr)
            {
                if (ibdc.item_code == itemCode)
                {
                    bdc = ibdc;
                    break;
                }
            }
        }

        if (bdc == null)
        {
            bdc = new Item_BreakdownConfig();
            bdc.item_code = itemCode;
            srcArr.Add(bdc);
        }

        return bdc;
    }

    /// <summary>
    /// The same find-or-create, keyed by resource type.
    /// </summary>
    private Resouce_BreakdownConfig getBreakdownConfigByResouce(List<Resouce_BreakdownConfig> srcArr, Resource resouceType)
    {
        Resouce_BreakdownConfig bdc = null;
        if (srcArr.Count > 0)
        {
            foreach (Resouce_BreakdownConfig brdc in srcArr)
            {
                if (brdc.resouce_type == resouceType)
                {
                    bdc = brdc;
                    break;
                }
            }
        }

        if (bdc == null)
        {
            bdc = new Resouce_BreakdownConfig();
            bdc.resouce_type = resouceType;
            srcArr.Add(bdc);
        }
        return bdc;
    }

    /// <summary>
    /// Resets every preview slot by destroying its resource ref and hiding it; initUIBrokenRefs
    /// shows again the slots it fills.
    /// </summary>
    private void hideUIBrokenRefs()
    {
        foreach (UIBrokenRef uiRef in uiBrokendowns)
        {
            uiRef.destroyResouceRef();
            uiRef.setVisible(false);
        }
    }
    #endregion

    #region Decompositons List
    /// <summary>
    /// Add Equipments to decompositions. When cell is null an empty cell is used.
    /// </summary>
    /// <param name="uiRef">UIBagRef.</param>
    /// <param name="dstCell">Cell.</param>
    private DP_Result addToDecompositionViews(UIItemRef uiRef,UICell dstCell)
    {
        // An item that is already queued returns Exist before any cell check, so dropping it onto
        // a free slot does nothing.
        UIItemRef dupRef = null;

        dupRef = getUIBagRefByRef(uiRef.itRef);
        if (null != dupRef)
            return DP_Result.Exist;

        if (null == dstCell) // get empty cell
        {
            dstCell = getEmptyDecomposedUICell();
        }else     // check occupancy
        {
            if (isOccupancyUICell(mUIDecompositions, dstCell))
            {
                dstCell = null;
                return DP_Result.Occupancy;
            }
        }

        if (null == dstCell)
        {
            return DP_Result.Full;
        }
        // The hammer marks the bag original. The slot gets a new ref for the same item that cannot
        // be dragged or scaled, and clicking it removes it again.
        uiRef.setHammer(PrefabAssets.Instance.prefabHammer, true);
        dupRef = createUIEquipment(rootUIDecompositions, uiRef.itRef);
        dupRef.useDrag = false;
        dupRef.useScale = false;
        dupRef.cell = dstCell;

        dupRef.evtOnBagRefClick = onDecopositionClick;
        dupRef.refresh();

        mUIDecompositions.Add(dupRef);

        // The preview is rebuilt from scratch after every change to the queue.
        hideUIBrokenRefs();
        initUIBrokenRefs();
        return DP_Result.Add;
    }


    private void removeFromDecompositonViews(UIItemRef uiRef)
    {
        UIItemRef dupRef = null;
        // The hammer is cleared on the bag original only if that original is on the current page;
        // originals on other pages have no ref in this list.
        dupRef = getUIBagRefFromList(mUIEquipmentsAndDecompositions,uiRef.itRef);
        if(null != dupRef)
        {
            dupRef.setHammer(null, false);
        }
 
        mUIDecompositions.Remove(uiRef);
        uiRef.evtOnBagRefClick = null;
        GameObject.Destroy(uiRef.gameObject);

        hideUIBrokenRefs();
        initUIBrokenRefs();
    }

    /// <summary>
    /// Matches by object identity of the item, not by code, so two items of the same type stay
    /// separate.
    /// </summary>
    private UIItemRef getUIBagRefFromList(List<UIItemRef> srcList,Inv.Item searchRef)
    {
        foreach(UIItemRef uiRef in srcList)
        {
            if(searchRef == uiRef.itRef)
                return uiRef;
        }
        return null;
    }
    private UIItemRef getUIBagRefByRef(Inv.Item itRef)
    {
        foreach (UIItemRef uiRef in mUIDecompositions)
        {
                if (itRef == uiRef.itRef)
                    return uiRef;
        }
        return null;
    }

    private UICell getEmptyUICell(List<UIItemRef> srcUIRefs,List<UICell> searchCells)
    {
        // Returns the first cell in list order that no ref holds, or null when every cell is
        // taken.
        foreach (UICell uiCell in searchCells)
        {
            if (!isOccupancyUICell(srcUIRefs, uiCell))
                return uiCell;
        }
        return null;
    }
    private bool isOccupancyUICell(List<UIItemRef> srcUIRefs,UICell tCell)
    {
        foreach (UIItemRef uiRef in srcUIRefs)
        {
            if (tCell == uiRef.cell)
                return true;
        }
        return false;
    }

    private UICell getEmptyDecomposedUICell()
    {
        return getEmptyUICell(mUIDecompositions, dropUICells);
    }

    private UICell getEmptyEquipmentUICell()
    {
        return getEmptyUICell(mUIEquipmentsAndDecompositions, mBagCells);
    }
    #endregion

    #region Decomposition process
    private void onCellDrop(UICell dropCell, UIItemRef dragRef)
    {
        // Non-equipment drops are ignored, and the add result is discarded, so a full or occupied
        // slot gives no feedback here.
        if (dragRef.itRef.ItCf is EquipmentConf)
            addToDecompositionViews(dragRef, dropCell);
    }

    private void onEquipmentClick(UIItemRef uiRef)
    {
        DP_Result dr = DP_Result.None;

        if (uiRef.itRef.ItCf is EquipmentConf)
        {
            dr = addToDecompositionViews(uiRef, null);
            // Any result other than Add, including Exist and Full, opens the item dialog instead.
            if (dr != DP_Result.Add && null != UIItemDialogBox.sInstance)
                UIItemDialogBox.sInstance.OpenDialogWithItem(uiRef);
        }else if(null != UIItemDialogBox.sInstance)
        {
            UIItemDialogBox.sInstance.OpenDialogWithItem(uiRef);
        }
    }

    private void onDecopositionClick(UIItemRef uiRef)
    {
       removeFromDecompositonViews(uiRef);
    }

    private void clearUIDecompositons()
    {
        // Click and drop callbacks are cleared before the deferred destroy, and then the slot list
        // is emptied.
        foreach(UIItemRef uiRef in mUIDecompositions)
        {
            uiRef.evtOnBagRefClick = null;
            uiRef.evtOnBagRefDrop = null;
            GameObject.Destroy(uiRef.gameObject);
        }
        mUIDecompositions.Clear();
    }

    private void removedUsedItems(List<Inv.Item> usedItems)
    {
        int index = 0;
        for(index = 0;index<usedItems.Count;index++)
        {
            mDataMgr.removeItemWithCheck(usedItems[index]);
        }
    }

    private void addGainItems(List<Inv.Item> gainItems)
    {
        foreach (Inv.Item itRef in gainItems)
        {
            // Received items are stored, and the state change makes the next Update rebuild the
            // filtered list and reload the page.
            mDataMgr.setRecvItem(itRef);
        }
        mStatus = UIItemEnums.EnumSk.RearrangeItems;
    }

    private void refreshBrokendowns(List<InvDecomposedItemsEvent.CodeInfo> codes)
    {
        int number = 0;
        foreach(UIBrokenRef uiRef in uiBrokendowns)
        {
            // Only visible slots whose item child is active are updated with the amounts the
            // server reports.
            if(!uiRef.IsVisible || !uiRef.uiRef.gameObject.activeSelf)
                continue;
            number = getCodeNumber(codes,uiRef.uiRef.itRef.item_code);
            uiRef.setNumber(number);
            uiRef.refresh();
        }
    }

    /// <summary>
    /// Adds up every entry with a matching code, so repeated codes are summed; returns 0 when none
    /// match.
    /// </summary>
    private int getCodeNumber(List<InvDecomposedItemsEvent.CodeInfo> codes, string item_code)
    {
        int number = 0;
        foreach (InvDecomposedItemsEvent.CodeInfo codeInfo in codes)
        {
            if (item_code == codeInfo.item_code)
            {
                number += codeInfo.num;
            }
        }
        return number;
    }
    #endregion

    #region Button processes
    private void onDecomposedClick(GameObject go)
    {
        List<Inv.Item> usedItems = null;

        // Checks run in order: empty queue, running cooldown, then whether the preview resources
        // would go over the iron cap. Each failure shows a tip and sends nothing. Example: iron
        // 900 plus a preview of 200 against a maximum of 1000 is blocked.
        if (mUIDecompositions.Count <= 0)
        {
            //没有待拖放装备
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_NoItem);
            return;
        }

        if(mDataMgr.CountDown > 0)
        {
            //无法开始拆解
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_Countdown);
            return;
        }

        if (PlayerManager.instance.Player.GetIron() + addIronNumber > PlayerManager.instance.Player.GetIronMax())
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.SCM_BUILDMOREIRON);
            return;
        }

        usedItems = new List<Inv.Item>();
        foreach (UIItemRef uiRef in mUIDecompositions)
        {
            usedItems.Add(uiRef.itRef);
        }

        SnsGameManager.instance.BindAllSendData();
        // The result of this request arrives in snsReceived.
        sendDecomposedItemsEvent(usedItems);
    }

    private void sendDecomposedItemsEvent(List<Inv.Item> items)
    {
        InvDecomposedItemsEvent proto = null;
        proto = new InvDecomposedItemsEvent();
        proto.setDecomposedItems(items);
        NSSnsProxy.Instance.addToSendQueue(proto);
    }

    private void onClearCD(GameObject go)
    {
        string tmp = null;

        // Cost is reset first. Without DalteRen.instance no dialog is shown, and the confirm runs
        // at once with mCostGem still 0.
        mCostGem = 0;
        if (mDataMgr.CountDown <= 0)
            return;
        if (null != DalteRen.instance)
        {
            mCostGem = WOEUtility.ConvertTimeToGem(mDataMgr.CountDown);
            tmp = string.Format(LangMappingKeys.ITEM_WarningClearCD, mCostGem);
            DalteRen.instance.dialogUI.InitComplex(onClearCDConfirm,tmp);
        }
        else
            onClearCDConfirm(true);
    }

    private void onClearCDConfirm(bool bConfirm)
    {
        InvClearDecomposedCDEvent  proto = null;
        // A declined dialog sends nothing; on confirm, the cost computed in onClearCD is sent.
        if (!bConfirm)
            return;
        proto = new InvClearDecomposedCDEvent();
        proto.setUseGem(mCostGem);
        NSSnsProxy.Instance.addToSendQueue(proto);
    }

    private void onPageChanged(int page)
    {
        // The next Update rebuilds the data and loads the new page.
        mCurPage = page;
        mStatus = UIItemEnums.EnumSk.Init;
    }

    private void onTabDecomposeChanged(UICheckboxEx ck)
    {
        // Unchecking clears the queue and the preview and stops listening. Checking registers
        // snsReceived, hooks up page changes and starts a full load.
        if (false == ck.IsChecked)
        {
            clearUIDecompositons();
            hideUIBrokenRefs();
            NSSnsProxy.Instance.removeListener(this);
        }
        else
        {
            NSSnsProxy.SnsReceived recvHandler = new NSSnsProxy.SnsReceived(snsReceived);
            NSSnsProxy.Instance.addListener(recvHandler);
            pageNavigator.onPageChanged = onPageChanged;
            mStatus = UIItemEnums.EnumSk.Init;
        }
    }

    /// <summary>
    /// Handles replies to both request types and returns true for every event.
    /// </summary>
    public bool snsReceived(object evt)
    {
        int unit = 0;
        InvDecomposedItemsEvent proto = null;
        InvClearDecomposedCDEvent clearProto = null;
        
        if(evt is InvDecomposedItemsEvent)
        {
            proto = evt as InvDecomposedItemsEvent;
            if (!proto.IsError)
            {
                unit = ItemAssets.Instance.unitCountDown;
                // The cooldown ends one unit per used item after now: 3 items with a unit of 60
                // give a timestamp 180 later.
                mDataMgr.SelfData.next_decompose_ts = mDataMgr.UnixStamp(System.DateTime.Now) + proto.Data.UsedItems.Count * unit;
                removedUsedItems(proto.Data.UsedItems);
                addGainItems(proto.Data.GainItems);
                
                PlayerManager.instance.Player.ChangeResByServerData(proto.Data.svRes);
                // The slot copies are removed, but the preview slots keep showing the server
                // amounts until the next change.
                clearUIDecompositons();
                refreshBrokendowns(proto.Data.ItemsCodes);
            }
        } else if (evt is InvClearDecomposedCDEvent)
        {
            clearProto = evt as InvClearDecomposedCDEvent;
            // On success the gem value is refreshed and the cooldown ends now; any nonzero code is
            // shown as a tip with its raw number.
            if (clearProto.CodeErr == 0)
            {
                clearProto.reinitGem();
                mDataMgr.SelfData.next_decompose_ts = mDataMgr.UnixStamp(System.DateTime.Now);
            }
            else
            {
                DalteRen.instance.popupTips.PushTip("code with "+clearProto.CodeErr);
            }
        }
        return true;
    }

    private void SetHammer(UIItemRef uiRef)
    {
        // Matches by item object identity, so a bag ref gets the hammer when the same item is in
        // the queue.
        for (int i = 0; i < mUIDecompositions.Count; i++)
        {
            if (uiRef.itRef == mUIDecompositions[i].itRef)
                uiRef.setHammer(PrefabAssets.Instance.prefabHammer, true);
        }
    }
    #endregion
}
