/*
 * Drives the blacksmith enhancement panel: it lists equipment either from the bag, paged over a
 * fixed grid of cells, or from one hero's equipped slots next to that hero's 3D model, lets the
 * player pick one piece, shows its stat growth and upgrade costs, and sends an enhance request to
 * the server. Update runs a small state machine where Init clears and rebuilds the list and page
 * navigator, Loading creates one item icon per frame, and Ready idles; tab, checkbox and page
 * changes only set the state back to Init. The chosen piece lives in mSelectedRef, and
 * initRequiredCf fills the cost slots that checkRequireds uses to enable the button. The server
 * reply comes back through snsReceived, which updates resources, removes consumed items and raises
 * the level locally.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using System;
using Conf;

/// <summary>
/// 铁匠铺强化界面。
/// </summary>
public class UIEnhancement : MonoBehaviour {
	public static UIEnhancement sInstance = null;

	public GameObject rootCells = null;
	public GameObject rootHeroCells = null;

	public GameObject rootDrag = null;

	public UIRotateObject uiHeroRoot = null;
	public Transform prefabHammer = null;

	public UICheckboxEx ckEnhancement = null;
	public UICheckboxEx ckBagEquipments = null;
	public UICheckboxEx ckArmedEquipments = null;

	//==================================
	private GameObject rootItems = null;

	// 武器强化界面组建。
	public GameObject goHint = null;
	public UICell enhanceUICell = null;
	public GameObject goEnhancementRoot = null;
	public UICenterGrid propetiesGrid = null;
	public UIItemRef enhanceUIBagRef = null;

	/// <summary>
	/// Requirement slots, filled in order from the list built by getRequirements; slots past the
	/// end of that list keep no config and are skipped by checkRequireds as invalid.
	/// </summary>
	public List<UIRequiredRef> uiRequirements = null;
	public UILabel txtName = null;
	public UILabel txtRate = null;
	public UIEventListener btnEnhance = null;

	//===========================================================
	private enum EnhanceStatus
	{
		None,
		Enhancing,
		Finish,
	}

	//===========================================================
	// 选中参与强化的物品图标引用。
	UIItemRef mSelectedRef = null;

	// 背包物品数据。
	private BagItemData mBagItemData = null;

	// 装备集合(包括Bag和Hero)。
	private List<Inv.Item> mEquipments = null;

	// 可用来装备的UI Cell集合。
	private List<UICell> mCells = null;

	// 展示武将装备的UI Cell集合。
	private List<UICell> mHeroCells = null;

	/// <summary>
	/// Item icons created for the current page or hero, each bound to a cell; clearUIs destroys
	/// them all before every rebuild.
	/// </summary>
	private List<UIItemRef> mUIBagRefs = null;

	private UIItemEnums.EnumSk mStatus;
	/// <summary>
	/// Number of icons created so far in the Loading state, which also serves as the index of the
	/// next cell to fill.
	/// </summary>
	private int loadedCount = 0;
	// 标签页索引。
	private int mCurPlace = 0;
	/// <summary>
	/// With the bag tab this is the page of the cell grid; with the armed tab it is the index of
	/// the hero in SelfData.heros.
	/// </summary>
	private int mCurPage = 0;

	private EnhanceStatus mEnStatus = EnhanceStatus.None;
	private ItemDataManager mDataMgr = null;
	private UIPageNavigator pageNavigator;
	/// <summary>
	/// Item sent in the last enhance request, kept so the reply can still raise its level when the
	/// selection was cleared meanwhile.
	/// </summary>
	private Inv.Item mEnhancingItem = null;

	Transform m3dHero;
	private List<UILabel> mTxtProperties;
	// Use this for initialization.
	void Awake() {
		sInstance = this;
		mDataMgr = ItemDataManager.Instance;
	}

	void OnDestroy() {
		sInstance = null;
		if (UISingletonManager.IsCreated) {
			NSSnsProxy.Instance.removeListener(this);
		}
	}

	/// <summary>
	/// initPreloadData must run first, because it fetches the pageNavigator whose callback is set
	/// here.
	/// </summary>
	void Start() {
		initPreloadData();
		mStatus = UIItemEnums.EnumSk.Init;
		pageNavigator.onPageChanged = this.onPageChanged;
		NSSnsProxy.SnsReceived treatement = new NSSnsProxy.SnsReceived(this.snsReceived);
		NSSnsProxy.Instance.addListener(treatement);
	}

	void Update() {
		switch (mStatus) {
		case UIItemEnums.EnumSk.None:
			break;
		case UIItemEnums.EnumSk.Init: {
			initBagAndItem();
			// mCurPlace 0 lists bag equipment and 1 lists the current hero's equipment together
			// with its model.
			if (mCurPlace == 0) {
				initShowRefs(mCurPlace);
			}
			else if (mCurPlace == 1) {
				initHeroRefs();
				init3dHero();
			}
			refreshEnhanceUI();
			// Icons are not created here; Loading adds them one per frame in loadingUIs until it
			// switches to Ready.
			mStatus = UIItemEnums.EnumSk.Loading;
		}
			break;
		case UIItemEnums.EnumSk.Loading:
			loadingUIs();
			break;
		case UIItemEnums.EnumSk.Ready:
			break;
		}
	}

	private void initPreloadData() {
		pageNavigator = UIBlacksmithshopCreator.sInstance.pageNavigator;
		// 准备UI Cell集合。
		mCells = mDataMgr.getSortUICells(rootCells, true);
		mHeroCells = mDataMgr.getSortUICells(rootHeroCells, false);

		// 装备展示UI物体。用来切换Check时，不用再重复获取。
		rootItems = ckBagEquipments.goDisplays[0];
		mBagItemData = mDataMgr.SelfData;

		mCurPage = 0;
		initTxtProperties();
		attachEvents();
	}

	private void initBagAndItem() {
		clearUIs();
		if (null == mUIBagRefs) {
			mUIBagRefs = new List<UIItemRef>();
		}
	}

	private void initTxtProperties() {
		UILabel[] txts = null;

		if (null == mTxtProperties) {
			mTxtProperties = new List<UILabel>();
		}
		else {
			mTxtProperties.Clear();
		}

		// 读取每个数据。
		txts = propetiesGrid.GetComponentsInChildren<UILabel>();
		foreach (UILabel txt in txts) {
			txt.gameObject.SetActive(false);
			mTxtProperties.Add(txt);
		}
	}

	/// <summary>
	/// 初始化要展示的列表引用，根据参数place。
	/// </summary>
	private void initShowRefs(int place) {
		int tmpPageCount = 0;
		List<Inv.Item> allRefs = mDataMgr.getCategories<Inv.Equipment>(place);
		if (null != mEquipments) {
			mEquipments.Clear();
		}
		else {
			mEquipments = new List<Inv.Item>();
		}

		for (int i = 0; i < allRefs.Count; i++) {
			EquipmentConf equipCf = allRefs[i].ItCf as EquipmentConf;
			// Only equipment whose sacrifice value is zero or less is listed, so items with a
			// positive value never appear for enhancement.
			if ((null != equipCf) && (0 >= equipCf.sacrifice)) {
				mEquipments.Add(allRefs[i]);
			}
		}
		// Ceiling division with at least one page: 25 items over 12 cells gives (25 + 11) / 12 = 3
		// pages, and 0 items gives 0, raised to 1.
		tmpPageCount = Mathf.Max(1, (mEquipments.Count + mCells.Count - 1) / mCells.Count);
		// Keeps the current page valid when the list shrinks; being on page 2 of a list that now
		// fits in 2 pages moves back to page 1.
		mCurPage = Mathf.Min(mCurPage, tmpPageCount - 1);
		pageNavigator.initPage(mCurPage, tmpPageCount);
	}

	/// <summary>
	/// 初始化武将身上装备的引用。
	/// </summary>
	private void initHeroRefs() {
		int tmpPageCount = 0;
		HeroData heroData = null;

		if (null != mEquipments) {
			mEquipments.Clear();
		}
		else {
			mEquipments = new List<Inv.Item>();
		}

		heroData = mDataMgr.SelfData.heros[mCurPage];
		foreach (Inv.Item itRef in heroData.equipment_list) {
			if (null == itRef) {
				continue;
			}

			EquipmentConf equipCf = itRef.ItCf as EquipmentConf;
			if ((null != equipCf) && (0 >= equipCf.sacrifice)) {
				mEquipments.Add(itRef);
			}
		}

		tmpPageCount = mDataMgr.SelfData.heros.Count;
		pageNavigator.initPage(mCurPage, tmpPageCount);
	}

	/// <summary>
	/// 初始化武将模型。
	/// </summary>
	private void init3dHero() {
		HeroData heroData = null;
		// Leaves any previous model in place when the page is beyond the hero list or no camera
		// exists.
		if (mCurPage >= mDataMgr.SelfData.heros.Count) {
			return;
		}

		if (null == WOECamera.instance) {
			return;
		}

		heroData = mDataMgr.SelfData.heros[mCurPage];

		// The old model is destroyed before a new one is created, so only one hero model sits
		// under uiHeroRoot.
		if (null != m3dHero) {
			UnityEngine.Object.Destroy(m3dHero.gameObject);
			m3dHero = null;
		}

		m3dHero = WOECamera.instance.activeSceneManager.OnCreate((WOEObjectID)heroData.objectID, 1);
		uiHeroRoot.target = m3dHero;
		m3dHero.parent = uiHeroRoot.transform;
		m3dHero.localPosition = Vector3.zero;
		m3dHero.localScale = Vector3.one;
		// The model is placed at the root's origin at unit scale and turned 160 degrees around the
		// vertical axis.
		m3dHero.localEulerAngles = new Vector3(0f, 160f, 0f);

		Hero heroScript = m3dHero.GetComponent<Hero>();
		if (null != heroScript) {
			heroScript.HeroInUI = true;
			heroScript.SetHeroData(heroData);
		}

		heroData.OnDataChanged();

		SetHeroArtifactBacks(heroData);
	}

	/// <summary>
	/// 清除UIs。
	/// </summary>
	private void clearUIs() {
		int i = 0;
		// Resetting the counter makes the next Loading pass start filling again from the first
		// cell.
		loadedCount = 0;
		mSelectedRef = null;
		refreshEnhanceUI();
		if (null == mUIBagRefs) {
			return;
		}

		for (i = 0; i < mUIBagRefs.Count; i++) {
			// Handlers are unhooked before the icon is destroyed, so a pending click or drop
			// cannot call back into this panel.
			mUIBagRefs[i].evtOnBagRefDrop = null;
			mUIBagRefs[i].evtOnBagRefClick = null;
			UnityEngine.Object.Destroy(mUIBagRefs[i].gameObject);
		}
		mUIBagRefs.Clear();
	}

	private void loadingUIs() {
		UIItemRef uiRef = null;
		int startIndex = 0;

		if (mCurPlace == 0) {
			// Only the bag list is sliced by page: page 2 with 12 cells starts at item 24; hero
			// lists always start at 0.
			startIndex = mCurPage * mCells.Count;
		}

		// Loading ends when every cell has an icon or the list runs out, whichever comes first.
		if (loadedCount >= mCells.Count || loadedCount + startIndex >= mEquipments.Count) {
			mStatus = UIItemEnums.EnumSk.Ready;
			return;
		}

		uiRef = mDataMgr.createUIItemRef(rootItems, rootDrag, mEquipments[loadedCount + startIndex]);
		uiRef.evtOnBagRefClick = this.onUIBagRefClick;

		if (mCurPlace == 0) {
			uiRef.cell = mCells[loadedCount];
		}
		else if (mCurPlace == 1) {
			// Hero equipment goes into the slot cell whose part matches the item's part instead of
			// the next free grid cell.
			uiRef.cell = getUICellByPart(uiRef.itRef.ItCf);
		}

		mUIBagRefs.Add(uiRef);
		loadedCount++;
		uiRef.refresh();
	}

	/// <summary>
	/// Returns the first hero cell with the same part as the item, or null when no cell has that
	/// part.
	/// </summary>
	private UICell getUICellByPart(ItemConfig itCf) {
		EquipmentConf equipCfg = null;
		equipCfg = itCf as EquipmentConf;
		foreach (UICell cell in mHeroCells) {
			if (equipCfg.part == cell.mParts) {
				return cell;
			}
		}
		return null;
	}

	private void attachEvents() {
		foreach (UICell cell in mCells) {
			// Only bag cells are unlocked and accept dropped icons; hero cells get no drop
			// handler.
			cell.IsLocked = false;
			cell.evtOnCellDrop = this.onUICellDrop;
		}

		enhanceUICell.evtOnCellDrop = this.onEnhanceCellDrop;
		btnEnhance.onClick = this.onUpgradeClick;
		ckEnhancement.onStateChanged = this.onTabEnhancementChanged;
		ckArmedEquipments.onStateChanged = this.onCheckChanged;
		ckBagEquipments.onStateChanged = this.onCheckChanged;
	}

	private void detachEvents() {
		foreach (UICell cell in mCells) {
			cell.IsLocked = false;
			cell.evtOnCellDrop = null;
		}

		enhanceUICell.evtOnCellDrop = null;

		// 界面控件事件。
		btnEnhance.onClick = null;
		// Also clears the page callback that Start and onTabEnhancementChanged set.
		pageNavigator.onPageChanged = null;
		ckEnhancement.onStateChanged = null;
		ckArmedEquipments.onStateChanged = null;
		ckBagEquipments.onStateChanged = null;
	}

	private void refreshEnhanceUI() {
		pageNavigator.refreshUI();

		// With nothing selected the hint shows, the enhance panel hides, and the button is
		// disabled and grayed.
		if (null == mSelectedRef) {
			goHint.SetActive(true);
			goEnhancementRoot.SetActive(false);
			btnEnhance.GetComponent<UIButton>().isEnabled = false;
			btnEnhance.GetComponent<UIButton>().tweenTarget.GetComponent<UIWidget>().grayScale = 1f;
			return;
		}

		goHint.SetActive(false);
		goEnhancementRoot.SetActive(true);

		// The panel's display icon shows the same item as the selected icon; checkRequireds then
		// decides the button state.
		enhanceUIBagRef.itRef = mSelectedRef.itRef;
		enhanceUIBagRef.refresh();

		checkRequireds();
	}

	private void removeItemsAndUis(List<Inv.Item> items) {
		foreach (Inv.Item itRef in items) {
			mDataMgr.removeItemWithCheck(itRef);
			onItemRemoved(itRef);
		}
	}

	/// <summary>
	/// 背包物品移除时的处理。
	/// </summary>
	private void onItemRemoved(Inv.Item itRef) {
		foreach (UIItemRef uiRef in mUIBagRefs) {
			if (itRef.item_guid == uiRef.itRef.item_guid) {
				// A stack that is still positive only updates the count; an empty stack removes
				// and destroys the icon.
				if (itRef.stack > 0) {
					uiRef.itRef.stack = itRef.stack;
					uiRef.refresh();
				}
				else {
					mUIBagRefs.Remove(uiRef);
					UnityEngine.Object.Destroy(uiRef.gameObject);
				}
				// The break is needed because the list may have just been changed, and continuing
				// the foreach would throw.
				break;
			}
		}
	}

	/// <summary>
	/// 初始化升级需要的信息。
	/// </summary>
	private bool initRequiredCf(UIItemRef uiRef) {
		int i = 0;
		int percent = 0;
		ArrayList requirements = null;
		UIRequiredRef requiredRef = null;
		EquipmentConf equipCfg = null;

		hideUIRequirements();
		equipCfg = uiRef.itRef.ItCf as EquipmentConf;
		int maxLevel = 0;
		// The quality and artifact flag choose the table that gives the level cap, rates and
		// per-level costs.
		NewQualityConf qCfg = BaseConf<ItemConfManager>.Instance.GetQualityConf(equipCfg.quality, equipCfg.is_artifact);
		if (null == qCfg) {
			return false;
		}

		maxLevel = qCfg.max_level;

		// At the cap a tip is shown and the hammer is removed, and false makes the caller clear
		// the selection.
		if (uiRef.itRef.level >= maxLevel) {
			DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_MaxLv);
			uiRef.setHammer(prefabHammer, false);
			return false;
		}

		initUpgrateProperties(uiRef.itRef);
		requirements = getRequirements(uiRef.itRef, qCfg);

		// Fills as many slots as both lists allow; each requirement is tied to the item's guid.
		for (i = 0; i < uiRequirements.Count && i < requirements.Count; i++) {
			requiredRef = uiRequirements[i];
			if (requirements[i] is RequiredConfig) {
				requiredRef.setRequiredConfig(uiRef.itRef.item_guid, requirements[i] as RequiredConfig);
			}
			else if(requirements[i] is ResConfig) {
				requiredRef.setRequiredConfig(uiRef.itRef.item_guid, requirements[i] as ResConfig);
			}
			
			requiredRef.refreshUI();
		}

		txtName.text = WOEUtility.GetItemName(equipCfg);
		int index = Mathf.Clamp(uiRef.itRef.level, 0, qCfg.upgradeDatas.Count);
		// Integer division of the rate by 100: a value of 7550 shows as "75%".
		percent = qCfg.upgradeDatas[index].enhance_rate / 100;
		txtRate.text = percent.ToString() + "%";

		return true;
	}

	/// <summary>
	/// 获取强化需求。
	/// </summary>
	/// <returns>The requirements.</returns>
	/// <param name="itRef">It reference.</param>
	private ArrayList getRequirements(Inv.Item itRef, NewQualityConf nCfg) {
		RequiredConfig reqCfg = null;
		ArrayList requirements = new ArrayList();
		// The first requirement names the item's own code, with number 1 and level 0.
		reqCfg = new RequiredConfig();
		reqCfg.item_code = itRef.item_code;
		reqCfg.level = 0;
		reqCfg.number = 1;
		requirements.Add(reqCfg);

		EquipmentConf equipmentCfg = itRef.ItCf as EquipmentConf;
		int minLevel = equipmentCfg.level_requirement;
		ResConfig resCfg = new ResConfig();

		// Costs are read from the entry for the next level, capped at the last entry; at level 4
		// with 4 entries it uses entry 3.
		int index = itRef.level + 1;
		if (index >= nCfg.upgradeDatas.Count) {
			index = nCfg.upgradeDatas.Count - 1;
		}

		EnhanceType enhanceType = EnhanceType.normal;
		if (equipmentCfg.is_artifact > 0) {
			enhanceType = EnhanceType.artifact;
		}

		float offsetByLevel = BaseConf<ItemConfManager>.Instance.GetRequiredOffset(minLevel, enhanceType);
		resCfg.res = nCfg.upgradeDatas[index].enhance_required_res_type;
		// The resource count is scaled by the offset for the item's required level and truncated:
		// 200 times 1.5 gives 300.
		resCfg.number = (int)((int)nCfg.upgradeDatas[index].enhance_required_res_num * offsetByLevel);
		requirements.Add(resCfg);

		return requirements;
	}

	/// <summary>
	/// 装备升级的时候，显示装备属性的变化。
	/// </summary>
	private void initUpgrateProperties(Inv.Item itRef) {
		EquipmentConf equipCfg = null;
		float curVal = 0f;
		float upVal = 0f;
		int index = 0;
		string[] attDecrs = new string[] {
			LangMappingKeys.ITEM_Lbl_HP,
			LangMappingKeys.ITEM_Lbl_Attack,
			LangMappingKeys.ITEM_Lbl_Defense,
			LangMappingKeys.ITEM_Lbl_Speed,
			LangMappingKeys.ITEM_Lbl_Skill,
			LangMappingKeys.ITEM_Lbl_Exp,
		};
		string decr = null;

		equipCfg = itRef.ItCf as EquipmentConf;
		if (null == equipCfg) {
			return;
		}

		// 把全部文本先隐藏。
		foreach (UILabel txt in mTxtProperties) {
			txt.gameObject.SetActive(false);
		}

		// 读取每个数据。
		foreach (BenefitConfig benCfg in equipCfg.Enhance_cfgs) {
			// Current value is base plus growth per level: base 100, growth 5 at level 3 gives
			// 115, shown with a +5 change.
			curVal = benCfg.val + benCfg.upgradeVal * itRef.level;
			// The benefit's attribute indexes the six label keys above in the order they are
			// listed.
			decr = attDecrs[(int)benCfg.att];
			upVal = benCfg.upgradeVal;
			upVal = Mathf.Abs(upVal);
			// A benefit with no growth keeps its label hidden; the label index still advances, so
			// later benefits keep their positions.
			if (upVal > 0) {
				mTxtProperties[index].gameObject.SetActive(true);
			}
			if (benCfg.upgradeVal > 0) {
				mTxtProperties[index].text = string.Format(LangMappingKeys.ITEM_EnhanceInfo,
					curVal, decr, "[00ff00](" + LangMappingKeys.ITEM_SignalAdd + upVal + ")[-]");
			}
			else if (benCfg.upgradeVal < 0) {
				mTxtProperties[index].text = string.Format(LangMappingKeys.ITEM_EnhanceInfo,
					curVal, decr, "[ff0000](" + LangMappingKeys.ITEM_SignalSubtract + upVal + ")[-]");
			}
			index++;
		}
	}

	/// <summary>
	/// 检查所有Required UI是否合符条件。
	/// </summary>
	private void checkRequireds() {
		bool isValid = true;
		UIWidget uiWidget = null;
		// 检查所有Required UI是否合符条件。
		foreach (UIRequiredRef uiRef in uiRequirements) {
			// A slot without a config is ignored; the button stays enabled only when every
			// configured slot has enough.
			if (!uiRef.IsValid || uiRef.HasEnough) {
				continue;
			}
			isValid = false;
			break;
		}
		btnEnhance.GetComponent<UIButton>().isEnabled = isValid;
		uiWidget = btnEnhance.GetComponentInChildren<UIWidget>();
		if (isValid) {
			uiWidget.grayScale = 0f;
		}
		else {
			uiWidget.grayScale = 1f;
		}
	}

	private void hideUIRequirements() {
		foreach (UIRequiredRef uiRef in uiRequirements) {
			uiRef.destroyResouceRef();
			uiRef.removeRequiredConfig();
		}
	}

	private void itemLevelUp(List<Inv.Item> usedItems, int result) {
		bool hasRequirements = false;

		removeItemsAndUis(usedItems);
		if (null == mSelectedRef) {
			// With the selection cleared the panel just refreshes, after raising the remembered
			// item's level on success.
			if (result > 0 && null != mEnhancingItem) {
				mEnhancingItem.level++;
			}
			refreshEnhanceUI();
			return;
		}
		if (result > 0) {
			mSelectedRef.itRef.level++;
		}

		mSelectedRef.refresh();
		// Reruns the cost lookup at the new level; reaching the cap returns false and the
		// selection is dropped.
		hasRequirements = initRequiredCf(mSelectedRef);

		// 如果没有Requirement，
		if (!hasRequirements) {
			// 将选定的强化装备置空。
			mSelectedRef = null;
		}

		refreshEnhanceUI();
	}

	private void initSelectedRef(UIItemRef uiRef) {
		bool hasRequirements = false;

		// The hammer marker moves from the old selection to the new one.
		if (null != mSelectedRef && uiRef != mSelectedRef) {
			mSelectedRef.setHammer(prefabHammer, false);
		}

		mSelectedRef = uiRef;
		mSelectedRef.setHammer(prefabHammer, true);
		hasRequirements = initRequiredCf(mSelectedRef);

		// 如果没有Requirement，
		if (!hasRequirements) {
			// 将选定的强化装备置空。
			mSelectedRef = null;
		}

		refreshEnhanceUI();
	}

	private bool canItemUpgrade(UIItemRef uiRef) {
		EquipmentConf equipCfg = null;
		equipCfg = uiRef.itRef.ItCf as EquipmentConf;

		if (null == equipCfg) {
			// 物品都不能装备，强化个鬼啊。
			return false;
		}

		// When no quality table exists the cap stays 0, so any level counts as maxed and the item
		// is refused with the tip.
		int maxLevel = 0;
		NewQualityConf qCfg = BaseConf<ItemConfManager>.Instance.GetQualityConf(equipCfg.quality, equipCfg.is_artifact);
		if (null != qCfg) {
			maxLevel = qCfg.max_level;
		}

		if (uiRef.itRef.level >= maxLevel) {
			DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_MaxLv);
			return false;
		}
		return true;
	}

	// Event procession.
	private void onUIBagRefClick(UIItemRef uiRef) {
		if (uiRef == mSelectedRef) {
			// 重新点击已选中的要强化物品不作处理。
			return;
		}

		if (canItemUpgrade(uiRef)) {
			if (null != UIItemDialogBox.sInstance) {
				// Upgradable items open the smithy dialog, which calls confirmEnhance once the
				// player confirms; other items open the plain item dialog.
				UIItemDialogBox.sInstance.openDialogSmithyOperation(uiRef, this.confirmEnhance,LangMappingKeys.ITEM_Enhance);
			}
		}
		else {
			if (null != UIItemDialogBox.sInstance) {
				UIItemDialogBox.sInstance.OpenDialogWithItem(uiRef);
			}
		}
	}

	// 通过点击图标选择强化对象。
	private void confirmEnhance(UIItemRef uiRef) {
		// Removes the hammer from the previous selection before the new item is selected.
		if (null != mSelectedRef) {
			mSelectedRef.setHammer(null, false);
		}

		mSelectedRef = uiRef;
		initSelectedRef(mSelectedRef);
	}

	// 强化材料的拖拽事件处理。
	private void onUICellDrop(UICell dropCell, UIItemRef uiRef) {
		// An icon moves only to an empty bag cell; a drop onto an occupied cell is ignored.
		if (!isCellOccupied(dropCell)) {
			uiRef.cell = dropCell;
			uiRef.refresh();
		}
	}

	// 强化按钮事件处理。
	private void onUpgradeClick(GameObject go) {
		onUpgradeConfirm(true);
	}

	private void onUpgradeConfirm(bool bConfirm) {
		if (!bConfirm) {
			return;
		}
		SnsGameManager.instance.BindAllSendData();
		// Sends the request for the selected item; the level changes only when snsReceived handles
		// the reply.
		sendEnhanceEvent(mSelectedRef.itRef);
		mEnStatus = EnhanceStatus.Enhancing;
	}

	private void onEnhanceCellDrop(UICell dropCell, UIItemRef uiRef) {
		// Dropping an icon on the enhance cell selects it directly, without the confirmation
		// dialog.
		initSelectedRef(uiRef);
	}

	//============================================================
	#region UI ChangeExchange处理。
	private bool isCellOccupied(UICell cell) {
		foreach (UIItemRef uiRef in mUIBagRefs) {
			if (cell == uiRef.cell) {
				return true;
			}
		}
		return false;
	}

	private void onPageChanged(int page) {
		mCurPage = page;
		mStatus = UIItemEnums.EnumSk.Init;
	}
	#endregion
	//============================================================

	#region SNS
	private void onCheckChanged(UICheckboxEx ck) {
		// Only the box being checked acts; the unchecking call for the other box returns here.
		if (!ck.IsChecked) {
			return;
		}
		// 装备展示UI物体。用来切换Check时，不用再重复获取。
		rootItems = ck.goDisplays[0];

		if (ck == ckBagEquipments) {
			mCurPage = 0;
			mCurPlace = 0;
			mStatus = UIItemEnums.EnumSk.Init;
		}
		else if (ck == ckArmedEquipments) {
			mCurPage = 0;
			mCurPlace = 1;
			mStatus = UIItemEnums.EnumSk.Init;
		}
	}

	private void onTabEnhancementChanged(UICheckboxEx ck) {
		// Leaving the tab clears the requirement slots and stops listening for server replies;
		// returning listens again and rebuilds.
		if (!ck.IsChecked) {
			hideUIRequirements();
			NSSnsProxy.Instance.removeListener(this);
			return;
		}
		NSSnsProxy.SnsReceived treatement = new NSSnsProxy.SnsReceived(this.snsReceived);
		NSSnsProxy.Instance.addListener(treatement);
		pageNavigator.onPageChanged = this.onPageChanged;
		mStatus = UIItemEnums.EnumSk.Init;
	}

	private void sendEnhanceEvent(Inv.Item bEnhanceItem) {
		InvEnhanceItemEvent invEvent = null;

		// The item is remembered before the event is queued, so the reply can find it even if the
		// selection changes.
		mEnhancingItem = bEnhanceItem;
		invEvent = new InvEnhanceItemEvent();
		invEvent.setEnhanceGuid(bEnhanceItem.item_guid);
		NSSnsProxy.Instance.addToSendQueue(invEvent);
	}

	public bool snsReceived(object evt) {
		InvEnhanceItemEvent enhanceEvt = null;

		if (evt is InvEnhanceItemEvent) {
			enhanceEvt = evt as InvEnhanceItemEvent;
			if (!enhanceEvt.IsError) {
				// A positive result is a successful enhance; on failure the resource changes and
				// used items from the reply are still applied.
				if (enhanceEvt.Data.result > 0) {
					DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_EnhanceSucceeded, Color.green);
				}
				else {
					DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_EnhanceFailed, Color.red);
				}
				PlayerManager.instance.Player.ChangeResByServerData(enhanceEvt.Data.svRes);
				itemLevelUp(enhanceEvt.Data.UsedItems, enhanceEvt.Data.result);
			}
			else {
				DalteRen.instance.popupTips.PushTip(LangMappingKeys.ITEM_EnhanceFailed, Color.red);
			}
		}
		// Returns true for every event, whether or not it was an enhance reply.
		return true;
	}
	#endregion

	/// <summary>
	/// 根据武将的额外栏位显示神器栏位及其底图。
	/// </summary>
	public void SetHeroArtifactBacks(HeroData dt) {
		WOEObjectID objectID = (WOEObjectID)dt.objectID;
		bool showArtifacts = true;
		// Artifact slots appear only for heroes with at least one extra slot; otherwise both
		// artifact cells are hidden.
		if (dt.extra_slot <= 0) {
			showArtifacts = false;
		}

		for (int i = 0; i < mHeroCells.Count; i++) {
			UICell cell = mHeroCells[i];
			if (cell.mParts == EConfig.Parts.artifact01 || cell.mParts == EConfig.Parts.artifact02) {
				cell.gameObject.SetActive(showArtifacts);
				if (showArtifacts) {
					// The outline sprite comes from the artifact config for this hero and slot
					// part, and cells without a config keep their sprite.
					ArtifactConf artifactCfg = BaseConf<ItemConfManager>.Instance.GetArtifact(objectID, cell.mParts);
					if (null != artifactCfg) {
						UISprite icon = cell.transform.FindChild("icon").GetComponent<UISprite>();
						icon.spriteName = artifactCfg.sketch_sprite;
						icon.MakePixelPerfect();
					}
				}
			}
		}
	}
}
