/*
 * Drives a shrine's hero screen, which has two panels. The main panel builds one slot per
 * configured unlock requirement and an icon for each owned hero. The sub panel shows one hero as a
 * 3D model with its experience bar, skill, bag and two tabs. Init must run first, since it binds
 * the Shrine, loads the hero configuration and hooks the hire and page callbacks; GoToMain and
 * GoToSub then swap the panels. The page, hero and return handlers call ClearHeroTrans before
 * switching, so the old 3D model is destroyed before a new one is built. While the sub panel is
 * open, item-use events update a hero's level and experience and start a flash or upgrade effect
 * that coroutines switch off after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroUI : CocUIBase
{
	/// <summary>
	/// Tracks which sub-panel tab is shown; GoToSub sets None so that the following
	/// SelectEquipLabel call is not skipped by its same-tab check.
	/// </summary>
	private enum SubLabelType
	{
		None,
		Equip,
		Prop
	}

	public GameObject heroMain;
	public GameObject heroAndBag;
	public GameObject returnBtn;

	public UIGrid slotRoot;
	public HeroSlot heroSlotPrefab;
	public UIGrid heroRoot;
	public HeroIcon heroIconPrefab;

	public UISprite equipLabel;
	public UISprite propLabel;
	public Color unselectColor;

	public GameObject equipRoot;
	public GameObject propRoot;
	public BagSlot bagSlotPrefab;

	public UILabelEx titleLbl;
	public UILabelEx countLbl;
	public UILabelEx explainTitleLbl;
	public UILabelEx explain1Lbl;
	public UILabelEx explain2Lbl;
	public UILabelEx explain3Lbl;
	public UILabelEx explain4Lbl;
	public UILabelEx explainTimeLbl;

	public Transform hero3dRoot;
	public HeroInfoUI infoUI;
	public SkillExplainUI skillUI;

	public Transform bagRoot;
	public UIHerosAndBags bagPrefab;
    /// <summary>
    /// Index of the shown hero within ItemDataManager's SelfData.heros, which is the list the page
    /// navigator pages through.
    /// </summary>
    private int mCurPage;
    private Shrine mShrine;
	private Conf.HeroConfManager mPreData;
	private WOEObjectID mCurObjectID;
	private WOESkillID mCurSkillID;

	/// <summary>
	/// Holds one slot per entry in SlotUnlockReqs and is rebuilt on each GoToMain; HireComplete
	/// indexes it by the hero's position in the shrine's slot list.
	/// </summary>
	private HeroSlot[] mHeroSlots;
	private int mSlotCount;

	/// <summary>
	/// 3D model of the shown hero, parented under hero3dRoot; it is null when no model exists, and
	/// SelectEquipLabel then builds one.
	/// </summary>
	private Transform mHeroTrans;

	private SubLabelType mSubLabelType;

	/// <summary>
	/// Created on the first GoToSub that runs with the item system on, then reused through reload
	/// and setHeroById.
	/// </summary>
	private UIHerosAndBags mBag;

	private int mCurHeroLevel;

	public UILabel levelLbl;
	public UILabel expCurLbl;
	public UILabel expNeedLbl;
	public UIFilledSprite expProgress;
	public UISprite skill1Icon;

	public UILabel vipItemNumLbl; // VIP-ALCHEMY

	/// <summary>
	/// Found on the skill panel's parent during the first Init and kept; GoToSub chooses its layout
	/// index from the hero's extra_slot.
	/// </summary>
	private CocUI.CustomUISettings mUISkillSettings = null;

	public System.Action<int> evtHeroTabClick;


	/// <summary>
	/// The building must be a Shrine, because the cast yields null otherwise and the Reset call
	/// fails. The main panel is built before the hire and page callbacks are attached.
	/// </summary>
	public void Init(WOEBuilding building)
	{
		Open(true);

		mShrine = building as Shrine;
       
		mShrine.Reset();

		mPreData = Conf.BaseConf<Conf.HeroConfManager>.Instance;

		GoToMain();

		mShrine.hireComplete = HireComplete;

		pageNavigator.onPageChanged = onPageChanged;

		if (null == mUISkillSettings)
		{
			mUISkillSettings = skillUI.transform.parent.GetComponent<CocUI.CustomUISettings>();
		}
	}

	public UIPageNavigator pageNavigator;
	/// <summary>
	/// Each page maps to one entry of SelfData.heros; a page past the end, or a missing camera,
	/// leaves the screen without a model. The current tab is read before GoToSub, which always
	/// lands on Equip, so the Prop tab is reselected afterwards when it was showing.
	/// </summary>
	private void onPageChanged(int page)
	{
        ClearHeroTrans();

		mCurPage = page;

		HeroData heroData = null;

        if (mCurPage >= ItemDataManager.Instance.SelfData.heros.Count)
        {
            return;
        }

		if (WOECamera.instance == null)
		{
			return;
		}

		heroData = ItemDataManager.Instance.SelfData.heros[mCurPage];

		if (mSubLabelType == SubLabelType.Prop)
        {
			GoToSub((WOEObjectID)heroData.objectID);
			SelectPropLabel();
        }
        else
        {
			GoToSub((WOEObjectID)heroData.objectID);
        }
    }

	private void GoToMain()
	{
		mCurObjectID = WOEObjectID.ID_None;
		heroMain.SetActive(true);
		heroAndBag.SetActive(false);
		returnBtn.SetActive(false);

		// SlotUnlockReqs needs at least three entries, because entries 1 and 2 fill the
		// explanation labels below.
		mSlotCount = mPreData.SlotUnlockReqs.Count;

		titleLbl.text = Conf.LangMappingKeys.HM_TITLE;
		countLbl.text = string.Format(Conf.LangMappingKeys.HM_MAIN_COUNT, mShrine.slotHeroList.Count, mSlotCount);
		explain2Lbl.text = string.Format(Conf.LangMappingKeys.HM_MAIN_EXPLAIN2, mPreData.SlotUnlockReqs[1]);
		explain3Lbl.text = string.Format(Conf.LangMappingKeys.HM_MAIN_EXPLAIN3, mPreData.SlotUnlockReqs[2]);

		mHeroSlots = new HeroSlot[mSlotCount];
		for (int i=0; i<mSlotCount; ++i)
		{
			HeroSlot slot = Instantiate(heroSlotPrefab, Vector3.zero, Quaternion.identity) as HeroSlot;
			slot.transform.parent = slotRoot.transform;
			slot.transform.localPosition = Vector3.one;
			slot.transform.localScale = Vector3.one;
			slot.name += (i+1).ToString();
			mHeroSlots[i] = slot;
		}

		slotRoot.Reposition();

		// The first slotHeroList.Count slots show hired heroes in list order, so that list must
		// not be longer than SlotUnlockReqs.
		for (int i=0; i<mShrine.slotHeroList.Count; ++i)
		{
			WOEObjectID objectID = mShrine.slotHeroList[i];
			HeroState heroState = null;
			mShrine.heroStateDict.TryGetValue(objectID, out heroState);
			mHeroSlots[i].Init(this, objectID, heroState);
		}

		// Each remaining slot shows the unlock requirement at its own index. With three
		// requirements and one hired hero, slots 2 and 3 get requirements[1] and [2].
		for (int i = mShrine.slotHeroList.Count; i < mHeroSlots.Length; ++i)
		{
			mHeroSlots[i].Init((int)mPreData.SlotUnlockReqs[i]);
		}

		// Icons list hired heroes first, in slot order, then every other owned hero. A hired id
		// missing from heroDict gets no icon, and an icon whose hero has no HeroState is left
		// without Init.
		var heroDict = PlayerManager.instance.Player.heroDict;
		for (int i=0; i<mShrine.slotHeroList.Count; ++i)
		{
			WOEObjectID objectID = mShrine.slotHeroList[i];
			if (!heroDict.ContainsKey(objectID))
			{
				continue;
			}
			HeroIcon icon = Instantiate(heroIconPrefab, Vector3.zero, Quaternion.identity) as HeroIcon;
			icon.transform.parent = heroRoot.transform;
			icon.transform.localPosition = Vector3.one;
			icon.transform.localScale = Vector3.one;

			HeroState heroState = null;
			if (mShrine.heroStateDict.TryGetValue(objectID, out heroState))
			{
				icon.Init(this, objectID, true, heroState);
			}
		}

		foreach (KeyValuePair<WOEObjectID, HeroData> kvp in heroDict)
		{
			WOEObjectID objectID = kvp.Key;
			if (mShrine.slotHeroList.Contains(objectID))
			{
				continue;
			}

			HeroIcon icon = Instantiate(heroIconPrefab, Vector3.zero, Quaternion.identity) as HeroIcon;
			icon.transform.parent = heroRoot.transform;
			icon.transform.localPosition = Vector3.one;
			icon.transform.localScale = Vector3.one;

			HeroState heroState = null;
			if (mShrine.heroStateDict.TryGetValue(objectID, out heroState))
			{
				icon.Init(this, objectID, true, heroState);
			}
		}

		heroRoot.Reposition();

        // En salir del skill menu desactivo para que al volver a entrar no me aparezca
        ItemDataManager.Instance.onItemUsed = null;

        RefreshVipAlchemyNum();	// VIP-ALCHEMY
	}

	/// <summary>
	/// Shows the VIP alchemy count, plus the remaining recovery items when any are left. A count of
	/// 3 with 2 items left gives "x3+2", and 3 with none left gives "x3".
	/// </summary>
	public void RefreshVipAlchemyNum()	// VIP-ALCHEMY
	{
		HeroRecoverConf heroRecoverConf = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<HeroRecoverConf>();
		int vipHeroRecoverNum = PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.Alchemy);
		int leftNum = ItemDataManager.Instance.getLeftNumber(heroRecoverConf.hero_recovery_code);
		string sText = "x" + vipHeroRecoverNum.ToString();
		if (leftNum > 0)
			sText += "+" + leftNum;
		vipItemNumLbl.text = sText;		
	}

	/// <summary>
	/// Opens the sub panel for one hero. The hero must be in the player's heroDict, because it is
	/// read there with the indexer, which throws when the key is absent.
	/// </summary>
	public void GoToSub(WOEObjectID objectID)
	{
		mCurObjectID = objectID;

		// If a hero appears more than once, the last match sets the page. When nothing matches,
		// mCurPage keeps its old value.
		for (int iIndex = 0; iIndex < ItemDataManager.Instance.SelfData.heros.Count; iIndex++)
		{
			if (ItemDataManager.Instance.SelfData.heros[iIndex].objectID == (int)mCurObjectID)
			{
				mCurPage = iIndex;
			}
		}
		int totalPage = 0;
        totalPage = ItemDataManager.Instance.SelfData.heros.Count;

		pageNavigator.initPage(mCurPage, totalPage);

		HeroData dt = PlayerManager.instance.Player.heroDict[mCurObjectID];
		mCurSkillID = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetData(mCurObjectID).skillID;

		heroAndBag.SetActive(true);
		heroMain.SetActive(false);
		returnBtn.SetActive(true);

		// Destroys the main panel's slots and icons; GoToMain builds them again on return.
		ClearHeroIcon();

		string name = string.Empty;
		if (mCurObjectID == WOEObjectID.HID_Mercenary)
		{
			name = PlayerManager.instance.Player.GetNickName();
		}
		else
		{
			// Names come from the language table by swapping the enum prefix, so HID_Athena is
			// looked up as HM_Athena.
			name = Conf.LangMappingKeys.GetString(mCurObjectID.ToString().Replace("HID_", "HM_"));
		}

		if (dt.extra_slot > 0)
		{
			mUISkillSettings.SetUIIndex(1);
		}
		else
		{
			mUISkillSettings.SetUIIndex(0);
		}

		titleLbl.text = name;
		skill1Icon.spriteName = "Skill-" + mCurSkillID;

		// Resetting to None makes SelectEquipLabel(true) run fully and build a fresh 3D model for
		// this hero.
		mSubLabelType = SubLabelType.None;
		SelectEquipLabel(true);

		InitExp(mCurObjectID);

		if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.hasItemSystem )
		{
			if (mBag == null)
			{
				mBag = Instantiate(bagPrefab, Vector3.zero, Quaternion.identity) as UIHerosAndBags;
				mBag.transform.parent = bagRoot;
				mBag.transform.localPosition = new Vector3(0f, 0f, -10f);
				mBag.transform.localScale = Vector3.one;
				mBag.rootHeroUI = this;
                mBag.setHeroById(mCurObjectID);
			}
			else
            {
                mBag.reload(0);
				mBag.setHeroById(mCurObjectID);
			}

			if (null != mBag)
			{
				// The bag rotates the model that SelectEquipLabel built above, so this step must
				// come after it.
				mBag.rotateTarget.target = mHeroTrans;
			}
		}

		// Refreshes the drop cells for this hero whenever a bag exists.
		if (null != mBag)
        {
            mBag.SetDropCells(dt);
        }


        // Add listener.
        ItemDataManager.Instance.onItemUsed = OnAddHeroExp;
	}
		
	/// <summary>
	/// Hides the model while the skill panel is open. An unowned hero is shown at skill level 0,
	/// and OnCloseSkill is passed in to restore the model.
	/// </summary>
	private void OnClickSkill()
	{
		if (mHeroTrans != null)
		{
			mHeroTrans.gameObject.SetActive(false);
		}

		skillUI.gameObject.SetActive(true);
		int skillLevel = 0;
		HeroData dt = null;
		if (PlayerManager.instance.Player.heroDict.TryGetValue(mCurObjectID, out dt))
		{
			skillLevel = dt.SkillLevel;
		}
		skillUI.Init(mCurSkillID, skillLevel, OnCloseSkill);
	}

	private void OnHero1Click()
	{
        ClearHeroTrans();
		GoToSub(WOEObjectID.HID_Centurion);
	}

	private void OnHero2Click()
	{
        ClearHeroTrans();
		GoToSub(WOEObjectID.HID_Athena);
	}

	private void OnHero3Click()
	{
        ClearHeroTrans();
		GoToSub(WOEObjectID.HID_Anthony);
	}

	private void OnCloseSkill()
	{
		if (mHeroTrans != null)
		{
			mHeroTrans.gameObject.SetActive(true);
		}
		SetHeroAnim(mHeroTrans, AnimationType.Idle);
		skillUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the model, which also uploads bag moves, detaches the item listener and closes.
	/// Stopping the coroutines cancels their timed resets, so ClearCfxs then restores the
	/// experience bar color and hides the upgrade particle directly.
	/// </summary>
	public void OnCloseClick()
	{
        ClearHeroTrans();
		ClearHeroIcon();

		ItemDataManager.Instance.onItemUsed = null;

		Close();

		StopAllCoroutines();

		ClearCfxs();
	}

	private void ClearCfxs()
	{
		if (null != mTwClr)
		{
			mTwClr.Reset();
			mTwClr.enabled = false;
			expProgress.color = mTwClr.from;
		}
		if (null != cfxHeroUpgrade)
        {
			cfxHeroUpgrade.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Unlike OnCloseClick, this closes through Close(true) and leaves the item listener,
	/// coroutines and effects as they are.
	/// </summary>
	private void OnCloseImmediately()
	{
        ClearHeroTrans();
		ClearHeroIcon();

		Close(true);
	}

	private void OnReturnClick()
	{
        ClearHeroTrans();
		GoToMain();
	}

	private void ClearHeroIcon()
	{
		// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
		// during the loop and every child is reached by index.
		for (int i=0; i<slotRoot.transform.childCount; ++i)
		{
			Destroy(slotRoot.transform.GetChild(i).gameObject);
		}
		for (int i=0; i<heroRoot.transform.childCount; ++i)
		{
			Destroy(heroRoot.transform.GetChild(i).gameObject);
		}
	}

	/* server side */
	public void Hire(WOEObjectID objectID)
	{
		// Hire, Fire, Defence and CancelDefence forward to the Shrine; Defence also closes the
		// whole screen afterwards.
		mShrine.Hire(objectID);
	}

	public void Fire(WOEObjectID objectID)
	{
		mShrine.Fire(objectID);
	}

	public void Defence(WOEObjectID objectID)
	{
		mShrine.Defence(objectID);

		OnCloseClick();
	}

	public void CancelDefence(WOEObjectID objectID)
	{
		mShrine.CancelDefence(objectID);
	}

	private void HireComplete(WOEObjectID objectID)
	{
		// Refreshes only while the main panel is visible. The slot index is the hero's position in
		// slotHeroList and stays 0 when the hero is absent from it.
		if (gameObject.activeSelf && heroMain.activeSelf)
		{
			int index = 0;
			for (int i=0; i<mShrine.slotHeroList.Count; ++i)
			{
				if (mShrine.slotHeroList[i] == objectID)
				{
					index = i;
					break;
				}
			}
			HeroState heroState = null;
			if (mShrine.heroStateDict.TryGetValue(objectID, out heroState))
			{
				mHeroSlots[index].Init(this, objectID, heroState);
			}
		}
	}

	/// <summary>
	/// Does nothing when the transform is null or has no AnimControl in its children.
	/// </summary>
	private void SetHeroAnim(Transform tran, AnimationType type)
	{
		AnimControl anim = null;
		if (null != tran)
		{
			anim = tran.GetComponentInChildren<AnimControl>();
		}
		
		if (anim != null)
		{
			anim.ActionChange(type);
		}
	}

	/// <summary>
	/// This overload keeps an existing model and builds one only when none exists.
	/// </summary>
	private void SelectEquipLabel()
	{
		SelectEquipLabel(false);
	}
	/// <summary>
	/// Does nothing when Equip is already shown. With bClearHero set, a new model is created
	/// without destroying the current one, so callers clear mHeroTrans first.
	/// </summary>
	private void SelectEquipLabel(bool bClearHero)
	{
		if (mSubLabelType == SubLabelType.Equip)
		{
			return;
		}

		InitLabel(true);

		// Resets any rotation applied to the display root, so the model starts at its fixed
		// 160-degree yaw.
		hero3dRoot.localEulerAngles = Vector3.zero;

		if (bClearHero || null == mHeroTrans)
		{
			mHeroTrans = WOECamera.instance.activeSceneManager.OnCreate(mCurObjectID, 1);
			mHeroTrans.parent = hero3dRoot;
			mHeroTrans.localPosition = Vector3.zero;
			mHeroTrans.localScale = Vector3.one;
			mHeroTrans.localEulerAngles = new Vector3(0f, 160f, 0f);
			SetHeroAnim(mHeroTrans, AnimationType.Idle);

			Hero hero = mHeroTrans.GetComponent<Hero>();
			if (null != hero)
			{
				hero.HeroInUI = true;
			}
		}

		if (null != mHeroTrans)
		{
			mHeroTrans.gameObject.SetActive(true);

			SetHeroAnim(mHeroTrans, AnimationType.Idle);
		}

		if (null != evtHeroTabClick)
		{
			evtHeroTabClick(0);
		}
		
		mSubLabelType = SubLabelType.Equip;
	}

	private void SelectPropLabel()
	{
		if (mSubLabelType == SubLabelType.Prop)
		{
			return;
		}

		if (null != mHeroTrans)
		{
			mHeroTrans.gameObject.SetActive(false);
		}

		InitLabel(false);

		infoUI.Init(mCurObjectID);

		if (null != evtHeroTabClick)
		{
			evtHeroTabClick(1);
		}

		mSubLabelType = SubLabelType.Prop;
	}

	/// <summary>
	/// The selected tab turns white at depth 4, drawn over the other tab at depth 2, and only the
	/// matching content root is active.
	/// </summary>
	private void InitLabel(bool equip)
	{
		equipLabel.color = equip ? Color.white : unselectColor;
		propLabel.color = equip ? unselectColor : Color.white;

		equipLabel.depth = equip ? 4 : 2;
		propLabel.depth = equip ? 2 : 4;

		equipRoot.SetActive(equip);
		propRoot.SetActive(!equip);
	}

	/// <summary>
	/// Also uploads items moved in the bag, so each hero switch, return or close commits bag
	/// changes.
	/// </summary>
	private void ClearHeroTrans()
	{
		if (mHeroTrans != null)
		{
			Destroy(mHeroTrans.gameObject);
			mHeroTrans = null;
		}

		if (null != mBag)
		{
			mBag.uploadMovedItems();
		}
	}

	/**
	 *  Exp Process Start
	 * */
	private void InitExp(WOEObjectID objectID)
	{
		// Sets the fill to exp divided by UpgradeExp; 150 of 600 gives 0.25. Nothing changes when
		// the hero is not owned.
		HeroData heroData = null;
		if (PlayerManager.instance.Player.heroDict.TryGetValue(objectID, out heroData))
		{
			mCurHeroLevel = heroData.level;
			levelLbl.text = mCurHeroLevel.ToString();
			expCurLbl.text = heroData.exp.ToString();
			int totalExpNeed = heroData.UpgradeExp;
			expNeedLbl.text = totalExpNeed.ToString();
			expProgress.fillAmount = (float)heroData.exp / (float)totalExpNeed;
		}
	}

	/// <summary>
	/// Applies a consumable locally. It sums the val of every effect whose attribute is exp and
	/// returns if the item is not a ConsumableConf, the shown hero or its shrine state is missing,
	/// or the sum is not positive.
	/// </summary>
	private void AddHeroExp(Inv.Item itRef)
	{
        Conf.ConsumableConf ccRef = null;
        List<BenefitConfig> benefitCfgs = null;

		HeroData heroData = null;

		if (!(itRef.ItCf is Conf.ConsumableConf))
		{
			return;
		}

        ccRef = itRef.ItCf as Conf.ConsumableConf;
		benefitCfgs = ccRef.Effects;

		if (!PlayerManager.instance.Player.heroDict.TryGetValue(mCurObjectID, out heroData))
		{
			return;
		}

		HeroState state = null;
		if (mShrine == null || !mShrine.heroStateDict.TryGetValue(mCurObjectID, out state))
		{
			return;
		}

		float value = 0;
		foreach (BenefitConfig benefitCfg in benefitCfgs)
		{
			if (benefitCfg.att != EConfig.Attrs.exp)
			{
				continue;
			}
			value += (float)benefitCfg.val;
		}

		if (value <= 0)
		{
			return;
		}

        heroData.exp = (CryptoIntVar)((int)heroData.exp + (int)value);

		Conf.HeroConf heroConf = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetData(mCurObjectID);
		Conf.HeroUpgradeConf upgradeConf = null;
		int upgradeExpNeed = heroData.UpgradeExp;
        // Carries overflow across levels. For example, 500 exp plus 300 against a need of 600
        // levels up once and leaves 200, which is then compared with the new level's UpgradeExp.
        while (heroData.exp >= upgradeExpNeed)
		{
			// upgradeConf belongs to the level being left; the new level is capped at the number
			// of upgradeData entries.
			upgradeConf = heroConf.upgradeData[heroData.level - 1];
			heroData.level++;
			if ((int)heroData.level > heroConf.upgradeData.Count)
			{
                heroData.level = (CryptoIntVar)heroConf.upgradeData.Count;
			}
		
			Conf.HeroUpgradeConf preConf = heroConf.upgradeData[heroData.level-1];
			// HP keeps its fraction of the maximum, so 300 of 600 becomes 400 when the new maximum
			// is 800.
			float hpPercent = (float)heroData.hp / (float)upgradeConf.hitPoints;
			heroData.hp = (CryptoIntVar)Mathf.RoundToInt((int)preConf.hitPoints * hpPercent);
			state.totalHp = preConf.hitPoints;

            heroData.BasicHp = (int)preConf.hitPoints;
			
			if (propRoot.activeSelf)
			{
				infoUI.Init(mCurObjectID);
			}
            heroData.exp = (CryptoIntVar)((int)heroData.exp - upgradeExpNeed);
			upgradeExpNeed = heroData.UpgradeExp;
		}

		heroData.IsDirty = true;
		InitExp(mCurObjectID);
	}

    /// <summary>
    /// Registered as the item-use listener in GoToSub. It takes the hero from the event rather than
    /// the shown one, and the level and left_exp from the event replace the local values.
    /// </summary>
    private void OnAddHeroExp(InvUseItemEvent uEvt)
    {
		WOEObjectID objectID = WOEObjectID.HID_Mercenary;
		HeroData heroData = null;

        if (uEvt.UseType != InvUseItemEvent.ToWhat.Hero)
        {
            return;
        }

        objectID = uEvt.Data.hero.hero_id;

        if (!PlayerManager.instance.Player.heroDict.TryGetValue(objectID, out heroData))
        {
            return;
        }

        HeroState state = null;
        if (mShrine == null || !mShrine.heroStateDict.TryGetValue(objectID, out state))
        {
            return;
        }

        bool bLevelUp = false;

        // A level change plays the upgrade particle; otherwise the experience bar flashes.
        if ((int)heroData.level != uEvt.Data.hero.level)
        {
            bLevelUp = true;
        }
        heroData.level = (CryptoIntVar)uEvt.Data.hero.level;
        heroData.exp = (CryptoIntVar)uEvt.Data.hero.left_exp;
        heroData.ReInitProperties();

        state.totalHp = (CryptoIntVar)heroData.TotalHp;

        InitExp(objectID);

        if (bLevelUp && null != cfxHeroUpgrade)
        {
            cfxHeroUpgrade.gameObject.SetActive(true);
            cfxHeroUpgrade.Play();
            
            // Coroutines are started by name so they can be stopped by name, and stopping first
            // restarts the two-second timer on repeated use.
            StopCoroutine("OnCfxHeroUpgradeEnd");
            StartCoroutine("OnCfxHeroUpgradeEnd", 2f);
        }

        // The tween is looked up on first use; ClearCfxs skips it while it is still null.
        if (null == mTwClr)
        {
            mTwClr = expProgress.GetComponent<TweenColor>();
        }

        if (!bLevelUp && null != mTwClr)
        {
            mTwClr.Play(true);
            StopCoroutine("OnAddHeroExpEnd");
            StartCoroutine("OnAddHeroExpEnd", 2f);
        }
    }


	/// <summary>
	/// Returns the experience bar to the tween's starting color after the flash.
	/// </summary>
	IEnumerator OnAddHeroExpEnd( float delay )
	{
		yield return new WaitForSeconds(delay);

		mTwClr.Reset();
		mTwClr.enabled = false;
		expProgress.color = mTwClr.from;
	}

	/// <summary>
	/// Hides the upgrade particle once its display time has passed.
	/// </summary>
	IEnumerator OnCfxHeroUpgradeEnd( float delay )
	{
		yield return new WaitForSeconds(delay);

		cfxHeroUpgrade.gameObject.SetActive(false);
	}

	/**
	 * Exp Process End
	 * */

    public ParticleSystem cfxHeroUpgrade;

    TweenColor mTwClr;
}
