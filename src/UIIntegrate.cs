/*
 * Runs the compound (plans) screen. It lists Compound items from ItemDataManager in paged cells,
 * lets the player select one, shows the required items and resources and the target item's
 * properties, sends a compound event through NSSnsProxy and applies the reply. Update drives a
 * small state machine: Init clears the old list and rebuilds the data, Loading creates one item
 * ref per frame, and Ready idles. The tab checkboxes, the page navigator and the integrate
 * checkbox all request a rebuild by setting mStatus to Init. mSelectedBagRef is the selection
 * shared by selection handling, refreshUI and the integrate button. Server replies are listened
 * for only while the integrate checkbox is checked.
 */
using Conf;
using Inv;
using System;
using System.Collections.Generic;
using UnityEngine;
public class UIIntegrate : MonoBehaviour
{
    // 0.None, 1.Exist, 2.Integrate, 3.Unavailable
    enum IT_Result
    {
        /// <summary>
        /// doIntegrateUI returns Exist when the already selected ref is chosen again, Integrate
        /// when a Compound was selected and Unavailable otherwise. None is only the starting value.
        /// </summary>
        None,
        Exist,
        Integrate,
        Unavailable,
    }

    // 0.Plans, 1.Bags
    enum TabSk
    {
        /// <summary>
        /// These values double as indices into plansTabs, so the tab checkboxes must be ordered
        /// Plans, then Bags.
        /// </summary>
        Plans,
        Bags,
    }

    public static UIIntegrate sInstance = null;

    public UICheckboxEx ckIntegrate;

    public GameObject rootCells;
    public GameObject rootPlans;
    public GameObject rootBags;
    public GameObject rootDrag;

    public GameObject rootIntegrageUI;
    public UICenterGrid propetiesGrid;
    public UICheckboxEx[] plansTabs;
    public UIEventListener btnIntegrage;
    public Transform prefabFlagNew;

    public GameObject goHint;
    public UICell integrateUICell;
    public UILabel txtIntegrateName;
    public UIItemRef integrateUICf;
    public List<UIRequiredRef> uiRequirements;
    public UISprite sprMidLine;

    ItemDataManager mDataMgr;
    BagItemData mBagItemData;

    UIPageNavigator pageNavigator;
    List<UICell> mCells;            //当前UI界面中可用的Cells
    List<Item> mPlans;          //当前页面需要显示的Plans
    List<UIItemRef> mUIPlans;   //当前UI界面对应的Plans

    UIItemEnums.EnumSk mStatus;
    UIItemRef mSelectedBagRef;

    /// <summary>
    /// Index into mPlans, counting items skipped for earlier pages as well as the refs created, not
    /// just refs created.
    /// </summary>
    int mLoadedCount;
    int mCurPage;
    int mNumInPage;
    int mMaxPages;
    TabSk mCurTab;

    List<UILabel> mTxtProperties;

