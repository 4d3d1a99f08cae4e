/*
 * Fills one building info panel in two modes: Init shows the building as it is now, and
 * InitUpgradeUI previews its next level along with upgrade time, cost and an upgrade button. Both
 * entry points open the panel, reset the shared widgets to a default layout and then switch on
 * objectID to a per-type Init method that takes an InfoMode. Those methods add rows through the
 * CreateAttriBar and CreateUpgradeAttriBar overloads, which stack each bar 60 units below the
 * previous one in mAttriBar. Soldier and unlock cards are kept in their own lists, and OnClose
 * destroys all of these so the next open starts from offset zero. An upgrade click may first ask
 * for confirmation, then BuildingUpgrade checks the flags stored by InitUpgradeUI before handing
 * off to the BOUpgrade caller and closing.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
/// 建筑详细信息和建筑类型介绍, 使用建筑面板.
///</summary>
public class BuildingInfoUI : CocUIBase
{
    /*== constant =============================================================*/

    /** HP 图标图标*/
    private const string cHPSpriteName = "IconHitpoint";

    /** HP提升 图标图标*/
    private const string cHpPlusSpriteName = "IconHpPlus";

    /** 总兵力空间 图标图标*/
    private const string cTotalSpaceSpriteName = "IconTroops";

    /** 攻击力 图标 */
    private const string cDamPerSecSpriteName = "IconDamage";

    /** 金币容量 图标 */
    private const string cGoldCapSpriteName = "IconGold";

    /** 金币产率 图标 */
    private const string cGoldProRateSpriteName = "IconGold";

    /** 食物容量 图标 */
    private const string cFoodCapSpriteName = "IconFood";

    /** 食物产率 图标 */
    private const string cFoodProRateSpriteName = "IconFood";

    /** 铁矿容量 图标 */
    private const string cIronCapSpriteName = "IconIron";

    /** 铁矿产率 图标 */
    private const string cIronProRateSpriteName = "IconIron";

    /** 帝国 图标 */
    private const string cEmpireSpriteName = "IconEmpire";

    /** 帝王声望 图标 */
    private const string cWarPointsSpriteName = "IconWarPoints";

    /** 神力 图标 */
    private const string cMagicSpriteName = "IconMagic";

    /** 全大背景时标题框高度 */
    private const float cFullBGTipHeight = -25f;

    /** 分隔背景时标题框高度*/
    private const float cSeperateBGTipHeight = -138f;

    /*== serialize ============================================================*/

    //
    // Header Part 
    //
    /** 大标题 */
    public UILabel m_Title;

    /** 小标题 */
    public UILabel m_Intro;

    //
    // Second Part - title
    //
    /** 分类标题 */
    public UILabel m_ExTitle;

    //
    // Second Part - content => special data
    //
    /** 兵力 Card出生点 */
    public UIGrid m_TroopCardsGrid;

    /** New Barrack Card出生点 */
    public UICenterGrid m_TroopCardsGridCenter;

    /// <summary>
    /// Every soldier card built for the camp, empire castle and training previews gets a
    /// UIDragPanelContents that points at this panel, so the cards scroll with it.
    /// </summary>
    public UIDraggablePanel m_TroopCardsRootPanel;

    /** 兵种Card */
    public SoldierCard_Camp m_SoldierCardPrefab;

    /** 帝国兵种Card */
    public SoldierCard_Camp m_EmpireArmyCardPrefab;

    /** 属性条 */
    public BuildingInfoAttriBar m_AttrBarPrefab;

    /** 解锁建筑Card */
    public UnlockBuildingCard m_UnlockBuildingCardPrefab;

    /** 建筑属性父节点 */
    public Transform m_AttrDataParent;

    /** 建筑图标父节点 */
    public Transform m_BuildingIconRoot;

    //
    // Second Part - sub bg
    //
    /** 大背景 */
    public GameObject m_BackgroundLarge;

    /** 分隔背景 */
    public GameObject[] m_BackgroundSeperate;

    /** (防御建筑)属性名 */
    public UILabel m_DefenceAttrNames;

    /** (防御建筑)属性值 */
    public UILabel m_DefenceAttrValues;

    //
    // Third Part - upgrade
    //
    public GameObject m_UpgradeRoot;
    /// <summary>
    /// Shown and hidden together with m_UpgradeRoot: Init hides both and InitUpgradeUI shows both.
    /// </summary>
    public GameObject m_UpgradeRootAdv;

    /** 总升级时间 */
    public UILabel m_UpgradeTime;

    /** 升级消耗的资源 */
    public UILabel m_UpgradeResourceCount;

    /// <summary>
    /// Both entry points hide this label's parent object. Only InitTownCenter shows it again, and
    /// it moves that parent to a Y value taken from heroInfoYAxis.
    /// </summary>
    public UILabel m_UpgradeHeroInfo;

    /** 升级消耗的资源图标 */
    public UISprite m_UpgradeResourceIcon;

    /** 升级按钮的背景框 */
    public UISprite m_UpgradeBtnBackground;

    /** 建筑图标 */
    Transform mBuildingIconView = null;

    /** 是否拥有足够的资源 */
    bool mEnoughResource = false;

    /** 是否主城达到升级条件等级 */
    bool mEnoughTownCenterLevel = false;

    /** 升级管理类 */
    BOUpgrade mUpgradeManager;

    /** 建筑实例 */
    WOEBuilding mBuilding = null;


    // ====================================
    // Effect Part: for TrapTime
    // 
    public GameObject m_LeftEffectRoot;

    /// <summary>
    /// Written only in InitDefence, and only when the building is a TrapTime; Init hides its root
    /// beforehand.
    /// </summary>
    public UILabel m_LeftEffectTime;

    /// <summary>
    /// 记录创出来的兵种Card
    /// </summary>
    List<SoldierCard_Camp> mSoldierCards = new List<SoldierCard_Camp>();

    /// <summary>
    /// Unlock cards from the town center upgrade preview; OnClose destroys them and clears the
    /// list, as it does for mSoldierCards and mAttriBar.
    /// </summary>
    List<UnlockBuildingCard> mUnlockBuildingCards = new List<UnlockBuildingCard>();

    /// <summary>
    /// 记录创出的属性条
    /// </summary>
    List<BuildingInfoAttriBar> mAttriBar = new List<BuildingInfoAttriBar>();

    //
    // Init functions
    //

    /// <summary>
    /// 面板初始化
    /// </summary>
    public void Init(WOEBuilding building)
    {
        Open(true);
        // Must be set before the switch below, because addBlessingInfo and InitDefence read
        // mBuilding rather than their parameter.
        mBuilding = building;

        // 标题
        if (building is TrapBase
         || building is WOEVipShip)
        {
            // Traps and the VIP ship show only the localized name, with no level suffix; they also
            // get no HP bar further down.
            m_Title.text = Conf.LangMappingKeys.GetString(building.name);
        }
        else
        {
            // Appends the level in parentheses after the localized name: a level 5 building ends
            // in the IBI_LEVEL text, a space, "5" and ")".
            m_Title.text
                = Conf.LangMappingKeys.GetString(building.name)
                + " " + "(" + Conf.LangMappingKeys.IBI_LEVEL + " " + building.level + ")";
        }

        // 公共属性
        if (!(building is TrapBase) &&
            !(building is WOEVipShip))
        {
            // Created before any type-specific row, so the HP bar lands at offset 0 and the later
            // bars go to -60, -120 and so on.
            CreateAttriBar(cHPSpriteName, Conf.LangMappingKeys.IBI_HP,
                        building.curHP, building.totalHP);
        }

        // 图标
        mBuildingIconView = CreateBuildingIcon(building.objectID,
            building.level, m_BuildingIconRoot);

        // 说明
        m_Intro.gameObject.SetActive(true);
        // Set before the dispatch because InitDefence appends the hell tower mode text to this
        // string.
        m_Intro.text = building.Intro;

        // 背景色
        InitLargeBackground();

        // Hidden by default; InitSeperateBackground shows it again whenever it is given a non-null
        // title.
        m_ExTitle.gameObject.SetActive(false);

        // 升级
        m_UpgradeRoot.SetActive(false);
        // The upgrade cost section is for InitUpgradeUI only, so the plain info view hides both of
        // its roots.
        m_UpgradeRootAdv.SetActive(false);

        // InitDefence switches this back on only for TrapTime buildings.
        m_LeftEffectRoot.SetActive(false);

        // Only InitTownCenter re-enables the hero level row.
        m_UpgradeHeroInfo.transform.parent.gameObject.SetActive(false);

        // Dispatch goes by objectID, and each case casts with "as". The building's class therefore
        // has to match its ID, otherwise the Init method receives null.
        switch (building.objectID)
        {
            case WOEObjectID.BID_TownCenter:
                InitTownCenter(building as TownCenter, InfoMode.Normal);
                // Town center also gets blessing rows through addBlessingInfo, which relies on
                // mBuilding having been set above.
                addBlessingInfo(building.objectID);
                break;
            case WOEObjectID.BID_MilitaryCamp:
                InitMilitaryCamp(building as MilitaryCamp, InfoMode.Normal);
                break;
            case WOEObjectID.BID_GoldMine:
            case WOEObjectID.BID_Farm:
                InitResourceCollector(building as ResourceCollector, InfoMode.Normal);
                break;
            case WOEObjectID.BID_GoldStorage:
            case WOEObjectID.BID_Barn:
            case WOEObjectID.BID_IronStorage:
                InitResourceGarage(building as ResourceGarage, InfoMode.Normal);
                break;
            case WOEObjectID.BID_ArcherTower:
            case WOEObjectID.BID_FireBombard:
            case WOEObjectID.BID_IceBombard:
            case WOEObjectID.BID_RocketDefence:
            case WOEObjectID.BID_VulcanStatue:
            case WOEObjectID.BID_JupiterStatue:
            case WOEObjectID.BID_BallistaTower:
            case WOEObjectID.BID_AntiAirTower:
            case WOEObjectID.BID_HellTower:
            case WOEObjectID.BID_GuardianEagle:
            case WOEObjectID.BID_SlimeTower:
            case WOEObjectID.TID_Trapper:
            case WOEObjectID.TID_Bomb:
            case WOEObjectID.TID_BigBomb:
            case WOEObjectID.TID_GoldenBomb:
            case WOEObjectID.TID_FireworkBomb:
            case WOEObjectID.TID_GFireworkBomb:
            case WOEObjectID.TID_Trapper_Time:
            case WOEObjectID.TID_Bomb_Time:
            case WOEObjectID.TID_BigBomb_Time:
            case WOEObjectID.TID_GoldenBomb_Time:
            case WOEObjectID.TID_FireworkBomb_Time:
            case WOEObjectID.TID_GFireworkBomb_Time:
                // Defence buildings and every trap ID, timed variants included, share InitDefence.
                // In normal mode the blessing block after it does the same work as
                // addBlessingInfo.
                InitDefence(building as Defence, InfoMode.Normal);
                // Blessing rows are added only when the blessing system reports itself open and it
                // has a blessing for this object ID.
                if (BlessingItemManager.Instance.IsOpen)
                {
                    // only call this API when need add blessing info
                    if (BlessingItemManager.Instance.HasBlessing(building.objectID))
                    {
                        // Looks for an existing BlessingToOldUI component before adding one, so
                        // reopening the panel reuses a single component rather than stacking new
                        // ones.
                        BlessingToOldUI bit = base.gameObject.GetComponent<BlessingToOldUI>();
                        if (bit == null)
                        {
                            bit = base.gameObject.AddComponent<BlessingToOldUI>();
                        }
                        if (bit != null)
                        {
                            // Passes the building's unique ID plus the HP and damage icon names,
                            // so the blessing rows can use the same icons as the bars.
                            bit.addToBuildingInfo(mBuilding.BuildingData.uniqueID, cHPSpriteName, cDamPerSecSpriteName);
                        }
                    }
                }
                break;

            case WOEObjectID.BID_EmpireCastle:
                InitEmpireCastle(building as EmpireCastle, InfoMode.Normal);
                break;

            // In normal mode these IDs show only the common header: title, HP bar, icon and intro.
            // Barracks and the dark oil factory get a section only in the upgrade view.
            case WOEObjectID.BID_Hut:           // no use
            case WOEObjectID.BID_Barracks:
            case WOEObjectID.BID_Tavern:
            case WOEObjectID.BID_TreasureHouse:
            case WOEObjectID.BID_Laboratory:
            case WOEObjectID.BID_Shrine:
            case WOEObjectID.BID_Wall:
            case WOEObjectID.BID_DarkOilFactory:
                break;


            case WOEObjectID.BID_Vault:
                initVault(building as Vault, InfoMode.Normal);
                break;

            case WOEObjectID.BID_Arch:
                initArch(building as Arch, InfoMode.Normal);
                break;

            case WOEObjectID.BID_Smithy:
                initSmithy(building as Smithy, InfoMode.Normal);
                break;

            case WOEObjectID.BID_AlchemyFactory:
                InitAlchemy(building as AlchemyFactory, InfoMode.Normal);
                break;
        }
    }
    /// <summary>
    /// add blessing info
    /// </summary>
    private void addBlessingInfo(WOEObjectID id)
    {
        // Same gate as the inline block in Init: the blessing manager must be open and must have a
        // blessing for this ID.
        if (BlessingItemManager.Instance.IsOpen)
        {
            // only call this API when need add blessing info
            if (BlessingItemManager.Instance.HasBlessing(id))
            {
                BlessingToOldUI bit = base.gameObject.GetComponent<BlessingToOldUI>();
                if (bit == null)
                {
                    bit = base.gameObject.AddComponent<BlessingToOldUI>();
                }
                if (bit != null)
                {
                    // Uses mBuilding for the unique ID, so this must run after Init has assigned
                    // the building.
                    bit.addToBuildingInfo(mBuilding.BuildingData.uniqueID, cHPSpriteName, cDamPerSecSpriteName);
                }
            }
        }
    }
    /// <summary>
    /// 处理关闭事件
    /// </summary>
    void OnCloseClick()
    {
        // Called by the close button and also at the end of a successful BuildingUpgrade.
        Close(false);
    }

    /// <summary>
    /// 处理升级事件
    /// </summary>
    void OnUpgradeClick()
    {
        // Only the town center upgrade can ask for confirmation; every other building goes
        // straight to BuildingUpgrade(true).
        if(mBuilding.objectID == WOEObjectID.BID_TownCenter)
        {
            // The point total is computed from the active scene, so it reflects the defence
            // buildings currently loaded there.
            int point = Conf.BaseConf<Conf.ArmoyTalentConfManager>.Instance.CulculateDefenceBuildingPoint(WOECamera.instance.activeSceneManager);
            int newLevel = mBuilding.level + 1;
            // Compares the point total with a fixed threshold for the target level. For example,
            // at level 4 newLevel is 5; point 1200 is below 1592 so the dialog appears, while
            // point 1600 upgrades directly. Target levels outside 2–10 never match, so they skip
            // the dialog.
            if ((newLevel == 2 && point < 50)
            || (newLevel == 3 && point < 250)
            || (newLevel == 4 && point < 715)
            || (newLevel == 5 && point < 1592)
            || (newLevel == 6 && point < 3365)
            || (newLevel == 7 && point < 6002)
            || (newLevel == 8 && point < 9950)
            || (newLevel == 9 && point < 15157)
            || (newLevel == 10 && point < 23305))
            {
                // BuildingUpgrade is passed as the dialog callback, so its bool argument carries
                // the player's answer; false returns without doing anything.
                DalteRen.instance.dialogUI.InitComplex(BuildingUpgrade , Conf.LangMappingKeys.GetString("WM_CenterTowerLevelUp"));
            }
            else
            {
                BuildingUpgrade(true);
            }
        }
        else
        {
            BuildingUpgrade(true);
        }
    }
    /// <summary>
    /// Checks run in a fixed order: declined, town center level too low, war points short, panel
    /// mid-transition. Only if all pass does it call the upgrade manager and close the panel.
    /// </summary>
    void BuildingUpgrade(bool ret)
    {
        if (ret == false)
        {
            return;
        }

        if (mEnoughTownCenterLevel == false)
        {
            // Reads the required town center level from the current level's upgrade record, the
            // same record InitUpgradeUI uses as currData for time and cost.
            var needTC = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetUpgradeData(mBuilding.objectID, mBuilding.level).townCenterLevel;
            var limitStr = string.Format(Conf.LangMappingKeys.IST_LEVELLIMIT, needTC);
            DalteRen.instance.popupTips.PushTipDefault(limitStr);
            return;
        }

        // Only a war-point shortfall blocks here. For any other resource, OnUpgrade is called
        // whatever mEnoughResource holds.
        if (mBuilding.upgradeResource == Resource.RESOURCE_WarPoints && mEnoughResource == false)
        {
            DalteRen.instance.popupTips.PushTipDefault(string.Format(Conf.LangMappingKeys.IST_WARPOINTS_LACK));
            return;
        }

        // Clicks that arrive while the panel is opening or closing are ignored, so OnUpgrade
        // cannot fire during a transition.
        if (UIState == State.Opening || UIState == State.Closing)
            return;

        // mUpgradeManager is assigned only in InitUpgradeUI, so this path depends on the panel
        // having been opened through that method.
        mUpgradeManager.OnUpgrade();
        OnCloseClick();
    }
    /// <summary>
    /// Destroys everything the init methods created. Clearing mAttriBar also resets
    /// AdjustAttriBar's count, so the first bar of the next open sits at offset 0 again.
    /// </summary>
    protected override void OnClose()
    {
        // 销毁建筑图标
        if (mBuildingIconView != null)
        {
            Object.Destroy(mBuildingIconView.gameObject);
        }

        // 销毁兵种卡
        foreach (SoldierCard_Camp it in mSoldierCards)
        {
            GameObject go = it.gameObject;
            // Destroy takes effect at the end of the frame, so the card is deactivated first to
            // hide it immediately.
            go.SetActive(false);
            Object.Destroy(go);
        }
        mSoldierCards.Clear();

        // 销毁属性条
        foreach (var it in mAttriBar)
        {
            Object.Destroy(it.gameObject);
        }
        mAttriBar.Clear();

        foreach (var it in mUnlockBuildingCards)
        {
            Object.Destroy(it.gameObject);
        }
        mUnlockBuildingCards.Clear();
    }

    //
    // private functions
    //

    /// <summary>
    /// 主城 信息页面
    /// </summary>
    private void InitTownCenter(TownCenter building, InfoMode mode)
    {
        // 属性信息
        if (mode == InfoMode.Normal)
        {
            // 金币容量
            CreateAttriBar(cGoldCapSpriteName, Conf.LangMappingKeys.IBI_StorageCapacity,
                            building.curStoredGold, building.maxStoredGold);
            // 食物容量
            CreateAttriBar(cFoodCapSpriteName, Conf.LangMappingKeys.IBI_StorageCapacity,
                            building.curStoredFood, building.maxStoredFood);
        }
        else if (mode == InfoMode.Upgrade)
        {
            // Town limit config holds, per building type, the allowed counts indexed by level.
            var towconf = Conf.BaseConf<Conf.TownLimitedConfManager>.Instance;

            // Indexes allowCounts with building.level as "next" and building.level - 1 as
            // "current". At level 3 it compares allowCounts[3] with allowCounts[2].
            int nextLevel = building.level;
            int currLevel = nextLevel - 1;

            // 解锁建筑预览
            Transform grid = m_TroopCardsGridCenter.transform;
            // Takes the draggable panel from the center grid's parent, so each unlock card drags
            // with the panel that contains it.
            UIDraggablePanel panel = grid.transform.parent.GetComponent<UIDraggablePanel>();

            foreach (var conf in towconf.townLimitedCfgs)
            {
                // A positive difference means more of that building is allowed, and only then is a
                // card created. For example, counts 2 → 3 give separat 1.
                var separat = (int)conf.allowCounts[nextLevel].allowCount - (int)conf.allowCounts[currLevel].allowCount;
                if (separat > 0)
                {
                    var unlockbuilding = CocUIUtility.CreateInstance<UnlockBuildingCard>(m_UnlockBuildingCardPrefab, grid.transform);

                    // If the lower index allowed zero, the card shows the new-unlock text;
                    // otherwise it shows "X" and the increase, e.g. "X1".
                    var unlockinfo = (int)conf.allowCounts[currLevel].allowCount == 0 ?
                                     Conf.LangMappingKeys.IBI_NEWUNLOCKBUILDING : "X" + separat.ToString();
                    unlockbuilding.Init(conf.objectID, unlockinfo);
                    // Assumes the unlock card prefab already carries UIDragPanelContents;
                    // GetComponent's result is used without a null check.
                    unlockbuilding.GetComponent<UIDragPanelContents>().draggablePanel = panel;
                    
                    mUnlockBuildingCards.Add(unlockbuilding);
                }
            }
        
            // Lays out the cards after all of them are added, then switches to the split
            // background with the town center upgrade title.
            m_TroopCardsGridCenter.Reposition();
            InitSeperateBackground(Conf.LangMappingKeys.IBI_EXT_UPG_TOWNCENTER);

            // The town center upgrade view hides the intro that InitUpgradeUI has just shown.
            m_Intro.gameObject.SetActive(false);

            // 金币容量
            Conf.TownCenterUpgradeConf currData;
            Conf.TownCenterUpgradeConf nextData;
            Conf.TownCenterUpgradeConf maxData;
            // Current, next and max records supply the storage capacities for the two three-value
            // bars below.
            GetUpgradeData<Conf.TownCenterUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(cGoldCapSpriteName, Conf.LangMappingKeys.IBI_StorageCapacity,
                (int)currData.maxStoredGold, (int)nextData.maxStoredGold, (int)maxData.maxStoredGold);
            // 食物容量
            CreateUpgradeAttriBar(cFoodCapSpriteName, Conf.LangMappingKeys.IBI_StorageCapacity,
                (int)currData.maxStoredFood, (int)nextData.maxStoredFood, (int)maxData.maxStoredFood);
        }


        // 最大英雄等级
        int maxHero = 0;
        string info = string.Empty;
        // The hero level row is shown in both modes; only its text key, Y position and looked-up
        // level differ.
        m_UpgradeHeroInfo.transform.parent.gameObject.SetActive(true);
        Vector3 vec = m_UpgradeHeroInfo.transform.parent.localPosition;
        int level = building.level;
        if (mode == InfoMode.Normal)
        {
            info = Conf.LangMappingKeys.IBI_MaxHeroInfo;
            // heroInfoYAxis must hold at least two entries: index 0 is used for normal mode and
            // index 1 for upgrade mode.
            vec.y = heroInfoYAxis[0];
        }
        else if (mode == InfoMode.Upgrade)
        {
            info = Conf.LangMappingKeys.IBI_UpgradeHeroInfo;
            vec.y = heroInfoYAxis[1];
            // In upgrade mode it looks up the level after the upgrade, e.g. a level 6 town center
            // shows the hero cap for level 7.
            level = level + 1;
        }
            
        // The first argument is always 0 here; the result replaces the placeholder in the chosen
        // format string.
        maxHero = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetMaxHeroLevel(0, level);

        m_UpgradeHeroInfo.transform.parent.localPosition = vec;

        m_UpgradeHeroInfo.text = string.Format(info, maxHero);
    }

    /// <summary>
    /// 兵营 信息页面
    /// </summary>
    private void InitMilitaryCamp(MilitaryCamp building, InfoMode mode)
    {
        // Normal mode adds up every camp in the active scene, not just this one, for both the
        // capacity bar and the troop cards.
        if (mode == InfoMode.Normal)
        {
            // 从所有兵营信息拼接出来
            int curHouse = 0;
            int houseSpace = 0;
            // Merges troops by avatar_id: counts are added and the higher level is kept. For
            // example, 10 at level 2 and 5 at level 3 become one entry of 15 at level 3.
            Dictionary<int, ArmyData> armyCollect = new Dictionary<int, ArmyData>();
            foreach (var it in WOECamera.instance.activeSceneManager.militaryCampList)
            {
                curHouse += it.curHoused;
                houseSpace += it.housingSpace;

                foreach (var army in it.militaryList)
                {
                    ArmyData collected;
                    if (armyCollect.TryGetValue(army.avatar_id, out collected))
                    {
                        collected.num += army.num;
                        if (collected.level < army.level)
                        {
                            collected.level = army.level;
                        }
                    }
                    else
                    {
                        armyCollect.Add(army.avatar_id, new ArmyData(army));
                    }
                }
            }

            // 住兵-已驻扎/容量
            CreateAttriBar(cTotalSpaceSpriteName, Conf.LangMappingKeys.IBI_TOTALTROOPSPACE, curHouse, houseSpace);

            // 显示兵种
            PlayerData data = (WOECamera.instance.activeSceneManager is BuildSceneManager)
                                ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
            Transform gridParent = m_TroopCardsGrid.transform;
            foreach (var army in armyCollect.Values)
            {
                WOEObjectID objectID = (WOEObjectID)army.avatar_id;
                SoldierCard_Camp oCard = CocUIUtility.CreateInstance<SoldierCard_Camp>(m_SoldierCardPrefab, gridParent);
                // Card names come from the avatar config, looked up by the same ID that is cast to
                // WOEObjectID.
                string troopName = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(objectID).name;
                oCard.Init(null, objectID, army.num, data.GetSoldierLevel(objectID), troopName);
                UIDragPanelContents contents = oCard.gameObject.AddComponent<UIDragPanelContents>();
                contents.draggablePanel = m_TroopCardsRootPanel;
                mSoldierCards.Add(oCard);
            }

            // Positions all troop cards after the loop, then switches to the split background with
            // the camp title.
            m_TroopCardsGrid.Reposition();

            InitSeperateBackground(Conf.LangMappingKeys.IBI_EXT_MILITARYCAMP);
        }
        else if (mode == InfoMode.Upgrade)
        {
            // Upgrade mode shows only housing space as current, next and max, taken from config
            // rather than from live camp data.
            Conf.MilitaryCampUpgradeConf currData;
            Conf.MilitaryCampUpgradeConf nextData;
            Conf.MilitaryCampUpgradeConf maxData;
            GetUpgradeData<Conf.MilitaryCampUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(cTotalSpaceSpriteName, Conf.LangMappingKeys.IBI_TOTALTROOPSPACE,
                (int)currData.housingSpace, (int)nextData.housingSpace, (int)maxData.housingSpace);
        }
    }

    /// <summary>
    /// 资源采集建筑 信息页面
    /// </summary>
    private void InitResourceCollector(ResourceCollector building, InfoMode mode)
    {
        string intro1;
        string intro2;

        // Only gold and food have icons here; any other collected resource gets an empty icon name
        // on both bars.
        switch (building.collectResource)
        {
            case Resource.RESOURCE_Gold:
                {
                    intro1 = cGoldCapSpriteName;
                    intro2 = cGoldProRateSpriteName;
                }
                break;
            case Resource.RESOURCE_Food:
                {
                    intro1 = cFoodCapSpriteName;
                    intro2 = cFoodProRateSpriteName;
                }
                break;
            default:
                {
                    intro1 = string.Empty;
                    intro2 = string.Empty;
                }
                break;
        }
        // Production is multiplied by the player's hero production factor. For example, rate 1000
        // with scale 1.0 and factor 1.2 is shown as 1200 per hour.
        float productionScale = building.productionScale;
        productionScale *= PlayerManager.instance.Player.HeroProduction;

        if (mode == InfoMode.Normal)
        {
            CreateAttriBar(intro1, Conf.LangMappingKeys.IBI_Capacity,
                building.curCapacity, building.totalCapacity);

            // Both the current and the max rate are scaled and then rounded to the nearest integer
            // before the bar computes its fill.
            CreateAttriBar(intro2, Conf.LangMappingKeys.IBI_ProducationRate,
                Mathf.RoundToInt(building.productionRate * productionScale),
                Mathf.RoundToInt(building.productionRateMax * productionScale),
                Conf.LangMappingKeys.IBI_PERHOUR);
        }
        else if (mode == InfoMode.Upgrade)
        {
            Conf.CollectorUpgradeConf currData;
            Conf.CollectorUpgradeConf nextData;
            Conf.CollectorUpgradeConf maxData;
            GetUpgradeData<Conf.CollectorUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);

            CreateUpgradeAttriBar(intro1, Conf.LangMappingKeys.IBI_Capacity,
                (int)currData.resourceMax, (int)nextData.resourceMax, (int)maxData.resourceMax);

            // Each config rate is truncated to int first, then scaled and rounded, so all three
            // upgrade values go through the same scaling as the normal view.
            CreateUpgradeAttriBar(intro2, Conf.LangMappingKeys.IBI_ProducationRate,
                Mathf.RoundToInt((int)currData.resourcePerHour * productionScale),
                Mathf.RoundToInt((int)nextData.resourcePerHour * productionScale),
                Mathf.RoundToInt((int)maxData.resourcePerHour * productionScale),
                Conf.LangMappingKeys.IBI_PERHOUR);
        }
    }

    /// <summary>
    /// 资源仓库 信息页面
    /// </summary>
    private void InitResourceGarage(ResourceGarage building, InfoMode mode)
    {
        // Storage buildings can show an iron icon as well as gold and food; any other resource
        // falls back to an empty icon name.
        string intro;
        switch (building.storageResource)
        {
            case Resource.RESOURCE_Gold:
                {
                    intro = cGoldCapSpriteName;
                }
                break;
            case Resource.RESOURCE_Food:
                {
                    intro = cFoodCapSpriteName;
                }
                break;
            case Resource.RESOURCE_Iron:
                {
                    intro = cIronCapSpriteName;
                }
                break;
            default:
                {
                    intro = string.Empty;
                }
                break;
        }

        if (mode == InfoMode.Normal)
        {
            CreateAttriBar(intro, Conf.LangMappingKeys.IBI_StorageCapacity,
                    building.curStorageCapacity, building.totalStorageCapacity);
        }
        else if (mode == InfoMode.Upgrade)
        {
            Conf.StorageUpgradeConf currData;
            Conf.StorageUpgradeConf nextData;
            Conf.StorageUpgradeConf maxData;
            GetUpgradeData<Conf.StorageUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(intro, Conf.LangMappingKeys.IBI_StorageCapacity,
                (int)currData.maxStored, (int)nextData.maxStored, (int)maxData.maxStored);
        }
    }

    /// <summary>
    /// Starts from an empty icon name; only gold and food replace it.
    /// </summary>
    private void initVault(Vault building, InfoMode mode)
    {
        string intro = string.Empty;
        switch (building.storageResource)
        {
            case Resource.RESOURCE_Gold:
                {
                    intro = cGoldCapSpriteName;
                }
                break;
            case Resource.RESOURCE_Food:
                {
                    intro = cFoodCapSpriteName;

                }
                break;
        }

        // Normal mode shows stored versus total capacity; upgrade mode shows the max stored amount
        // from the vault upgrade records.
        if (mode == InfoMode.Normal)
        {
            CreateAttriBar(intro, Conf.LangMappingKeys.IBI_StorageCapacity,
                    building.curStorageCapacity, building.totalStorageCapacity);
        }
        else if (mode == InfoMode.Upgrade)
        {
            Conf.VaultpgradeConf currData;
            Conf.VaultpgradeConf nextData;
            Conf.VaultpgradeConf maxData;
            GetUpgradeData<Conf.VaultpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(intro, Conf.LangMappingKeys.IBI_StorageCapacity,
                (int)currData.maxStored, (int)nextData.maxStored, (int)maxData.maxStored);
        }
    }

    /// <summary>
    /// 处理拱门类型建筑的界面显示
    /// </summary>
    /// <param name="building"></param>
    private void initArch(Arch building, InfoMode mode)
    {
        string intro1 = cEmpireSpriteName;

        string intro2 = cWarPointsSpriteName;
        var data = PlayerManager.instance.Player;

        // War points come from the local player and do not depend on the arch's level.
        int WarPoint = data.GetWarPoints();

        if (mode == InfoMode.Normal)
        {
            // Uses the rate overload: the bar shows heroHpBonus as its number and fills in
            // proportion to GetRate(heroHpBonus, maxHeroHpBonus).
            CreateAttriBar(cHpPlusSpriteName, Conf.LangMappingKeys.IBI_HeroHpBonus,
                building.heroHpBonus, BuildingInfoAttriBar.GetRate(building.heroHpBonus, building.maxHeroHpBonus));

            // Rate 1f draws the war points bar full, with only the current total as its number.
            CreateAttriBar(intro2, Conf.LangMappingKeys.RT_WARPOINTS,
                WarPoint, 1f);
        }
        else if (mode == InfoMode.Upgrade)
        {
            Conf.ArchUpgradeConf currData;
            Conf.ArchUpgradeConf nextData;
            Conf.ArchUpgradeConf maxData;
            GetUpgradeData<Conf.ArchUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(cHpPlusSpriteName, Conf.LangMappingKeys.IBI_HeroHpBonus,
                (int)currData.heroHpBonus, (int)nextData.heroHpBonus, (int)maxData.heroHpBonus);
            // Passes the same war point total as current, next and max, since the building's level
            // does not change it.
            CreateUpgradeAttriBar(intro2, Conf.LangMappingKeys.RT_WARPOINTS,
                WarPoint, WarPoint, WarPoint);
        }
    }

    private void initSmithy(Smithy building, InfoMode mode)
    {
        // 达到vip等级后,需要扣除的铁矿数量
        var vipdata = PlayerManager.instance.Player.vip;
        // Current VIP level is derived from the VIP cost value; the iron amount shown is the one
        // for that level.
        var vipCurrLv = Conf.BaseConf<Conf.VipConfManager>.Instance.GetVipLevel(vipdata.cost);
        var wasteIronA = Conf.BaseConf<Conf.VipConfManager>.Instance.GetIronNum(vipCurrLv);

        var maxVipLv = Conf.BaseConf<Conf.VipConfManager>.Instance.MaxVip.level;
        var wasteIronC = Conf.BaseConf<Conf.VipConfManager>.Instance.GetIronNum(maxVipLv);

        // (预览)提示下级vip所需要扣除的铁矿数量
        var nextVipLv = System.Math.Min(vipCurrLv + 1, maxVipLv);
        // Clamped at the max VIP level, so a player already at max gets next and max amounts that
        // are equal.
        var wasteIronB = Conf.BaseConf<Conf.VipConfManager>.Instance.GetIronNum(nextVipLv);

        // 显示
        if (mode == InfoMode.Normal)
        {
            // Normal mode shows the current amount, filling the bar relative to the amount at max
            // VIP.
            CreateAttriBar(cIronCapSpriteName, Conf.LangMappingKeys.IBI_DailyReward,
                wasteIronA,
                BuildingInfoAttriBar.GetRate(wasteIronA, wasteIronC));
        }
        else if (mode == InfoMode.Upgrade)
        {
            // The upgrade preview is driven by VIP level, not building level: current, next VIP
            // and max VIP amounts.
            CreateUpgradeAttriBar(cIronCapSpriteName, Conf.LangMappingKeys.IBI_DailyReward,
                wasteIronA,
                wasteIronB,
                wasteIronC);
        }
    }

    /// <summary>
    /// 初始化防御建筑 信息页面
    /// </summary>
    /// <param name="building">防卫建筑</param>
    /// <param name="mode">显示模式</param>
    private void InitDefence(Defence building, InfoMode mode)
    {

        // 攻击部分
        AttackComponent ac = building.attackComponent;

        // Switches to the split background without a section title. Because that call hides both
        // defence labels, they must be re-enabled after it, as the next two lines do.
        InitSeperateBackground(null);
        m_DefenceAttrNames.gameObject.SetActive(true);
        m_DefenceAttrValues.gameObject.SetActive(true);

        // Four name lines that line up one-to-one with the four value lines built below.
        m_DefenceAttrNames.text
            = Conf.LangMappingKeys.IBI_DAMAGETYPE + ":" + "\n"
            + Conf.LangMappingKeys.IBI_RANGE + ":" + "\n"
            + Conf.LangMappingKeys.IBI_TARGETS + ":" + "\n"
            + Conf.LangMappingKeys.IBI_FAVORITETARGET + ":";

        // Reads mBuilding, which both entry points assign before dispatching, so it is the same
        // object as the parameter.
        HellTower hellTower = mBuilding as HellTower;
        IConsumer defenser = mBuilding as IConsumer;

        string dmgType = string.Empty;
        // Hell towers report damage type from their attack mode: single mode uses the
        // single-damage text, and any other mode uses the multi-damage key.
        if (hellTower != null)
        {
            if (hellTower.attackMode == HellTowerMode.SingleAttack)
            {
                dmgType = CocUIUtility.ConvertDamageType(DamageType.DAMAGE_Single);
            }
            else
            {
                dmgType = Conf.LangMappingKeys.IBI_MultiDamageType;
            }
        }
        else
        {
            dmgType = CocUIUtility.ConvertDamageType(ac.damageType);
        }

        // The last line adds "(", the damage text, "X" and the multiplier after the favorite
        // target, but only when additionalEffect is above 1; for example, 3 adds "X3".
        m_DefenceAttrValues.text
            = dmgType + "\n"
            + ac.range.ToString() + Conf.LangMappingKeys.IBI_RANGEUNIT + "\n"
            + CocUIUtility.ConvertTargetType(ac.targets) + "\n"
            + CocUIUtility.ConvertFavoriteTarget(ac.favoriteTarget)
            + (ac.additionalEffect > 1 ? "(" + Conf.LangMappingKeys.ITT_DAMAGE + "X" + ac.additionalEffect + ")" : string.Empty);

        // Appends the hell tower mode details to the intro after a blank line; single mode has no
        // count, multi mode fills in multiAttackNum.
        if (hellTower != null)
        {
            string modeStr = string.Empty;
            if (hellTower.attackMode == HellTowerMode.SingleAttack)
            {
                modeStr = string.Format(Conf.LangMappingKeys.IBI_SingleAttackDetailModify);
            }
            else
            {
                modeStr = string.Format(Conf.LangMappingKeys.IBI_MutilAttackDetail,
                     hellTower.multiAttackNum);
            }
            m_Intro.text += "\n\n" + modeStr;
        }
        // Starts as cash. Only gold, food and iron map to an icon, so a non-consumer or any other
        // reload resource leaves iconName null.
        Resource reloadResType = Resource.RESOURCE_Cash;
        if (defenser != null)
        {
            reloadResType = defenser.ReloadResType();
        }
        string iconName = null;
        if (reloadResType == Resource.RESOURCE_Gold)
        {
            iconName = cGoldCapSpriteName;
        }
        else if (reloadResType == Resource.RESOURCE_Food)
        {
            iconName = cFoodCapSpriteName;
        }
        else if (reloadResType == Resource.RESOURCE_Iron)
        {
            iconName = cIronCapSpriteName;
        }

        // Normal damage bar fills by damage relative to damageMax; the reload cost bar appears
        // only for buildings that implement IConsumer.
        if (mode == InfoMode.Normal)
        {
            string suffix = string.Empty;
            string dmgSample = Conf.LangMappingKeys.IBI_DAMAGE;
            CreateAttriBar(cDamPerSecSpriteName, dmgSample, (int)ac.damage,
                BuildingInfoAttriBar.GetRate((int)ac.damage, (int)ac.damageMax), suffix);
            if (defenser != null)
            {
                CreateAttriBar(iconName, Conf.LangMappingKeys.IBI_ReloadCost,
                    defenser.ReloadCost(), BuildingInfoAttriBar.GetRate(defenser.ReloadCost(), defenser.ReloadCostMax()));
            }
        }
        else if (mode == InfoMode.Upgrade)
        {
            // 升级信息
            m_Intro.gameObject.SetActive(false);

            // Hell tower is tested first, so its reload costs come from its own properties rather
            // than the IConsumer methods, even if it also implements that interface.
            if (hellTower != null)
            {
                Conf.HellTowerUpgradeConf currData;
                Conf.HellTowerUpgradeConf nextData;
                Conf.HellTowerUpgradeConf maxData;
                GetUpgradeData<Conf.HellTowerUpgradeConf>(building.objectID, building.level,
                    out currData, out nextData, out maxData);
                // Damage values come from the config field that matches the current attack mode.
                if (hellTower.attackMode == HellTowerMode.SingleAttack)
                {
                    CreateUpgradeAttriBar(cDamPerSecSpriteName, Conf.LangMappingKeys.IBI_DAMAGE,
                        (int)currData.singleAttackValue_0, (int)nextData.singleAttackValue_0, (int)maxData.singleAttackValue_0);
                }
                else
                {
                    CreateUpgradeAttriBar(cDamPerSecSpriteName, Conf.LangMappingKeys.IBI_DAMAGE,
                        (int)currData.multiAttackValue, (int)nextData.multiAttackValue, (int)maxData.multiAttackValue);
                }

                CreateUpgradeAttriBar(iconName, Conf.LangMappingKeys.IBI_ReloadCost,
                    (int)hellTower.reloadCost, (int)hellTower.reloadCostNext, (int)hellTower.reloadCostMax);
            }
            else if (defenser != null)
            {
                Conf.DefenceUpgradeConf currData;
                Conf.DefenceUpgradeConf nextData;
                Conf.DefenceUpgradeConf maxData;
                GetUpgradeData<Conf.DefenceUpgradeConf>(building.objectID, building.level,
                    out currData, out nextData, out maxData);
                string suffix = string.Empty;
                CreateUpgradeAttriBar(cDamPerSecSpriteName, Conf.LangMappingKeys.IBI_DAMAGE,
                    (int)currData.attackValue, (int)nextData.attackValue, (int)maxData.attackValue, suffix);

                CreateUpgradeAttriBar(iconName, Conf.LangMappingKeys.IBI_ReloadCost,
                    defenser.ReloadCost(), defenser.ReloadCostNext(), defenser.ReloadCostMax());
            }
            else
            {
                // Defences that consume nothing show only the damage row in the upgrade view.
                Conf.DefenceUpgradeConf currData;
                Conf.DefenceUpgradeConf nextData;
                Conf.DefenceUpgradeConf maxData;
                GetUpgradeData<Conf.DefenceUpgradeConf>(building.objectID, building.level,
                    out currData, out nextData, out maxData);
                CreateUpgradeAttriBar(cDamPerSecSpriteName, Conf.LangMappingKeys.IBI_DAMAGE,
                    (int)currData.attackValue, (int)nextData.attackValue, (int)maxData.attackValue);
            }
        }

        // "宝箱"的效果持续时间
        var trap = mBuilding as TrapTime;
        // Timed traps show the remaining effect time; a conversion that yields an empty string is
        // shown as "0".
        if(trap != null)
        {
            m_LeftEffectRoot.SetActive(true);
            var timestr = WOEUtility.ConvertToString(trap.effectLeftTime);
            timestr = (timestr == string.Empty) ? "0" : timestr;
            m_LeftEffectTime.text = timestr;
        }
     
     }


    /// <summary>
    /// Normal mode keeps the capacity bar it creates so that each card can be linked to it.
    /// </summary>
    private void InitEmpireCastle(EmpireCastle building, InfoMode mode)
    {
        if (mode == InfoMode.Normal)
        {
            // 住兵-已驻扎/容量
            BuildingInfoAttriBar bar = CreateAttriBar(cTotalSpaceSpriteName, Conf.LangMappingKeys.IBI_TOTALTROOPSPACE,
                building.curHoursed, building.housingSpace);

            // 显示兵种
            Transform gridParent = m_TroopCardsGrid.transform;
            foreach (var army in building.militaryList)
            {
                WOEObjectID objectID = (WOEObjectID)army.avatar_id;
                SoldierCard_Camp oCard = CocUIUtility.CreateInstance<SoldierCard_Camp>(m_EmpireArmyCardPrefab, gridParent);
                string troopName = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(objectID).name;
                int num = army.num;
                int lv = army.level;
                // Outside the build scene each card hides the real troop: the name becomes
                // "UnknowArmy" and the count and level become 0.
                if (!(WOECamera.instance.activeSceneManager is BuildSceneManager))
                {
                    troopName = "UnknowArmy";
                    num = 0;
                    lv = 0;
                }
                oCard.Init(null, objectID, num, lv, troopName);

                // Links the card to the capacity bar with its count and hands it the grid it sits
                // in.
                oCard.InitSpaceBar(bar, num);
                oCard.InitGrid(m_TroopCardsGrid);

                UIDragPanelContents contents = oCard.gameObject.AddComponent<UIDragPanelContents>();
                contents.draggablePanel = m_TroopCardsRootPanel;

                mSoldierCards.Add(oCard);
            }
            // Lays out the cards, then switches to the split background with the castle title.
            m_TroopCardsGrid.Reposition();
            InitSeperateBackground(Conf.LangMappingKeys.IBI_EXT_EMPIRECASTLE);
        }
        else if (mode == InfoMode.Upgrade)
        {
            // Upgrade mode shows housing space as current, next and max from the castle upgrade
            // records.
            Conf.EmpireCastleUpgradeConf currData;
            Conf.EmpireCastleUpgradeConf nextData;
            Conf.EmpireCastleUpgradeConf maxData;
            GetUpgradeData<Conf.EmpireCastleUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(cTotalSpaceSpriteName, Conf.LangMappingKeys.IBI_TOTALTROOPSPACE,
                (int)currData.housingSpace, (int)nextData.housingSpace, (int)maxData.housingSpace);
        }
    }

    /// <summary>
    /// 训练建筑的解释页
    /// </summary>
    /// <param name="building"></param>
    private void InitTrainingBuilding(TrainingBuilding building, InfoMode mode)
    {
        // Only upgrade mode does anything here; it is called only from InitUpgradeUI.
        if (mode == InfoMode.Upgrade)
        {
            //新兵营
            Transform gridParent = m_TroopCardsGridCenter.transform;
            // Previews the troops unlocked at the next level. For example, a level 4 barracks
            // looks for avatars whose barrackLevel is 5.
            int nextLevel = building.level + 1;
            bool showIntro = false;

            // 显示解锁兵种
            foreach (var item in Conf.BaseConf<Conf.ShopItemConfManager>.Instance.cnf_avatars)
            {
                // Shop entries with enable at 0 or below are skipped.
                if (item.enable <= 0)
                    continue;
                var conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(item.m_Id);
                // Barracks match Normal-type avatars and the dark oil factory matches BlackIron
                // ones; any other pairing is ignored.
                if ((building is Barracks && conf.barrackType == WOEBarrackType.Normal)
                    || (building is DarkOilFactory && conf.barrackType == WOEBarrackType.BlackIron))
                {
                    if (nextLevel == conf.barrackLevel)
                    {
                        SoldierCard_Camp oCard = CocUIUtility.CreateInstance<SoldierCard_Camp>(m_SoldierCardPrefab, gridParent);

                        string troopName = conf.name;
                        // Preview cards carry a count and level of 0, since they represent troops
                        // the player does not have yet.
                        oCard.Init(null, item.m_Id, 0, 0, troopName);
                        UIDragPanelContents contents = oCard.gameObject.AddComponent<UIDragPanelContents>();
                        contents.draggablePanel = m_TroopCardsRootPanel;
                        mSoldierCards.Add(oCard);

                        // 综合训练: 显示升级后的训练时间
                        int integratedTraining = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
                        // The training time line appears only when the IntegratedTraining config
                        // field is positive, manager data exists and the avatar is unlocked there.
                        if (integratedTraining > 0)
                        {
                            var trainingData = IntegratedTrainingManager.Instance.Data;
                            if (trainingData != null)
                            {
                                if (IntegratedTrainingManager.Instance.IsArmyUnlock(item.m_Id))
                                {
                                    var armyRef = IntegratedTrainingManager.Instance.Data.GetCArmyConf(item.m_Id);
                                    // Looks the time up for one more barrack than recorded, e.g. a
                                    // recorded count of 2 gives the time for 3.
                                    int barrackCount = (int)armyRef.barrackCount + 1;
                                    int trainingTime = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetTrainingTime(armyRef.armyCfg.id, barrackCount);
                                    showIntro = true;
                                    // Overwrites the intro each time, so when several unlocked
                                    // avatars qualify, the last one in the loop is the one shown.
                                    m_Intro.text = Conf.LangMappingKeys.New_Barrack_info5 + ": " + WOEUtility.ConvertToString(trainingTime);
                                }
                            }
                        }
                    }
                }
            }

            m_TroopCardsGridCenter.Reposition();
            InitSeperateBackground(Conf.LangMappingKeys.IBI_EXT_UPG_BARRACK);
            // The intro stays visible only if a training time line was written in the loop above.
            m_Intro.gameObject.SetActive(showIntro);
        }
    }

    /// <summary>
    /// 创建属性条
    /// </summary>
    /// <param name="iconName">属性图标名</param>
    /// <param name="attrName">属性名</param>
    /// <param name="currentValue">当前值</param>
    /// <param name="progressRate">进度比例</param>
    private void CreateAttriBar(string iconName, string attrName, int currentValue, float progressRate)
    {
        // Shorthand for the rate overload with an empty suffix.
        CreateAttriBar(iconName, attrName, currentValue, progressRate, string.Empty);
    }
    
    /// <summary>
    /// The bar's value is currentValue and its fill is the given rate; callers compute the rate
    /// with BuildingInfoAttriBar.GetRate or pass 1f for a full bar.
    /// </summary>
    private void CreateAttriBar(string iconName, string attrName, int currentValue, float progressRate, string suffix)
    {
        BuildingInfoAttriBar bar = BuildingInfoAttriBar.CreateInstance(m_AttrBarPrefab, m_AttrDataParent, iconName,
            attrName, currentValue, progressRate, suffix);
        AdjustAttriBar(bar);
    }

    //create sample attri bar and return the instance
    private BuildingInfoAttriBar CreateAttriBar(string iconName, string attrName, int currentValue, int maxValue)
    {
        // The only overload that returns its bar; InitEmpireCastle uses the return value to link
        // troop cards to it.
        BuildingInfoAttriBar bar = BuildingInfoAttriBar.CreateInstance(m_AttrBarPrefab, m_AttrDataParent, iconName,
                                attrName, currentValue, maxValue);
        AdjustAttriBar(bar);
        return bar;
    }

    private void CreateAttriBar(string iconName, string attrName, int currentValue, int maxValue, string surffix)
    {
        BuildingInfoAttriBar bar = BuildingInfoAttriBar.CreateInstance(m_AttrBarPrefab, m_AttrDataParent, iconName,
            attrName, currentValue, maxValue, surffix);
        AdjustAttriBar(bar);
    }


    /// <summary>
    /// Three-value bar for the upgrade view: current, next and max level values.
    /// </summary>
    private void CreateUpgradeAttriBar(string iconName, string attrName, int currentValue, int nextValue, int maxValue)
    {
        BuildingInfoAttriBar bar = BuildingInfoAttriBar.CreateUpgradeInstance(m_AttrBarPrefab, m_AttrDataParent, iconName,
            attrName, currentValue, nextValue, maxValue);
        AdjustAttriBar(bar);
    }

    private void CreateUpgradeAttriBar(string iconName, string attrName, int currentValue, int nextValue, int maxValue, string surffix)
    {
        BuildingInfoAttriBar bar = BuildingInfoAttriBar.CreateUpgradeInstance(m_AttrBarPrefab, m_AttrDataParent, iconName,
            attrName, currentValue, nextValue, maxValue, surffix);
        AdjustAttriBar(bar);
    }

    /// <summary>
    /// Every bar creator goes through here, so the row order on screen is the order of the calls.
    /// </summary>
    private void AdjustAttriBar(BuildingInfoAttriBar bar)
    {
        // The offset is computed before adding the bar: the first bar goes at 0, the second at -60
        // and the third at -120.
        float offset = -mAttriBar.Count * 60;
        bar.transform.localPosition = new Vector3(0, offset, 0);
        mAttriBar.Add(bar);
    }

    /// <summary>
    /// 创建建筑物图标
    /// </summary>
    public static Transform CreateBuildingIcon(WOEObjectID id, int level, Transform parent)
    {
        // Static, so other panels can build the same preview; the scene manager creates the model
        // at the requested level.
        Transform icon = WOECamera.instance.activeSceneManager.OnCreate(id, level);
        if (!icon.gameObject.activeSelf)
        {
            icon.gameObject.SetActive(true);
        }
        // Reparented under the icon root and reset to the origin at unit scale before centring.
        icon.SetParent(parent);
        icon.localPosition = Vector3.zero;
        icon.localScale = Vector3.one;

        // Includes inactive renderers. If a "BuildingBase" mesh exists, the icon is moved so that
        // the centre of its bounds sits at the parent's origin, ignoring depth; for example, a
        // centre at (12, -4) moves the icon to (-12, 4, 0).
        var meshRenderers = icon.GetComponentsInChildren<MeshRenderer>(true);
        foreach (var it in meshRenderers)
        {
            if (it.name == "BuildingBase")
            {
                Vector3 centerPoint = parent.InverseTransformPoint(it.bounds.center);
                centerPoint.z = 0;
                icon.localPosition = -centerPoint;
                break;
            }
        }

        // Strips every collider, inactive ones too, from the preview copy; Destroy removes them at
        // the end of the frame.
        Collider[] colList = icon.GetComponentsInChildren<Collider>(true);
        foreach (var col in colList)
        {
            Object.Destroy(col);
        }

        return icon;
    }

    /// <summary>
    /// 使用大背景
    /// </summary>
    private void InitLargeBackground()
    {
        // The full background layout places the intro higher, at cFullBGTipHeight, and hides the
        // defence labels.
        m_BackgroundLarge.SetActive(true);
        foreach (var it in m_BackgroundSeperate)
        {
            it.SetActive(false);
        }
        Vector3 pos = m_Intro.cachedTransform.localPosition;
        pos.y = cFullBGTipHeight;
        m_Intro.cachedTransform.localPosition = pos;

        m_DefenceAttrNames.gameObject.SetActive(false);
        m_DefenceAttrValues.gameObject.SetActive(false);
    }
    /// <summary>
    /// 使用分隔背景
    /// </summary>
    private void InitSeperateBackground(string exTitle)
    {
        // The split layout shows every separate background piece and moves the intro down to
        // cSeperateBGTipHeight.
        m_BackgroundLarge.SetActive(false);
        foreach (var it in m_BackgroundSeperate)
        {
            it.SetActive(true);
        }
        Vector3 pos = m_Intro.cachedTransform.localPosition;
        pos.y = cSeperateBGTipHeight;
        m_Intro.cachedTransform.localPosition = pos;

        // Always hides the defence labels; InitDefence turns them back on after this call.
        m_DefenceAttrNames.gameObject.SetActive(false);
        m_DefenceAttrValues.gameObject.SetActive(false);

        // A null title leaves m_ExTitle as the caller left it, which both entry points set to
        // hidden.
        if (exTitle != null)
        {
            m_ExTitle.gameObject.SetActive(true);
            m_ExTitle.text = exTitle;
        }
    }

    /// <summary>
    /// Selects between showing the building's current state and previewing its next level.
    /// </summary>
    enum InfoMode
    {
        Normal = 0,         /* 普通信息 */
        Upgrade,            /* 升级 */
    }

    /// <summary>
    /// 解析升级信息
    /// </summary>
    private static void GetUpgradeData<T>(WOEObjectID id, int level, out T currentData, out T nextData, out T maxData)
        where T : Conf.BuildingUpgradeConf
    {
        // Returns the records for the current level, the next level and the max level, all cast to
        // T.
        var conf = Conf.BaseConf<Conf.BuildingConfManager>.Instance;
        var maxLv = conf.GetMaxLevel(id);

        currentData = conf.GetUpgradeData(id, level) as T;
        nextData = conf.GetUpgradeData(id, level + 1) as T;
        // When the next level is the max, the next record is reused for max. For example, with max
        // 10 at level 9 both are the level 10 record; at level 8 a separate lookup fetches level
        // 10.
        maxData = (maxLv == level + 1) ? nextData : conf.GetUpgradeData(id, maxLv) as T;
    }

    /// <summary>
    /// 面板初始化
    /// </summary>
    public void InitUpgradeUI(WOEBuilding building, bool enoughResource, bool enoughTownCenterLevel, BOUpgrade caller)
    {
        // Builds the upgrade preview; the rows shared by all buildings come first, then the
        // type-specific ones.
        Open(true);

        int nextLevel = building.level + 1;
        // 标题 (下一级xx: xx级)
        m_Title.text = string.Format(Conf.LangMappingKeys.IBI_UPGRADETITLE,
                        Conf.LangMappingKeys.GetString(building.name),
                        nextLevel);
        // 公共属性
        Conf.BuildingUpgradeConf currData;
        Conf.BuildingUpgradeConf nextData;
        Conf.BuildingUpgradeConf maxData;
        // The HP row is the first bar, so it sits at offset 0 above the per-type rows.
        GetUpgradeData<Conf.BuildingUpgradeConf>(building.objectID, building.level,
            out currData, out nextData, out maxData);
        CreateUpgradeAttriBar(cHPSpriteName, Conf.LangMappingKeys.IBI_HP,
                             (int)currData.hitPoints, (int)nextData.hitPoints, (int)maxData.hitPoints);
        // 图标
        mBuildingIconView = CreateBuildingIcon(building.objectID, nextLevel, m_BuildingIconRoot);
        // 说明
        m_Intro.gameObject.SetActive(true);
        m_Intro.text = building.Intro;
        // 背景色
        InitLargeBackground();

        m_ExTitle.gameObject.SetActive(false);

        // 升级消耗
        m_UpgradeRoot.SetActive(true);
        m_UpgradeRootAdv.SetActive(true);
        // Time and cost come from the current level's record. For example, a level 3 building
        // shows the values stored for level 3, the same record that supplies the required town
        // center level.
        m_UpgradeTime.text = WOEUtility.ConvertToString((int)currData.buildTimeDay, (int)currData.buildTimeHour,
            (int)currData.buildTimeMinute, (int)currData.buildTimeSecond);
        m_UpgradeResourceCount.text = currData.buildCost.ToString();
        // The resource icon name is derived from the building's upgrade resource type.
        m_UpgradeResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(building.upgradeResource);

        // Stored for BuildingUpgrade, which reads these flags and the caller when the button is
        // pressed.
        mEnoughResource = enoughResource;
        mEnoughTownCenterLevel = enoughTownCenterLevel;
        mUpgradeManager = caller;

        // The cost label is coloured by resource sufficiency, the button by town center level.
        m_UpgradeResourceCount.color = mEnoughResource
            ? ShopItemCard.sNormalResourceColor
            : ShopItemCard.sUnavailableResourceColor;

        m_UpgradeBtnBackground.spriteName = mEnoughTownCenterLevel
            ? "BtnGreen"
            : "BtnRed";

        // 是否拥有战功
        if (building.upgradeResource == Resource.RESOURCE_WarPoints && mEnoughResource == false)
        {
            // A war-point shortfall also turns the button red, matching the refusal in
            // BuildingUpgrade.
            m_UpgradeBtnBackground.spriteName = "BtnRed";
        }

        // Assigned before the dispatch because InitDefence reads mBuilding.
        mBuilding = building;


        m_UpgradeHeroInfo.transform.parent.gameObject.SetActive(false);

        // Unlike Init, no trap IDs are listed, so traps fall to default and show only the common
        // rows. Barracks and the dark oil factory get the training preview.
        switch (building.objectID)
        {
            case WOEObjectID.BID_TownCenter:
                InitTownCenter(building as TownCenter, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_MilitaryCamp:
                InitMilitaryCamp(building as MilitaryCamp, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_GoldMine:
            case WOEObjectID.BID_Farm:
                InitResourceCollector(building as ResourceCollector, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_GoldStorage:
            case WOEObjectID.BID_Barn:
            case WOEObjectID.BID_IronStorage:
                InitResourceGarage(building as ResourceGarage, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_ArcherTower:
            case WOEObjectID.BID_FireBombard:
            case WOEObjectID.BID_IceBombard:
            case WOEObjectID.BID_RocketDefence:
            case WOEObjectID.BID_VulcanStatue:
            case WOEObjectID.BID_JupiterStatue:
            case WOEObjectID.BID_BallistaTower:
            case WOEObjectID.BID_AntiAirTower:
            case WOEObjectID.BID_HellTower:
            case WOEObjectID.BID_GuardianEagle:
            case WOEObjectID.BID_SlimeTower:
                InitDefence(building as Defence, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_EmpireCastle:
                InitEmpireCastle(building as EmpireCastle, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_Barracks:
            case WOEObjectID.BID_DarkOilFactory:
                InitTrainingBuilding(building as TrainingBuilding, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_Hut:
            case WOEObjectID.BID_Tavern:

            case WOEObjectID.BID_TreasureHouse:
            case WOEObjectID.BID_Laboratory:
            case WOEObjectID.BID_Shrine:
            case WOEObjectID.BID_Wall:
                break;
            case WOEObjectID.BID_Vault:
                initVault(building as Vault, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_Arch:
                initArch(building as Arch, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_Smithy:              
                initSmithy(building as Smithy, InfoMode.Upgrade);
                break;
            case WOEObjectID.BID_AlchemyFactory:
                InitAlchemy(building as AlchemyFactory, InfoMode.Upgrade);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Alchemy shows magic storage as housed versus capacity in normal mode, and capacity as
    /// current, next and max in upgrade mode.
    /// </summary>
    private void InitAlchemy(AlchemyFactory building, InfoMode mode)
    {
        if (mode == InfoMode.Normal)
        {
            CreateAttriBar(cMagicSpriteName, Conf.LangMappingKeys.IBI_MagicSpace,
                           building.curHoursed, building.housingSpace);
        }
        else if (mode == InfoMode.Upgrade)
        {
            Conf.AlchemyUpgradeConf currData;
            Conf.AlchemyUpgradeConf nextData;
            Conf.AlchemyUpgradeConf maxData;
            GetUpgradeData<Conf.AlchemyUpgradeConf>(building.objectID, building.level,
                out currData, out nextData, out maxData);
            CreateUpgradeAttriBar(cMagicSpriteName, Conf.LangMappingKeys.IBI_MagicSpace,
                                  (int)currData.housingSpace, (int)nextData.housingSpace, (int)maxData.housingSpace);
        }
    }

    /// <summary>
    /// Y positions for the hero level row: index 0 for the normal view and index 1 for the upgrade
    /// view.
    /// </summary>
    public float[] heroInfoYAxis;
}
