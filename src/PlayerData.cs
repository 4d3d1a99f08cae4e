/*
 * One player's state: the account and server it plays on, its resources and their caps, exp,
 * achieve points, soldier and magic levels, heroes, guild, vip and castle reinforcements.
 * PlayerManager keeps two of them, the player and the opponent of the moment.
 *
 * Init* takes a value from the server and only marks it for the screen (the *UI flags). Set* and
 * Add* change a value on this side and also raise its NeedUpdate* flag, which SetRoleVatEvent and
 * CmdCallEvent read to send the value up and then clear. Gems travel as a sum of local changes
 * (GetAddGem); after sending it SetCheckGem records the count the answer must not fall below.
 */
using System.Collections;
using System.Collections.Generic;
using Conf;

public class PlayerData
{
    // the soldiers whose levels travel in solider_levels: ids 202 to 212
    public const int SoliderTypeCount = 11;

    #region account
    public string GUID = "-1";
    public string DT_ID = string.Empty;
    public string SNS_ID = string.Empty;
    public string USER_NAME = string.Empty;
    public string PASSWORD = string.Empty;
    public string B_Email = string.Empty;
    public int SITE_ID;
    public int SERVER_ID;
    public string SERVER_NAME = string.Empty;
    public int UnlockWorldLevel;
    public int UnlockWorldWarLevel;
    public string roleName = string.Empty;
    public int groupId;
    #endregion

    #region profile
    public int avatar;
    public int avatar_frame;
    public int avatar_title;
    public string str_avatar_title = string.Empty;
    public bool NeedUpdatePlayerAvatarIcon = false;
    public bool NeedUpdatePlayerAvatarFrame = false;
    public bool NeedUpdatePlayerAvataTitle = false;
    #endregion

    public GuildInfoData GuildInfo = new GuildInfoData();
    public Dictionary<WOEObjectID, HeroData> heroDict = new Dictionary<WOEObjectID, HeroData>();
    public VipData vip;
    public BagItemData itemData;
    public Hashtable BuildData;
    public List<int> deleteBuildingList = new List<int>();
    public PlayerCastleArmy reinforcements = new PlayerCastleArmy();
    public SearchOpponentV2 SerOpponentV2 = new SearchOpponentV2();
    public List<ArmyLevel> MagicLevels = new List<ArmyLevel>();

    public int EmpireChallengeCount;
    public int EmpireChallengeCooldown;
    public int EmpireChallengeStars;
    public int EmpireChallengeUpdateTimestamp;

    public int productGold;
    public int productOil;
    public ServerResData robRatio;
    public float HeroProduction = 1f;
    public int hut_price = -1;
    public int FreeHorn;
    public int FreeRecruitNumber;
    public int FreeAskNumber;
    public float ExpBK;

    #region flags for the server
    public bool NeedUpdateNickName = false;
    public bool NeedUpdateGem = false;
    public bool NeedUpdateGold = false;
    public bool NeedUpdateFood = false;
    public bool NeedUpdateIron = false;
    public bool NeedUpdateExp = false;
    public bool NeedUpdateAcheivePoint = false;
    public bool NeedUpdateWAcheivePoint = false;
    public bool NeedUpdateWarPoints = false;
    public bool NeedUpdateCastleStatus = false;
    public bool NeedUpdateSoldierLevel = false;
    public bool NeedUpdateNatureUpdateTime = false;
    public bool NeedUpdateTownCenterLevel = false;
    public bool NeedUpdateTutorial = false;
    public bool NeedUpdateVaultCapacity = false;
    public bool NeedUpdateArchLevel = false;
    public bool NeedUpdateHeroExtraHp = false;
    public bool NeedUpdateShieldEndTime = false;
    public bool WaitUpdateShieldEndTimeUI = false;
    #endregion

    #region flags for the screen
    public bool NeedUpdateNickNameUI = false;
    public bool NeedUpdateGemUI = false;
    public bool NeedUpdateGoldUI = false;
    public bool NeedUpdateFoodUI = false;
    public bool NeedUpdateIronUI = false;
    public bool NeedUpdateGoldMaxUI = false;
    public bool NeedUpdateFoodMaxUI = false;
    public bool NeedUpdateIronMaxUI = false;
    public bool NeedUpdateExpUI = false;
    public bool NeedUpdateAcheivePointUI = false;
    public bool NeedUpdateWAcheivePointUI = false;
    public bool NeedUpdateWLevelUI = false;
    #endregion