    void Awake()    { sInstance = this; }
    void OnDestroy()
    {
        detachCellEvents();
        if (UISingletonManager.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
        sInstance = null;
    }

    void Start()
    {
        initPreloadData();
        // Nothing loads until something sets Init, normally onTabIntegrateChanged through
        // gotoTabPlans.
        mStatus = UIItemEnums.EnumSk.None;
        integrateUICf.itRef = null;
        integrateUICf.refresh();
        refreshUI();
    }

    void Update()
    {
        switch (mStatus)
        {
            case UIItemEnums.EnumSk.None:
                break;
            case UIItemEnums.EnumSk.Init:
                // clearUIs destroys the old refs and resets mLoadedCount before initPlansData
                // rebuilds mPlans. Dropping the selection before refreshUI makes the panel show
                // the hint.
                clearUIs();
                initPlansData();
                mSelectedBagRef = null;
                refreshUI();
                mStatus = UIItemEnums.EnumSk.Loading;
                break;
            case UIItemEnums.EnumSk.Loading:
                // Creates at most one item ref per frame, so a page fills in over several frames.
                loadPlansUI();
                break;
            case UIItemEnums.EnumSk.Ready:
                // Do nothing
                break;
        }
    }

    void initPreloadData()
    {
        // Requires UIBlacksmithshopCreator.sInstance to exist by the time Start runs.
        pageNavigator = UIBlacksmithshopCreator.sInstance.pageNavigator;

        mDataMgr = ItemDataManager.Instance;
        mBagItemData = mDataMgr.SelfData;
        mCells = mDataMgr.getSortUICells(rootCells, true);

        mLoadedCount = 0;
        mCurPage = 0;
        // The page size is the number of cells found under rootCells.
        mNumInPage = mCells.Count;
        mUIPlans = new List<UIItemRef>();

        initTxtProperties();
        attachCellEvents();
    }
    void initTxtProperties()
    {
        UILabel[] txtProperties = null;
        if (mTxtProperties == null)
        {
            mTxtProperties = new List<UILabel>();
        }
        else
        {
            mTxtProperties.Clear();
        }

        // Passing true also collects inactive labels. They are all hidden here and reused in this
        // order by initUpgrateProperties.
        txtProperties = propetiesGrid.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel txt in txtProperties)
        {
            txt.gameObject.SetActive(false);
            mTxtProperties.Add(txt);
        }
    }
    void initLists()
    {
        
    }
    void initPlansData()
    {
        // 重新准备Plans数据
        int pageCount = 0;
        Item itInteg = null;
        if (mCurTab == TabSk.Plans)
        { mPlans = mDataMgr.getCategories<Compound>(); }
        else if (mCurTab == TabSk.Bags)
        { mPlans = mDataMgr.getExclusionCategories<Compound>(); }

        // Only the first flagged item is moved to the front.
        foreach (Item itRef in mPlans)
        {
            if (itRef.IsIntegrate)
            {
                itInteg = itRef;
                break;
            }
        }
        // IsIntegrate置顶
        if (itInteg != null)
        {
            mPlans.Remove(itInteg);
            mPlans.Insert(0, itInteg);
        }

        // Ceiling division, for example 13 plans with 6 per page gives 12/6+1 = 3 pages. An empty
        // list gives -1/6+1 = 1 page, because integer division truncates toward zero.
        pageCount = (mPlans.Count - 1) / mNumInPage + 1;
        pageNavigator.initPage(mCurPage, pageCount);
    }

    void attachCellEvents()
    {
        foreach (UICell cell in mCells)
        {
            cell.IsLocked = false;
            cell.evtOnCellDrop = this.onCellDrop;
        }
        foreach (UICheckboxEx ck in plansTabs)
        {
            ck.onStateChanged = this.onPlansTabChanged;
        }
        integrateUICell.evtOnCellDrop = this.onIntegrateCellDrop;
        btnIntegrage.onClick = this.onIntegrateClick;
        ckIntegrate.onStateChanged = this.onTabIntegrateChanged;
    }

    void detachCellEvents()
    {
        // onPageChanged is attached only in onTabIntegrateChanged.
        pageNavigator.onPageChanged = null;
        foreach (UICell cell in mCells)
        {
            cell.IsLocked = false;
            cell.evtOnCellDrop = null;
        }
        foreach (UICheckboxEx ck in plansTabs)
        {
            ck.onStateChanged = null;
        }
        integrateUICell.evtOnCellDrop = null;
        btnIntegrage.onClick = null;
        ckIntegrate.onStateChanged = null;
    }

    void clearIntegrateFlags()
    {
        foreach (Item itRef in mPlans)
        {
            if (itRef.IsIntegrate)
            {
                itRef.IsIntegrate = false;
            }
        }
    }
    /// <summary>
    /// Also resets mLoadedCount so the next Loading pass starts from the first plan.
    /// </summary>
    void clearUIs()
    {
        foreach (UIItemRef uiRef in mUIPlans)
        {
            uiRef.evtOnBagRefClick = null;
            uiRef.evtOnBagRefDrop = null;
            UnityEngine.GameObject.Destroy(uiRef.gameObject);
        }
        mUIPlans.Clear();
        mLoadedCount = 0;
    }

