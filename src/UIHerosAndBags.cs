/*
 * Runs a hero equipment panel and a paged bag: it builds one item widget per equipped item of the
 * current hero and per stored item on the current bag page, turns clicks and drag-and-drop into
 * moves between bag cells and equipment cells, and queues inventory events to the server. Widget
 * rebuilding is deferred: handlers set mStatus, and Update advances that state machine by one step
 * per frame. The shared state is mBagItemData, the current hero index and data, the current page,
 * and the two widget lists mUiItems and mUiEquipments, which follow each item's place. Start must
 * run initCells before anything asks for cells or page counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Inv;
using Conf;
using IxleRia;
using CocUI;

/// <summary>
/// 英雄与背包
/// </summary>
public class UIHerosAndBags : MonoBehaviour
{
    /// <summary>
    /// Start hooks its tab event, and SetUIHeroData searches its child Hero components for the one
    /// matching the current hero.
    /// </summary>
    public HeroUI rootHeroUI;
    public UIRotateObject rotateTarget;

    /// <summary>
    /// Equipment cells are collected from here by getSortUICells; artifact cells are appended later
    /// by InitArtifacts.
    /// </summary>
    public GameObject rootHeroCells;
    public GameObject rootHeroEquipments;
    /// <summary>
    /// The number of cells under this root sets mNumberInPage, the slot count of one bag page.
    /// </summary>
    public GameObject rootBagCells;
    public GameObject rootBagItems;
    /// <summary>
    /// Passed to createUIItemRef as the parent used while a widget is being dragged.
    /// </summary>
    public GameObject rootDragging;

    public UIEventListener goPrePage;
    public UIEventListener goNextPage;
    public UILabel txtPage;

    public UIEventListener goPreHero;
    public UIEventListener goNextHero;
    public UILabel txtHero;

    public UIEventListener goBlacksmithshop;
    public UIEventListener goBagSort;
    public UIEventListener goBtnSave;

    private ItemDataManager mDataMgr;
    private BagItemData mBagItemData;
    /// <summary>
    /// Index into mBagItemData.heros, not a hero object id; setHeroById converts one into the
    /// other.
    /// </summary>
    private int mCurHero;
    /// <summary>
    /// Zero-based page; slot p*mNumberInPage + i is shown in bag cell i.
    /// </summary>
    private int mCurPage;
    private int mNumberInPage;
    private int mMaxPage;
    private UIItemRef mCachedUIBagRef;
    private List<UICell> mEquipmentCells;
    /// <summary>
    /// Widgets whose items have place EquipmentSlot; setUIBagRefToHero and setUIBagRefToBag move
    /// widgets between this list and mUiItems.
    /// </summary>
    private List<UIItemRef> mUiEquipments;
    private List<UICell> mItemCells;
    /// <summary>
    /// Widgets for Stored items on the current page only; items on other pages have no widget.
    /// </summary>
    private List<UIItemRef> mUiItems;
    /// <summary>
    /// Pending rebuild step consumed by Update.
    /// </summary>
    private HB_SK mStatus;
    private HeroData mCurHeroData;
    /// <summary>
    /// Item whose dialog is open; confirmDiscard acts on this field rather than on a parameter.
    /// </summary>
    private UIItemRef mSelectedItem;
    private UIArtifacts mUiArt;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other screens reach the live panel through it.
	/// </summary>
	public static UIHerosAndBags sInstance = null;

    void Awake()
    {
		sInstance = this;

        mUiEquipments = new List<UIItemRef>();
        mUiItems = new List<UIItemRef>();

        mDataMgr = ItemDataManager.Instance;
        // If the manager is not ready yet, mBagItemData stays null until Start fetches it again.
        if (null != mDataMgr)
        {
            mBagItemData = mDataMgr.SelfData;
        }
    }

	void OnDestroy(){
		sInstance = null;
	}

    /// <summary>
    /// Order matters: initCells fills the cell lists and mMaxPage, which the event wiring and
    /// refreshPageUI then read.
    /// </summary>
    void Start()
    {
        // 防止在重新验证系统中被清空
        if (null == mDataMgr) { 
            mDataMgr = ItemDataManager.Instance;
            mBagItemData = mDataMgr.SelfData;
        }

        // 控制锻造面板是否开启
        goBlacksmithshop.gameObject.SetActive(Conf.BaseConf<GameSettingsConfManager>.Instance.hasBlacksmithshop);

        if (null != rootHeroUI)
        {
            rootHeroUI.evtHeroTabClick = onHeroTabClick;
        }
        initCells();
        initItemCellEvents();
        initHeroCellEvents();

        mCachedUIBagRef = PrefabAssets.Instance.prefabUIItemRef;
        initButtonEvents();
        refreshPageUI();
        refreshHeroUI();
        // The first widget build happens on the frame after None moves to Init, not inside Start.
        mStatus = HB_SK.None;
    }

    /// <summary>
    /// Steps of the deferred rebuild: Init rebuilds hero and bag, InitHero or InitBag only one
    /// side, Ready refreshes the hero effects, Done idles.
    /// </summary>
    private enum HB_SK : int{
        None,
        Init,
        InitHero,
        InitBag,
        Ready,
        Done,
    }
    /// <summary>
    /// Each frame performs at most one step; after reload sets Init, the next frame rebuilds both
    /// sides and sets Ready, the frame after calls CheckTheSwordCfx and stops at Done until a
    /// handler sets another state.
    /// </summary>
    void Update()
    {
        switch(mStatus){
            case HB_SK.None:
                mStatus = HB_SK.Init;
                break;
            case HB_SK.Init:
                // SelfData is read again here so a rebuild uses the manager's current bag data.
                mBagItemData = mDataMgr.SelfData;
                initHeroEquipments();
                initBagItems();
                mStatus = HB_SK.Ready;
                break;
            case HB_SK.InitHero:
                initHeroEquipments();
                mStatus = HB_SK.Ready;
                break;
            case HB_SK.InitBag:
                initBagItems();
                mStatus = HB_SK.Ready;
                break;
            case HB_SK.Ready:
                CheckTheSwordCfx();
                mStatus = HB_SK.Done;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When the hero already wears an item of the same part the two are swapped through
    /// onHeroRefDrop; otherwise the item goes into the matching equipment cell through
    /// onHeroCellDrop; with neither, nothing happens.
    /// </summary>
    public void itemArmed(UIItemRef uiRef)
    {
        UICell dropCell = null;
        UIItemRef dropRef = null;

        dropRef = getArmedUIItemRef(uiRef);
        if (null != dropRef)
        {
            onHeroRefDrop(dropRef, uiRef);
            return;
        }

        dropCell = getEquipmentCell(uiRef);
        if (null != dropCell)
        {
            onHeroCellDrop(dropCell, uiRef);
        }
    }

    /// <summary>
    /// Only equipped items are handled; getEmptyCell returns a negative value when the bag is full,
    /// which shows a tip and leaves the item on the hero.
    /// </summary>
    public void itemUnarmed(UIItemRef uiRef)
    {
        int pos = 0;
        UICell cell = null;

        if(Inv.Item.Type.EquipmentSlot != uiRef.itRef.place){
            return;
        }

        pos = mDataMgr.getEmptyCell();
        if(pos < 0){
            DalteRen.instance.popupTips.PushTipAlone(LangMappingKeys.ITEM_BagFullHint);
            return;
        }

        uiRef.itRef.position = pos;
        // The free slot may lie on another page, in which case this is null and setUIBagRefToBag
        // destroys the widget while the item still moves into the bag.
        cell = getUICellByPosition(pos);
        setUIBagRefToBag(uiRef, cell);
        // 卸下的装备需要立即拖送回服务器
        uploadEquipItems(null, uiRef.itRef);
    }

    /// <summary>
    /// A stack above one loses one unit and is redrawn, e.g. 3 becomes 2; the last unit removes the
    /// item from the data manager and destroys its widget.
    /// </summary>
    public void itemUsed(UIItemRef uiRef)
    {
        if (uiRef.itRef.stack > 1)
        {
            uiRef.itRef.stack--;
            uiRef.refresh(0);
        }
        else
        {
            mDataMgr.removeItem(uiRef.itRef);
			mUiItems.Remove(uiRef);
            uiRef.evtOnBagRefDrop = null;
            uiRef.evtOnBagRefClick = null;
            GameObject.Destroy(uiRef.gameObject);
        }
    }

    /// <summary>
    /// Returns the first equipped widget whose part equals the given item's part; non-equipment
    /// items match nothing because isSamePart returns false for them.
    /// </summary>
    UIItemRef getArmedUIItemRef(UIItemRef willItRef)
    {
        foreach (UIItemRef armUiRef in mUiEquipments)
        {
            if (isSamePart(armUiRef, willItRef))
            {
                return armUiRef;
            }
        }
        return null;
    }

    // 刷新当前页,传参为负则注意刷新
    public void reload(int page = -1)
    {
        if (page >= 0)
        {
            mCurPage = page;
        }
        refreshPageUI();
        mStatus = HB_SK.Init;
    }

    /// <summary>
    /// Scans the hero list for the object id; if no hero matches, the current index and data stay
    /// as they were. It updates the hero view, artifact frame and effects but does not change
    /// mStatus.
    /// </summary>
    public void setHeroById(WOEObjectID id)
    {
        int i = 0;
        int anchor = 0;

        anchor = (int)id;
        for (i = 0; i < mBagItemData.heros.Count; i ++)
        {
            if(anchor == mBagItemData.heros[i].objectID){
                mCurHero = i;
                mCurHeroData = mBagItemData.heros[i];
            }
        }

        SetUIHeroData(mCurHeroData);
        // 检查宝物框
        SetHeroArtifacts();

        CheckTheSwordCfx();
    }

    /// <summary>
    /// Destroys the current equipment widgets and makes one per item in the hero's equipment list;
    /// createHeroRef skips items whose place is not EquipmentSlot.
    /// </summary>
    void initHeroEquipments()
    {
        UIItemRef uiRef = null;

        mCurHeroData = mBagItemData.heros[mCurHero];
        SetUIHeroData(mCurHeroData);
        SetHeroArtifacts();

        clearUIBagRefs(mUiEquipments);
        foreach (Inv.Item itRef in mCurHeroData.equipment_list)
        {
            uiRef = createHeroRef(itRef);
            if(null == uiRef){ 
                continue;
            }
            mUiEquipments.Add(uiRef);
        }
    }

    /// <summary>
    /// Locks cells first, then walks every bag item; createItemRef keeps only Stored items whose
    /// position falls on the current page.
    /// </summary>
    void initBagItems()
    {
        UIItemRef uiRef = null;
        Inv.Item itRef = null;
        int anchor = 0;
        int i = 0;

        clearUIBagRefs(mUiItems);
        checkBagCapacity();
        
        anchor = mCurPage * mNumberInPage;
		// 节约gc
        for (i = 0; i < mBagItemData.items.Count; i++)
        {
            itRef = mBagItemData.items[i];
            uiRef = createItemRef(itRef);
            if (null == uiRef){ 
                continue;
            }
            mUiItems.Add(uiRef);
        }
    }

    /// <summary>
    /// Cell i on page p stands for slot p*N+i and is locked when that slot is at or above capacity;
    /// with N=20 and capacity 30, page 1 unlocks cells 0 to 9 and locks 10 to 19.
    /// </summary>
    void checkBagCapacity()
    {
        int anchor = 0;

        anchor = mCurPage * mNumberInPage;
        for (int i = 0; i < mItemCells.Count; i++)
        {
            if(i + anchor < mBagItemData.capacity){
                mItemCells[i].IsLocked = false;
            }
            else{
                mItemCells[i].IsLocked = true;
            }
        }
    }

    /// <summary>
    /// Handlers are cleared before Destroy because Unity destroys the object only at the end of the
    /// frame, so the widget could still raise events until then.
    /// </summary>
    void clearUIBagRefs(List<UIItemRef> uiRefs)
    {
        for (int i = 0; i < uiRefs.Count; i++)
        {
            uiRefs[i].evtOnBagRefClick = null;
            uiRefs[i].evtOnBagRefDrop = null;
            GameObject.Destroy(uiRefs[i].gameObject);
            uiRefs[i] = null;
        }
        uiRefs.Clear();
    }

    /// <summary>
    /// Returns the first equipment cell whose part equals the item's part; callers pass equipment
    /// items, since the config is used as EquipmentConf without a null check.
    /// </summary>
    UICell getEquipmentCell(UIItemRef uiRef)
    {
        EquipmentConf itCf = null;

        itCf = uiRef.itRef.ItCf as EquipmentConf;
        foreach (UICell hCell in mEquipmentCells)
        {
            if (hCell.mParts == itCf.part)
            {
                return hCell;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for items not on the hero; otherwise the widget is placed in the cell matching
    /// its part and drops onto it are handled as hero swaps.
    /// </summary>
    UIItemRef createHeroRef(Inv.Item itRef)
    {
        UIItemRef ret = null;

        if ( Inv.Item.Type.EquipmentSlot != itRef.place)
        {
            return null;
        }

        ret = mDataMgr.createUIItemRef(rootHeroEquipments, rootDragging, itRef);
        ret.cell = getEquipmentCell(ret);
        ret.evtOnBagRefClick = onBagRefClick;
        ret.evtOnBagRefDrop = onHeroRefDrop;

        ret.refresh(0);

        return ret;
    }

    /// <summary>
    /// Returns null for items not stored in the bag or whose slot is off the current page.
    /// </summary>
    UIItemRef createItemRef(Inv.Item itRef)
    {
        int pos = 0;
        UICell dropCell = null;
        UIItemRef ret = null;

        if (Inv.Item.Type.Stored != itRef.place)
        {
            return null;
        }

        dropCell = getUICellByPosition((int)itRef.position);
        if(null == dropCell){
            return null;
        }

        ret = mDataMgr.createUIItemRef(rootBagItems, rootDragging, itRef);
        ret.cell = dropCell;
        ret.evtOnBagRefClick = onBagRefClick;
        ret.evtOnBagRefDrop = onBagRefDrop;

        ret.refresh(0);

        return ret;
    }

    /// <summary>
    /// Pages are capacity/N+1, capped at maxCapacity/N; with N=20, capacity 30 gives 2 pages,
    /// capacity 40 gives 3, and a maxCapacity of 40 would cap that at 2. The extra page shows
    /// locked cells that can be bought.
    /// </summary>
    void initCells()
    {
		int i = 0;
        mItemCells = mDataMgr.getSortUICells(rootBagCells, true);
        // Resets to the first page each time the cells are rebuilt, including through
        // SetDropCells.
        mCurPage = 0;
        mNumberInPage = mItemCells.Count;
        mMaxPage = mBagItemData.capacity / mNumberInPage + 1;
        i = ItemAssets.Instance.maxCapacity;
        i /= mNumberInPage;
        if(mMaxPage > i){
            mMaxPage = i;
        }

        mEquipmentCells = mDataMgr.getSortUICells(rootHeroCells, false);

        // Appends artifact cells to mEquipmentCells, so it must follow the assignment above.
        InitArtifacts();
    }

    void initItemCellEvents()
    {
        foreach (UICell itCell in mItemCells)
        {
            itCell.evtOnCellClick = onCellClick;
            itCell.evtOnCellDrop = onCellDrop;
        }
    }

    void initHeroCellEvents()
    {
        foreach (UICell hCell in mEquipmentCells)
        {
            hCell.evtOnCellDrop = onHeroCellDrop;
        }
    }

    /// <summary>
    /// Both page buttons share onPageClick, which tells them apart by the sending object.
    /// </summary>
    void initButtonEvents()
    {
        goPrePage.onClick = onPageClick;
        goNextPage.onClick = onPageClick;
        goBagSort.onClick = onBagSortClick;
        goBlacksmithshop.onClick = OpenBlacksmithshop;
    }

    /// <summary>
    /// Absolute slot of a cell; cell 3 on page 2 with 20 cells per page gives 43.
    /// </summary>
    int getCellPosition(UICell cell)
    {
        int idx = 0;

        idx = mItemCells.IndexOf(cell);
        idx += mCurPage * mNumberInPage;

        return idx;
    }

    void refreshPageUI()
    {
        // Shown one-based, e.g. page index 0 of 3 reads 1/3.
        txtPage.text = string.Format("{0}/{1}", mCurPage + 1, mMaxPage);
    }

    void refreshHeroUI()
    {
    }

    /// <summary>
    /// 使用钻石购买背包格子的确认
    /// </summary>
    [CustomAttributes.PayByServerInterface]
    class ConfirmUserDiamonds : GemPromptBox.IConfirmUseDiamond
    {
        const int Gem_Cells = 5; // 每5个格子一个单位

        public void Confirm()
        {
            ItemDataManager.Instance.buyBagCapacity();
        }

        public CryptoIntVar payDiamondCount
        {
            get
            {
                CryptoIntVar pd = ItemAssets.Instance.firstGem;
                int mul = (ItemDataManager.Instance.SelfData.capacity - ItemAssets.Instance.defaultCapacity) / Gem_Cells;
                if (mul > 0)
                {
                    pd = mul * ItemAssets.Instance.cellGem;
                }
                return pd;
            }
        }
    }

    /// <summary>
    /// Same price rule as ConfirmUserDiamonds but the unit comes from unlockCells (5 when it is
    /// zero or less) and the result is scaled by the first cnf_reses entry's main_coefficient and
    /// truncated; firstGem 50 with coefficient 1.5 gives 75.
    /// </summary>
    int RequiredGem
    {
        get
        {
            int diamond = 0;
            int mul = 0;
            int cells = 5;

            diamond = ItemAssets.Instance.firstGem;
            cells = ItemAssets.Instance.unlockCells;
            if(cells <= 0){
                cells = 5;
            }
            mul = (ItemDataManager.Instance.SelfData.capacity - ItemAssets.Instance.defaultCapacity) / cells;
            if (mul > 0)
            {
                diamond = mul * ItemAssets.Instance.cellGem;
            }

            diamond = (int)(diamond * (float)BaseConf<FormulaConfManager>.Instance.cnf_reses[0].main_coefficient);

            return diamond;
        }
    }

    /// <summary>
    /// Only locked cells react, opening the purchase prompt with the current price.
    /// </summary>
    void onCellClick(UICell cell)
    {
        if (cell.IsLocked)
        {
            UIItemPromptBox.sInstance.Open(OnConfirm, LangMappingKeys.ITEM_BuyBagCapacity, RequiredGem);
        }
    }

    /// <summary>
    /// A result of zero or less means cancel; the price is recomputed at confirm time, and too few
    /// gems sends the player to the gem shop instead of buying.
    /// </summary>
    void OnConfirm(int result)
    {
        if(0 >= result){
            return;
        }

        if (PlayerManager.instance.Player.GetGem() < RequiredGem)
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
        else
        {
            ItemDataManager.Instance.buyBagCapacity();
        }
    }

    /// <summary>
    /// Recomputes pages with the same formula and cap as initCells, re-locks cells and updates the
    /// page label; item widgets are not rebuilt.
    /// </summary>
    public void refreshBagCapacity(int capacity)
    {
        int i = 0;

        mBagItemData.capacity = capacity;
        mMaxPage = mBagItemData.capacity / mNumberInPage + 1;
        i = ItemAssets.Instance.maxCapacity;
        i /= mNumberInPage;
        if(mMaxPage > i){
            mMaxPage = i;
        }

        checkBagCapacity();
        refreshPageUI();
    }

    void onCellDrop(UICell dropCell, UIItemRef dragRef)
    {
        int pos = 0;
        int curPos = 0;
        bool needSend = false;

        // 屏蔽没有解鎖的格子drop
        if(dropCell.IsLocked){
            dragRef.refresh(0);
            return;
        }
        
        // A bag-to-bag move is only marked Moved and sent later with other moves, while an
        // equipped item dropped on a bag cell counts as unequipping and is sent at once.
        if(Inv.Item.Type.Stored == dragRef.itRef.place){
            dragRef.itRef.OpType = Item.CType.Moved;
        }else if(Inv.Item.Type.EquipmentSlot == dragRef.itRef.place){
            needSend = true;
        }
        setUIBagRefToBag(dragRef, dropCell);
        if(needSend){
            uploadEquipItems(null, dragRef.itRef);
        }
    }

    /// <summary>
    /// Checks in order: already equipped items are ignored, then non-equipment, artifact rules and
    /// level requirement each stop with a tip or silently for artifacts. A cell of part all takes
    /// any part by delegating to itemArmed.
    /// </summary>
    void onHeroCellDrop(UICell dropCell, UIItemRef dragRef)
    {
        EquipmentConf itCf = null;
        UIItemRef oldEqpRef = null;

        if (Inv.Item.Type.EquipmentSlot == dragRef.itRef.place)
        {
            return;
        }

        itCf = dragRef.itRef.ItCf as EquipmentConf;
        if (null == itCf)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningNotEquipment);
            return;
        }

        if (!CheckArtifactValid(dragRef.itRef))
        {
            return;
        }

        if (mCurHeroData.level < itCf.level_requirement)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningRequiredLv);
            return;
        }

        if (EConfig.Parts.all == dropCell.mParts)
        {
            itemArmed(dragRef);
            return;
        }

        // 判定装备类型是否合法
        if (dropCell.mParts != itCf.part)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningDifferentParts);
            return;
        }

        setUIBagRefToHero(dragRef, dropCell);
        uploadEquipItems(dragRef.itRef, null);
    }

    /// <summary>
    /// Dragging an equipped item onto a bag widget swaps them: the checks run on the bag item,
    /// which goes onto the hero while the dragged one takes its cell. Two bag items simply trade
    /// cells and are both marked Moved.
    /// </summary>
    void onBagRefDrop(UIItemRef dropRef, UIItemRef dragRef)
    {
        int pos = 0;
        bool stacked = false;
        UICell dropCell = null;

        if (Inv.Item.Type.EquipmentSlot == dragRef.itRef.place)
        {
            if(!CheckArtifactValid(dropRef.itRef) || !CheckArtifactValid(dragRef.itRef)){
                return;
            }
            EquipmentConf itCf = dropRef.itRef.ItCf as EquipmentConf;
            if (null != itCf && mCurHeroData.level < itCf.level_requirement)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningRequiredLv);
                return;
            }
            if(!isSamePart(dropRef, dragRef)){
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningDifferentParts);
                return;
            }

            setUIBagRefToBag(dragRef, dropRef.cell);
            setUIBagRefToHero(dropRef, getEquipmentCell(dropRef));
            uploadEquipItems(dropRef.itRef, dragRef.itRef);
        }
        else
        {
            // The drag cell is saved first because the first setUIBagRefToBag call overwrites
            // dragRef.cell.
            dropCell = dragRef.cell;
            setUIBagRefToBag(dragRef, dropRef.cell);
            setUIBagRefToBag(dropRef, dropCell);

            dragRef.itRef.OpType = Item.CType.Moved;
            dropRef.itRef.OpType = Item.CType.Moved;
        }
    }

    /// <summary>
    /// Merges two into one up to max_stack and returns true when handled, including when one is
    /// already full and nothing changes. With max 10 and one at 7: two at 5 leaves 10 and 2; two at
    /// 2 gives 9 and removes two.
    /// </summary>
    bool stackSameItems(UIItemRef one, UIItemRef two)
    {
        ItemConfig itCf = null;
        int gap = 0;

        if (one.itRef.item_code != two.itRef.item_code)
        {
            return false;
        }

        itCf = one.itRef.ItCf;
        if(itCf.max_stack <= 1){
            return false;
        }
        if(one.itRef.stack >= itCf.max_stack){
            return true;
        }

        gap = itCf.max_stack - one.itRef.stack;

        if(gap >= two.itRef.stack){
            gap = two.itRef.stack;
            one.itRef.stack += gap;
            one.refresh(0);
            mDataMgr.removeItem(two.itRef);
            mUiItems.Remove(two);

            two.evtOnBagRefClick = null;
            two.evtOnBagRefDrop = null;
            GameObject.Destroy(two.gameObject);
        }else{
            one.itRef.stack += gap;
            two.itRef.stack -= gap;
            one.refresh(0);
            two.refresh(0);
        }

        return true;
    }

    /// <summary>
    /// A bag item dropped on an equipped widget swaps them, provided the parts match, artifacts are
    /// allowed and the hero's level is high enough; the old equipment goes to the cell the dragged
    /// item came from.
    /// </summary>
    void onHeroRefDrop(UIItemRef dropRef, UIItemRef dragRef)
    {
        UICell dropCell = null;

        if (Inv.Item.Type.Stored != dragRef.itRef.place)
        {
            return;
        }

        if (!isSamePart(dropRef, dragRef))
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningDifferentParts);
            return;
        }

        if (!CheckArtifactValid(dragRef.itRef) || !CheckArtifactValid(dropRef.itRef))
        {
            return;
        }

        EquipmentConf itCf = dragRef.itRef.ItCf as EquipmentConf;
        if (mCurHeroData.level < itCf.level_requirement)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_WarningRequiredLv);
            return;
        }

        // Saved before setUIBagRefToHero replaces dragRef.cell with the equipment cell.
        dropCell = dragRef.cell;
        setUIBagRefToBag(dropRef, dropCell);
        setUIBagRefToHero(dragRef, getEquipmentCell(dragRef));
        uploadEquipItems(dragRef.itRef, dropRef.itRef);
    }

    /// <summary>
    /// False when either item is not equipment, so the swap paths reject non-equipment with a
    /// different-parts tip.
    /// </summary>
    bool isSamePart(UIItemRef one, UIItemRef two)
    {
        EquipmentConf bagConf = null;
        EquipmentConf heroConf = null;

        bagConf = one.itRef.ItCf as EquipmentConf;
        heroConf = two.itRef.ItCf as EquipmentConf;
        if (null == bagConf || null == heroConf)
        {
            return false;
        }

        if (bagConf.part == heroConf.part)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An item coming from the hero leaves the equipment list and widget list and its drop handler
    /// switches to bag behavior; it rejoins mUiItems only when a visible cell is given. With a null
    /// cell the widget is destroyed, the item stays Stored and keeps the position set by the
    /// caller.
    /// </summary>
    void setUIBagRefToBag(UIItemRef uiRef, UICell cell)
    {
        int pos = 0;

        if (Inv.Item.Type.Stored != uiRef.itRef.place)
        {
            mCurHeroData.equipment_list.Remove(uiRef.itRef);
            mUiEquipments.Remove(uiRef);
            uiRef.evtOnBagRefDrop = onBagRefDrop;
            if (null != cell)
            {
                mUiItems.Add(uiRef);
            }
            if (BaseConf<GameSettingsConfManager>.Instance.hasItemSystem && mDataMgr.onEquipmentChanged != null)
            {
                mDataMgr.onEquipmentChanged();  // 触发主角身上的装备表现
            }
        }
        uiRef.itRef.place = Item.Type.Stored;
        if (null != cell)
        {
            uiRef.setParent(rootBagItems, false);
            // Position is the absolute slot from getCellPosition, not the cell index on the page.
            pos = getCellPosition(cell) + 0;
            uiRef.itRef.position = pos;
            uiRef.cell = cell;
            uiRef.refresh(0);
        }else
        {
            uiRef.evtOnBagRefDrop = null;
            uiRef.evtOnBagRefClick = null;
            GameObject.Destroy(uiRef.gameObject);
        }

        CheckTheSwordCfx();
    }

    /// <summary>
    /// Mirrors setUIBagRefToBag for equipping; the slot comes from getEquipmentCell by part, and
    /// the stored position is rewritten to the part number later in uploadEquipItems.
    /// </summary>
    void setUIBagRefToHero(UIItemRef uiRef, UICell cell)
    {
        int pos = 0;

        if (Inv.Item.Type.EquipmentSlot != uiRef.itRef.place)
        {
            mUiItems.Remove(uiRef);
            mCurHeroData.equipment_list.Add(uiRef.itRef);
            uiRef.evtOnBagRefDrop = onHeroRefDrop;
            mUiEquipments.Add(uiRef);
            if (BaseConf<GameSettingsConfManager>.Instance.hasItemSystem && mDataMgr.onEquipmentChanged != null)
            {
                mDataMgr.onEquipmentChanged();  // 触发主角身上的装备表现
            }
        }
        uiRef.setParent(rootHeroEquipments, false);
        uiRef.itRef.place = Inv.Item.Type.EquipmentSlot;
        uiRef.cell = getEquipmentCell(uiRef);
        uiRef.refresh(0);

        CheckTheSwordCfx();
    }

    /// <summary>
    /// The data manager may add into an existing item, so a widget already bound to that object is
    /// only redrawn; otherwise a widget is created, which returns null when the slot is off this
    /// page.
    /// </summary>
    public void addItemToBag(ItemConfig itCf)
    {
        Inv.Item itRef = null;
        UIItemRef bagRef = null;

        itRef = mDataMgr.addItemToBag(itCf);
        if (null == itRef)
        {
            return;
        }

        bagRef = getUIBagRef(itRef);
        if ( null != bagRef)
        {
            bagRef.refresh(0);
        }
        else
        {
            bagRef = createItemRef(itRef);
            if (null != bagRef)
            {
                mUiItems.Add(bagRef);
            }
        }
    }

    /// <summary>
    /// Matches by object identity, not by item code or guid.
    /// </summary>
    UIItemRef getUIBagRef(Inv.Item itRef)
    {
        foreach (UIItemRef bagRef in mUiItems)
        {
            if (object.ReferenceEquals(itRef, bagRef.itRef))
            {
                return bagRef;
            }
        }
        return null;
    }

    /// <summary>
    /// Inverse of getCellPosition; with 20 cells and page 1, slot 25 gives cell 5 and slot 45 gives
    /// null.
    /// </summary>
    UICell getUICellByPosition(int pos)
    {
        int anchor = 0;

        anchor = mCurPage * mNumberInPage;
        if(pos >= anchor && pos < anchor + mNumberInPage){
            return mItemCells[pos - anchor];
        }

        return null;
    }

    /// <summary>
    /// Picks the dialog by config type and records the item in mSelectedItem for the callbacks. Bag
    /// equipment is shown next to the equipped item of the same part, if any; equipped items get
    /// the unequip dialog.
    /// </summary>
    void onBagRefClick(UIItemRef uiRef)
    {
        UIItemRef armRef = null;

        if (null == UIItemDialogBox.sInstance)
        {
            return;
        }

        if (uiRef.itRef.ItCf is EquipmentConf)
        {
			mSelectedItem = uiRef;
			if (Inv.Item.Type.Stored == uiRef.itRef.place)
			{
				armRef = getArmedUIItemRef(uiRef);
				if(null != armRef){
					UIItemDialogBox.sInstance.OpenDialogArmed(uiRef, armRef.itRef, onEquipmentClick, onItemDestroy);
				}
				else
				{
					UIItemDialogBox.sInstance.OpenDialogArmed(uiRef, null, onEquipmentClick, onItemDestroy);
				}
				
			}
			else if (Inv.Item.Type.EquipmentSlot == uiRef.itRef.place)
			{
				UIItemDialogBox.sInstance.OpenDialogUnArmed(uiRef, onEquipmentClick);
			}
        }
        else if (uiRef.itRef.ItCf is ConsumableConf)
        {
			mSelectedItem = uiRef;
            UIItemDialogBox.sInstance.OpenDialogUsed(uiRef, onConsumeClick, onItemDestroy);
        }
        else if (uiRef.itRef.ItCf is CoinConf)
        {
			mSelectedItem = uiRef;
            UIItemDialogBox.sInstance.OpenDialogUsed(uiRef, onCoinClick, onItemDestroy);
        }
        else if (uiRef.itRef.ItCf is GiftConf)
        {
			mSelectedItem = uiRef;
            UIItemDialogBox.sInstance.OpenDialogUsed(uiRef, onConsumeClick, onItemDestroy);
        }
        else if (uiRef.itRef.ItCf is EnergyConf)
        {
            mSelectedItem = uiRef;
            UIItemDialogBox.sInstance.OpenDialogUsed(uiRef, onConsumeClick, onItemDestroy);
        }
        else
        {
			mSelectedItem = uiRef;
			UIItemDialogBox.sInstance.OpenDialogWithItem(uiRef, onItemDestroy);
        }
    }

    /// <summary>
    /// Toggles: a stored item is equipped, an equipped one removed, then the selection is cleared.
    /// </summary>
    void onEquipmentClick(UIItemRef uiRef)
    {
        if (null == uiRef)
        {
            return;
        }

        if (Inv.Item.Type.Stored == uiRef.itRef.place)
        {
            itemArmed(uiRef);
            
        }
        else if (Inv.Item.Type.EquipmentSlot == uiRef.itRef.place)
        {
            itemUnarmed(uiRef);
        }
        mSelectedItem = null;
    }

    // 銅錢
    void onCoinClick(UIItemRef uiRef)
    {
        if (null == uiRef)
        {
            return;
        }

        CocGameManager.instance.heroUI.SendMessage("OnCloseImmediately");
        WoeLuaProxy.Instance.OpenLotteryGift();
    }

    /// <summary>
    /// Consumables stop when the hero is at the level cap for the current town center level; gifts
    /// stop when the bag is full.
    /// </summary>
    void onConsumeClick(UIItemRef uiRef)
    {
        int curTownLv = 0;
        int maxHeroLv = 0;

        if (null == uiRef)
        {
            return;
        }
        if (uiRef.itRef.ItCf is ConsumableConf) { 
            curTownLv = PlayerManager.instance.Player.GetTownCenterLevel();
            maxHeroLv = BaseConf<HeroConfManager>.Instance.GetMaxHeroLevel(mCurHeroData.objectID, curTownLv);
            if (mCurHeroData.level >= maxHeroLv)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_HeroMaxLv);    // 超出英雄等级上限 速度引导去升级大本营
                return;
            }
        }

        if (uiRef.itRef.ItCf is GiftConf) { 
            if (mDataMgr.IsFull)                                                        // 背包满 不允许使用
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_BagFullHint); // 提示请先清背包
                return;
            }
        }
		onConsumeUsed(uiRef);
        mSelectedItem = null;
    }

    /// <summary>
    /// RefreshItem is subscribed before the use is sent and removes itself after its first call, so
    /// each use handles one change notification.
    /// </summary>
    void onConsumeUsed(UIItemRef uiRef)
    {
        int curTownLv = 0;
        int maxHeroLv = 0;
        if (null != uiRef && uiRef.itRef.ItCf is ConsumableConf) { 
            curTownLv = PlayerManager.instance.Player.GetTownCenterLevel();
            maxHeroLv = BaseConf<HeroConfManager>.Instance.GetMaxHeroLevel(mCurHeroData.objectID, curTownLv);
            if (mCurHeroData.level >= maxHeroLv)
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_HeroMaxLv);    // 超出英雄等级上限 速度引导去升级大本营
                return;
            }
        }
		mDataMgr.onItemChanged += RefreshItem;
		sendUseItemEvent(uiRef.itRef, mCurHeroData);
    }

    /// <summary>
    /// The name is prefixed with an NGUI color code in brackets taken from the item's quality;
    /// confirming discards mSelectedItem.
    /// </summary>
    void onItemDestroy(UIItemRef uiRef)
    {
        ItemConfig itCf = null;
        string nameUI = null;
        string itName = null;
        string prompt = string.Empty;

        if (null == uiRef)
        {
            return;
        }

        itCf = uiRef.itRef.ItCf;
        itName = "[";
        itName += NGUITools.EncodeColor(ItemAssets.Instance.getQualityColor(itCf));
        itName += "]";
        prompt = WOEUtility.GetItemName(itCf);
        nameUI = string.Format(LangMappingKeys.ITEM_DiscardHint, itName, prompt);
        DalteRen.instance.dialogUI.InitComplex(confirmDiscard, nameUI);
    }

    /// <summary>
    /// The smash event is queued and the item is removed locally without waiting for the server.
    /// </summary>
    void confirmDiscard(bool bDiscard)
    {
        if (false == bDiscard)
        {
            return;
        }

        sendSmashItemEvent(mSelectedItem.itRef);
        mDataMgr.removeItem(mSelectedItem.itRef);
        mUiItems.Remove(mSelectedItem);
        GameObject.Destroy(mSelectedItem.gameObject);
    }

    /// <summary>
    /// Wraps around: previous from page 0 goes to mMaxPage-1, next from the last page goes to 0;
    /// with 3 pages, next from index 2 gives 0.
    /// </summary>
    void onPageClick(GameObject go)
    {
		//上一页点击
		if(go == goPrePage.gameObject){
			mCurPage --;
			if(mCurPage < 0){
				mCurPage = mMaxPage - 1;
			}
			refreshPageUI();
			mStatus = HB_SK.InitBag;
		}
		//下一页点击
        if (go == goNextPage.gameObject)
        {
			mCurPage ++;
			if(mCurPage >= mMaxPage){
				mCurPage = 0;
			}
            refreshPageUI();
            mStatus = HB_SK.InitBag;
        }

    }

    /// <summary>
    /// Wraps over the hero list the same way and rebuilds only the equipment side.
    /// </summary>
    void onHeroClick(GameObject go)
    {
        if (go == goPreHero.gameObject)
        {
            mCurHero--;
            if (mCurHero < 0)
            {
                mCurHero = mBagItemData.heros.Count - 1;
            }
            refreshHeroUI();
            mStatus = HB_SK.InitHero;
        }
        if (go == goNextHero.gameObject)
        {
            mCurHero++;
            if (mCurHero >= mBagItemData.heros.Count)
            {
                mCurHero = 0;
            }
            refreshHeroUI();
            mStatus = HB_SK.InitHero;
        }
    }

    /// <summary>
    /// Sorts the bag data, then rebuilds the bag widgets on the next frame.
    /// </summary>
    void onBagSortClick(GameObject go)
    {
        GameInvSort.Instance.sortBagRefs(mBagItemData);
        mStatus = HB_SK.InitBag;
    }

    /// <summary>
    /// Tab 0 shows the equipment cells and widgets; any other tab hides them.
    /// </summary>
    void onHeroTabClick(int tab)
    {
        // 装备页
        if (tab == 0)
        {
            rootHeroCells.SetActive(true);
            rootHeroEquipments.SetActive(true);
        }
        else
        {
            rootHeroCells.SetActive(false);
            rootHeroEquipments.SetActive(false);
        }
    }

    void onSaveClick(GameObject go)
    {
        mDataMgr.saveData();
    }
    
    #region 锻造面板入口

    /// <summary>
    /// Requires the setting and at least one smithy building; the hero panel closes before the
    /// smithy screen opens, and the screen is created the first time.
    /// </summary>
    void OpenBlacksmithshop(GameObject go)
    {
        if (!BaseConf<GameSettingsConfManager>.Instance.hasBlacksmithshop)
        {
            return;
        }

        // 判断是否已经建造过铁匠铺
        if (WOECamera.instance.activeSceneManager.GetBuildingCount(WOEObjectID.BID_Smithy) <= 0)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_NoSmithyHint);  // 提示需要铁匠铺啊
            return;
        }

        // 关闭英雄界面
        CocGameManager.instance.heroUI.SendMessage("OnCloseImmediately");  

        if (null == UIBlacksmithshopCreator.sInstance)
        {
            UIBlacksmithshopCreator.create();
        }
        else
        {
            UIBlacksmithshopCreator.sInstance.Open();
        }
    }

    #endregion

    // 暴露给锻造界面
    public void uploadMovedItems()
    {
        // Nothing is sent when there are no pending moves.
        InvMoveItemsEvent mvEvt = null;
        List<Item> movedItems = mDataMgr.MovedItems;
        if(null == movedItems || 0 >= movedItems.Count){ 
            return;
        }
        mvEvt = new InvMoveItemsEvent();
        mvEvt.setMovedItems(mDataMgr.MovedItems);

        NSSnsProxy.Instance.addToSendQueue(mvEvt);
    }

    /// <summary>
    /// Consumables and energy items target the hero by object id with the item guid; gifts flush
    /// pending moves and open a fortune slot instead of sending here; resource exchanges send the
    /// guid only. Other types do nothing.
    /// </summary>
    public void sendUseItemEvent(Inv.Item itRef, HeroData hero)
    {
        InvUseItemEvent useEvt = null;
        InvUseGiftEvent useGift = null;
        
        if (itRef.ItCf is ConsumableConf)
        {
            useEvt = new InvUseItemEvent();
            useEvt.setTargetAndGuid(InvUseItemEvent.ToWhat.Hero, hero.objectID, itRef.item_guid);
            NSSnsProxy.Instance.addToSendQueue(useEvt);
        }else if(itRef.ItCf is EnergyConf){
            useEvt = new InvUseItemEvent();
            useEvt.setTargetAndGuid(InvUseItemEvent.ToWhat.Energy, hero.objectID, itRef.item_guid);
            NSSnsProxy.Instance.addToSendQueue(useEvt);
        }
        else if(itRef.ItCf is GiftConf){
            // 盲盒
            // 注意 Remarks:
            //      盲盒和服务器通讯需要盲盒的相关资源，普遍上来讲，佩戴的护甲类装备不会冲突
            //      但是还有左右手装备，这里会产生资源的灾难性冲突，所以统一先上传一下
            uploadMovedItems();

            UIFortune.sInstance.OpenSlot(itRef);
        }else if(itRef.ItCf is ResExchangeConf){
            useEvt = new InvUseItemEvent();
            useEvt.setGuid(InvUseItemEvent.ToWhat.ResExchange, itRef.item_guid);
            NSSnsProxy.Instance.addToSendQueue(useEvt);
        }
    }

    /// <summary>
    /// Queues the discard by guid; local removal is left to the caller.
    /// </summary>
    public void sendSmashItemEvent(Inv.Item itRef)
    {
        InvSmashItemEvent smashEvt = null;

        smashEvt = new InvSmashItemEvent();
        smashEvt.setSmashGuid(itRef.item_guid);
        NSSnsProxy.Instance.addToSendQueue(smashEvt);
    }

    /// <summary>
    /// Pending bag moves are flushed first, then one equip event lists the item removed before the
    /// item put on.
    /// </summary>
    public void uploadEquipItems(Inv.Item armIt, Inv.Item unArmIt)
    {
        InvMoveEquipItemEvent moveEquipEvt = null;
        List<Item> toSrv = null;

        uploadMovedItems();

        toSrv = new List<Inv.Item>();
        if (null != armIt && null != unArmIt)
        {
            toSrv.Add(unArmIt); // 这里需要先回退再 加上
            toSrv.Add(armIt);
        }
        else
        {
            if (null != armIt)
            {
                toSrv.Add(armIt);
            }

            if (null != unArmIt)
            {
                toSrv.Add(unArmIt);
            }
        }

        if (null != armIt)
        {
            // The list holds the same item objects, so this part-number position is what the event
            // carries for the equipped item.
            armIt.position = (int)((armIt.ItCf as EquipmentConf).part); // 贴上位置标签，这里算特判
        }

        moveEquipEvt = new InvMoveEquipItemEvent();
        if (null != mCurHeroData)
        {
            moveEquipEvt.setTargetAndItems(mCurHeroData.objectID, toSrv);
        }
        else
        {
            // Fallback target id used when no hero data is set.
            moveEquipEvt.setTargetAndItems(601, toSrv);
        }
        NSSnsProxy.Instance.addToSendQueue(moveEquipEvt);
    }

    /// <summary>
    /// Revalidates every hero's equipment, then redraws the widget with the matching guid or
    /// destroys it when its stack reached zero. The break is needed because the list is changed
    /// inside the foreach.
    /// </summary>
    public void RefreshItem(Inv.Item it)
    {
        RefreshHeroes();

        foreach (UIItemRef def in mUiItems)
        {
            if (it.item_guid == def.itRef.item_guid)
            {
                if (def.itRef.stack > 0)
                    def.refresh(0);
                else
                {
                    mUiItems.Remove(def);
                    GameObject.Destroy(def.gameObject);
                }   
                break;
            }
        }
        mDataMgr.onItemChanged -= RefreshItem;
    }
    void RefreshHeroes()
    {
        foreach (HeroData dt in mBagItemData.heros)
        {
            dt.CheckEquipmentValid();
        }
    }

    /// <summary>
    /// Finds the child Hero whose object id matches and gives it the current hero data; callers
    /// pass mCurHeroData.
    /// </summary>
    void SetUIHeroData(HeroData dt)
    {
        Hero[] hs = rootHeroUI.GetComponentsInChildren<Hero>();
        foreach (Hero h in hs) {
            if ((int)h.objectID == dt.objectID)
            {
                h.SetHeroData(mCurHeroData);
                break;
            }
        }
    }

    // 刷新剑光和背包
    public void CheckTheSwordCfx() {
        // Nothing to refresh before a hero is chosen.
        if (mCurHeroData == null) return;
        mCurHeroData.OnDataChanged();
    }

    #region 宝物镶嵌框 

    /// <summary>
    /// The artifact frame is looked up by path once; its cells are appended to mEquipmentCells each
    /// call so drops and part lookups reach them.
    /// </summary>
    void InitArtifacts()
    {
        if (null == mUiArt)
        {
            Transform trans = transform.FindChild("uis/0-root-heros/0-cells/rootArtifact");
            if (null != trans)
            {
                mUiArt = trans.GetComponent<UIArtifacts>();
            }
        }

        if (null != mUiArt)
        {
            for (int i = 0; i < mUiArt.Cells.Length; i++)
            {
                mEquipmentCells.Add(mUiArt.Cells[i]);
            }
        }
    }

    /// <summary>
    /// Hides the artifact frame when the hero has no extra slot, otherwise shows it with that
    /// hero's cell sketches.
    /// </summary>
    void SetHeroArtifacts()
    {
        if (null == mUiArt)
        {
            return;
        }

        if (mCurHeroData.extra_slot <= 0)
        {
            mUiArt.gameObject.SetActive(false);
        }
        else
        {
            mUiArt.gameObject.SetActive(true);
            WOEObjectID woeId = (WOEObjectID)mCurHeroData.objectID;
            mUiArt.SetCellSketches(woeId);
        }
    }

    /// <summary>
    /// Non-artifacts pass; an artifact must belong to the current hero and the hero must have an
    /// extra slot, otherwise a tip is shown and false returned.
    /// </summary>
    bool CheckArtifactValid(Item it)
    {
        EquipmentConf eqCnf = it.ItCf as EquipmentConf;
        ArtifactConf aftCf = eqCnf as ArtifactConf;
        if (null != aftCf)
        {
            if (aftCf.hero != (WOEObjectID)mCurHeroData.objectID)
            {
                // 不同英雄不能装备宝物
                string tipkey = LangMappingKeys.WM_Aft_CantArmed;
                DalteRen.instance.popupTips.PushTip(tipkey);
                return false;
            }
            if (null != mCurHeroData && mCurHeroData.extra_slot <= 0)
            {
                // 英雄未解锁宝物
                string tipkey = LangMappingKeys.WM_Aft_Unlocked;
                DalteRen.instance.popupTips.PushTip(tipkey);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Rebuilding the cells resets the page to 0 and recomputes the page count, then artifact cells
    /// are shown only when the given hero has an extra slot.
    /// </summary>
    public void SetDropCells(HeroData h)
    {
        initCells();
        bool have = false;

        if (h.extra_slot > 0)
        {
            have = true;
        }
        for (int i = 0; i < mEquipmentCells.Count; i++)
        {
            if (mEquipmentCells[i].mParts == EConfig.Parts.artifact01
                || mEquipmentCells[i].mParts == EConfig.Parts.artifact02)
            {
                mEquipmentCells[i].gameObject.SetActive(have);
            }
        }
    }

    /// <summary>
    /// Opens a plain dialog with the artifact title and description text.
    /// </summary>
    public void OnArtifactInfoClick()
    {
        CustomDialogUI.sInstance.InitSimple(
            LangMappingKeys.Tit_Aft_IntroTitle,
            LangMappingKeys.Hint_Aft_IntroDesc
            );
    }
    #endregion 

}