    string mNickName = string.Empty;
    CryptoIntVar mGem = 0;
    CryptoIntVar mAddGem = 0;
    CryptoIntVar mCheckGem = 0;
    CryptoIntVar mChangeToGem = 0;
    CryptoIntVar mGold = 0;
    CryptoIntVar mFood = 0;
    CryptoIntVar mIron = 0;
    CryptoIntVar mGoldMax = 0;
    CryptoIntVar mFoodMax = 0;
    CryptoIntVar mIronMax = 0;
    CryptoIntVar mOldGold = 0;
    CryptoIntVar mOldFood = 0;
    CryptoIntVar mOldIron = 0;
    CryptoIntVar mExp = 0;
    int mLevel = 1;
    CryptoIntVar mAcheivePoint = 0;
    CryptoIntVar mBattleAcheivePoint = 0;
    CryptoIntVar mWAcheivePoint = 0;
    CryptoIntVar mBattleWAcheivePoint = 0;
    CryptoIntVar mWarPoints = 0;
    int mWLevel = -1;
    CryptoIntVar mVaultCapacity = 0;
    int mArchLevel;
    int mTownCenterLevel;
    int mTutorial = -1;
    int mCastleStatus;
    int mShieldTime;
    double mNatureTime;
    int mHeroExtraHp;
    Dictionary<WOEObjectID, int> mSoldierLevels = new Dictionary<WOEObjectID, int>();

    #region nickname
    public string GetNickName()
    {
        return mNickName;
    }

    public void InitNickName(string name)
    {
        mNickName = name;
        NeedUpdateNickNameUI = true;
    }

    public void SetNickName(string name)
    {
        InitNickName(name);
        NeedUpdateNickName = true;
    }
    #endregion

    #region gem
    public int GetGem()
    {
        return mGem;
    }

    public void InitGem(int gem)
    {
        mGem = gem;
        NeedUpdateGemUI = true;
    }

    public void AddGem(int gem)
    {
        mGem = mGem + gem;
        mAddGem = mAddGem + gem;
        NeedUpdateGem = true;
        NeedUpdateGemUI = true;
    }

    public int GetAddGem()
    {
        return mAddGem;
    }

    public void ClearAddGem()
    {
        mAddGem = 0;
    }

    // The sum of changes has gone up: the answer must show at least the count held now.
    public void SetCheckGem()
    {
        mCheckGem = mGem;
        mAddGem = 0;
    }

    public int GetCheckGem()
    {
        return mCheckGem;
    }

    public void SetChangeToGem(int gem)
    {
        mChangeToGem = gem;
    }

    public int GetChangeToGem()
    {
        return mChangeToGem;
    }
    #endregion

    #region gold, food, iron
    public int GetGold()
    {
        return mGold;
    }

    public void InitGold(int gold)
    {
        mGold = gold;
        NeedUpdateGoldUI = true;
        NeedUpdateGoldMaxUI = true;
    }

    public void SetGold(int gold)
    {
        mOldGold = mGold;
        InitGold(gold);
        NeedUpdateGold = true;
    }

    public void AddGold(int gold)
    {
        SetGold(mGold + gold);
    }

    public void ClearOldGold()
    {
        mOldGold = 0;
    }

    public int GetGoldMax()
    {
        return mGoldMax;
    }

    public void InitGoldMax(int max)
    {
        mGoldMax = max;
        NeedUpdateGoldMaxUI = true;
    }

    public int GetFood()
    {
        return mFood;
    }

    public void InitFood(int food)
    {
        mFood = food;
        NeedUpdateFoodUI = true;
        NeedUpdateFoodMaxUI = true;
    }

    public void SetFood(int food)
    {
        mOldFood = mFood;
        InitFood(food);
        NeedUpdateFood = true;
    }

    public void AddFood(int food)
    {
        SetFood(mFood + food);
    }

    public void ClearOldFood()
    {
        mOldFood = 0;
    }

    public int GetFoodMax()
    {
        return mFoodMax;
    }

    public void InitFoodMax(int max)
    {
        mFoodMax = max;
        NeedUpdateFoodMaxUI = true;
    }

    public int GetIron()
    {
        return mIron;
    }

    public void InitIron(int iron)
    {
        mIron = iron;
        NeedUpdateIronUI = true;
        NeedUpdateIronMaxUI = true;
    }

    public void SetIron(int iron)
    {
        mOldIron = mIron;
        InitIron(iron);
        NeedUpdateIron = true;
    }