    /// <summary>
    /// Example with page 1 and 6 cells: offset is 6. The first six calls only step mLoadedCount
    /// from 0 to 6. Later calls build mPlans[6] to mPlans[11] into cells 0 to 5, then switch to
    /// Ready once mLoadedCount reaches 12 or mPlans.Count. Each skipped item costs one frame.
    /// </summary>
    void loadPlansUI()
    {
        int offset = 0;
        UIItemRef uiRef = null;

        // 计算偏移量，如果小于偏移量则不渲染UI．
        offset = mCurPage * mNumInPage;
        if (mLoadedCount < offset)
        {
            ++mLoadedCount;
            return;
        }
        // 边界检查
        if (mLoadedCount >= mPlans.Count
            || (mLoadedCount - offset) >= mNumInPage)
        {
            mStatus = UIItemEnums.EnumSk.Ready;
            return;
        }

        uiRef = createUIPlans(mPlans[mLoadedCount]);
        // mLoadedCount - offset stays between 0 and mNumInPage-1 because of the bounds check
        // above.
        uiRef.cell = mCells[mLoadedCount - offset];
        uiRef.refresh();
        mUIPlans.Add(uiRef);
        mLoadedCount++;
    }

    UIItemRef createUIPlans(Item itRef)
    {
        UIItemRef uiRef = null;
        if (mCurTab == TabSk.Plans)
        {
            uiRef = mDataMgr.createUIItemRef(rootPlans, rootPlans, itRef);
        }
        else
        { uiRef = mDataMgr.createUIItemRef(rootBags, rootPlans, itRef); }
        // Only clicks are wired here. Drops onto the result cell arrive through
        // onIntegrateCellDrop instead.
        uiRef.setDragParent(rootDrag);
        uiRef.evtOnBagRefClick = this.onPlansClick;
        return uiRef;
    }

    void onPlansClick(UIItemRef uiRef)
    {
        if (uiRef == mSelectedBagRef)
        { return; }

        // 如果已经打开设置面板，通过设置面板确认转舍材料，否则直接转舍。
        if (null != UIItemDialogBox.sInstance)
        {
            // 转舍时需要确认
            if (uiRef.itRef.ItCf is CompoundsConf)
            {
                // confirmPlan is passed as the callback, so selection happens only after the
                // player confirms in the dialog.
                UIItemDialogBox.sInstance.openDialogSmithyOperation(uiRef
                    , this.confirmPlan
                    , LangMappingKeys.ITEM_Compound);
            }
            else
            {
                confirmPlan(uiRef);
            }
        }
        else
        {
            confirmPlan(uiRef);
        }
    }

    void confirmPlan(UIItemRef uiRef)
    {
        IT_Result result = IT_Result.None;
        result = doIntegrateUI(uiRef);

        // When selection did not take place, because the ref was already selected or is not a
        // Compound, the item dialog opens instead, if one exists.
        if (IT_Result.Integrate != result && null != UIItemDialogBox.sInstance)
        {
            UIItemDialogBox.sInstance.OpenDialogWithItem(uiRef);
        }
    }

    void onIntegrateCellDrop(UICell dropCell, UIItemRef dragRef)
    {
        doIntegrateUI(dragRef);
    }
    void onCellDrop(UICell dropCell, UIItemRef dragRef)
    {
        // Do nothing
    }

