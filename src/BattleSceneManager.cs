/*
 * Runs the attack-battle scene, from setup through troop deployment to the end of the battle.
 * Enter builds the troop and loot state. OnCreate filters the objects to spawn, sums building
 * destroy rates, and splits the opponent's resources into per-building rob amounts. Press and drag
 * handlers pick a birth position and queue deployments in mCreateArmyCount. FixedUpdate then
 * spawns one queued unit per physics step, records it for replay and starts the battle on the
 * first spawn. In hero dungeons, LateOnCreate, UpdateWave and SetNextWaveAynsc step through enemy
 * waves, and CheckAliveArmy or UpdateWave end the battle through battleUI.OnBattleTimeout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using IxleRia;

/// <summary>
/// Members used below but not declared in this class, such as mBattleStar, townCenter,
/// mOpponentData, mPlayerData and mDictArmy, are inherited from HighLimitSceneManger.
/// </summary>
public class BattleSceneManager : HighLimitSceneManger
{
    /// <summary>
    /// Minimum seconds between two deployments while the press is held; OnContinuePress returns
    /// early inside this window, so at most one unit is queued per 0.1 s.
    /// </summary>
    private const float MIN_INERVAL = 0.1f;
    private const int RANGDOM_RANGE = 2;

    /// <summary>
    /// Gameplay config key. When its value is above zero, non-iron units leave the home roster when
    /// they die (SoldierDead) instead of when they are deployed (FixedUpdate).
    /// </summary>
    public const string cKeyRemovedArmy = "RemovedDeadArmyOnly";

    /// <summary>
    /// Time.time of the last deployment queued by OnContinuePress, compared against MIN_INERVAL.
    /// </summary>
    private float mLastCreateTime;

    /// <summary>
    /// Unit type that the next press deploys. ID_None means nothing is selected, and OnPress then
    /// only shows a tip.
    /// </summary>
    private WOEObjectID mCurArmyID;

    /// <summary>
    /// Remaining deployable count per unit type, filled in Enter and decremented by FixedUpdate on
    /// each spawn.
    /// </summary>
    private WorseDictionary<WOEObjectID,CryptoIntVar> mDictMilitary;
    /// <summary>
    /// Count of each unit type deployed in this battle, incremented by FixedUpdate.
    /// </summary>
    private WorseDictionary<WOEObjectID,CryptoIntVar> mDictConsume;

    /// <summary>
    /// Totals the opponent can lose, summed from the rob components by InitRobResource. They are
    /// zero in Challenge battles and in hero dungeons.
    /// </summary>
    int mCanRobGoldCount;
    int mCanRobFoodCount;
    int mCanRobGemCount;

    CryptoIntVar mGoldPlundered;
    CryptoIntVar mFoodPlundered;
    CryptoIntVar mGemPlundered;
    CryptoIntVar mReturnGold;
    CryptoIntVar mReturnFood;
    /// <summary>
    /// Share of the opponent's gold that lies above vault capacity, set by CulRobGarageExtraRate.
    /// Its initial value of 1 treats all gold as exposed.
    /// </summary>
    CryptoFloatVar mGoldLostRateByVault;
    CryptoIntVar mProtectedGoldByVault;

    /// <summary>
    /// Set by the opponent-search callback and consumed by FindNext, so the scene is only cleared
    /// once a new opponent is ready.
    /// </summary>
    bool mFindOpponent;

    /// <summary>
    /// Units not yet deployed, summed in Enter and decremented per spawn. CheckAliveArmy ends the
    /// battle once both this and mAliveArmyCount are at or below zero.
    /// </summary>
    int mTotalArmyCount;
    /// <summary>
    /// Deployed friendly units still alive: incremented on spawn or friendly support call,
    /// decremented in SoldierDead.
    /// </summary>
    int mAliveArmyCount;

    /// <summary>
    /// True after RefillSmallCastle adds a SmallCastle entry. It lets OnPress continue even when
    /// mTotalArmyCount is zero, and FixedUpdate clears it once the castle is deployed.
    /// </summary>
    bool mHasFriendAlied;

    /// <summary>
    /// Opponent storage and collector buildings grouped by resource by InitRobResourceNum. They are
    /// used to build rob components and to sum rob totals.
    /// </summary>
    List<ResourceGarage> mGoldGarages;
    List<ResourceGarage> mFoodGarages;
    List<ResourceGarage> mGemGarages;
    List<ResourceCollector> mGoldCollectors;
    List<ResourceCollector> mFoodCollectors;

    /// <summary>
    /// Castle handed over by SmallCastleSendArmy. FixedUpdate calls SendArmy on it every step until
    /// that returns false.
    /// </summary>
    SmallCastle mSmallCastle;

    /// <summary>
    /// True while a press is held (OnContinuePress until OnRelease). It makes OnPress scatter units
    /// over nearby tiles and lets OnDrag keep deploying.
    /// </summary>
    bool mConCraeteArmy;
    /// <summary>
    /// Queued deployments. FixedUpdate handles one per call, and OnPress and AutoPutHeroDown add to
    /// it.
    /// </summary>
    int mCreateArmyCount;
    /// <summary>
    /// Avatar-grid position where FixedUpdate places the next unit. It is shared by all queued
    /// deployments, so units queued before a step runs use the latest position.
    /// </summary>
    MapPos mBirthPos;

    /// <summary>
    /// Hero-dungeon state: whether this battle is one, the current wave index, the star value of
    /// that wave, and the dungeon castles driving the waves.
    /// </summary>
    bool mInHeroDungeon;
    int mCurWave;
    int mCurWaveStar;
    List<DalsaVan.DungeonCastle> mDungeonCastles;

    public WOEObjectID curArmyID
    {
        get { return mCurArmyID; }
        set { mCurArmyID = value; }
    }

    public WorseDictionary<WOEObjectID,CryptoIntVar> military
    {
        get { return mDictMilitary; }
    }

    public WorseDictionary<WOEObjectID,CryptoIntVar> consume
    {
        get { return mDictConsume; }
    }

    public int canRobGoldCount
    {
        get { return mCanRobGoldCount; }
        set { mCanRobGoldCount = value; }
    }

    public int canRobFoodCount
    {
        get { return mCanRobFoodCount; }
        set { mCanRobFoodCount = value; }
    }

    public int canRobGemCount
    {
        get { return mCanRobGemCount; }
        set { mCanRobGemCount = value; }
    }

    public int goldPlundered
    {
        get { return (int)mGoldPlundered; }
        set { mGoldPlundered = (CryptoIntVar)value; }
    }

    public int foodPlundered
    {
        get { return (int)mFoodPlundered; }
        set { mFoodPlundered = (CryptoIntVar)value; }
    }

    public int gemPlundered
    {
        get { return (int)mGemPlundered; }
        set { mGemPlundered = (CryptoIntVar)value; }
    }

    public int returnGold
    {
        get { return (int)mReturnGold; }
        set { mReturnGold = (CryptoIntVar)value; }
    }

    public int returnFood
    {
        get { return (int)mReturnFood; }
        set { mReturnFood = (CryptoIntVar)value; }
    }

    public float goldLostRateByVault
    {
        get { return (float)mGoldLostRateByVault; }
        set { mGoldLostRateByVault = (CryptoFloatVar)value; }
    }

    public int protectedGoldByVault
    {
        get { return (int)mProtectedGoldByVault; }
        set { mProtectedGoldByVault = (CryptoIntVar)value; }
    }

    public int aliveArmyCount
    {
        get { return mAliveArmyCount; }
        set { mAliveArmyCount = value; }
    }

    public int totalArmyCount
    {
        // Outside tutorial mode the getter returns -1 and the setter does nothing, so external
        // code sees the real count only during the tutorial.
        get { return TutRoot.sTutorialMode?mTotalArmyCount:-1; }
        set 
        { 
            if(TutRoot.sTutorialMode)
                mTotalArmyCount = value; 
        }
    }

    /// <summary>
    /// Gives the encrypted counters their defaults before any Enter. The vault loss rate starts at
    /// 1, meaning none of the gold is protected.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        mGoldPlundered = (CryptoIntVar)0;
        mFoodPlundered = (CryptoIntVar)0;
        mGemPlundered = (CryptoIntVar)0;
        mReturnGold = (CryptoIntVar)0;
        mReturnFood = (CryptoIntVar)0;
        mGoldLostRateByVault = (CryptoFloatVar)1f;
        mProtectedGoldByVault = (CryptoIntVar)0;
    }

    /// <summary>
    /// Resets per-battle state and loads the attacker's troops. A hero dungeon is a LocalBattle
    /// whose challenge config has Hero difficulty.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        mCurArmyID = WOEObjectID.ID_None;

        mInHeroDungeon = false;
        SnsGameManager inst = SnsGameManager.instance;
        if (inst.battleType == SnsGameManager.BattleType.LocalBattle
            && inst.nChallengeCfg != null
            && inst.nChallengeCfg.difficulty == LevelSaveData.Difficulty.Hero)
        {
            mInHeroDungeon = true;
        }

        // Sets the player's hero-dungeon flag; Exit clears it unconditionally.
        if (mInHeroDungeon)
        {
            PlayerManager.instance.Player.SetInHeroDungeon(true);
        }

        // A hero dungeon with a non-empty AvailableArmies list only offers those armies. Otherwise
        // the full military from the build scene is used.
        if (mInHeroDungeon && inst.nChallengeCfg.AvailableArmies.Count > 0)
        {
            List<WOEObjectID> ids = inst.nChallengeCfg.AvailableArmies;
            mDictMilitary = (WorseDictionary<WOEObjectID, CryptoIntVar>)WOECamera.instance.buildSceneManager.GetMilitaryForBattle(ids);
        }
        else
        {
            mDictMilitary = (WorseDictionary<WOEObjectID, CryptoIntVar>)WOECamera.instance.buildSceneManager.GetMilitary();
        }

        mDictConsume = (WorseDictionary<WOEObjectID, CryptoIntVar>)new Dictionary<WOEObjectID, CryptoIntVar>();
        mGoldGarages = new List<ResourceGarage>();
        mFoodGarages = new List<ResourceGarage>();
        mGemGarages = new List<ResourceGarage>();
        mGoldCollectors = new List<ResourceCollector>();
        mFoodCollectors = new List<ResourceCollector>();
        mCanRobGoldCount = 0;
        mCanRobFoodCount = 0;
        mCanRobGemCount = 0;
        mGoldPlundered = (CryptoIntVar)0;
        mFoodPlundered = (CryptoIntVar)0;
        mGemPlundered = (CryptoIntVar)0;
        mReturnGold = (CryptoIntVar)0;
        mReturnFood = (CryptoIntVar)0;
        mFindOpponent = false;

        mAliveArmyCount = 0;
        mTotalArmyCount = 0;
        // Total troops equal the sum of the per-type counts; for example, 5 of one type and 3 of
        // another give 8. This runs before RefillSmallCastle, so a castle entry added there is not
        // counted.
        foreach (KeyValuePair<WOEObjectID, CryptoIntVar> pair in mDictMilitary)
            mTotalArmyCount += (int)pair.Value;

        mHasFriendAlied = false;
        // The allied SmallCastle is offered in every battle type except LocalBattle.
        if (SnsGameManager.instance.battleType != SnsGameManager.BattleType.LocalBattle)
        {
            RefillSmallCastle();
        }

        // Exit removes this handler again, so Enter and Exit must stay paired, or the callback is
        // delivered more than once.
        if (SnsGameManager.instance.searchOpponentComplete != null)
            SnsGameManager.instance.searchOpponentComplete += OnSearchOpponentComplete;
        else
            SnsGameManager.instance.searchOpponentComplete = OnSearchOpponentComplete;
    }

    /// <summary>
    /// Clears the per-battle collections and shared managers. It restores the global rob rates to 1
    /// and drops the dungeon castle list so the next Enter starts from scratch.
    /// </summary>
    public override void Exit()
    {
        base.Exit();

        mDictMilitary.Clear();
        mDictConsume.Clear();
        mGoldGarages.Clear();
        mFoodGarages.Clear();
        mGemGarages.Clear();
        mGoldCollectors.Clear();
        mFoodCollectors.Clear();

        if (SnsGameManager.instance.searchOpponentComplete != null)
            SnsGameManager.instance.searchOpponentComplete -= OnSearchOpponentComplete;

        PlayerManager.instance.Player.SetInHeroDungeon(false);

        if (mDungeonCastles != null)
        {
            mDungeonCastles.Clear();
            mDungeonCastles = null;
        }

        BuildingAreaManager.instance.Clear();
        EffectManager.instance.Clear();

        PlayerManager.instance.RobGoldRate = 1.0f;
        PlayerManager.instance.RobFoodRate = 1.0f;
    }

    /// <summary>
    /// In a hero dungeon, only objects with IDs from 501 to 553 or in the listed set are spawned,
    /// and extra challenges add 11 and 97 to the set. All other battles spawn every object.
    /// </summary>
    public override void OnCreate(List<ObjectData> initData)
    {
        List<ObjectData> filteredData = initData;
        if (mInHeroDungeon)
        {
            List<int> heroDungeonIDS = new List<int>() { 51, 52, 53 };
            if (SnsGameManager.instance.nChallengeCfg.is_extra > 0)
            {
                heroDungeonIDS.Add(11);
                heroDungeonIDS.Add(97);
            }
            filteredData = new List<ObjectData>();
            for (int i = 0; i < initData.Count; i++)
            {
                ObjectData data = initData[i];
                if (data.objectID > 500 && data.objectID < 554)
                {
                    filteredData.Add(initData[i]);
                }
                else if (heroDungeonIDS.IndexOf(initData[i].objectID) != -1)
                {
                    filteredData.Add(initData[i]);
                }
            }
        }
        base.OnCreate(filteredData);

        List<WOEBuilding> buildings = GetBattleBuildingList();
        // The three-star destroy total is the sum of destroyRate over all non-wall buildings; for
        // example, rates 10, 20 and 30 give 60. UpdateWave and LoadDungeonCastles also write this
        // value.
        mBuildingTotalDestoryRate = 0;
        foreach (WOEBuilding b in buildings)
        {
            if (b.objectID == WOEObjectID.BID_Wall)
                continue;

            mBuildingTotalDestoryRate += (int)(Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(b.objectID).destoryRate);
        }

        // Refreshes the opponent's experience and level after base creation, before the loot setup
        // reads the opponent data.
        mOpponentData.UpdateExp();
        mOpponentData.InitLevel();

        // Hero dungeons skip loot setup, so the canRob counts keep the zeros set in Enter.
        if (!mInHeroDungeon)
        {
            InitRobResource();
        }

        BuildingAreaManager.instance.UpdateGraphBattle();

        LuaWoeStateManager.Instance.EnterBattleMode();

        //algorithm related:
        Algorithm.BFSManager.CrossWallConf config = Algorithm.BFSManager.Instance.CrossConf;
        // The BFS grid is built from the battle map only when the crossing-wall config allows it.
        if (config.canTrojanCrossWall > 0)
        {
            int[,] mapNodes = this.BattleMapNodes;
            Algorithm.BFSManager.Instance.InitMap(mapNodes);
        }
    }

    /// <summary>
    /// Destroying every building ends the battle through the same UI path as a timeout.
    /// </summary>
    protected override void TotalDestroyedEvent()
    {
        CocGameManager.instance.battleUI.OnBattleTimeout();
    }

    /// <summary>
    /// With zero stars, outside the tutorial and outside LocalBattle, this increments the
    /// ACH_BATTLE_TWO_STAR counter and marks it dirty.
    /// </summary>
    protected override void UpdateAchievementState()
    {
        if (mBattleStar == 0)
        {
            if (!TutRoot.sTutorialMode && SnsGameManager.instance.battleType != SnsGameManager.BattleType.LocalBattle)
            {
                PlayerManager.instance.achievements[(int)Achievement.ACH_BATTLE_TWO_STAR].CurrentValue++;
                PlayerManager.instance.achievements[(int)Achievement.ACH_BATTLE_TWO_STAR].isDirty = true;
            }
        }
    }

    /// <summary>
    /// A star change flags the battle for upload and refreshes the star display.
    /// </summary>
    protected override void UpdateStarCount(int star)
    {
        SnsGameManager.instance.NeedUploadBattleData = true;
        CocGameManager.instance.battleUI.UpdateOverallDamageStars(star);
    }

    protected override void UpdateDamagePercent(int percent)
    {
        CocGameManager.instance.battleUI.UpdateOverallDamagePercent(percent);
    }

    /// <summary>
    /// Only gold above vault capacity can be robbed; for example, 50000 gold with a 20000 vault
    /// gives 30000, and a 60000 vault gives 0. After AssignResourceToStorages, InitRobResourceNum
    /// creates the rob components and GetRobResourceNum sums them.
    /// </summary>
    protected void InitRobResource()
	{
		int goldNum = mOpponentData.GetGold() - mOpponentData.GetVaultCapacity();
		goldNum = Math.Max(0, goldNum);

		AssignResourceToStorages(Resource.RESOURCE_Gold, goldNum, false);
		AssignResourceToStorages(Resource.RESOURCE_Food, mOpponentData.GetFood(), false);
		AssignResourceToStorages(Resource.RESOURCE_Diamond, mOpponentData.GetGem(), false);

		InitRobResourceNum();
		mCanRobGoldCount = GetRobResourceNum(Resource.RESOURCE_Gold);
		mCanRobFoodCount = GetRobResourceNum(Resource.RESOURCE_Food);
		mCanRobGemCount = GetRobResourceNum(Resource.RESOURCE_Diamond);
		
		// Challenge battles still build rob components but report zero robbable totals.
		if( SnsGameManager.instance.battleType == SnsGameManager.BattleType.Challenge )
		{
			mCanRobGoldCount = 0;
			mCanRobFoodCount = 0;
			mCanRobGemCount = 0;
		}
	}

	/// <summary>
	/// Wraps a spawned avatar for the replay. A HeroData is stored as a new object built from the
	/// given one, while other data is stored as passed.
	/// </summary>
	public void RecordData( AvatarData data )
	{
		RecordData recordData = new RecordData();
		if (data is HeroData)
		{
			recordData.data = new HeroData(data as HeroData);
		}
		else
		{
			recordData.data = data;
		}
		// The release time is the replay's fixed-update counter, which ties each spawn to the
		// physics step it happened on.
		recordData.ReleaseTime = ReplayManager.instance.fixedUpdateCount;
		// In edit mode nothing is recorded and StartRealyBattle is not called.
		if (!DalteRen.instance.isEditMode)
		{
			ReplayManager.instance.SetRecordData(recordData);
			SnsGameManager.instance.StartRealyBattle();
		}
	}

	public void RecordStateEvents()
	{
		if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasRecordEvent)
		{
		}
	}

	public void RecordTargetEvents()
	{
		if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasRecordEvent)
		{
		}
	}

	/// <summary>
	/// Attack points come from AttackPoints indexed by the current star count. The result is 0 in
	/// the tutorial, in LocalBattle, EmpireWar and NewUnionBattle, and in any battle that is not
	/// real.
	/// </summary>
	public int CalcAcheivementPoint()
	{
		if( TutRoot.sTutorialMode)
			return 0;
		if( SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle
			||SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar
			||SnsGameManager.instance.battleType == SnsGameManager.BattleType.NewUnionBattle)
			return 0;

		if (SnsGameManager.instance.IsRealBattle)
		{
			return PlayerManager.instance.battleData.AttackPoints[mBattleStar];
		}
		else
		{
			return 0;
		}
    }
    
    /// <summary>
    /// Same rules as CalcAcheivementPoint, except NewUnionBattle also earns points, taken from
    /// WarPoints.
    /// </summary>
    public int CalcWorldPoint()
    {
        if (TutRoot.sTutorialMode)
            return 0;

        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle
            || SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar)
            return 0;

        if( SnsGameManager.instance.IsRealBattle)
        {
            return PlayerManager.instance.battleData.WarPoints[mBattleStar];
        }
        else
        {
            return 0;
        }
    }		

	/// <summary>
	/// Runs as the cloud fade's animEndDelegate set in FindOpponent. It acts only after
	/// OnSearchOpponentComplete, then clears the scene, resets the avatar UID counter, requests the
	/// next opponent and hides the battle UI.
	/// </summary>
	public void FindNext()
	{
		if (mFindOpponent)
		{
			Clear();
			refUID_Avatar = AVATAR_UID_MIN;
			SnsGameManager.instance.SearchNextOpponet();
			mFindOpponent = false;

			CocGameManager.instance.battleUI.enabled = false;
		}
	}

	private void OnSearchOpponentComplete()
	{
		mFindOpponent = true;
	}

    /// <summary>
    /// Checks run in order: a unit must be selected, some troops or an allied castle must remain,
    /// and the selected type must not be at zero. Each failure shows a tip and queues nothing.
    /// </summary>
    public override void OnPress(GameObject obj, Vector3 hitPos)
    {
        if (mCurArmyID == WOEObjectID.ID_None)
        {
            DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_SELECTSOLDIER);
            return;
        }

		if (mTotalArmyCount <= 0 && !mHasFriendAlied)
        {
            DalteRen.instance.popupTips.PushTipDefaultAlone(Conf.LangMappingKeys.SCM_NOREADYARMY);
            return;
        }

		if ((int)mDictMilitary[mCurArmyID] == 0)
        {
            DalteRen.instance.popupTips.PushTipDefaultAlone(Conf.LangMappingKeys.SCM_DIFFERENTUNIT);
            return;
        }

        // verify the position
        MapPos tworPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        // IDs strictly between 800 and 899 are the range that FixedUpdate handles with
        // DestoryMagic. They skip the occupancy and walkability checks and use the avatar-grid
        // position directly.
        if ((int)mCurArmyID > 800 && (int)mCurArmyID < 899)
        {
            tworPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Avatar);
        }
        else
        {
            // A press on a tile held by a building is rejected, and the battle graph animation
            // shows where placing is allowed.
            if (BuildingAreaManager.instance.IsOccupancy(tworPos))
            {
                DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_INVALIDLOCTION);
                BuildingAreaManager.instance.AnimGraphBattle();
                return;
            }

            tworPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Avatar);
            // Clamps to the 0..131 avatar grid and then moves to a nearby walkable tile when
            // needed.
            tworPos.x = Mathf.Clamp(tworPos.x, 0, 131);
            tworPos.y = Mathf.Clamp(tworPos.y, 0, 131);

            if (!AStarPath.instance.IsWalkable(tworPos))
            {
                tworPos = AStarPath.instance.GetWalkableSurround(tworPos);
            }


            // While held, the unit goes to a random tile in the 5x5 square around the press
            // (offsets -2 to 2) that is in bounds, unoccupied and walkable. At x = 0, only columns
            // 0 to 2 are candidates; if none qualify, the pressed tile is kept.
            if (mConCraeteArmy)
            {
                List<MapPos> allowPostList = new List<MapPos>();
                for (int i = -2; i != 3; ++i)
                {
                    for (int j = -2; j != 3; ++j)
                    {
                        MapPos mapPos = new MapPos(tworPos);
                        mapPos.x += i;
                        mapPos.y += j;
                        if (mapPos.x < 0 || mapPos.y < 0 || mapPos.x > 131 || mapPos.y > 131)
                            continue;
                        MapPos macroNode = WOEUtility.ConvertMicroToMacro(mapPos);
                        if (!(BuildingAreaManager.instance.IsOccupancy(macroNode)) && (AStarPath.instance.IsWalkable(mapPos)))
                            allowPostList.Add(mapPos);
                    }
                }

                if (allowPostList.Count > 0)
                {
                    int num = UnityEngine.Random.Range(0, allowPostList.Count);
                    tworPos = allowPostList[num];
                }
            }
        }
        // Only queues the deployment. FixedUpdate consumes the count and mBirthPos on a later
        // physics step.
        ++mCreateArmyCount;
        mBirthPos = tworPos;
    }

    /// <summary>
    /// Throttles held deployment; for example, with the last one at 2.00 s, a call at 2.05 s
    /// returns and one at 2.10 s proceeds.
    /// </summary>
    public override void OnContinuePress(GameObject obj, Vector3 hitPos)
    {
        if (Time.time < mLastCreateTime + MIN_INERVAL)
        {
            return;
        }
        mConCraeteArmy = true;
        OnPress(obj, hitPos);
        mLastCreateTime = Time.time;
    }

    /// <summary>
    /// Ending the press stops scattering and makes OnDrag stop deploying.
    /// </summary>
    public override void OnRelease()
    {
        mConCraeteArmy = false;
    }

    /// <summary>
    /// While a press is held, dragging keeps deploying at the drag point. Returning true tells the
    /// caller the drag was consumed.
    /// </summary>
    public override bool OnDrag(GameObject obj, Vector3 hitPos)
    {
        if (mConCraeteArmy)
        {
            OnContinuePress(obj, hitPos);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Spawns count units near originPos, each on a random tile in the square of offsets -4 to 5
    /// around the clamped, walkable start. Friendly units need unoccupied walkable tiles, while
    /// enemy units may use any in-bounds tile. A unit with no candidate tile is skipped.
    /// </summary>
    public override void OnSupportCall(WOEObjectID armyId, int level, int count, Vector3 originPos, bool friend)
    {
        for (int i = 0; i < count; ++i)
        {
            MapPos tworPos = WOEUtility.WorldPosToMapPos(originPos, ObjectType.OT_Avatar);
            tworPos.x = Mathf.Clamp(tworPos.x, 0, 131);
            tworPos.y = Mathf.Clamp(tworPos.y, 0, 131);
            if (!AStarPath.instance.IsWalkable(tworPos))
                tworPos = AStarPath.instance.GetWalkableSurround(tworPos);

            List<MapPos> allowPosList = new List<MapPos>();
            for (int m = -4; m != 6; ++m)
            {
                for (int j = -4; j != 6; ++j)
                {
                    MapPos mapPos = new MapPos(tworPos);
                    mapPos.x += m;
                    mapPos.y += j;
                    if (mapPos.x < 0 || mapPos.y < 0 || mapPos.x > 131 || mapPos.y > 131)
                        continue;
                    if (friend)
                    {
                        MapPos macroNode = WOEUtility.ConvertMicroToMacro(mapPos);
                        if (!(BuildingAreaManager.instance.IsOccupancy(macroNode)) && (AStarPath.instance.IsWalkable(mapPos)))
                            allowPosList.Add(mapPos);
                    }
                    else
                        allowPosList.Add(mapPos);
                }
            }


            if (allowPosList.Count == 0)
                continue;

            int num = UnityEngine.Random.Range(0, allowPosList.Count);
            tworPos = allowPosList[num];
            AvatarData avatarData = null;

            avatarData = new AvatarData();
            avatarData.objectID = (int)armyId;
            avatarData.leftTopPos = WOEUtility.TwoDimenToOneDimen(tworPos, ObjectType.OT_Avatar);
            avatarData.friend = friend;
            avatarData.level = (CryptoIntVar)level;

            // Only friendly units count as alive, and the counter is raised before CheckAliveArmy
            // so the check does not end the battle early.
            if (friend)
            {
                ++mAliveArmyCount;
                CheckAliveArmy();
            }

            OnCreate(avatarData);

            RecordData(avatarData);
        }
        // AI is refreshed once after the whole batch instead of once per unit.
        UpdateAI();
    }

    /// <summary>
    /// Stores the castle that FixedUpdate drives each step through SendArmy.
    /// </summary>
    public void SmallCastleSendArmy( SmallCastle smallCastle )
    {
        mSmallCastle = smallCastle;
    }

    /// <summary>
    /// Physics-step driver: spawns at most one queued unit per call, starts the battle on the first
    /// spawn, advances the allied castle, then creates, records and hands the unit to AI.
    /// </summary>
    void FixedUpdate()
    {
        AvatarData avatarData = null;
        int militaryCount = 0;			
        SnsGameManager instance = SnsGameManager.instance;
        // Before the battle starts, outside LocalBattle and NewUnionBattle, attacking someone in
        // the player's own guild cancels every queued deployment and shows a hint.
        if( mCreateArmyCount > 0 && !mBattleStart && instance.battleType != SnsGameManager.BattleType.LocalBattle 
            && instance.battleType != SnsGameManager.BattleType.NewUnionBattle
            && PlayerManager.instance.Player.GuildInfo.HasGuild && PlayerManager.instance.Opponent.GuildInfo.HasGuild 
            && PlayerManager.instance.Player.GuildInfo.GuildID == PlayerManager.instance.Opponent.GuildInfo.GuildID )
        {
            mCreateArmyCount = 0;
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.WM_LeagueHint);
            return;
        }
        if( mCreateArmyCount > 0)
        {
            --mCreateArmyCount;
            // The remaining count after this deployment. If the type had none left, it drops below
            // zero and nothing is spawned this step.
            militaryCount = (int)--mDictMilitary[mCurArmyID];
            if( militaryCount < 0)
                return;
            avatarData = new AvatarData();
            avatarData.objectID = (int)mCurArmyID;
            avatarData.leftTopPos = WOEUtility.TwoDimenToOneDimen(mBirthPos, ObjectType.OT_Avatar);
            avatarData.friend = true;
            
            // The SmallCastle uses the guild banner ID as its level, clears the allied flag, and
            // leaves both army counters unchanged.
            if (mCurArmyID == WOEObjectID.BID_SmallCastle)
            {
                avatarData.level = (CryptoIntVar)mPlayerData.GuildInfo.BannerId;
                mHasFriendAlied = false;
            }
            else if ((int)mCurArmyID > 800 && (int)mCurArmyID < 899)
            {
                avatarData.level = (CryptoIntVar)mPlayerData.GetSoldierLevel(mCurArmyID);
                WOECamera.instance.buildSceneManager.DestoryMagic(mCurArmyID);
                ++mAliveArmyCount;
                --mTotalArmyCount;
            }
            else if ((int)mCurArmyID > 600 && (int)mCurArmyID < 635)
            {
                // Units in this range reuse the player's stored hero data object itself, and only
                // its position is set, instead of building new AvatarData.
                avatarData = PlayerManager.instance.Player.heroDict[mCurArmyID];
                avatarData.leftTopPos = WOEUtility.TwoDimenToOneDimen(mBirthPos, ObjectType.OT_Avatar); ;
                ++mAliveArmyCount;
                --mTotalArmyCount;
                CheckAliveArmy();
            }
            else
            {
                avatarData.level = (CryptoIntVar)mPlayerData.GetSoldierLevel(mCurArmyID);
                avatarData.trainRes = PlayerManager.instance.GetArmyTrainResource(mCurArmyID, (int)avatarData.level);
                // The unit leaves the home roster at deployment when the removal config is at or
                // below zero or when it was trained with iron. Otherwise SoldierDead removes it on
                // death.
                if (Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField(cKeyRemovedArmy) <= 0
                    || avatarData.trainRes == Resource.RESOURCE_Iron)
                    WOECamera.instance.buildSceneManager.DestroyArmy(mCurArmyID);
                ++mAliveArmyCount;
                --mTotalArmyCount;
                CheckAliveArmy();
            }
            if (mDictConsume.ContainsKey(mCurArmyID))
            {
                ++mDictConsume[mCurArmyID];
            }
            else
            {
                mDictConsume.Add(mCurArmyID, (CryptoIntVar)1);
            }
            CocGameManager.instance.battleUI.OnCreateSoldier(mCurArmyID, militaryCount);
            // The first spawn starts the battle, counts an attack achievement outside the tutorial
            // and LocalBattle, and logs the start event.
            if( !mBattleStart)
            {
                if(!TutRoot.sTutorialMode)
                {
                    if (SnsGameManager.instance.battleType != SnsGameManager.BattleType.LocalBattle)
                    {
                        PlayerManager.instance.achievements[(int)Achievement.ACH_BATTLE_ATTACK_TIME].CurrentValue++;
                        PlayerManager.instance.achievements[(int)Achievement.ACH_BATTLE_ATTACK_TIME].isDirty = true;
                    }
                }
                StartBattle();
                BuildingAreaManager.instance.AnimGraphBattle();

                FlurryManager.Instance.LogEvent(FlurryManager.FEvent.StartBattle);
            }
        }
        // The castle keeps sending units every step, whether or not a unit was deployed, until
        // SendArmy returns false.
        if (mSmallCastle && !mSmallCastle.SendArmy())
        {
            mSmallCastle = null;
        }

        if (avatarData != null)
        {
            if (militaryCount < 0)
                return;

            avatarData.friend = true;
            OnCreate(avatarData);

            RecordData(avatarData);
            UpdateAI();
        }
    }

    /// <summary>
    /// Sorts the opponent's resource buildings into the per-resource lists, then builds rob
    /// components. LocalBattle uses full stored amounts, while other battles apply the opponent's
    /// server rob percentages, which default to 100 for both gold and food (taken from oil).
    /// </summary>
    private void InitRobResourceNum()
    {
        mGoldGarages.Clear();
        mFoodGarages.Clear();
        mGemGarages.Clear();
        mGoldCollectors.Clear();
        mFoodCollectors.Clear();

        foreach (WOEObject obj in mDictResource.Values)
        {
            switch (obj.objectID)
            {
                case WOEObjectID.BID_GoldMine:
                    mGoldCollectors.Add(obj as ResourceCollector);
                    break;
                case WOEObjectID.BID_GoldStorage:
                    mGoldGarages.Add(obj as ResourceGarage);
                    break;
                case WOEObjectID.BID_Farm:
                    mFoodCollectors.Add(obj as ResourceCollector);
                    break;
                case WOEObjectID.BID_Barn:
                    mFoodGarages.Add(obj as ResourceGarage);
                    break;
                case WOEObjectID.BID_GemBox:
                    mGemGarages.Add(obj as ResourceGarage);
                    break;
                default:
                    break;
            }
        }

        // Gold and food storages are ordered by ascending level; gem storages keep their discovery
        // order.
        mGoldGarages.Sort(SortLevelCompare);
        mFoodGarages.Sort(SortLevelCompare);

        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle)
        {
            InitTowncenter_Local(1.0f);
            InitGaragesAndCollectors_Local(mGoldGarages, mGoldCollectors);
            InitGaragesAndCollectors_Local(mFoodGarages, mFoodCollectors);
            InitGaragesAndCollectors_Local(mGemGarages, new List<ResourceCollector>());
        }
        else
        {
            if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle)
                return;

            ServerResData serverRobRatio = null;
            int goldReduceRatio = 100;
            int gasReduceRatio = 100;

            serverRobRatio = PlayerManager.instance.Opponent.robRatio;
            if (serverRobRatio != null)
            {
                goldReduceRatio = serverRobRatio.gold;
                gasReduceRatio = serverRobRatio.oil;
            }

            InitTownAndGarages();
            if (mGoldCollectors.Count > 0)
            {
                InitCollectors(mGoldCollectors, goldReduceRatio);
            }

            if (mFoodCollectors.Count > 0)
            {
                InitCollectors(mFoodCollectors, gasReduceRatio);
            }
        }
    }

    /// <summary>
    /// Orders garages by ascending level.
    /// </summary>
    private int SortLevelCompare(ResourceGarage garage1, ResourceGarage garage2)
    {
        return garage1.level < garage2.level ? -1 : 1;
    }

    /// <summary>
    /// Town center rob amounts are the stored amounts times robRatio, rounded up; with ratio 1.0,
    /// exactly what is stored.
    /// </summary>
    private void InitTowncenter_Local(float robRatio)
    {
        TownCenterRobComponent component = townCenter.GetComponent<TownCenterRobComponent>();
        if (component == null)
        {
            component = townCenter.gameObject.AddComponent<TownCenterRobComponent>();
        }
        townCenter.robComponent = component;
        int robGoldCount = Mathf.CeilToInt(townCenter.curStoredGold * robRatio);
        int robFoodCount = Mathf.CeilToInt(townCenter.curStoredFood * robRatio);
        component.Init(robGoldCount, robFoodCount, townCenter.totalHP);
    }

    /// <summary>
    /// In local battles, each storage can lose its whole current content and each collector its
    /// whole current capacity.
    /// </summary>
    private void InitGaragesAndCollectors_Local(List<ResourceGarage> garages, List<ResourceCollector> collectors)
    {
        foreach (ResourceGarage garage in garages)
        {
            GarageRobComponent component = garage.GetComponent<GarageRobComponent>();
            if (component == null)
            {
                component = garage.gameObject.AddComponent<GarageRobComponent>();
            }
            garage.robComponent = component;
            component.Init(garage, garage.curStorageCapacity);
        }

        foreach (ResourceCollector collector in collectors)
        {
            CollectorRobComponent component = collector.GetComponent<CollectorRobComponent>();
            if (component == null)
            {
                component = collector.gameObject.AddComponent<CollectorRobComponent>();
            }
            collector.robComponent = component;
            component.Init(collector, collector.curCapacity, collector.curCapacity);
        }
    }

    /// <summary>
    /// Returns the factor that keeps the town-wide rob under the cap for the opponent's town level,
    /// scaled by reduceRatio percent. For example, 30000 gold at 0.33 gives 9900; with a cap of
    /// 5000 the factor is about 0.505, and with reduceRatio 80 it becomes about 0.404. Resources
    /// other than gold and food return 1.
    /// </summary>
    private float CulRobGarageExtraRate(Resource resource, float robRatio, float reduceRatio)
    {
        float reRate = 1.0f;
        int totalRobMaxCount = WOEUtility.GetTotalRobMaxCount(mOpponentData.GetTownCenterLevel());
        if (resource == Resource.RESOURCE_Gold)
        {
            int goldNum = PlayerManager.instance.Opponent.GetGold();
            // As a side effect, stores the share of gold above vault capacity; for example, 10000
            // gold with a 4000 vault gives 0.6. With zero gold the previous value is kept.
            if (goldNum != 0)
            {
                mGoldLostRateByVault = (CryptoFloatVar)((float)Math.Max(0, goldNum - PlayerManager.instance.Opponent.GetVaultCapacity()) / (float)goldNum);
            }

            int robCountOfGarage = Mathf.CeilToInt(goldNum * robRatio);
            if (robCountOfGarage > totalRobMaxCount)
            {
                reRate = (float)totalRobMaxCount / (float)robCountOfGarage;
            }

            reRate = reRate * reduceRatio / 100.0f;
        }
        else if (resource == Resource.RESOURCE_Food)
        {
            int gasNum = PlayerManager.instance.Opponent.GetFood();
            int robCountOfGarage = Mathf.CeilToInt(gasNum * robRatio);
            if (robCountOfGarage > totalRobMaxCount)
            {
                reRate = (float)totalRobMaxCount / (float)robCountOfGarage;
            }

            reRate = reRate * reduceRatio / 100.0f;
        }
        return reRate;
    }

    /// <summary>
    /// Maps each town center level through the limit config, capping each at 10. The attacker's
    /// value minus the defender's selects the limit percent; for example, 8 and 5 give a degree of
    /// 3.
    /// </summary>
    private float GetTownLimitPercent()
    {
        int townLevelAdd = Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance.GetLimitPercentsTownMap(mPlayerData.GetTownCenterLevel());
        if (townLevelAdd > 10)
            townLevelAdd = 10;

        int serverTownLevelAdd = Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance.GetLimitPercentsTownMap(mOpponentData.GetTownCenterLevel());
        if (serverTownLevelAdd > 10)
            serverTownLevelAdd = 10;

        int townDegree = townLevelAdd - serverTownLevelAdd;
        float limitAbs = Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance.GetLimitPercent(townDegree);
        return limitAbs;
    }

    /// <summary>
    /// The base rob share is 0.33, scaled by the opponent's server gold and oil percentages. The
    /// same share, further scaled by the extra rate and the town limit, applies to the town center
    /// and every storage of that resource.
    /// </summary>
    private void InitTownAndGarages()
    {
        ServerResData serverRobRatio = null;
        // (1) TownCenter
        TownCenterRobComponent townComponent = townCenter.GetComponent<TownCenterRobComponent>();
        if (townComponent == null)
        {
            townComponent = townCenter.gameObject.AddComponent<TownCenterRobComponent>();
        }
        townCenter.robComponent = townComponent;

        float goldRatio = 0.33f;

        float robGoldRatio = goldRatio;
        float robFoodRatio = goldRatio;

        serverRobRatio = PlayerManager.instance.Opponent.robRatio;
        if (serverRobRatio != null)
        {
            robGoldRatio = goldRatio * serverRobRatio.gold / 100.0f;
            robFoodRatio = goldRatio * serverRobRatio.oil / 100.0f;
        }

        int goldReduceRatio = serverRobRatio != null ? serverRobRatio.gold : 100;
        int gasReduceRatio = serverRobRatio != null ? serverRobRatio.oil : 100;
        // The extra rate is computed from the unscaled 0.33 share, with the server percentage
        // passed separately as reduceRatio.
        float garageGoldExtraRate = CulRobGarageExtraRate(Resource.RESOURCE_Gold, goldRatio, goldReduceRatio);
        float garageFoodExtraRate = CulRobGarageExtraRate(Resource.RESOURCE_Food, goldRatio, gasReduceRatio);
        float townLimitPercent = GetTownLimitPercent();

        // For example, 10000 stored gold at 0.33 with every other factor at 1 gives 3300.
        int robGoldCount = Mathf.CeilToInt(townCenter.curStoredGold * robGoldRatio * garageGoldExtraRate * townLimitPercent);
        int robFoodCount = Mathf.CeilToInt(townCenter.curStoredFood * robFoodRatio * garageFoodExtraRate * townLimitPercent);

        townComponent.Init(robGoldCount, robFoodCount, townCenter.totalHP);

        InitGarages(mGoldGarages, robGoldRatio * garageGoldExtraRate * townLimitPercent);
        InitGarages(mFoodGarages, robFoodRatio * garageFoodExtraRate * townLimitPercent);
    }

    /// <summary>
    /// Each storage can lose its current content times totalRobRatio, rounded up; for example, 2000
    /// at 0.33 gives 660.
    /// </summary>
    private void InitGarages(List<ResourceGarage> garages, float totalRobRatio)
    {
        foreach (ResourceGarage garage in garages)
        {
            int robCount = Mathf.CeilToInt(garage.curStorageCapacity * totalRobRatio);
            GarageRobComponent component = garage.GetComponent<GarageRobComponent>();
            if (component == null)
            {
                component = garage.gameObject.AddComponent<GarageRobComponent>();
            }
            garage.robComponent = component;
            component.Init(garage, robCount);
        }
    }

    /// <summary>
    /// Returns the collector rob scale. The total current capacity is floored at 1 so the division
    /// below has a non-zero divisor. It reads collectors[0], so callers pass only non-empty lists,
    /// as InitRobResourceNum does.
    /// </summary>
    private float CulRobCollectorExtraRate(List<ResourceCollector> collectors, float robRatio, float reduceRatio)
    {
        float reRate = 1.0f;
        float secondScale = 1.0f;
        int totalRobMaxCount = WOEUtility.GetCollectorRobMaxCount(townCenter.level);

        int curTotalCapacity = 0;
        foreach (ResourceCollector collector in collectors)
        {
            curTotalCapacity += collector.curCapacity;
        }
        if (curTotalCapacity < 1)
        {
            curTotalCapacity = 1;
        }

        // For opponents with groupId above 100, the collectible total is capped by the opponent's
        // production and the collectors' full capacity, and secondScale carries that cap back as a
        // ratio to the current capacity.
        if (PlayerManager.instance.Opponent.groupId > 100)
        {
            Resource giveRes = collectors[0].collectResource;
            int CollectTCapacity = 0;
            foreach (ResourceCollector collector in collectors)
            {
                CollectTCapacity += collector.totalCapacity;
            }
            if (giveRes == Resource.RESOURCE_Gold)
            {
                int realCap = Math.Min(PlayerManager.instance.Opponent.productGold, CollectTCapacity);
                secondScale = (float)realCap / (float)curTotalCapacity;
                curTotalCapacity = realCap;
            }
            else if (giveRes == Resource.RESOURCE_Food)
            {
                int realCap = Math.Min(PlayerManager.instance.Opponent.productOil, CollectTCapacity);
                secondScale = (float)realCap / (float)curTotalCapacity;
                curTotalCapacity = realCap;
            }
        }

        // The cap depends on the scene town center's level. The reduce percentage applies only
        // when the cap is exceeded; for example, 3000 at 0.33 gives 990, and a cap of 500 gives
        // about 0.505.
        curTotalCapacity = Mathf.CeilToInt(curTotalCapacity * robRatio);
        if (curTotalCapacity > totalRobMaxCount)
        {
            reRate = (float)totalRobMaxCount / (float)curTotalCapacity;
            reRate = reRate * reduceRatio / 100.0f;
        }
        reRate *= secondScale;
        return reRate;
    }

    /// <summary>
    /// Each collector's rob amount is its current capacity times 0.33 scaled by reduceRatio, the
    /// extra rate and the town limit, rounded up. The rob amount also picks the storage animation
    /// level.
    /// </summary>
    private void InitCollectors(List<ResourceCollector> collectors, int reduceRatio)
    {
        float Ratio = 0.33f;

        Ratio = Ratio * reduceRatio / 100.0f;

        float collectorExtraRate = CulRobCollectorExtraRate(collectors, Ratio, reduceRatio);

        float townLimitPercent = GetTownLimitPercent();
        foreach (ResourceCollector collector in collectors)
        {
            CollectorRobComponent component = collector.GetComponent<CollectorRobComponent>();
            if (component == null)
            {
                component = collector.gameObject.AddComponent<CollectorRobComponent>();
            }
            collector.robComponent = component;

            int capacity = Mathf.CeilToInt(collector.curCapacity * Ratio * collectorExtraRate * townLimitPercent);

            int totalCapacity = collector.totalCapacity;
            StorageAnim cptAnim = collector.anim as StorageAnim;

            // More than 20% of total capacity shows level 2, more than 10% shows level 1, and
            // anything else shows level 0; for example, 1500 of 10000 shows level 1.
            if (capacity > totalCapacity * 0.2f)
            {
                cptAnim.SetStorageLevel(2);
            }
            else if (capacity > totalCapacity * 0.1f)
            {
                cptAnim.SetStorageLevel(1);
            }
            else
            {
                cptAnim.SetStorageLevel(0);
            }

            component.Init(collector, capacity, collector.curCapacity);
        }
    }

    /// <summary>
    /// Sums the rob amounts of every component for the resource and skips buildings without one.
    /// Gold and food include the town center, storages and collectors, and any other resource
    /// counts only gem storages.
    /// </summary>
    private int GetRobResourceNum(Resource resource)
    {
        int robCount = 0;
        if (resource == Resource.RESOURCE_Gold)
        {
            if (townCenter.robComponent != null)
            {
                robCount += townCenter.robComponent.goldRobCount;
            }
            foreach (ResourceGarage garage in mGoldGarages)
            {
                if (garage.robComponent == null)
                {
                    continue;
                }
                robCount += garage.robComponent.robCount;
            }
            foreach (ResourceCollector collector in mGoldCollectors)
            {
                if (collector.robComponent == null)
                {
                    continue;
                }
                robCount += collector.robComponent.robCount;
            }
        }
        else if (resource == Resource.RESOURCE_Food)
        {
            if (townCenter.robComponent != null)
            {
                robCount += townCenter.robComponent.foodRobCount;
            }
            foreach (ResourceGarage garage in mFoodGarages)
            {
                if (garage.robComponent == null)
                {
                    continue;
                }
                robCount += garage.robComponent.robCount;
            }
            foreach (ResourceCollector collector in mFoodCollectors)
            {
                if (collector.robComponent == null)
                {
                    continue;
                }
                robCount += collector.robComponent.robCount;
            }
        }
        else
        {
            foreach (ResourceGarage garage in mGemGarages)
            {
                if (garage.robComponent == null)
                {
                    continue;
                }
                robCount += garage.robComponent.robCount;
            }
        }
        return robCount;
    }

    /// <summary>
    /// Lowers the alive count and checks for the end of the battle before any roster handling.
    /// Iron-trained units need nothing more, because FixedUpdate already removed them at
    /// deployment.
    /// </summary>
    internal void SoldierDead(int id, Army army = null)
    {
        --mAliveArmyCount;
        CheckAliveArmy();
        if (null == army)
            return;

        bool removeDead = army.TrainRes == Resource.RESOURCE_Iron ? true : false;
        if (removeDead)
        {
            
        }
        else if (!army.IsSuccor && Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField(cKeyRemovedArmy) > 0)
            WOECamera.instance.buildSceneManager.DestroyArmy(army.objectID);
    }

    /// <summary>
    /// Ends the battle once no troops remain to deploy and none are alive.
    /// </summary>
    private void CheckAliveArmy()
    {
        if (mTotalArmyCount <= 0 && mAliveArmyCount <= 0)
        {
            CocGameManager.instance.battleUI.OnBattleTimeout();
        }
    }

    /// <summary>
    /// Charges the match cost in gold, based on the attacker's town level, then fades out and sets
    /// FindNext to run when the fade ends. Without enough gold, it arms the gem exchange for the
    /// FindOpponent event instead.
    /// </summary>
    public override void FindOpponent()
    {
        CryptoIntVar matchCost = WOEUtility.GetMatchCost(mPlayerData.GetTownCenterLevel());

        if (WOECamera.instance.buildSceneManager.HasEnoughResource(Resource.RESOURCE_Gold, -(int)matchCost))
        {
            CryptoIntVar goldCost = WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Gold, (CryptoIntVar)(-(int)matchCost));
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                DalteRen.instance.FindOpponentCost(mPlayerData.GetTownCenterLevel(), (int)goldCost);
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = FindNext;
            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.FindOpponent, "FindOpponent", Resource.RESOURCE_Gold, (int)matchCost, null, false, null);

            Gof.Singleton<Sns.InstructionManager>.Instance.AddSearchInst(Resource.RESOURCE_Gold, (int)matchCost);
        }
        else
        {
            gemExchangeResDelegate = EventGemExchangeRes;
            mEventType = GemEventType.FindOpponent;
        }
    }

    /// <summary>
    /// If the player has enough gems, it swaps them for the resource and, for a FindOpponent
    /// exchange, calls FindOpponent again to pay the cost. Without enough gems it shows a tip. The
    /// gem prompt is closed in both cases.
    /// </summary>
    protected override void EventGemExchangeRes(Resource resource, CryptoIntVar gemNum, CryptoIntVar resourceNum)
    {
        if (mPlayerData.GetGem() >= (int)gemNum)
        {
            WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Diamond, (CryptoIntVar)(-(int)gemNum));
            CryptoIntVar realAdd = WOECamera.instance.buildSceneManager.ChangeResource(resource, resourceNum);

            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                DalteRen.instance.ShopGot(resource, (int)realAdd);

            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.BuyResource, "desc", "gem:" + gemNum + "," + resource.ToString() + ":" + resourceNum);

            switch (mEventType)
            {
                case GemEventType.FindOpponent:

                    StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.FindOpponent, resource, (int)resourceNum,
                        string.Empty, (int)gemNum, string.Empty);

                    Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.FindOpponent, (int)gemNum, WOEObjectID.ID_None, -1, resource, (int)resourceNum);

                    FindOpponent();
                    break;
            }
        }
        else
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_NOTENOUGHDIOMAND);
        }
        (CocGameManager.instance.gemPrompUI).OnClickClose();
    }

    /// <summary>
    /// Runs after creation. EmpireWar battles empty the defending troops of every empire castle.
    /// Hero dungeons place the hero and start wave 0 unless the challenge is extra, while other
    /// battles reset every dungeon castle to wave 0.
    /// </summary>
    public override void LateOnCreate()
    {
        base.LateOnCreate();

        // Clear troop defense
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar)
        {
            List<WOEObject> empireCastles = GetBuilding(WOEObjectID.BID_EmpireCastle);
            foreach (WOEObject o in empireCastles)
            {
                EmpireCastle ec = o as EmpireCastle;
                ec.militaryList.Clear();
            }
        }

        IxleRia.WoeLuaProxy.Instance.EnterBattleMode();

        if (mInHeroDungeon)
        {
            mCurWave = 0;
            AutoPutHeroDown();
            LoadDungeonCastles();
            if (SnsGameManager.instance.nChallengeCfg.is_extra <= 0)
            {
                SetDungeonWave(mCurWave);
            }
        }
        else
        {
            List<WOEObject> dungeonCastles = GetBuilding(WOEObjectID.BID_Dungeon_Castle);
            foreach (DalsaVan.DungeonCastle t in dungeonCastles)
            {
                t.SetWave(0);
            }
        }

    }

    /// <summary>
    /// Adds one SmallCastle entry only when none exists and the home empire castle holds troops,
    /// and marks an ally as available.
    /// </summary>
    public void RefillSmallCastle()
    {
        if (mDictMilitary.ContainsKey(WOEObjectID.BID_SmallCastle))
            return;
        if (WOECamera.instance.buildSceneManager.empireCastle.militaryList.Count != 0)
        {
            mDictMilitary.Add(WOEObjectID.BID_SmallCastle, (CryptoIntVar)1);
            mHasFriendAlied = true;
        }
    }

    public bool InHeroDungeon
    {
        get { return mInHeroDungeon; }
    }

    /// <summary>
    /// Only LocalBattle with a challenge config and a hero rally building qualifies. It selects the
    /// first military entry in the hero ID range, queues one deployment and sets the birth position
    /// to the rally's corner, converted from the building grid through world space to the avatar
    /// grid.
    /// </summary>
    public void AutoPutHeroDown()
    {
        SnsGameManager inst = SnsGameManager.instance;
        if (inst.battleType != SnsGameManager.BattleType.LocalBattle || inst.nChallengeCfg == null)
        {
            return;
        }


        List<WOEObject> rallys = GetBuilding(WOEObjectID.BID_Dungeon_HeroRally);
        if (rallys.Count <= 0)
            return;
        WOEBuilding rally = rallys[0] as WOEBuilding;
        if (null == rally) return;
        
        foreach (KeyValuePair<WOEObjectID, CryptoIntVar> pair in mDictMilitary)
        {
            if (pair.Key > WOEObjectID.HID_Begin && pair.Key < WOEObjectID.HID_End)
            {
                mCurArmyID = pair.Key;
                ++mCreateArmyCount;
                break;
            }
        }

        if (mCreateArmyCount > 0)
        {
            MapPos macroPos = WOEUtility.OneDimenToTwoDimen(rally.BuildingData.leftTopPos, ObjectType.OT_Building);
            Vector3 worldPos = WOEUtility.MapPosToWorldPos(macroPos, ObjectType.OT_Building);
            mBirthPos = WOEUtility.WorldPosToMapPos(worldPos, ObjectType.OT_Avatar);
        }
    }

    /// <summary>
    /// Collects the dungeon castles and sets the three-star destroy total to 100, replacing the sum
    /// computed in OnCreate.
    /// </summary>
    private void LoadDungeonCastles()
    {
        List<WOEObject> castles = GetBuilding(WOEObjectID.BID_Dungeon_Castle);
        mDungeonCastles = new List<DalsaVan.DungeonCastle>();
        for (int i = 0; i < castles.Count; ++i )
        {
            DalsaVan.DungeonCastle castle = castles[i] as DalsaVan.DungeonCastle;
            if (null != castle)
            {
                mDungeonCastles.Add(castle);
            }
        }

        mBuildingTotalDestoryRate = 100;
    }

    /// <summary>
    /// Moves every castle to the wave and reads the wave's star value from the first castle.
    /// </summary>
    private void SetDungeonWave( int wave )
    {
        mCurWave = wave;
        for( int i = 0; i < mDungeonCastles.Count; ++i )
        {
            mDungeonCastles[i].SetWave(mCurWave);
        }
        if( mDungeonCastles.Count > 0 )
        {
            mCurWaveStar = mDungeonCastles[0].GetWaveStar(mCurWave);
        }
    }

    /// <summary>
    /// Extra challenges end with three stars as soon as an enemy hero is destroyed. Other dungeons
    /// wait until no castle has units left for the current wave and no enemy is alive, then take
    /// that wave's star count. For example, 2 stars set the destroyed rate to 66 and schedule the
    /// next wave, 3 stars end the battle, and 0 stars leave the rate unchanged.
    /// </summary>
    public void UpdateWave()
    {
        if (!mInHeroDungeon)
            return;

        if (SnsGameManager.instance.nChallengeCfg.is_extra > 0)
        {
            if (IsEnemyHeroDead)
            {
                mBattleStar = 3;
                mDestroyedRate = mBuildingTotalDestoryRate;
                UpdateStarCount(mBattleStar);
                UpdateDamagePercent(overallDamageRatio);
                CocGameManager.instance.battleUI.OnBattleTimeout();
                RecoverHeroHp();
            }
            return;
        }

        int res = 0;
        for (int i = 0; i < mDungeonCastles.Count; ++i)
        {
            if (mDungeonCastles[i].HasArmy(mCurWave) > 0)
                return;
        }

        if (GetAliveEnemyArmy() > 0)
        {
            return;
        }

        if (mDungeonCastles.Count > 0)
        {
            res = mDungeonCastles[0].GetWaveStar(mCurWave);
        }

        mBattleStar = res;
        if( res == 1)
        {
            mDestroyedRate = 33;
        }
        else if( res == 2 )
        {
            mDestroyedRate = 66;
        }
        else if( res == 3 )
        {
            mDestroyedRate = mBuildingTotalDestoryRate;
        }

        UpdateStarCount(res);
        UpdateDamagePercent(overallDamageRatio);

        if (res < 3)
        {
            StartCoroutine(SetNextWaveAynsc(5.0f));
        }
        else
        {
            RecoverHeroHp();
            CocGameManager.instance.battleUI.OnBattleTimeout();
        }
    }

    /// <summary>
    /// Sets the recovery end time of every deployed hero to the current server time.
    /// </summary>
    private void RecoverHeroHp()
    {
        foreach (KeyValuePair<int, WOEObject> pair in mDictArmy)
        {
            if (pair.Value is Hero)
            {
                (pair.Value as Hero).heroData.recoverEndTime = (CryptoIntVar)DalteRen.instance.GetIntServerTime();
            }
        }
    }

    /// <summary>
    /// Idles support units, waits for the delay, advances the wave, then waits another 0.5 s before
    /// returning them to AI, so they do not act while the new wave appears.
    /// </summary>
    private IEnumerator SetNextWaveAynsc(float delay)
    {
        UpdateSupportIdle();
        yield return new WaitForSeconds(delay);
        mCurWave++;
        SetDungeonWave(mCurWave);
        yield return new WaitForSeconds(0.5f);
        UpdateSupportAI();
    }

    /// <summary>
    /// Counts real enemy units not in STATE_Destroy; units in STATE_ReplayDestroy still count as
    /// alive here.
    /// </summary>
    public int GetAliveEnemyArmy()
    {
        int aliveCount = 0;
        WorseDictionary<int, WOEObject> dict = RealEnemyArmyDict;
        foreach (WOEObject obj in dict.Values)
        {
            if (obj.State != WOEStateID.STATE_Destroy)
                aliveCount++;
        }
        return aliveCount;
    }

    /// <summary>
    /// Sets every living non-hero unit to idle, re-sends the enter message so the new state takes
    /// effect, and turns off its walk animation.
    /// </summary>
    public void UpdateSupportIdle()
    {
        foreach (WOEObject obj in mDictArmy.Values)
        {
            if (obj is Hero)
                continue;
            if (obj.State == WOEStateID.STATE_Destroy || obj.State == WOEStateID.STATE_ReplayDestroy)
                continue;
            obj.State = WOEStateID.STATE_Idle;
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID);
            AnimControl anim = (obj as Army).anim;
            if (null != anim)
            {
                anim.ActionChange(AnimationType.Walk, false);
            }
        }
    }

    /// <summary>
    /// Puts every living non-hero unit into STATE_Gobal and re-sends the enter message.
    /// </summary>
    public void UpdateSupportAI()
    {
        foreach (WOEObject obj in mDictArmy.Values)
        {
            if (obj is Hero)
                continue;
            if (obj.State == WOEStateID.STATE_Destroy || obj.State == WOEStateID.STATE_ReplayDestroy)
                continue;
            obj.State = WOEStateID.STATE_Gobal;
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID);
        }
    }

    /// <summary>
    /// True as soon as any enemy hero is destroyed or replay-destroyed, and false when there is no
    /// enemy hero.
    /// </summary>
    private bool IsEnemyHeroDead
    {
        get
        {
            foreach (WOEObject obj in mDictEnemyArmy.Values)
            {
                if (obj is Hero)
                {
                    if (obj.State == WOEStateID.STATE_Destroy || obj.State == WOEStateID.STATE_ReplayDestroy)
                        return true;
                }
            }
            return false;
        }
    }
}