    public void AddIron(int iron)
    {
        SetIron(mIron + iron);
    }

    public void ClearOldIron()
    {
        mOldIron = 0;
    }

    public int GetIronMax()
    {
        return mIronMax;
    }

    public void InitIronMax(int max)
    {
        mIronMax = max;
        NeedUpdateIronMaxUI = true;
    }

    // Takes the counts an answer gives as they are.
    public void SyncServerData(ServerResData res)
    {
        if (res == null)
            return;
        InitGem(res.gem);
        InitGold(res.gold);
        InitFood(res.oil);
        InitIron(res.iron);
    }

    // Takes the counts an answer gives and, for the player at home, refills the storages with them.
    public void ChangeResByServerData(ServerResData res)
    {
        if (res == null)
            return;
        SyncServerData(res);

        if (WOECamera.instance != null && this == PlayerManager.instance.Player
            && WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            BuildSceneManager mgr = WOECamera.instance.buildSceneManager;
            mgr.AssignResourceToStorages(Resource.RESOURCE_Gold, GetGold(), true);
            mgr.AssignResourceToStorages(Resource.RESOURCE_Food, GetFood(), true);
            mgr.AssignResourceToStorages(Resource.RESOURCE_Iron, GetIron(), true);
        }
    }
    #endregion

    #region vault
    public int GetVaultCapacity()
    {
        return mVaultCapacity;
    }

    public void InitVaultCapacity(int capacity)
    {
        mVaultCapacity = capacity;
    }

    public void SetVaultCapacity(int capacity)
    {
        mVaultCapacity = capacity;
        NeedUpdateVaultCapacity = true;
    }

    public void AddVaultCapacity(int capacity)
    {
        SetVaultCapacity(mVaultCapacity + capacity);
    }
    #endregion

    #region exp and level
    public int GetExp()
    {
        return mExp;
    }

    public void InitExp(int exp)
    {
        mExp = exp;
        NeedUpdateExpUI = true;
    }

    // The exp is what the towers of the village are worth; the rise goes to ExpBK for the bar.
    public void UpdateExp()
    {
        if (WOECamera.instance == null)
            return;
        SceneManager mgr = (this == PlayerManager.instance.Player) ? WOECamera.instance.buildSceneManager : WOECamera.instance.activeSceneManager;
        if (mgr == null)
            return;

        float value = 0;
        foreach (WOEBuilding building in mgr.GetBuildingList())
        {
            if (building.level > 0)
                value += ArmoyTalentAssets.Instance.GetTowerValue(building.objectID, building.level);
        }

        int exp = (int)value;
        if (exp == mExp)
            return;
        if (exp > mExp)
            ExpBK += exp - mExp;
        mExp = exp;
        NeedUpdateExp = true;
        NeedUpdateExpUI = true;
    }

    public int GetLevel()
    {
        return mLevel;
    }

    public void InitLevel()
    {
        mLevel = WOEUtility.PlayerExp2Level(GetExp());
    }
    #endregion

    #region achieve points
    public int GetAcheivePoint()
    {
        return mAcheivePoint;
    }

    public void InitAcheivePoint(int point)
    {
        mAcheivePoint = point;
        NeedUpdateAcheivePointUI = true;
    }

    // Called as a battle starts: the battle's result is counted from here.
    public void InitBattleAcheivePoint()
    {
        mBattleAcheivePoint = mAcheivePoint;
    }

    public void SetBattleAcheivePoint(int point)
    {
        mAcheivePoint = System.Math.Max(0, mBattleAcheivePoint + point);
        NeedUpdateAcheivePoint = true;
        NeedUpdateAcheivePointUI = true;
    }

    public int GetWAcheivePoint()
    {
        return mWAcheivePoint;
    }

    public void InitWAcheivePoint(int point)
    {
        mWAcheivePoint = point;
        NeedUpdateWAcheivePointUI = true;
    }

    public void InitWorldBattleAcheivePoint()
    {
        mBattleAcheivePoint = mAcheivePoint;
        mBattleWAcheivePoint = mWAcheivePoint;
    }

    public void SetWorldBattleAcheivePoint(int point, int worldPoint)
    {
        SetBattleAcheivePoint(point);
        mWAcheivePoint = System.Math.Max(0, mBattleWAcheivePoint + worldPoint);
        NeedUpdateWAcheivePoint = true;
        NeedUpdateWAcheivePointUI = true;
    }

    public int GetWarPoints()
    {
        return mWarPoints;
    }