    /// <summary>
    /// Moves the hammer marker from the previous selection to the new one. Only Inv.Compound items
    /// can be selected; anything else clears the selection. refreshUI runs in both cases so the
    /// panel matches the new selection.
    /// </summary>
    IT_Result doIntegrateUI(UIItemRef uiRef)
    {
        IT_Result result = IT_Result.None;
        if (uiRef != mSelectedBagRef)
        {
            if (null != mSelectedBagRef)
            { mSelectedBagRef.setHammer(null, false); }

            if (uiRef.itRef is Inv.Compound)
            {
                mSelectedBagRef = uiRef;
                initRequiredList(mSelectedBagRef);

                mSelectedBagRef.setHammer(PrefabAssets.Instance.prefabHammer, true);
                result = IT_Result.Integrate;
            }
            else
            {
                mSelectedBagRef = null;
                result = IT_Result.Unavailable;
            }         
            refreshUI();
        }
        else
        { result = IT_Result.Exist; }

        return result;
    }

    /// <summary>
    /// Fills the uiRequirements slots in two passes: first required items, skipping item_code "-1",
    /// then resources from the next free slot. Example with items A, -1, B, two resources and five
    /// slots: A goes to slot 0, -1 is skipped because --i cancels ++i, B goes to slot 1, and the
    /// resources go to slots 2 and 3. Filling stops when the slots run out.
    /// </summary>
    void initRequiredList(UIItemRef uiRef)
    {
        int iUsed = 0;
        UIWidget uiWidget = null;
        UIRequiredRef uiReqRef = null;
        CompoundsConf cfRef = null;
        bool bExist = true;

        hideUIRequireds();
        cfRef = uiRef.itRef.ItCf as CompoundsConf;
        int i = 0, j = 0;
        for (i = 0; i < uiRequirements.Count && j < cfRef.Require_items.Count; ++j, ++i)
        {
            if (cfRef.Require_items[j].item_code != "-1")
            {
                uiReqRef = uiRequirements[i];
                uiReqRef.setRequiredConfig(uiRef.itRef.item_guid, cfRef.Require_items[j]);
                uiReqRef.refreshUI();
                if (!uiReqRef.HasEnough)
                { bExist = false; }

                ++iUsed;
            }
            else
            { --i; }

        }

        for (j = 0; i < uiRequirements.Count && j < cfRef.Require_rescoure.Count; ++i, ++j)
        {
            uiReqRef = uiRequirements[i];
            uiReqRef.setRequiredConfig(uiRef.itRef.item_guid, cfRef.Require_rescoure[j]);
            uiReqRef.refreshUI();
            if (!uiReqRef.HasEnough)
            { bExist = false; }

            ++iUsed;
        }
        
        uiWidget = btnIntegrage.GetComponentInChildren<UIWidget>();
        // The compound button is enabled and shown in full colour only when every filled slot
        // reports enough.
        btnIntegrage.GetComponent<UIButton>().isEnabled = bExist;
        if (bExist)
        { uiWidget.grayScale = 0; }
        else
        { uiWidget.grayScale = 1.0f; }

        // Previews the target item at level 0. refreshUI, which doIntegrateUI calls afterwards,
        // builds the same preview again.
        integrateUICf.itRef = mDataMgr.newDefaultItem(cfRef.target_item_code, 0);
        txtIntegrateName.text = WOEUtility.GetItemName(integrateUICf.itRef.ItCf);
        integrateUICf.refresh();
    }

    void hideUIRequireds()
    {
        foreach (UIRequiredRef uiReqRef in uiRequirements)
        {
            uiReqRef.destroyResouceRef();
            uiReqRef.removeRequiredConfig();
        }
    }

    void onIntegrateClick(GameObject go)
    {
        // With no selection this only refreshes, which shows the hint. The result of a send
        // arrives later in snsReceived.
        if (null == mSelectedBagRef)
        { // No select items
            refreshUI();
            return;
        }

        SnsGameManager.instance.BindAllSendData();
        sendIntegrateEvent(mSelectedBagRef.itRef);
    }

