/*
 * Manages a building that hires heroes into numbered slots, spawns them as scene objects and
 * tracks their healing. Slots live in mSlotHero, and each hero's 1-based slotIndex points back
 * into it. Spawned heroes are kept in mPlayedHeroDict and derived health in mHeroStateDict, all
 * keyed by hero object ID and built from mPlayerData.heroDict. Init and Reset run InitShrine,
 * which adds the default mercenary, rebuilds health states and slots, and then spawns heroes.
 * Hire, Fire, Defence and the recovery methods then edit the same slot list and hero data, marking
 * the data dirty so changes persist.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;
using DalsaVan;
using IxleRia;

/// <summary>
/// Stays passive outside the build scene: Update only heals there, and ShowOperateHint and
/// AutoAddMercenary return early elsewhere.
/// </summary>
public class Shrine : WOEBuilding
{
    private const string OPERATE_HINT = "OH_CALL";
 
    protected PlayerData mPlayerData;
    protected Conf.HeroConfManager mPreHeroData;

    protected OperateHint mOperateHint;

    /// <summary>
    /// Holds one entry per open slot, with ID_None for an empty slot; a hero's slotIndex n refers
    /// to element n-1, and 0 means unslotted.
    /// </summary>
    protected List<WOEObjectID> mSlotHero;
    /// <summary>
    /// Holds at most one spawned hero per object ID, because OnCreateHero skips IDs already
    /// present.
    /// </summary>
    protected Dictionary<WOEObjectID, Hero> mPlayedHeroDict;
    /// <summary>
    /// Rebuilt by InitHeroState for every hero the player owns, not only slotted ones, so slot
    /// loops look up states by ID.
    /// </summary>
    protected Dictionary<WOEObjectID, HeroState> mHeroStateDict;

    /// <summary>
    /// Candidate avatar cells around the building; GetHeroPosition picks from it at random, so it
    /// must be filled by UpdateMovePosList before use.
    /// </summary>
    protected List<MapPos> mMovePosList;

    /// <summary>
    /// Equals mSlotHero.Count after InitSlot; Fire compares a slotIndex against it before writing
    /// into the list.
    /// </summary>
    protected int mOpenSlotCount;

    /// <summary>
    /// Set by Defence and read later by the rally-point callback, so a second Defence call before
    /// confirmation replaces the hero to be placed.
    /// </summary>
    protected WOEObjectID mDefenceID;
    protected bool mFriend; // 是否友方

    /// <summary>
    /// Invoked with the hero's ID after Hire, and after a recovery method finishes healing a hero.
    /// </summary>
    public HireCompleteDelegate hireComplete;
    public delegate void HireCompleteDelegate(WOEObjectID objectID);


    public List<WOEObjectID> slotHeroList { get { return mSlotHero; } }
    public Dictionary<WOEObjectID, Hero> heroDict { get { return mPlayedHeroDict; } }
    public Dictionary<WOEObjectID, HeroState> heroStateDict { get { return mHeroStateDict; } }
    
    /// <summary>
    /// Right edge of the original collider rect at half its height; for leftTop (10,20), width 4
    /// and height 6 it gives (14,23).
    /// </summary>
    public MapPos birthPoint
    {
        get
        {
            return mOldColliderRect.leftTop + new MapPos(mColliderWidth, mColliderHeight / 2);
        }
    }

    /// <summary>
    /// Picks whose hero data to use: the local player in the build scene or a virtual scene,
    /// otherwise the opponent.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        
        if (WOECamera.instance.activeSceneManager is BuildSceneManager || VirtualSceneSimulator.Instance.IsInVirtualScene)
        {
            mPlayerData = PlayerManager.instance.Player;
        }
        else
        {
            mPlayerData = PlayerManager.instance.Opponent;
        }

        // Heroes count as friendly only under LowLimitSceneManager; the flag is copied onto each
        // HeroData before spawning.
        mFriend = WOECamera.instance.activeSceneManager is LowLimitSceneManager ? true : false;
       
        mPreHeroData = BaseConf<HeroConfManager>.Instance;

        mSlotHero = new List<WOEObjectID>();
        mPlayedHeroDict = new Dictionary<WOEObjectID, Hero>();
        mHeroStateDict = new Dictionary<WOEObjectID, HeroState>();
        mMovePosList = new List<MapPos>();
    }

    /// <summary>
    /// Healing only advances in the build scene, where RecoverHero runs every frame.
    /// </summary>
    void Update()
    {
        if (!(WOECamera.instance.activeSceneManager is BuildSceneManager))
        {
            return;
        }
        RecoverHero();
    }  

    public override void Clear()
    {
        base.Clear();
        if (mOperateHint != null)
        {
            mOperateHint.Clear();
        }
        if (mPlayedHeroDict != null)
        {
            mPlayedHeroDict.Clear();
        }
    }
   
    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();
    }

    /// <summary>
    /// Clamps the level first so base.Init and InitShrine both see a level that exists in the
    /// building config.
    /// </summary>
    public override void Init(ObjectData data)
    {
        ResetShrineLevel(data);
        base.Init(data);
        InitShrine();
    }
   
    public override void Reset()
    {
        base.Reset();

        InitShrine();
    }

    /// <summary>
    /// Order matters: the mercenary is added before InitHeroState so it gets a health state, and
    /// states and slots are rebuilt before CreateHeroes reads them.
    /// </summary>
    private void InitShrine()
    {
        AutoAddMercenary();

        InitHeroState();
        InitSlot();
        ShowOperateHint();

        if (WOECamera.instance.activeSceneManager is LowLimitSceneManager)
        {
            UpdateMovePosList();
        }
        
        //只有正在战斗中的英雄才需要停止恢复
        if (WOECamera.instance.activeSceneManager is BattleSceneManager)
        {
            CheckRecoverInBattle();
        }

        if (VirtualSceneSimulator.Instance.IsInVirtualScene == false)
        {
            CreateHeroes();
        }

        if (!WoeLuaProxy.Instance.InReview && WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            CocGameManager.instance.buildUI.btnOpenBag.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Outside HighLimitSceneManger, attackers aim at a random free cell around the building rather
    /// than the base position.
    /// </summary>
    public override Vector3 GetAttackPosition(WOEObject obj, MapPos startPos)
    {
        if (WOECamera.instance.activeSceneManager is HighLimitSceneManger)
        {
            return base.GetAttackPosition(obj, startPos);
        }
        return WOEUtility.MapPosToWorldPos(GetHeroPosition(), ObjectType.OT_Avatar);
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        // The building now has its final rect, so the cells heroes wander in are recomputed.
        UpdateMovePosList();
    }

    /// <summary>
    /// A fresh health state and hint are built after each upgrade, since the new level can change
    /// what the hint shows.
    /// </summary>
    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();
        AutoAddMercenary();

        InitHeroState();
        ShowOperateHint();

        // Level 1 means the building has just been built, so slots are created and the mercenary
        // is hired into one.
        if (mLevel == 1)
        {
            InitSlot();
            //这里是为了升级金矿崩溃的而做的
            Hire(WOEObjectID.HID_Mercenary);
        }

        //执行太平之主成就：建造第一个雇佣兵小屋
        if (mLevel == 1)
        {
            PlayerManager.instance.UpdateRecAchievements(new int[] { 19 }, false);
        }
    }

    protected override void CancelUpgrade()
    {
        base.CancelUpgrade();
        ShowOperateHint();
    }

    /// <summary>
    /// The hint is hidden while the building is selected and shown again by UnSelect.
    /// </summary>
    public override void Select()
    {
        base.Select();

        if (mOperateHint != null)
        {
            mOperateHint.Clear();
        }
    }

    public override void UnSelect()
    {
        base.UnSelect();

        ShowOperateHint();
    }
   
    /// <summary>
    /// After the building moves, each hero not posted at a rally point either walks on, if its cell
    /// is still walkable, or is placed back beside the building and set idle.
    /// </summary>
    protected override void CompleteMove()
    {
        base.CompleteMove();
        
        UpdateMovePosList();

        if (mPlayedHeroDict == null)
        {
            return;
        }

        foreach(Hero hero in mPlayedHeroDict.Values)
        {
            //如果英雄已被召唤到防御建筑中，那么就不处理了
            if (hero.heroData.defencePos != -1)
            {
                continue;
            }

            // Drops queued state changes so an earlier delayed message cannot override the new
            // state sent below.
            MessageRouter.instance.RemoveDelayedMessage(hero.uID);

            MapPos pos = WOEUtility.WorldPosToMapPos(hero.transform.position, ObjectType.OT_Avatar);
            if (AStarPath.instance.IsWalkable(pos))
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, hero.uID, hero.uID, 0.0f);
            }
            else
            {
                hero.transform.position = WOEUtility.MapPosToWorldPos(GetHeroPosition(), ObjectType.OT_Avatar);
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, hero.uID, hero.uID, 0.0f);
            }
        }
    }

    /// <summary>
    /// Puts an owned hero into a slot and spawns it beside the building; unknown IDs are ignored.
    /// An unslotted hero takes the first empty slot, or the last slot when all are full, and
    /// whoever sat there is fired first. For example, with slots [A,B,None] it takes index 2; with
    /// [A,B,C] C is fired and replaced.
    /// </summary>
    public void Hire(WOEObjectID objectID)
    {
        HeroData heroData = null;
        if (!mPlayerData.heroDict.TryGetValue(objectID, out heroData))
        {
            return;
        }

        int index = -1;
        bool isAlreadyIn = false;
        if (heroData.slotIndex == 0)
        {
            for (int i = 0; i < mSlotHero.Count; ++i)
            {
                if (mSlotHero[i] == WOEObjectID.ID_None)
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                index = mSlotHero.Count - 1;
            }

            //删除重复的雇佣兵
            WOEObjectID oldHeroID = mSlotHero[index];
            Fire(oldHeroID);
        }
        else
        {
            // A hero that already has a slot keeps its own index, and re-hiring one already
            // sitting there only shows a tip.
            if (mSlotHero[heroData.slotIndex - 1] == objectID)
            {
                isAlreadyIn = true;
            }
            index = heroData.slotIndex - 1;
        }

        if (isAlreadyIn == true)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.HM_ALREADY_IN);
            return;
        }

        mSlotHero[index] = objectID;
        heroData.slotIndex = index + 1;
        heroData.IsDirty = true;
        heroData.friend = mFriend;
        // The spawn cell is stored in the hero data as a one-dimensional index of the avatar grid.
        heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(birthPoint, ObjectType.OT_Avatar);
        // This building's uID becomes the hero's camp, so the hero belongs to the building rather
        // than a rally point.
        OnCreateHero(heroData, uID);

        if (hireComplete != null)
        {
            hireComplete(objectID);
        }
    }

    /// <summary>
    /// Frees the hero's slot, ends any defence post and destroys its spawned object; the HeroData
    /// stays in the player's dictionary.
    /// </summary>
    public void Fire(WOEObjectID objectID)
    {
        HeroData heroData = null;
        if (!mPlayerData.heroDict.TryGetValue(objectID, out heroData))
        {
            return;
        }

        // A slotIndex beyond the open slots has no list element, so only indexes within range are
        // cleared.
        if (heroData.slotIndex <= mOpenSlotCount)
        {
            mSlotHero[heroData.slotIndex - 1] = WOEObjectID.ID_None;
        }

        heroData.slotIndex = 0;
        heroData.IsDirty = true;
        if (heroData.defencePos != -1)
        {
            CancelDefence(objectID);
        }

        Hero hero = null;
        if (mPlayedHeroDict.TryGetValue(objectID, out hero))
        {
            WOECamera.instance.activeSceneManager.DestroyObject(hero);
            mPlayedHeroDict.Remove(objectID);
        }
    }

    /// <summary>
    /// Places a rally point at the camera centre; the hero is only assigned when the player
    /// confirms it through ConfirmDenfence.
    /// </summary>
    public void Defence(WOEObjectID objectID)
    {
        mDefenceID = objectID;
        RallyPoint rp = WOECamera.instance.activeSceneManager.OnCreate(WOEObjectID.BID_RallyPoint, WOECamera.instance.GetCenter()) as RallyPoint;
        rp.confirmDefenceDel = ConfirmDenfence;
    }

    /// <summary>
    /// Stores the confirmed rally point cell as the hero's defence position and moves a spawned
    /// hero's camp to that point.
    /// </summary>
    private void ConfirmDenfence(RallyPoint rp)
    {
        HeroData heroData = null;
        if (!mPlayerData.heroDict.TryGetValue(mDefenceID, out heroData))
        {
            return;
        }
        heroData.defencePos = rp.BuildingData.leftTopPos;
        heroData.IsDirty = true;

        rp.heroID = mDefenceID;

        Hero hero = null;
        if (mPlayedHeroDict.TryGetValue(mDefenceID, out hero))
        {
            hero.campID = rp.uID;
            MessageRouter.instance.RemoveDelayedMessage(hero.uID);
            // Seek is sent so the hero starts moving toward its new camp right away.
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, hero.uID, hero.uID, 0.0f);
        }
    }

    /// <summary>
    /// Returns the hero to this building and removes every rally point assigned to it, recording
    /// each removed point for deletion.
    /// </summary>
    public void CancelDefence(WOEObjectID objectID)
    {
        HeroData heroData = null;
        if (mPlayerData.heroDict.TryGetValue(objectID, out heroData))
        {
            heroData.defencePos = -1;
            heroData.IsDirty = true;
        }

        List<WOEObject> rps = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_RallyPoint, true);
        foreach (WOEObject obj in rps)
        {
            RallyPoint rp = obj as RallyPoint;
            if (rp == null)
            {
                continue;
            }

            if (rp.heroID == objectID)
            {
                Hero hero = rp.hero; // the rally point finds its hero by its camp, which this changes
                if (hero != null && hero.gameObject.activeSelf)
                {
                    hero.campID = uID;
                    MessageRouter.instance.RemoveDelayedMessage(hero.uID);
                    MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, hero.uID, hero.uID, 0.0f);
                }

                // 如果建筑被选中, 取消选中 rp销毁之前把selected清空
                if (WOECamera.instance.activeSceneManager.Selected == rp.gameObject)
                {
                    // Selection is cleared before the rally point is destroyed so the building UI
                    // does not refer to a removed object.
                    WOECamera.instance.buildSceneManager.Selected = null;
                    WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
                }

                // The Contains check keeps each rally point uID in the deletion list once.
                if (!PlayerManager.instance.Player.deleteBuildingList.Contains(rp.uID))
                    PlayerManager.instance.Player.deleteBuildingList.Add(rp.uID);
                WOECamera.instance.activeSceneManager.DestroyObject(rp);
            }
        }
    }

    // 小屋创建的时候才创建英雄

    private void CreateHeroes()
    {
        // Spawns the heroes in the slots, or only the posted ones when viewing an opponent base.
        // Heroes without HeroData, including empty ID_None slots, are skipped.
        SceneManager mgr = WOECamera.instance.activeSceneManager;

        foreach(WOEObjectID objectID in mSlotHero)
        {
            HeroData heroData = null;
            if (!mPlayerData.heroDict.TryGetValue(objectID, out heroData))
            {
                continue;
            }
            heroData.friend = mFriend;
           
            // 对方基地，城堡中驻扎的英雄
            if (mgr is HighLimitSceneManger)
            {
                // In HighLimitSceneManger only heroes posted at a rally point appear; each gets a
                // new rally point at its stored cell, and it spawns only once its recovery time
                // has passed.
                if (heroData.defencePos == -1)
                {
                    continue;
                }

                RallyPoint rp = mgr.OnCreate(new BuildingData((ushort)WOEObjectID.BID_RallyPoint, 1,
                    heroData.defencePos, WOEStateID.STATE_Idle)) as RallyPoint; 
              

                if (heroData.recoverEndTime < DalteRen.instance.GetServerTime())
                {
                    heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(rp.GetHeroPosition(), ObjectType.OT_Avatar);
                    OnCreateHero(heroData, rp.uID);
                }
                rp.heroID = (WOEObjectID)heroData.objectID;
                continue;
            }

            // 回放，战斗查看。 英雄被秒掉的也要显示
            HeroState state = null;
            // Without a health state a hero is not shown; unhealthy heroes at the building still
            // spawn, as the comment above says.
            if (!mHeroStateDict.TryGetValue(objectID, out state))
            {
                continue;
            }

            if (heroData.defencePos != -1)
            {
                // An existing rally point for this hero is reused, and one is created only if none
                // is found.
                RallyPoint rp = GetHeroRallyPoint(objectID);
                if (null == rp) rp = mgr.OnCreate(new BuildingData((ushort)WOEObjectID.BID_RallyPoint, 1,
                    heroData.defencePos, WOEStateID.STATE_Idle)) as RallyPoint;

                // A posted hero's rally point is created or kept even when the hero is still
                // healing, so the point stays visible without its hero.
                if (state.isHealth)
                {
                    heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(rp.GetHeroPosition(), ObjectType.OT_Avatar);
                    OnCreateHero(heroData, rp.uID);
                }
                rp.heroID = (WOEObjectID)heroData.objectID;
            }
            else
            {
                heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(birthPoint,  ObjectType.OT_Avatar);
                OnCreateHero(heroData, uID);
            }
        }
    }
   
    /// <summary>
    /// Spawns a hero unless one with the same object ID already exists, in which case it returns
    /// null. HP is reset to the config value for the hero's level without equipment bonuses; level
    /// 1 reads upgradeData[0].
    /// </summary>
    private Hero OnCreateHero(HeroData data, int campID)
    {
        if (mPlayedHeroDict.ContainsKey((WOEObjectID)data.objectID) == false)
        {
            WOEObjectID objectID = (WOEObjectID)data.objectID;
            HeroConf conf = mPreHeroData.GetData(objectID);
            data.hp = conf.upgradeData[data.level - 1].hitPoints;

            Hero hero = WOECamera.instance.activeSceneManager.OnCreate(data) as Hero;
            hero.campID = campID;
            mPlayedHeroDict.Add((WOEObjectID)data.objectID, hero);
            // The enter message goes through the router right after creation, before any state
            // messages other methods send.
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, hero.uID, hero.uID, 0.0f);

            return hero;
        }
        
        return null;
    }

    /// <summary>
    /// Total HP is the level's config hit points plus equipment HP; for example 500 at level 3 plus
    /// 40 from items gives 540.
    /// </summary>
    private void InitHeroState()
    {
        mHeroStateDict.Clear();
        foreach(HeroData heroData in mPlayerData.heroDict.Values)
        {
            WOEObjectID objectID = (WOEObjectID)heroData.objectID;
            HeroState state = null;
            // After Clear this only skips a second HeroData carrying an object ID already seen.
            if (mHeroStateDict.TryGetValue(objectID, out state))
            {
                continue;
            }

            state = new HeroState();
            HeroConf conf = mPreHeroData.GetData(objectID);
            state.totalHp = conf.upgradeData[heroData.level - 1].hitPoints + getExtraHp(heroData);
            state.recoverPercent = conf.recoverPercent;
            state.recoverEndTime = heroData.recoverEndTime;
            state.isInRecover = !state.isHealth;
            mHeroStateDict.Add(objectID, state);
        }
    }

    /// <summary>
    /// Rebuilds the slot list from scratch: first it counts open slots, then it fills them with
    /// ID_None, then it puts heroes back by slotIndex.
    /// </summary>
    private void InitSlot()
    {
        mSlotHero.Clear();
        mOpenSlotCount = 0;

        PlayerData opponent = PlayerManager.instance.Opponent;

        //从10级才开始有雇佣兵的概念，在保护屏障时间执行回放和侦查
        if (opponent == mPlayerData)
        {
            // For an opponent with groupId above 100, a replay opens one slot per owned hero;
            // otherwise a slot opens for each unlock requirement met by the opponent's achievement
            // points.
            if (opponent.groupId > 100)
            {
                //回放要正常展示出所有已召唤士兵
                if (WOECamera.instance.activeSceneManager is ReplaySceneManager)
                {
                    mOpenSlotCount = opponent.heroDict.Count;
                }
                else
                {
                    //计算和筛选战胜玩家（10级以下）召唤的士兵
                    for (int i = 0; i < mPreHeroData.SlotUnlockReqs.Count; i++)
                    {
                        if (opponent.GetAcheivePoint() >= mPreHeroData.SlotUnlockReqs[i])
                        {
                            mOpenSlotCount++;
                        }
                    }
                }
            }
            else
            {
                // For other opponents every owned hero gets a slot.
                mOpenSlotCount = mPlayerData.heroDict.Count;
            }
        }
        else
        {
            // For the player, slots open by town centre level; with requirements [1,4,7] and level
            // 5, two slots open.
            int townCenterLevel = mPlayerData.GetTownCenterLevel();
            for (int i = 0; i < mPreHeroData.SlotUnlockReqs.Count; i++)
            {
                if (townCenterLevel >= mPreHeroData.SlotUnlockReqs[i])
                {
                    mOpenSlotCount++;
                }
            }
        }

        for (int i = 0; i < mOpenSlotCount; ++i)
        {
            mSlotHero.Add(WOEObjectID.ID_None);
        }

        foreach (HeroData heroData in mPlayerData.heroDict.Values)
        {
            if (heroData.slotIndex != 0)
            {
                WOEObjectID objectID = (WOEObjectID)heroData.objectID;
                // Heroes whose stored slot no longer exists are unslotted and marked dirty so the
                // change persists.
                if (heroData.slotIndex > mOpenSlotCount)
                {
                    heroData.slotIndex = 0;
                    heroData.IsDirty = true;
                }
                else
                {
                    mSlotHero[heroData.slotIndex - 1] = objectID;
                }
            }
        }
    }

    private void CheckRecoverInBattle()
    {
        foreach (WOEObjectID objectID in mSlotHero)
        {
            HeroData heroData = null;
            if (mPlayerData.heroDict.TryGetValue(objectID, out heroData))
            {
                if (heroData.hp != 0)
                {
                    continue;
                }
                HeroState state = null;
                if (mHeroStateDict.TryGetValue(objectID, out state))
                {
                }
            }
        }
    }
   
    /// <summary>
    /// Scans heroes marked as healing, keeps their HP at the recorded total, and completes each one
    /// whose end time the server clock has reached.
    /// </summary>
    private void RecoverHero()
    {
        foreach (System.Collections.Generic.KeyValuePair<WOEObjectID, HeroState> iPair in mHeroStateDict)
        {
            HeroState state = iPair.Value;
            if (!state.isInRecover)
            {
                continue;
            }

            HeroData heroData = null;
            if (!mPlayerData.heroDict.TryGetValue(iPair.Key, out heroData))
            {
                continue;
            }
            heroData.hp = state.totalHp;
            if (DalteRen.instance.GetServerTime() >= heroData.recoverEndTime)
            {
                CompleteRecoverHero(iPair.Key);
            }
        }
    }

    /// <summary>
    /// Finishes healing: an unslotted hero is slotted the same way Hire does it, its end time is
    /// set to now, and it spawns at the building or at its rally point.
    /// </summary>
    private void CompleteRecoverHero(WOEObjectID objectID)
    {
        HeroData heroData = null;
        HeroState state = null;
        if (mPlayerData.heroDict.TryGetValue(objectID, out heroData)
            && mHeroStateDict.TryGetValue(objectID, out state))
        {
            int index = -1;
            if (heroData.slotIndex == 0)
            {
                for (int i = 0; i < mSlotHero.Count; ++i)
                {
                    if (mSlotHero[i] == WOEObjectID.ID_None)
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    index = mSlotHero.Count - 1;
                }

                //删除重复的雇佣兵
                WOEObjectID oldHeroID = mSlotHero[index];
                Fire(oldHeroID);

                heroData.slotIndex = index + 1;
                mSlotHero[index] = objectID;

            }

            state.recoverEndTime = (int)DalteRen.instance.GetServerTime();
            state.isInRecover = false;
            heroData.hp = state.totalHp;
            // Copies the finish time back into the stored hero data so the healed state persists.
            heroData.recoverEndTime = (CryptoIntVar)state.recoverEndTime;
            heroData.friend = mFriend;
            heroData.IsDirty = true;
            if (heroData.defencePos == -1)
            {
                heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(birthPoint, ObjectType.OT_Avatar);
                OnCreateHero(heroData, uID);
            }
            else
            {
                RallyPoint rp = null;
                List<WOEObject> rps = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_RallyPoint, true);
                foreach (WOEObject obj in rps)
                {
                    RallyPoint cand = obj as RallyPoint;
                    // Looks for the rally point assigned to this hero; if none is found, a posted
                    // hero is not spawned.
                    if (cand.heroID == objectID)
                    {
                        rp = cand;
                        break;
                    }
                }
                if (rp != null)
                {
                    heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(rp.GetHeroPosition(), ObjectType.OT_Avatar);
                    OnCreateHero(heroData, rp.uID);
                }
            }
            if (hireComplete != null)
            {
                hireComplete(objectID);
            }
        }
    }

    /// <summary>
    /// Shortens the healing time by a number of seconds. With end time 1000 and server time 900, 60
    /// seconds gives 940 and healing continues; 120 gives 880, and the hero spawns.
    /// </summary>
    public void RecoverHeroSomeTime(WOEObjectID objectID, int seconds)
    {
        HeroData heroData = null;
        HeroState state = null;
        if (mPlayerData.heroDict.TryGetValue(objectID, out heroData)
            && mHeroStateDict.TryGetValue(objectID, out state))
        {
            int index = -1;
            if (heroData.slotIndex == 0)
            {
                for (int i = 0; i < mSlotHero.Count; ++i)
                {
                    if (mSlotHero[i] == WOEObjectID.ID_None)
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    index = mSlotHero.Count - 1;
                }

                //删除重复的雇佣兵
                WOEObjectID oldHeroID = mSlotHero[index];
                Fire(oldHeroID);

                heroData.slotIndex = index + 1;
                mSlotHero[index] = objectID;
            }

            // The hero is slotted and its data saved before the time check, so a partial speed-up
            // is kept even though nothing spawns.
            state.recoverEndTime -= seconds;
            state.isInRecover = !state.isHealth;
            heroData.hp = state.totalHp;
            heroData.recoverEndTime = (CryptoIntVar)state.recoverEndTime;
            heroData.friend = mFriend;
            heroData.IsDirty = true;

            //英雄还未被治疗好
            if (state.recoverEndTime > DalteRen.instance.GetServerTime())
            {
                // An early return also skips hireComplete, so listeners only hear about heroes
                // that are fully healed.
                return;
            }

            if (heroData.defencePos == -1)
            {
                heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(birthPoint, ObjectType.OT_Avatar);
                OnCreateHero(heroData, uID);
            }
            else
            {
                RallyPoint rp = null;
                List<WOEObject> rps = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_RallyPoint, true);
                foreach (WOEObject obj in rps)
                {
                    RallyPoint cand = obj as RallyPoint;
                    if (cand.heroID == objectID)
                    {
                        rp = cand;
                        break;
                    }
                }
                if (rp != null)
                {
                    heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(rp.GetHeroPosition(), ObjectType.OT_Avatar);
                    OnCreateHero(heroData, rp.uID);
                }
            }
            if (hireComplete != null)
            {
                hireComplete(objectID);
            }
        }
    }

    /// <summary>
    /// The hint is only shown in the build scene, when the building is not upgrading and is in the
    /// Static operate state. The component is added once and then re-initialised on each call.
    /// </summary>
    private void ShowOperateHint()
    {
        if (!(WOECamera.instance.activeSceneManager is BuildSceneManager))
        {
            return;
        }

        if (mCurState == WOEStateID.STATE_Upgrade)
        {
            return;
        }

        if (operateState == OperateState.Static)
        {
            if (mOperateHint == null)
            {
                mOperateHint = gameObject.AddComponent<OperateHint>();
            }
            mOperateHint.Init(mUIYOffset, OPERATE_HINT);
        }
    }

    /// <summary>
    /// Returns a random cell from mMovePosList, so each hero placement can land somewhere different
    /// around the building.
    /// </summary>
    public MapPos GetHeroPosition()
    {
        int index = UnityEngine.Random.Range(0, mMovePosList.Count);
        return mMovePosList[index];
    }
   
    /// <summary>
    /// Collects the avatar-grid cells in a square around the building that lie outside a collider
    /// rect grown by one cell. The loops scan three avatar cells per building cell on each axis,
    /// starting a third of a unit up and to the left of the building's corner. For example, a 3x3
    /// building scans 9x9 = 81 cells before the collider cells are removed.
    /// </summary>
    private void UpdateMovePosList()
    {
        mMovePosList.Clear();
        Vector3 worldPos = WOEUtility.MapPosToWorldPos(mOldBuildingRect.leftTop, ObjectType.OT_Building);
        worldPos.x -= 0.3333333f; //  1.0f / 3
        worldPos.z += 0.3333333f; //  1.0f / 3

        MapPos birthPos = WOEUtility.WorldPosToMapPos(worldPos, ObjectType.OT_Avatar);

        // The copy keeps the grown rect from changing the building's own collider rect.
        MapRect colliderRect = new MapRect(mOldColliderRect);
        colliderRect.leftTop -= new MapPos(1, 1);
        colliderRect.width += 1;
        colliderRect.height += 2;

        for (int i = 0; i < mBuildingRect.width * 3; ++i)
        {
            for (int j = 0; j < mBuildingRect.height * 3; ++j)
            {
                MapPos pos = birthPos + new MapPos(i, j);
                if (!colliderRect.Contain(pos))
                {
                    mMovePosList.Add(pos);
                }
            }
        }
    }

    /// <summary>
    /// Adds a count of 1 for each slotted, healthy hero whose required building level is at most
    /// this building's level. Dictionary.Add throws if the caller's dictionary already holds that
    /// ID.
    /// </summary>
    public void GetAvailableArmy(Dictionary<WOEObjectID, CryptoIntVar> dict)
    {
        Conf.HeroConf heroConf = null;
        foreach (WOEObjectID objectID in mSlotHero)
        {
            HeroState state = null;
            HeroData data = null;
            if (heroStateDict.TryGetValue(objectID, out state)
                && mPlayerData.heroDict.TryGetValue(objectID, out data))
            {
               
                if (state.isHealth)
                {
                    heroConf = mPreHeroData.GetData(objectID);
                    if ((int)heroConf.shrineLevel <= (int)mLevel)
                    {
                        dict.Add(objectID, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A null or empty filter means no restriction, so this falls back to GetAvailableArmy.
    /// </summary>
    public void GetAvailableArmyForBattle(Dictionary<WOEObjectID, CryptoIntVar> dict, List<WOEObjectID> avbArmies)
    {
        if (avbArmies == null || avbArmies.Count <= 0)
        {
            GetAvailableArmy(dict);
            return;
        }

        Conf.HeroConf heroConf = null;
        foreach (WOEObjectID objectID in mSlotHero)
        {
            HeroState state = null;
            HeroData data = null;
            if (heroStateDict.TryGetValue(objectID, out state)
                && mPlayerData.heroDict.TryGetValue(objectID, out data))
            {
                // Heroes missing from the given list are left out even when they are healthy and
                // unlocked.
                if (avbArmies.IndexOf(objectID) == -1)
                    continue;

                if (state.isHealth)
                {
                    heroConf = mPreHeroData.GetData(objectID);
                    if ((int)heroConf.shrineLevel <= (int)mLevel)
                    {
                        dict.Add(objectID, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sums the HitPoints benefits of every non-null equipped item, but only when the item system
    /// is enabled; otherwise it returns 0. Each value is truncated before adding, so 12.7 and 5.9
    /// give 17.
    /// </summary>
    private int getExtraHp(HeroData hero)
    {
        int cur_extra_hp = 0;
        float curValue = 0;
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.hasItemSystem)
        {
            foreach (var item in hero.equipment_list)
            {
                if (item == null)
                {
                    continue;
                }

                var BenDict = item.Benefits;
                foreach (Inv.Item.Benefit _bf in BenDict)
                {
                    curValue = _bf.val;
                    var curAtt = _bf.att;
                    if (curAtt != EConfig.Attrs.HitPoints)
                        continue;
                    else
                    {
                        cur_extra_hp += (int)_bf.val;
                    }
                }
            }
        }
        return cur_extra_hp;
    }

    // 自动召唤一个雇佣兵
    private void AutoAddMercenary()
    {
        HeroData heroData = null;
        WOEObjectID mercenaryID = WOEObjectID.HID_Mercenary;
        HeroConf heroConf = null;
        if (!(WOECamera.instance.activeSceneManager is BuildSceneManager))
        {
            return;
        }

        if (!mPlayerData.heroDict.ContainsKey(mercenaryID))
        {
            heroConf = mPreHeroData.GetData(mercenaryID);
            heroData = new HeroData();
            heroData.objectID = (int)mercenaryID;
            heroData.level = 1;
            heroData.defencePos = -1;
            heroData.slotIndex = 0;
            heroData.hp = heroConf.upgradeData[0].hitPoints;
            heroData.exp = 0;
            heroData.IsDirty = true;
            mPlayerData.heroDict.Add(mercenaryID, heroData);

            ItemDataManager.Instance.AddHero(heroData);
        }

    }


    /// <summary>
    /// Searches the build scene's rally points for the one assigned to the hero, returning null if
    /// none matches.
    /// </summary>
    private RallyPoint GetHeroRallyPoint(WOEObjectID heroID)
    {
        List<WOEObject> rpList = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_RallyPoint);

        foreach (RallyPoint rp in rpList)
        {
            if (heroID == rp.heroID) return rp;
        }

        return null;
    }
    
    /// <summary>
    /// Lowers a stored level that exceeds the configured upgrade count to the highest level, e.g. 9
    /// becomes 6 with six entries, and marks the building dirty.
    /// </summary>
    private void ResetShrineLevel(ObjectData data)
    {
        // 清理脏数据
        Conf.ShrineConf conf = BaseConf<BuildingConfManager>.Instance.shrine;
        if (data.level > conf.upgradeData.Count)
        {
            data.level = (ushort)conf.upgradeData.Count;
            this.Dirty = true;
        }
    }

    /// <summary>
    /// Spawns one posted hero for a replay under the given unique ID, with a new rally point at its
    /// stored cell. It returns null outside HighLimitSceneManger, for a hero not posted, or when
    /// that hero already exists.
    /// </summary>
    public WOEObject CreateReplayHero(int oId, int nUid)
    {
        WOEObjectID objectID = (WOEObjectID)oId;
        SceneManager mgr = WOECamera.instance.activeSceneManager;

        HeroData heroData = null;
        WOEObject hero = null;
        if (!mPlayerData.heroDict.TryGetValue(objectID, out heroData))
        {
            return null;
        }

        heroData.friend = mFriend; 

        // 对方基地，城堡中驻扎的英雄
        if (mgr is HighLimitSceneManger)
        {
            if (heroData.defencePos == -1)
            {
                return null;
            }

            RallyPoint rp = mgr.OnCreate(new BuildingData((ushort)WOEObjectID.BID_RallyPoint, 1,
                heroData.defencePos, WOEStateID.STATE_Idle)) as RallyPoint;


            heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(rp.GetHeroPosition(), ObjectType.OT_Avatar);
            heroData.uniqueID = nUid;
            hero = OnCreateHero(heroData, rp.uID);
            rp.heroID = (WOEObjectID)heroData.objectID;
        }

        return hero;
    }
   
    /// <summary>
    /// Builds a new list on every read using the same health and level filter as GetAvailableArmy.
    /// </summary>
    public List<WOEObjectID> AvailableHeros
    {
        get
        {
            Conf.HeroConf heroConf = null;
            List<WOEObjectID> availableHeros = new List<WOEObjectID>();
            foreach (WOEObjectID objectID in mSlotHero)
            {
                HeroState state = null;
                HeroData data = null;
                if (heroStateDict.TryGetValue(objectID, out state)
                    && mPlayerData.heroDict.TryGetValue(objectID, out data))
                {
                    if (state.isHealth)
                    {
                        heroConf = mPreHeroData.GetData(objectID);
                        if ((int)heroConf.shrineLevel <= (int)mLevel)
                        {
                            availableHeros.Add(objectID);
                        }
                    }
                }
            }

            return availableHeros;
        }
    }

    /// <summary>
    /// Adds upgrade, buy-hero and call operations to the base flags; buy-hero is left out during
    /// review or an upgrade, and everything beyond the base flags needs BuildMgr.
    /// </summary>
    public override int OperateCode
    {
        get
        {
            int operateCode = 0;
            operateCode = base.OperateCode;
            if (null == BuildMgr)
            {
                return operateCode;
            }

            operateCode |= UpgradeCode;
            if (!WoeLuaProxy.Instance.InReview && State != WOEStateID.STATE_Upgrade)
            {
                operateCode |= BuildingOperate.Type.OPERATE_BuyHero;
            }

            operateCode |= BuildingOperate.Type.OPERATE_Call;

            return operateCode;
        }
    }
}
