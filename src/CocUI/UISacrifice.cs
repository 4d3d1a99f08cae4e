/*
 * Lets the player pick purple-quality artifacts that match the target artifact's required item
 * codes, previews the experience they would add, and sends them to the server to be sacrificed.
 * Open builds the single panel from a resource prefab on first use, stores the target item and
 * calls InitUI, which clears the selection and sets mStatus to Init. Update then runs a small
 * state machine: Init rebuilds the candidate list and page count, Loading creates one item view
 * per frame in successive bag cells, and Ready idles. The selection stays in mSelItems across page
 * changes, and a successful server reply redraws the target, plays an effect, clears the selection
 * and reloads the page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hashtable = System.Collections.Hashtable;
using Conf;

namespace CocUI
{
public class UISacrifice : MonoBehaviour
{
	/// <summary>
	/// The one panel instance; Open sets it on first use and OnDestroy clears it.
	/// </summary>
	public static UISacrifice sInstance = null;
	public GameObject rootUIBagCells;
	public GameObject rootUIBag;
	// org button
	public UIEventListener btnSacrifice;
	public UIEventListener btnSelectedAll;
	public UIEventListener btnDesc;
	public UIItemRef uiFinalItemRef;

	private List<UICell> mBagCells;
	private ItemDataManager mDataMgr;

	private List<Inv.Item> mLoadedBagRefs;
	private List<UIItemRef> mUIEquipments;

	// Status controller
	private UIItemEnums.EnumSk mStatus;

	public UIPageNavigator pageNavigator;
	private int mCurPage;
	/// <summary>
	/// Holds the number of bag cells, so it is the count of items shown on each page, not a count
	/// of pages.
	/// </summary>
	private int mNumOfPage;
	/// <summary>
	/// Number of views created so far on the current page; it also indexes mBagCells for the next
	/// view.
	/// </summary>
	private int mLoadCount; // only use inside the class.
	/// <summary>
	/// Selected items, kept across page changes so views created later get their selected flag
	/// back.
	/// </summary>
	private List<Inv.Item> mSelItems;
	public UIExpRef uiExpBar;
	private ParticleSystem mCfxLvUp;
	private TweenColor mCfxAddExp;

	/// <summary>
	/// Target level remembered before a sacrifice, so the reply can tell how many levels were
	/// gained.
	/// </summary>
	private int mArtifactCurLevel;

	/// <summary>
	/// Experience bar for the target item: curBar shows its current exp and preBar the exp after
	/// adding the selected items.
	/// </summary>
	[System.Serializable]
	public class UIExpRef
	{
		public UILabel txtExp;
		public UILabel txtDesc;
		public UIFilledSprite preBar;
		public UIFilledSprite curBar;
		private Inv.Item mTgtItem;

		public void SetItem(Inv.Item it)
		{
			mTgtItem = it;
		}
		
		/// <summary>
		/// Example: exp 30, upgrade_exp 100 and addExp 50 give curBar 0.3, preBar 0.8 and the text
		/// (30+50)/100, with +50 in a green color tag; with addExp 0 the text is 30/100.
		/// </summary>
		public void Refresh(int addExp)
		{
			float percent = 0;

			float exp_total = GetArtifactUpgradeExp();
			percent = mTgtItem.exp / exp_total;

			curBar.fillAmount = percent;
			percent = (mTgtItem.exp + addExp) / exp_total;
			preBar.fillAmount = percent;

			if(addExp > 0)
			{
				txtExp.text = "(" + mTgtItem.exp + "[00ff00]+" + addExp + "[-])/" + exp_total;
			}
			else
			{
				txtExp.text = mTgtItem.exp + "/" + exp_total;
			}
			// desc
			Inv.Item it = new Inv.Artifact();
			// Builds a copy of the target one level higher and passes it with the current item and
			// the label color to GetEquipmentsDesc, whose text becomes the description.
			it.CopyProperties(mTgtItem);
			it.level = mTgtItem.level + 1;
			string desc = CocUIUtility.GetEquipmentsDesc(it, mTgtItem, txtDesc.color);
			txtDesc.text = desc;
		}

		/// <summary>
		/// Exp needed to leave the current level, read from the skill config for the item's code
		/// and level.
		/// </summary>
		private int GetArtifactUpgradeExp()
		{
			EquipmentSkillConf conf = ItemConfManager.Instance.GetEquipmentSkillConf(mTgtItem.item_code, mTgtItem.level);
			return conf.upgrade_exp;
		}
	}

	/// <summary>
	/// The prefab is loaded and parented only when no instance exists; later calls reuse it. itRef
	/// must be set before InitUI, because InitUI reads it.
	/// </summary>
	public static void Open(Inv.Item it)
	{
		if( null == sInstance ) {
			UISacrifice uiFab = Resources.Load<UISacrifice>("SacrificeUIRoot"); 
			sInstance = Instantiate( uiFab );
			sInstance.transform.SetParent( CocGameManager.instance.heroUI.transform.parent );
			sInstance.transform.localPosition = Vector3.zero;
			sInstance.transform.localScale = Vector3.one;

			sInstance.InitPreloadData();
		}

		CocGameManager.instance.heroUI.OnCloseClick();
		UIBlacksmithshopCreator.Close();

		sInstance.uiFinalItemRef.itRef = it;

		sInstance.gameObject.SetActive( true );
		sInstance.InitUI();
	}

	/// <summary>
	/// Only hides the panel, so the next Open reuses the instance and its views.
	/// </summary>
	public static void Close()
	{ 
		sInstance.gameObject.SetActive( false );
	}

	// callback
	public void OnCloseClick()
	{
		// Resets the effects before hiding, so the next Open starts with the glow hidden and the
		// bar at its tween's start color.
		StopExpEffects();
		Close();
	}

	private void InitUI()
	{
		mLoadCount = 0;
		uiFinalItemRef.gameObject.SetActive( true );
		uiFinalItemRef.refresh(0);

		// The selection starts empty, so the sacrifice button starts grayed.
		CocUIUtility.SetSpriteGray( btnSacrifice.transform, 1, false );

		if(mSelItems == null)
		{
			mSelItems = new List<Inv.Item>();
		}
		else
		{
			mSelItems.Clear();
		}

		uiExpBar.SetItem(uiFinalItemRef.itRef);
		uiExpBar.Refresh(0);

		SetSacrificeState();
		mArtifactCurLevel = uiFinalItemRef.itRef.level;
		mStatus = UIItemEnums.EnumSk.Init;

		EquipmentSkillConf conf = Conf.ItemConfManager.Instance.GetEquipmentSkillConf(uiFinalItemRef.itRef.item_code, uiFinalItemRef.itRef.level);
		// The description button appears only when the config for the current level has a positive
		// skill_affected.
		if(conf != null && conf.skill_affected > 0)
		{
			btnDesc.gameObject.SetActive(true);
		}
		else
		{
			btnDesc.gameObject.SetActive(false);
		}
	}

	// Method union
	private void OnDestroy()
	{
		DetachUIEvents();
		
		if(UISingletonManager.IsCreated) {
			NSSnsProxy.Instance.removeListener( this );
		}

		// Cleared so the next Open builds a new panel from the prefab.
		sInstance = null;
	}

	private void AttachUIEvents()
	{
		pageNavigator.onPageChanged = OnPageChanged;
		btnSelectedAll.onClick = OnSelectedAllClick;
		btnSacrifice.onClick = OnSacrificeClick;
		btnDesc.onClick = OnDescClick;
	}
	
	private void DetachUIEvents()
	{
		pageNavigator.onPageChanged = null;
		btnSacrifice.onClick = null; 
		btnSelectedAll.onClick = null;
		btnDesc.onClick = null;
	}
	
	// Method
	private void OnPageChanged(int page)
	{
		// Setting Init makes the next Update rebuild the list and load the views for this page.
		mCurPage = page;
		mStatus = UIItemEnums.EnumSk.Init;
	}
	
	/// <summary>
	/// Work moves one step per frame; Loading calls LoadEquipments every frame until it switches to
	/// Ready.
	/// </summary>
	private void Update()
	{
		switch(mStatus) {
		case UIItemEnums.EnumSk.None:
			break;
		case UIItemEnums.EnumSk.Init:
			InitDatas();
			mStatus = UIItemEnums.EnumSk.Loading;
			break;
		case UIItemEnums.EnumSk.RearrangeItems:
			RearrangeDatas();
			mStatus = UIItemEnums.EnumSk.Loading;
			break;
		case UIItemEnums.EnumSk.Loading:
			LoadEquipments();
			break;
		case UIItemEnums.EnumSk.Ready:
			break;
		case UIItemEnums.EnumSk.Done:
			break;
		}
	}
	
	private UIItemRef CreateUIEquipment(GameObject rootGo, Inv.Item itRef) {
		UIItemRef tmp = null;
		tmp = mDataMgr.createUIItemRef(rootGo, rootUIBag, itRef);
		tmp.evtOnBagRefClick = OnEquipmentClick;
		return tmp;
	}
	
	/// <summary>
	/// Each view's click is unhooked before the view is destroyed, then the list is emptied.
	/// </summary>
	private void clearUIs(List<UIItemRef> uiLst) {
		foreach(UIItemRef tmp in uiLst) {
			tmp.evtOnBagRefClick = null;
			Destroy( tmp.gameObject );
		}
		uiLst.Clear();
	}

	// Update view implementions.
	private void InitPreloadData()
	{
		// Runs once, from Open, when the instance is first created, so events are attached only
		// once.
		AttachUIEvents();

		mDataMgr = ItemDataManager.Instance;
		mUIEquipments = new List<UIItemRef>();
		// mBagCells comes back sorted, and its count fixes how many items each page shows.
		mBagCells = mDataMgr.getSortUICells(rootUIBagCells, true);
		mNumOfPage = mBagCells.Count;
		mStatus = UIItemEnums.EnumSk.Init;

		SetupCfxs();
	}

	private void InitDatas()
	{
		RearrangeDatas();
		SetSacrificeState();
	}
	
	/// <summary>
	/// Collects candidates from the bag for each code in the target's RequiredItems, keeping only
	/// purple items whose config is an ArtifactConf.
	/// </summary>
	private void RearrangeDatas()
	{
		int totalPage = 0;
		Conf.ArtifactConf af = uiFinalItemRef.itRef.ItCf as Conf.ArtifactConf;
		List<string> codes = af.RequiredItems;
		if(mLoadedBagRefs == null)
		{
			mLoadedBagRefs = new List<Inv.Item>();
		}
		else
		{
			mLoadedBagRefs.Clear();
		}
		for(int i = 0; i < codes.Count; ++i)
		{
			List<Inv.Item> items = mDataMgr.GetSameItemsLevelByCode(null, codes[i], 0, 0);
			foreach(Inv.Item it in items)
			{
				// Only purple level and an artifact should be sacrificed.
				if(it.ItCf.quality != EConfig.QType.purple || !(it.ItCf is Conf.ArtifactConf))
				{
					continue;
				}
				mLoadedBagRefs.Add(it);
			}
		}
		// Resetting mLoadCount and destroying the old views lets LoadEquipments fill the page
		// again from cell 0.
		mLoadCount = 0;
		clearUIs(mUIEquipments);
		
		// Integer division gives the page count: with 12 cells, 13 items give 12/12+1 = 2 pages,
		// 12 items give 1, and 0 items give -1/12+1 = 1.
		totalPage = (mLoadedBagRefs.Count - 1) / mNumOfPage + 1;
		pageNavigator.initPage(mCurPage, totalPage);
	}

	/// <summary>
	/// Creates at most one view per call. Example with 12 cells, page 1 and 15 items: beginIdx is
	/// 12, so three calls create views for items 12 to 14 in cells 0 to 2, and the next call sees
	/// 3+12 &gt;= 15 and sets Ready.
	/// </summary>
	private void LoadEquipments() 
	{
		int beginIdx = 0;
		UIItemRef tmp = null;
		beginIdx = mCurPage * mNumOfPage;
		if(mLoadCount + beginIdx >= mLoadedBagRefs.Count || mLoadCount >= mNumOfPage) {
			mStatus = UIItemEnums.EnumSk.Ready;
			return;
		}
		tmp = CreateUIEquipment( rootUIBag, mLoadedBagRefs[mLoadCount+beginIdx] );
		tmp.cell = mBagCells[mLoadCount];
		tmp.refresh( 0 );
		mLoadCount++;
		
		mUIEquipments.Add(tmp);

		CheckSelectedItem(tmp);
	}
	
	/// <summary>
	/// Compares by reference and returns the first view that holds that exact item, or null.
	/// </summary>
	private UIItemRef GetUIBagRefFromList(List<UIItemRef> srcList, Inv.Item searchRef) {
		foreach(UIItemRef tmp in srcList) {
			if(searchRef == tmp.itRef) {
				return tmp;
			}
		}
		return null;
	}

	private void CheckSelectedItem(UIItemRef uiRef)
	{
		int idx = mSelItems.IndexOf(uiRef.itRef);
		if(idx == -1)
		{
			uiRef.IsSelected = false;
		}
		else
		{
			uiRef.IsSelected = true;
		}
	}

	// Listeners
	private void OnEquipmentClick(UIItemRef uiRef)
	{
		// Adds the item to mSelItems or removes it, then previews the total exp of the whole
		// selection on the bar.
		if(!uiRef.IsSelected)
		{
			uiRef.IsSelected = true;
			mSelItems.Add(uiRef.itRef);
		}
		else
		{
			uiRef.IsSelected = false;
			mSelItems.Remove(uiRef.itRef);
		}
		int exp = GetItemsExp();
		uiExpBar.Refresh(exp);

		SetSacrificeState();
	}

	/// <summary>
	/// Sums add_exp from the skill config at each selected item's own code and level, so 20 and 35
	/// give 55; no selection gives 0.
	/// </summary>
	private int GetItemsExp()
	{
		if(mSelItems == null)
		{
			return 0;
		}
		int all = 0;
		for(int i = 0; i < mSelItems.Count; ++i)
		{
			EquipmentSkillConf conf = ItemConfManager.Instance.GetEquipmentSkillConf(mSelItems[i].item_code, mSelItems[i].level);
			all += conf.add_exp;
		}
		return all;
	}
	
	/// <summary>
	/// Gray value 1 when nothing is selected, 0 otherwise.
	/// </summary>
	private void SetSacrificeState() {
		if(mSelItems.Count <= 0) {
			CocUIUtility.SetSpriteGray( btnSacrifice.transform, 1, false );
		} else {
			CocUIUtility.SetSpriteGray( btnSacrifice.transform, 0, false );
		}
	}

	private void ShowFinalItem(List<Inv.Item> items)
	{
		// Ignores a reply with no gained items; otherwise redraws the target and compares its
		// level with the one remembered earlier, so 3 then 5 gives addLv 2 and the level-up
		// effect.
		if(items == null || items.Count < 1)
		{
			return;
		}

		uiFinalItemRef.refresh(0);
		uiExpBar.Refresh(0);

		int addLv = uiFinalItemRef.itRef.level - mArtifactCurLevel;
		mArtifactCurLevel = uiFinalItemRef.itRef.level;
		ShowAddExpEffects(addLv);
	}

	/// <summary>
	/// A level gain plays the glow particle; otherwise the bar's color tween runs. AsyncStopEffect
	/// stops either one after 2 seconds.
	/// </summary>
	private void ShowAddExpEffects(int addLv)
	{
		// lighting effect
		if(addLv > 0)
		{
			mCfxAddExp.enabled = false;
			mCfxLvUp.gameObject.SetActive(true);
			mCfxLvUp.Play();
			StartCoroutine(AsyncStopEffect(2));
		}
		else
		{
			mCfxLvUp.gameObject.SetActive(false);
			mCfxAddExp.enabled = true;
			mCfxAddExp.Play(true);
			StartCoroutine(AsyncStopEffect(2));
		}
	}

	private void SetupCfxs()
	{
		// The glow is the particle system on the child with this name under the sacrifice button's
		// parent; the exp tween is the TweenColor on curBar. Both start off.
		string tgtName = "LMrefine_glow";
		if(null == mCfxLvUp)
		{
			Transform child = btnSacrifice.transform.parent.FindChild(tgtName);
			if(null != child)
			{
				mCfxLvUp = child.GetComponent<ParticleSystem>();
			}
			mCfxLvUp.gameObject.SetActive(false);
		}

		if(null == mCfxAddExp)
		{
			mCfxAddExp = uiExpBar.curBar.GetComponent<TweenColor>();
			mCfxAddExp.enabled = false;
		}
	}
	private IEnumerator AsyncStopEffect(float delay)
	{
		yield return new WaitForSeconds(delay);
		StopExpEffects();
	}
	private void StopExpEffects()
	{
		// Cancels any pending AsyncStopEffect, puts the bar back at the tween's from color and
		// hides the glow.
		StopAllCoroutines();

		mCfxAddExp.color = mCfxAddExp.from;
		mCfxAddExp.enabled = false;

		mCfxLvUp.gameObject.SetActive(false);
	}

	private void OnSacrificeClick(GameObject go) {
		// The selection is copied into a new list, so clearing mSelItems after the reply leaves
		// the sent list unchanged.
		List<Inv.Item> items = new List<Inv.Item>();
		foreach(Inv.Item it in mSelItems) {
			items.Add(it);
		}
		SnsGameManager.instance.BindAllSendData();
		SendSacrificeItemsEvent(items);
	}
	
	private void OnSelectedAllClick(GameObject go) {
		// Replaces the selection with the items of the views on the current page only.
		mSelItems.Clear();
		for(int i=0; i<mUIEquipments.Count; i++) {
			mUIEquipments[i].IsSelected = true;
			mSelItems.Add(mUIEquipments[i].itRef);
		}

		int exp = GetItemsExp();
		uiExpBar.Refresh(exp);

		SetSacrificeState();
	}

	private void OnDescClick(GameObject go)
	{
		// desc of the skill that would be active on next level
		Conf.ArtifactConf af = uiFinalItemRef.itRef.ItCf as Conf.ArtifactConf;
		if(af == null)
		{
			return;
		}
		// Shows the skill text for the next level. Example: skillID 7 and skill_level 2 look up
		// HM_7Desc2, fall back to HM_7Desc when that is empty, and use HM_7 as the title.
		int nextLevel = uiFinalItemRef.itRef.level + 1;
		EquipmentSkillConf skillConf = ItemConfManager.Instance.GetEquipmentSkillConf(af.item_code, nextLevel);
		if(skillConf == null || skillConf.skill_affected <= 0)
		{
			return;
		}
		HeroConf heroConf = HeroConfManager.Instance.GetConf(af.hero);
		if(heroConf == null)
		{
			return;
		}
		string key = "HM_" + heroConf.skillID.ToString() + "Desc";
		string defaultDesc = LangMappingKeys.GetString(key);
		key += skillConf.skill_level;
		string tdDesc = LangMappingKeys.GetString(key);
		string finalDesc = defaultDesc;
		if(!string.IsNullOrEmpty(tdDesc))
		{
			finalDesc = tdDesc;
		}
		string title = LangMappingKeys.GetString("HM_" + heroConf.skillID.ToString());
		CustomDialogUI.sInstance.InitSimple(title, finalDesc);
	}

	/// <summary>
	/// Resets the selection, the bar preview and the button tint after a successful sacrifice.
	/// </summary>
	private void ClearSelectedItems()
	{
		mSelItems.Clear();
		
		uiExpBar.Refresh(0);

		SetSacrificeState();
	}

	private void SendSacrificeItemsEvent(List<Inv.Item> items)
	{
		InvSacrificeItemsEvent evt = new InvSacrificeItemsEvent();
		evt.SetSacrificeItems(uiFinalItemRef.itRef, items);
		// OnSacrificeReceived receives the reply to this event.
		evt.SetSnsDlg(OnSacrificeReceived);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}

	private void OnSacrificeReceived(NSSnsEvent evt)
	{
		if(evt is InvSacrificeItemsEvent)
		{	
			InvSacrificeItemsEvent realEvt = evt as InvSacrificeItemsEvent;
			// Only a zero code counts as success; any other code leaves the panel as it is.
			if(realEvt.code == 0)
			{
				ShowFinalItem(realEvt.Data.GainItems);
				ClearSelectedItems();
				// Reusing OnPageChanged sets Init, so the next Update rebuilds the candidate list
				// from the bag.
				OnPageChanged(mCurPage);
			}
		}
	}

	private enum Refine_Result
	{
		None,
		Add,
		Exist,
		Occupancy,
		Full,
	}
}
}