    /// <summary>
    /// New items join the bag with IsIntegrate set, so initPlansData can move the first of them to
    /// the front of its list. Used materials are removed through the data manager and their shown
    /// refs are updated.
    /// </summary>
    bool setCompoundItemsAndRemovedItems(List<Item> itCompounds 
        , List<Item> usedItems)
    {
        bool bResult = false;
        foreach (Inv.Item itRef in itCompounds)
        {
            bResult = true;
            // 加入背包，并设置转舍标记
            itRef.IsIntegrate = true;
            mDataMgr.SelfData.items.Add(itRef);
        }

        foreach (Inv.Item itRef in usedItems)
        {// 转舍所用材料
            mDataMgr.removeItemWithCheck(itRef);
            onItemRemoved(itRef);
        }
        return true;
    }

    void checkAndRemovedItem(Item itRef)
    {
        foreach (UIItemRef uiRef in mUIPlans)
        {
            if (itRef.item_guid != uiRef.itRef.item_guid)
            { continue; }

            // 需要检查一下延续性
            if (itRef.stack > 0)
            {
                uiRef.itRef.stack = itRef.stack;
                uiRef.refresh();
            }
            else
            {
                mUIPlans.Remove(uiRef);
                UnityEngine.GameObject.Destroy(uiRef.gameObject);
            }
            break;
        }
    }

    /// <summary>
    /// Resets to the first page and checks the Bags tab. Init makes the next Update rebuild the
    /// list.
    /// </summary>
    void gotoTabBagAndRevealNew()
    {
        mCurPage = 0;
        plansTabs[(int)TabSk.Bags].IsChecked = true;
        mStatus = UIItemEnums.EnumSk.Init;
    }
    void gotoTabPlans()
    {
        mCurPage = 0;
        plansTabs[(int)TabSk.Plans].IsChecked = true;
        mStatus = UIItemEnums.EnumSk.Init;
    }

    /// <summary>
    /// Finds the ref by guid. A positive stack updates the shown count; otherwise the ref is
    /// removed and destroyed. The break right after Remove ends the loop before the enumerator
    /// would be used on the changed list.
    /// </summary>
    void onItemRemoved(Item newRef)
    {
        foreach (UIItemRef uiRef in mUIPlans)
        {
            if (newRef.item_guid != uiRef.itRef.item_guid)
            { continue; }

            // 需要检查一下延续性
            if (newRef.stack > 0)
            {
                uiRef.itRef.stack = newRef.stack;
                uiRef.refresh();
            }
            else
            {
                mUIPlans.Remove(uiRef);
                UnityEngine.GameObject.Destroy(uiRef.gameObject);
            }
            break;
        }
    }

    /// <summary>
    /// With a selection, shows the target item of the selected compound and its properties.
    /// </summary>
    void refreshUI()
    {
        CompoundsConf integrageCf = null;
        if (null == mSelectedBagRef)
        {
            hideUIRequireds();
            goHint.SetActive(true);
            rootIntegrageUI.SetActive(false);
            return;
        }
        goHint.SetActive(false);
        rootIntegrageUI.SetActive(true);

        integrageCf = mSelectedBagRef.itRef.ItCf as CompoundsConf;
        integrateUICf.itRef = mDataMgr.newDefaultItem(integrageCf.target_item_code, 0);
        integrateUICf.refresh();

        initUpgrateProperties(integrateUICf.itRef);
    }

