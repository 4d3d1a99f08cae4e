/*
 * MonoBehaviour components for hero screens: roster icons, icons in a defence-assignment panel, a
 * stat panel, the panel that assigns heroes to rally points, and roster slots. Each component is
 * set up by an Init overload from the player's hero data, the shrine's hero states and the hero
 * config. After that, presses are routed back to the owning HeroUI or HeroSetDefenceUI. Defence
 * assignment keeps three places in step: the hero's saved defencePos with its IsDirty flag, the
 * rally point's heroID, and the live Hero's campID. The live Hero is then sent an immediate Seek
 * state message. A defencePos of -1 marks a hero with no rally point, and HeroSlot reads it to
 * choose which button to show.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

/// <summary>
/// Roster icon owned by a HeroUI. Update reads mUnlocked and mState, so it shows nothing until one
/// of the Init overloads has run.
/// </summary>
public class HeroIcon : MonoBehaviour
{
	public GameObject bgLock;
	public GameObject bgUnlock;
	public UISprite icon;
	public GameObject btnBag;
	public UILabel lblTime;
	public UILabel lblLevel;
	public UILabel lblLevelRequire;
	public UILabel lblRecoverNow;
	public GameObject level;
    public UIFilledSprite mask;
    public UISprite sprIconBox;

	private HeroUI mHeroUI;
	/// <summary>
	/// Stays null unless the HeroState overload of Init was used. In that case Update returns early
	/// and an unlocked icon's Press does nothing.
	/// </summary>
	private HeroState mState;
    private WOEObjectID mObjectID;
    private bool mUnlocked;

    /// <summary>
    /// Filled only in the locked branch of the three-argument Init when lblLevelRequire is
    /// assigned. Otherwise it keeps its earlier value, which is 0 on a fresh component, and Press
    /// still formats the tip with it.
    /// </summary>
    private int mShrineLevel;

	public WOEObjectID HeroId
	{
		get
		{
            return mObjectID;
		}
	}

    /// <summary>
    /// Base setup shared by the other overloads, which call it first. It clears the timer text, the
    /// mask fill and the recover label, so a reused icon starts from a blank recovery display.
    /// </summary>
    public void Init(HeroUI heroUI, WOEObjectID objectID, bool unlocked)
	{
		mHeroUI = heroUI;
		mObjectID = objectID;
        mUnlocked = unlocked;
        // Sprite name is the id's enum name with "HID_" removed and "F" appended. For example, an
        // id named HID_Knight would give "KnightF".
        icon.spriteName = mObjectID.ToString().Replace("HID_",string.Empty) + "F";

        // With an icon box, the sprite is scaled to the box's local scale; without one, it falls
        // back to its native pixel size.
        if(null != sprIconBox)
        {
            WOEUtility.SetSpritePerfectScale(icon,sprIconBox.transform.localScale);
        }
        else
        {
            icon.MakePixelPerfect();
        }

		lblTime.text = string.Empty;
		mask.fillAmount = 0.0f;
		if(null != lblRecoverNow)
			lblRecoverNow.gameObject.SetActive(false);

        if (unlocked)
        {
            icon.grayScale = 0.0f;
            bgLock.SetActive(false);
            bgUnlock.SetActive(true);
            if(null != btnBag)
            	btnBag.SetActive(true);
            level.SetActive(true);

            if (null != lblLevelRequire)
                lblLevelRequire.gameObject.SetActive(false);
        }
        else
        {
            icon.grayScale = 1.0f;
            bgLock.SetActive(true);
            bgUnlock.SetActive(false);
            if(null != btnBag)
            	btnBag.SetActive(false);
            level.SetActive(false);

            if (null != lblLevelRequire)
            {
                // The requirement text is prepared here, but the label itself is left hidden.
                lblLevelRequire.gameObject.SetActive(false);
                mShrineLevel = (int)BaseConf<HeroConfManager>.Instance.GetData(objectID).shrineLevel;
                lblLevelRequire.text = string.Format(LangMappingKeys.HM_LEVELLIMIT, mShrineLevel);
            }
        }

	}

    /// <summary>
    /// For ids the player cannot see yet: the icon sprite is hidden and the collider disabled, so
    /// the icon receives no presses.
    /// </summary>
    public void Init(HeroUI heroUI, WOEObjectID objectID, bool unlocked, bool isExist)
    {
        Init(heroUI, objectID, unlocked);
        icon.gameObject.SetActive(isExist);
        GetComponent<Collider>().enabled = isExist;
    }
    /// <summary>
    /// mState is assigned only after the base Init. The level label is written only when the player
    /// owns the hero; otherwise it keeps whatever text it already had.
    /// </summary>
    public void Init(HeroUI heroUI, WOEObjectID objectID, bool unlocked, HeroState state)
    {
        Init(heroUI, objectID, unlocked);
        HeroData data = null;
        if(PlayerManager.instance.Player.heroDict.TryGetValue(objectID, out data))
        {
            lblLevel.text = data.level.ToString();
        }
        mState = state;
    }

    void GoToSub()
    {
        if (null != mHeroUI)
            mHeroUI.GoToSub(mObjectID);
    }

    /// <summary>
    /// Locked: pushes the shrine-level tip. Unlocked and healthy: asks HeroUI to hire. Unlocked and
    /// recovering: opens the gem prompt for recovering HP.
    /// </summary>
    void Press()
    {
        if (!mUnlocked)
        {
            string text = string.Format(LangMappingKeys.HM_LEVELLIMIT, mShrineLevel);
            DalteRen.instance.popupTips.PushTip(text);
        }
        else
        {
            if (null != mState)
            {
                if(mState.isHealth)
                {
                    if (null != mHeroUI)
                        mHeroUI.Hire(mObjectID);
                }
                else
                {
                    // Gem price comes from the remaining recovery time, converted by WOEUtility.
                    int gemOfRecover = WOEUtility.ConvertTrainTimeToGem(mState.recoverTime);
                    HeroRecoverConf conf = BaseConf<GameplayConfManager>.Instance.GetConfig<HeroRecoverConf>();
                    // Count of items left for the configured hero recovery code. It is passed to
                    // the prompt alongside the gem price.
                    int curCnt = ItemDataManager.Instance.getLeftNumber(conf.hero_recovery_code);
                    CocGameManager.instance.gemPrompUI.RecoverHeroHP(mObjectID, gemOfRecover, curCnt);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame and mirrors the shared HeroState. A healthy hero clears the countdown;
    /// otherwise the remaining time and the mask are refreshed.
    /// </summary>
    void Update()
    {
		if (!mUnlocked || null == mState)
			return;

		if(mState.isHealth)
		{

			if(null != lblRecoverNow)
				lblRecoverNow.gameObject.SetActive(false);
			lblTime.text = string.Empty;
			mask.fillAmount = 0.0f;
			return;
		}

		if(null != lblRecoverNow)
			lblRecoverNow.gameObject.SetActive(true);
		lblTime.text = WOEUtility.ConvertToString(mState.recoverTime);
		// Fill shrinks as the ratio grows. For example, a ratio of 0.25 gives a fill of 0.75, and
		// a ratio of 1 gives 0.
		mask.fillAmount = 1.0f - mState.ratio;
    }
}

/// <summary>
/// Icon inside HeroSetDefenceUI. Its Press hands the icon itself back to the panel, which decides
/// whether to set, switch or cancel the defence.
/// </summary>
public class HeroIconInDefence : MonoBehaviour
{
    public GameObject bgLock;
    public GameObject bgUnlock;
    public UISprite icon;
    public UILabel lblHasDefenced;
    public GameObject level;
    public UILabel lblLevel;
    public GameObject hasDefencedObj;
    public GameObject curRallyEffectObj;

    private HeroSetDefenceUI mHeroUI;
    private HeroState mState;
    private WOEObjectID mObjectID;
    private bool mUnlocked;

    private int mShrineLevel;

    private bool mHasDefenced;
    private bool mIsCurRally;

    /// <summary>
    /// The setter also shows or hides the indicator object. Init writes the backing fields
    /// directly, so indicators keep their prefab state until CheakHeroState assigns the properties.
    /// </summary>
    public bool hasDefenced
    {
        get { return mHasDefenced; }
        set 
        { 
            mHasDefenced = value;
            hasDefencedObj.SetActive(mHasDefenced);
        }
    }

    public bool isCurRally
    {
        get { return mIsCurRally; }
        set
        {
            mIsCurRally = value;
            curRallyEffectObj.SetActive(mIsCurRally);
        }
    }

    public WOEObjectID heroId
    {
        get
        {
            return mObjectID;
        }
    }

    /// <summary>
    /// Unlike HeroIcon, this Init has no label or timer to reset. It sets only the sprite, the lock
    /// visuals and, for locked ids, the shrine level used by Press.
    /// </summary>
    public void Init(HeroSetDefenceUI heroUI, WOEObjectID objectID, bool unlocked)
    {
        mHeroUI = heroUI;
        mObjectID = objectID;
        mUnlocked = unlocked;
        mHasDefenced = false;
        mIsCurRally = false;
        // Same sprite naming as HeroIcon: the id name without "HID_", plus "F".
        icon.spriteName = mObjectID.ToString().Replace("HID_", string.Empty) + "F";
        icon.MakePixelPerfect();

        if (unlocked)
        {
            icon.grayScale = 0.0f;
            bgLock.SetActive(false);
            bgUnlock.SetActive(true);
            level.SetActive(true);
        }
        else
        {
            icon.grayScale = 1.0f;
            bgLock.SetActive(true);
            bgUnlock.SetActive(false);
            level.SetActive(false);
            mShrineLevel = (int)BaseConf<HeroConfManager>.Instance.GetData(objectID).shrineLevel;
        }
    }

    public void Init(HeroSetDefenceUI heroUI, WOEObjectID objectID, bool unlocked, bool isExist)
    {
        Init(heroUI, objectID, unlocked);
        icon.gameObject.SetActive(isExist);
        GetComponent<Collider>().enabled = isExist;
    }
    public void Init(HeroSetDefenceUI heroUI, WOEObjectID objectID, bool unlocked, HeroState state)
    {
        Init(heroUI, objectID, unlocked);
        HeroData data = null;
        if (PlayerManager.instance.Player.heroDict.TryGetValue(objectID, out data))
        {
            lblLevel.text = data.level.ToString();
        }
        mState = state;
    }

    /// <summary>
    /// Locked icons only show the shrine-level tip. Unlocked ones defer entirely to the panel.
    /// </summary>
    void Press()
    {
        if (!mUnlocked)
        {
            string text = string.Format(LangMappingKeys.HM_LEVELLIMIT, mShrineLevel);
            DalteRen.instance.popupTips.PushTip(text);
        }
        else
        {
            mHeroUI.ClickHeroIcon(this);
        }
    }
}

/// <summary>
/// Stat panel for one owned hero. It shows current values against the maximum-level values, plus
/// "+N" bonuses from equipment and the Arch building.
/// </summary>
public class HeroInfoUI : MonoBehaviour
{
    public UILabel damage;
    public UILabel damageAppend;
    public UIFilledSprite damageProgress;

    public UILabel hp;
    public UILabel hpAppend;
    public UIFilledSprite hpProgress;

    public UILabel armor;
    public UILabel armorAppend;
    public UIFilledSprite armorPrgress;

    public UILabel movementPrefix;
    public UILabel movementValue;
    public UILabel movementValueAppend;

    public UILabel damageTypePrefix;
    public UILabel damageTypeValue;

    public UILabel targetTypePrefix;
    public UILabel targetTypeValue;

    public UILabel favoriteTargetPrefix;
    public UILabel favoriteTargetValue;

    public UILabel recoverPerPrefix;
    public UILabel recoverPerValue;

    public UILabel recoverRangePrefix;
    public UILabel recoverRangeValue;

    private WOEObjectID mObjectID;

    /// <summary>
    /// Returns before touching any label if the player does not own the hero, so the panel keeps
    /// the previous hero's text.
    /// </summary>
    public void Init(WOEObjectID objectID)
    {
        mObjectID = objectID;
        HeroData data = null;
        if(!PlayerManager.instance.Player.heroDict.TryGetValue(mObjectID,out data))
            return;
        HeroConfManager mgr = BaseConf<HeroConfManager>.Instance;
        HeroConf preData = BaseConf<HeroConfManager>.Instance.GetData(objectID);
        // Upgrade entries are indexed by level minus one, so level 1 reads index 0. The entry for
        // the config's max level is the denominator for each progress bar.
        HeroUpgradeConf upgradeData = preData.upgradeData[data.level-1];
        HeroUpgradeConf maxPreUgraData = preData.upgradeData[mgr.GetMaxLevel(objectID)-1];

        damage.text = LangMappingKeys.ITT_DAMAGE + ":" + upgradeData.attackValue;
        // Bar fill is the current value over the max-level value. For example, attack 120 against
        // 300 at max level gives 0.4.
        damageProgress.fillAmount = (float)upgradeData.attackValue/maxPreUgraData.attackValue;
        hp.text = LangMappingKeys.ITT_HP + ":" + upgradeData.hitPoints;
        hpProgress.fillAmount = (float)upgradeData.hitPoints / maxPreUgraData.hitPoints;
        armor.text = LangMappingKeys.ITT_ARMOR + ":" + upgradeData.armorValue;
        armorPrgress.fillAmount = (float)upgradeData.armorValue / maxPreUgraData.armorValue;

        movementPrefix.text = LangMappingKeys.ITT_MOVEMENT + ":";
        movementValue.text = preData.movementSpeed.ToString();

        damageTypePrefix.text = LangMappingKeys.ITT_DAMAGETYPE + ":";
        damageTypeValue.text = CocUIUtility.ConvertDamageType(preData.damageType);

        targetTypePrefix.text = LangMappingKeys.ITT_TARGETTYPE + ":";
        targetTypeValue.text = CocUIUtility.ConvertTargetType(preData.targets);

        favoriteTargetPrefix.text = LangMappingKeys.ITT_FAVORITETARGET + ":";
        favoriteTargetValue.text = CocUIUtility.ConvertFavoriteTarget(preData.favoriteTarget);
        
        // Rounded reciprocal of recoverPercent. For example, 0.02 gives 50, and that number is
        // formatted by WOEUtility.ConvertToString.
        int recoverMinute = Mathf.RoundToInt(1.0f / (float)preData.recoverPercent);
        recoverPerPrefix.text = LangMappingKeys.ITT_REGTIME + ":";
        recoverPerValue.text = WOEUtility.ConvertToString(recoverMinute);

        HeroRecoverConf recoverconfig = BaseConf<GameplayConfManager>.Instance.GetConfig<HeroRecoverConf>();
        float recoverpercent = recoverconfig.lostHpPercent;
        recoverRangePrefix.text = LangMappingKeys.ITT_RecoverRange + ":";
        // The percentage is truncated, not rounded. For example, 0.35 shows "35%" and 0.359 also
        // shows "35%".
        recoverRangeValue.text = (int)(recoverpercent * 100) + "%";

        // Bonus labels are filled after the base values, because they read the same hero from the
        // player's dictionary.
        UpdateAppendAttri();

        // The blessing component is added only once. Later Init calls reuse the existing one and
        // just pass it the new hero id.
        if (BlessingItemManager.Instance.IsOpen)
        {
            BlessingToOldUI blessing = gameObject.GetComponent<BlessingToOldUI>();
            if (blessing == null)
            {
                blessing = gameObject.AddComponent<BlessingToOldUI>();
            }
            if (blessing != null)
            {
                blessing.addToHeroInfo((int)mObjectID);
            }
        }
    }

    /// <summary>
    /// Assigns the callback rather than adding to it, so any other handler on onEquipmentChanged is
    /// replaced while this panel is enabled. OnDisable clears it to null whoever set it last.
    /// </summary>
    void OnEnable()
    {
        ItemDataManager.Instance.onEquipmentChanged = UpdateAppendAttri;
    }
    void OnDisable()
    {
        ItemDataManager.Instance.onEquipmentChanged = null;
    }
    /// <summary>
    /// Totals the benefits of every valid equipped item per attribute and ignores other attributes.
    /// If the item system is off, it returns before writing any label, so the bonus labels keep old
    /// text.
    /// </summary>
    void UpdateAppendAttri()
    {
        int appedDamageVal = 0;
        int appedHPVal = 0;
        int appedDefenceVal = 0;
        float appedSpeedVal = 0;
        
        if (!BaseConf<GameSettingsConfManager>.Instance.hasItemSystem)
        {
            return;
        }
        HeroData currData = null;
        if (PlayerManager.instance.Player.heroDict.TryGetValue(mObjectID,out currData))
        {
            foreach (Inv.Equipment equip in currData.equipment_list)
            {
                if (equip == null || !equip.IsValid)
                {
                    continue;
                }
                foreach(Inv.Item.Benefit b in equip.Benefits)
                {
                    // Defense, hit and HP totals cast each benefit to int before summing. Any
                    // fraction is dropped per benefit, for example 2.6 and 2.6 add up to 4. Speed
                    // keeps the fraction.
                    float val = (float)b.val;
                    switch (b.att)
                    {
                        case EConfig.Attrs.defense:
                            appedDefenceVal += (int)val;
                            break;
                        case EConfig.Attrs.hit:
                            appedDamageVal += (int)val;
                            break;
                        case EConfig.Attrs.hp:
                            appedHPVal += (int)val;
                            break;
                        case EConfig.Attrs.speed:
                            appedSpeedVal += val;
                            break;
                    }
                }
            }
        }

        // The first Arch building found adds its hero HP bonus. This applies even with no
        // equipment, but only when the item system is on.
        BuildSceneManager sceneMgr = WOECamera.instance.buildSceneManager;
        List<WOEObject> archList = sceneMgr.GetBuilding(WOEObjectID.BID_Arch);
        if (archList.Count > 0)
        {
            Arch arch = archList[0] as Arch;
            appedHPVal += arch.heroHpBonus;
        }

        // A zero total gives an empty label, so only real bonuses show as "+N".
        damageAppend.text = (appedDamageVal == 0 ? string.Empty : "+" + appedDamageVal);
        hpAppend.text = (appedHPVal == 0 ? string.Empty : "+" + appedHPVal);
        armorAppend.text = (appedDefenceVal == 0 ? string.Empty : "+" + appedDefenceVal);
        movementValueAppend.text = (appedSpeedVal == 0 ? string.Empty : "+" + appedSpeedVal);
    }
}

/// <summary>
/// Panel for assigning heroes to the rally point currently selected in the build scene. The
/// selection is read fresh on each action rather than stored.
/// </summary>
public class HeroSetDefenceUI : CocUIBase
{
    public UIGrid heroRoot;
    public HeroIconInDefence heroIconPrefab;

    private RallyPoint mRallyPoint;
    private Shrine mShrine;
    private HeroConfManager mPreData;
    private HeroSlot[] mHeroSlots;
    private int mSlotCount;
    private WOEObjectID mCurObjectID;

    private List<HeroIconInDefence> heroIconList;

    private PlayerData mPlayerData;
    private System.Collections.Generic.Dictionary<WOEObjectID, Hero> mHeroDict;

    /// <summary>
    /// Caches the player data, the shrine's live heroes and the hero config before building the
    /// icons. CheakHeroState needs heroIconList, so initHeroList must run first.
    /// </summary>
    public void Init(Shrine shrine, RallyPoint rallyPoint)
    {
        Open(true);
        mPlayerData = PlayerManager.instance.Player;
        mHeroDict = WOECamera.instance.buildSceneManager.shrine.heroDict;
        mRallyPoint = rallyPoint;
        mShrine = shrine;
        mPreData = BaseConf<HeroConfManager>.Instance;

        initHeroList();
        CheakHeroState();

    }

    private void initHeroList()
    {
        mCurObjectID = WOEObjectID.ID_None;

        int count = 0;
        int maxCount = 0;

        // Number of shrine upgrade entries minus one. It limits how many locked icons are shown.
        maxCount = BaseConf<BuildingConfManager>.Instance.shrine.upgradeData.Count - 1;

        heroIconList = new List<HeroIconInDefence>();
        // One icon per id from 601 up to 634, which makes 34 icons, in that order.
        for (int i = 601; i < 635; i++)
        {
            WOEObjectID objectId = (WOEObjectID)i;
            HeroIconInDefence obj = Instantiate(heroIconPrefab, Vector3.zero, Quaternion.identity) as HeroIconInDefence;
            obj.transform.parent = heroRoot.transform;
            obj.transform.localPosition = Vector3.one;
            obj.transform.localScale = Vector3.one;
            HeroState state = null;
            // Ids with a shrine hero state are unlocked and carry that state. A locked id stays
            // visible only if its position in the loop is below maxCount; count also advances for
            // unlocked ids. For example, with maxCount 5, locked ids at positions 0–4 are shown
            // and later locked ids are hidden.
            if (mShrine.heroStateDict.TryGetValue(objectId, out state))
            {
                obj.Init(this, objectId, true, state);
            }
            else
            {
                obj.Init(this, objectId, false, (count < maxCount));
            }
            heroIconList.Add(obj);
            ++count;
        }

        // The grid is laid out once, after every icon has been parented.
        heroRoot.Reposition();
    }

    /// <summary>
    /// A hero already on a rally point is removed if that point is the selected one; otherwise it
    /// moves to the selected one. A hero with no rally point is placed on the selected one. The
    /// icon flags are then recomputed from the scene.
    /// </summary>
    public void ClickHeroIcon(HeroIconInDefence heroIcon)
    {
        if (heroIcon.hasDefenced)
        {
            RallyPoint rallyPoint = GetRallyPointByHeroId(heroIcon.heroId);
            if (rallyPoint == WOECamera.instance.buildSceneManager.Selected.GetComponent<RallyPoint>())
            {
                CancelDefence(heroIcon.heroId);
            }
            else
            {
                SwitchDefence(heroIcon.heroId);
            }
        }
        else
        {
            SetDefence(heroIcon.heroId);
        }

        CheakHeroState();
    }

    /// <summary>
    /// If the selected rally point already holds another hero, that hero is cancelled first, so
    /// each rally point keeps at most one hero. Nothing happens if the selection is not a rally
    /// point or the player lacks this hero's data.
    /// </summary>
    public void SetDefence(WOEObjectID heroId)
    {
        RallyPoint rallyPoint = WOECamera.instance.buildSceneManager.Selected.GetComponent<RallyPoint>();
        if (rallyPoint != null)
        {
            if (rallyPoint.heroID != WOEObjectID.ID_None)
            {
                CancelDefence(rallyPoint.heroID);
            }
            HeroData herodata;
            if (mPlayerData.heroDict.TryGetValue(heroId, out herodata))
            {
                // Stores the rally point's top-left position as the defence position and marks the
                // data dirty. -1 is the value used for "not defending".
                herodata.defencePos = rallyPoint.BuildingData.leftTopPos;
                herodata.IsDirty = true;
                rallyPoint.heroID = heroId;
                Hero hero;
                if (mHeroDict.TryGetValue(heroId, out hero))
                {
                    // The live hero gets the rally point as its camp and an immediate Seek state,
                    // after its delayed messages are removed.
                    hero.campID = rallyPoint.uID;
                    MessageRouter.instance.RemoveDelayedMessage(hero.uID);
                    MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, hero.uID, hero.uID, 0.0f);
                }
            }
        }

    }

    /// <summary>
    /// Finds the rally point holding this hero and does nothing if there is none. It resets
    /// defencePos to -1 and sends the live hero back to the shrine as its camp.
    /// </summary>
    public void CancelDefence(WOEObjectID heroId)
    {
        RallyPoint rallyPoint = GetRallyPointByHeroId(heroId);
        if(rallyPoint != null)
        {
            rallyPoint.heroID = WOEObjectID.ID_None;
            HeroData herodata;
            if (mPlayerData.heroDict.TryGetValue(heroId, out herodata))
            {
                herodata.defencePos = -1;
                herodata.IsDirty = true;
            }
            Hero hero;
            if (mHeroDict.TryGetValue(heroId, out hero))
            {
                hero.campID = WOECamera.instance.buildSceneManager.shrine.uID;
                MessageRouter.instance.RemoveDelayedMessage(hero.uID);
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, hero.uID, hero.uID, 0.0f);
            }
        }

        
    }

    /// <summary>
    /// Moves a hero between rally points in three steps: detach from its current point, attach to
    /// the selected point after cancelling that point's occupant, then retarget the live hero to
    /// the selected point.
    /// </summary>
    public void SwitchDefence(WOEObjectID heroId)
    {
        RallyPoint rallyPoint = GetRallyPointByHeroId(heroId);
        if (rallyPoint != null)
        {
            rallyPoint.heroID = WOEObjectID.ID_None;
            HeroData herodata;
            if (mPlayerData.heroDict.TryGetValue(heroId, out herodata))
            {
                herodata.defencePos = -1;
                herodata.IsDirty = true;
            }
        }


        rallyPoint = WOECamera.instance.buildSceneManager.Selected.GetComponent<RallyPoint>();
        if (rallyPoint != null)
        {
            if (rallyPoint.heroID != WOEObjectID.ID_None)
            {
                CancelDefence(rallyPoint.heroID);
            }
            HeroData herodata;
            if (mPlayerData.heroDict.TryGetValue(heroId, out herodata))
            {
                herodata.defencePos = rallyPoint.BuildingData.leftTopPos;
                herodata.IsDirty = true;
                rallyPoint.heroID = heroId;

            }
        }



        Hero hero;
        if (mHeroDict.TryGetValue(heroId, out hero))
        {
            hero.campID = rallyPoint.uID;
            MessageRouter.instance.RemoveDelayedMessage(hero.uID);
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, hero.uID, hero.uID, 0.0f);
        }
    }

    /// <summary>
    /// Recomputes both flags on every icon. Each icon rescans all buildings through
    /// GetRallyPointByHeroId, so the cost is icons times buildings.
    /// </summary>
    private void CheakHeroState()
    {
        RallyPoint rallyPoint = WOECamera.instance.buildSceneManager.Selected.GetComponent<RallyPoint>();

        foreach (var heroIcon in heroIconList)
        {
            heroIcon.isCurRally = false;
            RallyPoint rp = GetRallyPointByHeroId(heroIcon.heroId);
            if (rp != null)
            {
                heroIcon.hasDefenced = true;
            }
            else
            {
                heroIcon.hasDefenced = false;
            }
            // Only the hero on the selected rally point gets the current-rally highlight.
            if (rallyPoint.heroID == heroIcon.heroId)
            {
                heroIcon.isCurRally = true;
            }
        }
    }

    /// <summary>
    /// Linear scan of the active scene's buildings that returns the first rally point holding the
    /// id. Passing ID_None matches the first empty rally point.
    /// </summary>
    private RallyPoint GetRallyPointByHeroId(WOEObjectID heroId)
    {
        SceneManager sceneMgr = WOECamera.instance.activeSceneManager;

        List<WOEBuilding> buildingList = sceneMgr.GetBuildingList();
        foreach(var building in buildingList)
        {
            RallyPoint rallyPoint = building as RallyPoint;
            if(rallyPoint != null && rallyPoint.heroID == heroId)
            {
                return rallyPoint;
            }
        }

        return null;
    }


    /// <summary>
    /// Icons are destroyed before closing, so the next Init builds a fresh set.
    /// </summary>
    private void OnCloseClick()
    {

        ClearHeroIcon();
        Close(false);
    }

    private void ClearHeroIcon()
    {
        // Unity's Destroy takes effect at the end of the frame, so childCount and the child
        // indices stay stable while this loop runs.
        for (int i = 0; i < heroRoot.transform.childCount; ++i)
        {
            Destroy(heroRoot.transform.GetChild(i).gameObject);
        }
    }
}

/// <summary>
/// Roster slot driven by HeroUI. It is either locked with a requirement, empty, or holding a hero
/// with fire and defence buttons.
/// </summary>
public class HeroSlot : MonoBehaviour
{
	public Color color;
	public UISprite bg;
	public UISprite icon;
	public UILabel achievLbl;
	public GameObject achievIcon;
	public GameObject fireBtn;
    public GameObject defenceRoot;
    public GameObject cancelDefenceRoot;

	private HeroUI mHeroUI;
	private WOEObjectID mObjectID;

	/// <summary>
	/// Locked form: tints the background with the inspector color, shows the unlock requirement and
	/// hides every hero control.
	/// </summary>
	public void Init(int require)
	{
		bg.color = color;
		achievLbl.text = string.Format(LangMappingKeys.IBI_NeedTownLevelUnlock, require);
		achievLbl.gameObject.SetActive(true);
		achievIcon.SetActive(false);
		fireBtn.SetActive(false);
		icon.gameObject.SetActive(false);
        defenceRoot.SetActive(false);
        cancelDefenceRoot.SetActive(false);
	}

    /// <summary>
    /// Open form: an ID_None id gives an empty slot; otherwise the hero's sprite is shown with the
    /// "S" suffix and the fire button.
    /// </summary>
    public void Init(HeroUI heroUI,WOEObjectID id, HeroState state)
	{
		mHeroUI = heroUI;
		mObjectID = id;

		bg.color = Color.white;
		achievLbl.gameObject.SetActive(false);
		achievIcon.SetActive(false);

        if(mObjectID == WOEObjectID.ID_None)
        {
            icon.gameObject.SetActive(false);
            fireBtn.SetActive(false);
            defenceRoot.SetActive(false);
            cancelDefenceRoot.SetActive(false);
       }
		else
		{
			icon.gameObject.SetActive(true);
            icon.spriteName = mObjectID.ToString().Replace("HID_",string.Empty) + "S";
			icon.MakePixelPerfect();
			fireBtn.SetActive(true);
            HeroData herodata;
            if (PlayerManager.instance.Player.heroDict.TryGetValue(id, out herodata))
            {
                // A defencePos of -1 shows the defence button; any other value shows the cancel
                // button. Without player data for the hero, both roots keep their earlier state.
                if (herodata.defencePos == -1)
                {
                    defenceRoot.SetActive(true);
                    cancelDefenceRoot.SetActive(false);
                }
                else
                {
                    defenceRoot.SetActive(false);
                    cancelDefenceRoot.SetActive(true);
                }
            }
			// A null state leaves the icon's grayscale as it was. Otherwise healthy heroes are
			// shown in color and recovering ones in gray.
			if(null != state)
			{
				if(state.isHealth)
				{
					icon.grayScale = 0.0f;
				}
				else
				{
					icon.grayScale = 1.0f;
				}
			}
		}
	}

	/// <summary>
	/// Tells HeroUI first, then empties the slot locally. The id is reset to ID_None so the slot no
	/// longer refers to the fired hero.
	/// </summary>
	void Fire()
	{
		mHeroUI.Fire(mObjectID);

        mObjectID = WOEObjectID.ID_None;
		icon.gameObject.SetActive(false);
		fireBtn.SetActive(false);
        defenceRoot.SetActive(false);
        cancelDefenceRoot.SetActive(false);
	}
    /// <summary>
    /// The buttons are swapped right after the HeroUI call, without rereading defencePos.
    /// CancelDefence below mirrors this.
    /// </summary>
    void Defence()
    {
        mHeroUI.Defence(mObjectID);
        defenceRoot.SetActive(false);
        cancelDefenceRoot.SetActive(true);
    }
    void CancelDefence()
    {
        mHeroUI.CancelDefence(mObjectID);
        defenceRoot.SetActive(true);
        cancelDefenceRoot.SetActive(false);
    }
}