    public void InitWarPoints(int point)
    {
        mWarPoints = point;
    }

    public void AddWarPoints(int point)
    {
        mWarPoints = mWarPoints + point;
        NeedUpdateWarPoints = true;
    }

    public int GetWLevel()
    {
        return mWLevel;
    }

    public void InitWLevel(int level)
    {
        mWLevel = level;
        NeedUpdateWLevelUI = true;
    }
    #endregion

    #region buildings, tutorial, shield
    public int GetTownCenterLevel()
    {
        return mTownCenterLevel;
    }

    public void InitTownCenterLevel(int level)
    {
        mTownCenterLevel = level;
    }

    public void SetTownCenterLevel(int level)
    {
        mTownCenterLevel = level;
        NeedUpdateTownCenterLevel = true;
    }

    public int GetArchLevel()
    {
        return mArchLevel;
    }

    public void InitArchLevel(int level)
    {
        mArchLevel = level;
    }

    public int GetCastleStatus()
    {
        return mCastleStatus;
    }

    // -1 once the tutorial is done, else the step reached
    public int GetTutorial()
    {
        return mTutorial;
    }

    public void InitTutorial(int step)
    {
        mTutorial = step;
    }

    public void SetTutorial(int step)
    {
        mTutorial = step;
        NeedUpdateTutorial = true;
    }

    public double GetNatureTime()
    {
        return mNatureTime;
    }

    public void InitNatureTime(double time)
    {
        mNatureTime = time;
    }

    public void SetNatureTime(double time)
    {
        mNatureTime = time;
        NeedUpdateNatureUpdateTime = true;
    }

    // The shield's end as the server time; 0 when no shield holds.
    public int GetShieldTime()
    {
        if (DalteRen.instance != null && mShieldTime <= DalteRen.instance.GetServerTime())
            return 0;
        return mShieldTime;
    }

    // The end of the last shield, past or not.
    public int GetRealShieldTime()
    {
        return mShieldTime;
    }

    public void InitShieldTime(int time)
    {
        mShieldTime = time;
    }

    public void SetShieldTime(int time)
    {
        mShieldTime = time;
        NeedUpdateShieldEndTime = true;
        WaitUpdateShieldEndTimeUI = true;
    }
    #endregion

    #region soldiers and magic
    static bool IsMagic(WOEObjectID id)
    {
        return (int)id > (int)WOEObjectID.TMID_Begin && (int)id < (int)WOEObjectID.TMID_End;
    }

    public int GetSoldierLevel(WOEObjectID id)
    {
        if (IsMagic(id))
        {
            foreach (ArmyLevel magic in MagicLevels)
            {
                if (magic.avatar_id == (int)id)
                    return magic.level;
            }
            return 1;
        }

        int level;
        if (mSoldierLevels.TryGetValue(id, out level))
            return level;
        return 1;
    }

    public void InitSoldierLevel(WOEObjectID id, int level)
    {
        if (IsMagic(id))
        {
            foreach (ArmyLevel magic in MagicLevels)
            {
                if (magic.avatar_id == (int)id)
                {
                    magic.level = level;
                    return;
                }
            }
            ArmyLevel added = new ArmyLevel();
            added.avatar_id = (int)id;
            added.level = level;
            MagicLevels.Add(added);
            return;
        }
        mSoldierLevels[id] = level;
    }

    public int AddSoldierLevel(WOEObjectID id, int add)
    {
        int level = GetSoldierLevel(id) + add;
        InitSoldierLevel(id, level);
        NeedUpdateSoldierLevel = true;
        return level;
    }

    public void InitMagicLevels(List<ArmyLevel> levels)
    {
        MagicLevels = levels != null ? levels : new List<ArmyLevel>();
    }
    #endregion

    #region heroes
    public void AddHero(HeroData hero)
    {
        heroDict[(WOEObjectID)hero.objectID] = hero;
    }

    public bool HasAnyHeroExistExtraSlot
    {
        get
        {
            foreach (HeroData hero in heroDict.Values)
            {
                if (hero.extra_slot > 0)
                    return true;
            }
            return false;
        }
    }

    public void SetInHeroDungeon(bool inDungeon)
    {
        foreach (HeroData hero in heroDict.Values)
        {
            hero.InHeroDungeon = inDungeon;
        }
    }

    public int GetHeroExtraHp()
    {
        return mHeroExtraHp;
    }

    public void InitHeroExtraHp(int hp)
    {
        mHeroExtraHp = hp;
    }
    #endregion
}