    /// <summary>
    /// Each property is val + upgradeVal * level, for example val 10, upgradeVal 2 and level 3 give
    /// 16. At the level 0 used by the preview, only val is shown. txtAttArr is indexed by
    /// (int)bf.att, so that enum must follow the order HP, Attack, Defense, Speed, Skill, Exp.
    /// There must be at least as many labels as benefits.
    /// </summary>
    void initUpgrateProperties(Inv.Item itRef)
    {
        EquipmentConf equipCf = null;
        float fPropertyVal = 0f;
        int txtUsed = 0;
        string[] txtAttArr = new string[] {LangMappingKeys.ITEM_Lbl_HP, LangMappingKeys.ITEM_Lbl_Attack
            , LangMappingKeys.ITEM_Lbl_Defense, LangMappingKeys.ITEM_Lbl_Speed
            , LangMappingKeys.ITEM_Lbl_Skill, LangMappingKeys.ITEM_Lbl_Exp};
        string attText = null;

        equipCf = itRef.ItCf as EquipmentConf;
        if (equipCf == null) return;

        foreach (UILabel txt in mTxtProperties)
        { txt.gameObject.SetActive(false); }

        foreach (BenefitConfig bf in equipCf.Enhance_cfgs)
        {
            fPropertyVal = bf.val + bf.upgradeVal * itRef.level;
            mTxtProperties[txtUsed].gameObject.SetActive(true);

            attText = txtAttArr[(int)bf.att];
            mTxtProperties[txtUsed].text = string.Format(LangMappingKeys.ITEM_EnhanceInfo
                , attText, "+" + fPropertyVal, string.Empty);
            ++txtUsed;
        }
        propetiesGrid.Reposition();
    }

    /// <summary>
    /// Unchecking a tab only hides the requirements. Checking reloads only when the tab really
    /// changes. Switching to Plans clears the IsIntegrate flags on the list currently loaded.
    /// </summary>
    void onPlansTabChanged(UICheckboxEx ck)
    {
        if (!ck.IsChecked)
        {
            hideUIRequireds();
            return;
        }

        if (ck == plansTabs[(int)TabSk.Plans])
        {
            if (mCurTab != TabSk.Plans)
            {
                clearIntegrateFlags();

                mCurTab = TabSk.Plans;
                mStatus = UIItemEnums.EnumSk.Init;
            }
        }
        else if (ck == plansTabs[(int)TabSk.Bags])
        {
            if (mCurTab != TabSk.Bags)
            {
                mCurTab = TabSk.Bags;
                mStatus = UIItemEnums.EnumSk.Init;
            }
        }
    }

    void onPageChanged(int page)
    {
        mCurPage = page;
        mStatus = UIItemEnums.EnumSk.Init;
    }

    /// <summary>
    /// Checking subscribes to server replies, takes over the navigator's page callback and opens
    /// the Plans tab at page 0. Unchecking drops the listener.
    /// </summary>
    void onTabIntegrateChanged(UICheckboxEx ck)
    {
        if (!ck.IsChecked)
        {
            hideUIRequireds();

            NSSnsProxy.Instance.removeListener(this);
            return;
        }
        NSSnsProxy.SnsReceived snsReceivedDelegate = this.snsReceived;
        NSSnsProxy.Instance.addListener(snsReceivedDelegate);
        pageNavigator.onPageChanged = this.onPageChanged;
        gotoTabPlans();
    }

    void sendIntegrateEvent(Item bCompoundItem)
    {
        InvCompoundItemEvent gde = null;
        gde = new InvCompoundItemEvent();
        gde.setEnhanceGuid(bCompoundItem.item_guid);

        NSSnsProxy.Instance.addToSendQueue(gde);
    }

    /// <summary>
    /// Ignores other event types and error replies, and returns true in every case. On success it
    /// adds and removes the items, jumps to the first Bags page, applies the server resources and
    /// clears the selection so the panel shows the hint.
    /// </summary>
    public bool snsReceived(System.Object evt)
    {
        bool bResult = false;
        InvCompoundItemEvent integrateEvt = null;
        if (evt is InvCompoundItemEvent)
        {
            integrateEvt = evt as InvCompoundItemEvent;
            if (!integrateEvt.IsError)
            {
                bResult = setCompoundItemsAndRemovedItems(integrateEvt.Data.CompoundItem
                        , integrateEvt.Data.UsedItems);

                if (bResult)
                { gotoTabBagAndRevealNew(); }

                PlayerManager.instance.Player.ChangeResByServerData(integrateEvt.Data.svRes);
                mSelectedBagRef = null;
                refreshUI();
            }
        }
        return true;
    }
}
