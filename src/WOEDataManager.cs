/*
 * Converts a scene's buildings to and from JSON-style Hashtables and drives level loading from
 * saved maps or a server challenge config. Saving goes through ScriptToData, which gathers
 * building data from a scene manager into the shared mBuildingData list, then MakeJsonData, which
 * turns each entry into a Hashtable through DataToJson under a "map" key. Loading goes the other
 * way: CreateBuildingData turns each "map" entry into typed data through JsonToData, orders and
 * filters it in mBuildingData, and hands it to the active scene manager's OnCreate and
 * LateOnCreate. InitData must run before either path, since it creates mBuildingData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Conf;
using static SetAndDeleteBuildDatas;

public class WOEDataManager : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by InitData from CocGameManager.instance.
    /// </summary>
    private CocGameManager ptrGameManager = null;

    /// <summary>
    /// Scratch list shared by saving and loading; ScriptToData and CreateBuildingData both clear it
    /// before filling, so it only reflects the most recent call.
    /// </summary>
    private List<ObjectData> mBuildingData = null;

    private static WOEDataManager _instance = null;
    /// <summary>
    /// Returns whatever the first awakened component stored; before any Awake it is null, since the
    /// empty check changes nothing.
    /// </summary>
    public static WOEDataManager instance
    {
        get
        {
            if (null == _instance)
            {
            }

            return _instance;
        }
    }

    //生命周期
    void Awake()
    {
        // Only the first component to wake becomes the instance; later ones leave it unchanged but
        // stay alive.
        if (null != _instance)
        {
            return;
        }

        _instance = this;
    }

    /// <summary>
    /// Safe to call repeatedly; each entry point that touches mBuildingData calls it first because
    /// the list starts out null.
    /// </summary>
    public void InitData()
    {
        if (ptrGameManager == null)
        {
            ptrGameManager = CocGameManager.instance;
        }

        if (mBuildingData == null)
        {
            mBuildingData = new List<ObjectData>();
        }
    }

    /// <summary>
    /// Fills mBuildingData with the buildings to save. With NeedUpdateAll every building is taken.
    /// Otherwise only those flagged Dirty are taken, and their flag is cleared as they are
    /// collected, so a second partial save right after collects nothing.
    /// </summary>
    private void ScriptToData(bool NeedUpdateAll, bool isPlayer)
    {
        bool needUpdate = false;
        mBuildingData.Clear();

        List<WOEBuilding> buildingList;
        // The player's own base is read from buildSceneManager; any other base is read from
        // activeSceneManager.
        if (isPlayer) buildingList = WOECamera.instance.buildSceneManager.GetBuildingList();
        else buildingList = WOECamera.instance.activeSceneManager.GetBuildingList();
        for (int i = 0; i < buildingList.Count; i++)
        {
            WOEBuilding building = buildingList[i];
            // needUpdate is reassigned on every branch, so no value carries over from one building
            // to the next.
            if (NeedUpdateAll)
            {
                needUpdate = true;
            }
            else
            {
                if (building.Dirty)
                {
                    needUpdate = true;
                    building.Dirty = false;
                }
                else
                {
                    needUpdate = false;
                }
            }

            if (needUpdate)
            {
                BuildingData buildingData = building.BuildingData;
                mBuildingData.Add(buildingData);
            }
        }
    }

    /// <summary>
    /// Returns null when nothing was collected, e.g. a partial save where no building is dirty.
    /// Otherwise it returns a table whose "map" key holds one Hashtable per building.
    /// </summary>
    public Hashtable SaveToString(bool needAllUpdate ,bool isPlayer)
    {
        Hashtable baseData = MakeJsonData(needAllUpdate, isPlayer);

        return baseData;
    }

    public bool SaveLevelLocal(string mapId)
    {
        // Always a full save of the player's base, so a base with no buildings returns false here.
        Hashtable baseData = MakeJsonData(true, true);
        if (baseData == null)
            return false;

        // Hashtable.Add throws on an existing key; only "map" is present at this point, so
        // "MapName" is new.
        baseData.Add(@"MapName", PlayerManager.instance.Player.GetNickName());
        string jsonString = NSSnsProxy.Instance.jsonEncode(baseData);
        // Returns false if the map id has no entry in LevelSaveData, since SaveToFile only updates
        // maps that already exist.
        return SaveToFile(mapId, jsonString);
    }

    private Hashtable MakeJsonData(bool needAllUpdate, bool isPlayer)
    {
        Hashtable baseData = new Hashtable();
        // InitData must come before ScriptToData, because ScriptToData clears mBuildingData, which
        // is null until InitData runs.
        InitData();
        ScriptToData(needAllUpdate, isPlayer);
        // An empty collection yields null rather than an empty "map" list, so callers must check
        // for it.
        if (mBuildingData.Count < 1)
            return null;

        StableBuildsConf stableConf = null;
        ArrayList mapData = new ArrayList();
        for (int i = 0; i < mBuildingData.Count; ++ i)
        {
            // The as-cast skips entries that are not BuildingData, so those never reach the
            // output.
            BuildingData build = mBuildingData[i] as BuildingData;
            if (build == null)
                continue;

            // For another player's scene, buildings that StableBuildsConf marks as stable are left
            // out. The config is fetched once, on the first entry that needs it.
            if (!isPlayer)
            {
                if (stableConf == null)
                    stableConf = BaseConf<GameplayConfManager>.Instance.GetConfig<StableBuildsConf>();

                WOEObjectID id = (WOEObjectID)build.objectID;
                if (stableConf.IsStable(id))
                    continue;
            }

            mapData.Add(DataToJson(build));
        }

        baseData[@"map"] = mapData;

        return baseData;
    }

    /// <summary>
    /// When a server challenge config is present, it takes precedence and the local challenge's
    /// rewards are not applied.
    /// </summary>
    public void SetupLocalLevel()
    {
        if (SnsGameManager.instance.nChallengeCfg != null)
        {
            SetupServerSingleMap();
            return;
        }

        PlayerData OpData = PlayerManager.instance.Opponent;
        LevelSaveData.Reward[] rewards = SnsGameManager.instance.challenge.m_Rewards;
        // All four resources are zeroed first, so a resource with no reward entry ends at 0
        // instead of keeping an earlier opponent's value.
        OpData.InitGem(0);
        OpData.InitFood(0);
        OpData.InitGold(0);
        OpData.InitIron(0);
        if (rewards != null)
        {
            foreach (LevelSaveData.Reward reward in rewards)
            {
                switch (reward.m_Res)
                {
                    // Diamonds also clear added gems before the value is set. Rewards of other
                    // resource types match no case and are ignored, and if a type appears twice
                    // the later entry is applied last.
                    case Resource.RESOURCE_Diamond:
                        OpData.ClearAddGem();
                        OpData.InitGem((int)reward.m_Value);
                        break;
                    case Resource.RESOURCE_Food:
                        OpData.InitFood((int)reward.m_Value);
                        break;
                    case Resource.RESOURCE_Gold:
                        OpData.InitGold((int)reward.m_Value);
                        break;
                    case Resource.RESOURCE_Iron:
                        OpData.InitIron((int)reward.m_Value);
                        break;
                }
            }          
        }

        LoadLevelMap(SnsGameManager.instance.challenge.m_MapId);
    }

    /// <summary>
    /// Throws when the map id is unknown rather than loading an empty base.
    /// </summary>
    public void LoadLevelMap(string mapId)
    {
        InitData();

        LevelSaveData.Map mapData = LevelSaveData.Instance.FindMap(mapId);
        if (mapData == null)
        {
            throw new Exception(string.Format("Cannot find map({0})", mapId));
        }

        string sBuildDatas = mapData.m_Data;

        // The decoded result is as-cast, so JSON that is not an object becomes null, and
        // CreateBuildingData then creates an empty scene.
        Hashtable hs = NSSnsProxy.Instance.jsonDecode(sBuildDatas) as Hashtable;
        string mapName = string.Empty;
        // The display name is looked up by key; e.g. map id "12" reads "MapName_12".
        mapName = LangMappingKeys.GetString("MapName_"+mapId);
        // In edit mode the name goes to the player; otherwise it goes to the opponent.
        if (DalteRen.instance.isEditMode)
        {
            PlayerManager.instance.Player.SetNickName(mapName);
        }
        else
        {
            PlayerManager.instance.Opponent.SetNickName(mapName);
        }

        CreateBuildingData(hs);
    }

    /// <summary>
    /// Entry point for a table that is already decoded; it skips the LevelSaveData lookup and the
    /// naming done by LoadLevelMap.
    /// </summary>
    public void LoadFromString(Hashtable str)
    {
        InitData();
        CreateBuildingData(str);
    }

    /// <summary>
    /// Sorts the caller's list in place with ComparerBuildData and creates it as given, without the
    /// filtering, grouping and hut check that the Hashtable overload applies.
    /// </summary>
    public void CreateBuildingData(List<ObjectData> blds)
    {
        blds.Sort(ComparerBuildData);

        InitData();

        WOECamera.instance.activeSceneManager.OnCreate(blds);
        WOECamera.instance.activeSceneManager.LateOnCreate();
    }

    /// <summary>
    /// Builds the active scene from a decoded {"map": [...]} table. Entries with objectID 7 go to
    /// the front, each new one before the earlier ones, followed by the other entries in read
    /// order, then those with objectID 1, then townHallData last. For ids 3, 7, 1, 11, 7 the order
    /// becomes 7 (second), 7 (first), 3, 1, 11.
    /// </summary>
    private void CreateBuildingData(Hashtable str)
    {
        Hashtable baseData = str;
        // A null table still calls OnCreate with an empty list but skips LateOnCreate; a table
        // without "map" creates nothing at all.
        if (baseData == null)
        {
            WOECamera.instance.activeSceneManager.OnCreate(new List<ObjectData>());
            return;
        }

        if (baseData.ContainsKey("map"))
        {
            ArrayList listMap = baseData["map"] as ArrayList;
            mBuildingData.Clear();

            List<ObjectData> ammoData = new List<ObjectData>();
            ammoData.Clear();
            ObjectData townHallData = null;

            for (int i = 0; i < listMap.Count; i++)
            {
                // Entries without build_type come back null and are dropped.
                ObjectData obj = JsonToData(listMap[i] as Hashtable);
                if (obj == null)
                {
                    continue;
                }

                // In a HighLimitSceneManger scene against an opponent whose groupId is above 100,
                // entries with objectID 25, or from 500 to 554 inclusive, are dropped.
                if(WOECamera.instance.activeSceneManager is HighLimitSceneManger)
                {
                    PlayerData op = PlayerManager.instance.Opponent;
                    if(op != null && op.groupId > 100 ) 
                    {
                        if (obj.objectID >= 500 && obj.objectID <= 554)
                        {
                            continue;
                        }

                        if (obj.objectID == 25)
                        {
                            continue;
                        }
                    }
                }

                if (obj.objectID == 1)
                {
                    ammoData.Add(obj);
                }
                else if (obj.objectID == 11)
                {
                    // Only the last entry with objectID 11 is kept; any earlier one is overwritten
                    // and never created.
                    townHallData = obj;
                }
                else if(obj.objectID == 7)
                {
                    mBuildingData.Insert(0, obj);
                }
                else
                {
                    mBuildingData.Add(obj);
                }
            }

            mBuildingData.AddRange(ammoData);
            if (townHallData != null)
            {
                mBuildingData.Add(townHallData);
            }

            // Runs before OnCreate, so duplicate upgradeBuildingID values on the objectID 1
            // entries are already reset when the scene is built.
            FreeSameWorkerFromBuilding(ammoData);

            WOECamera.instance.activeSceneManager.OnCreate(mBuildingData);
            WOECamera.instance.activeSceneManager.LateOnCreate();
        }
    }

    /// <summary>
    /// Only overwrites the data of a map that already exists, then persists all saved maps; an
    /// unknown id returns false and nothing is written.
    /// </summary>
    private bool SaveToFile(string mapId, string mapData)
    {
        LevelSaveData.Map map = LevelSaveData.Instance.FindMap(mapId);
        if (map != null)
        {
            map.m_Id = mapId;
            map.m_Data = mapData;
            LevelSaveData.Save();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the fields shared by all objects, plus status and update_end_time for BuildingData,
    /// then the fields of the first matching subtype; because of the else-if chain, only one
    /// subtype block runs. The keys match those JsonToData reads back, spellings such as
    /// "solider_list" included.
    /// </summary>
    private Hashtable DataToJson(ObjectData buildData)
    {
        Hashtable hBuildData = new Hashtable();
        hBuildData[@"build_id"] = buildData.uniqueID;
        hBuildData[@"build_type"] = buildData.objectID;
        hBuildData[@"position"] = buildData.leftTopPos;
        // Levels and timestamps are cast to int before they are stored.
        hBuildData[@"level"] = (int)buildData.level;
        if (buildData is BuildingData)
        {
            hBuildData[@"status"] = (buildData as BuildingData).buildingState;
            hBuildData[@"update_end_time"] = (int)(buildData as BuildingData).updateEndTime;
        }

        if (buildData is ResourceCollectorData)
        {
            hBuildData[@"last_clear_time"] = (int)(buildData as ResourceCollectorData).lastClearTime;
            hBuildData[@"plundered_num"] = (int)(buildData as ResourceCollectorData).plunderedResourceNum;
        }
        else if (buildData is BarracksData)
        {
            hBuildData[@"train_start_time"] = (int)(buildData as BarracksData).trainStartTime;

            ArrayList listTranList = new ArrayList();
            // Each army becomes an {avatar_id, level, num} table; the camp and castle lists below
            // use the same shape.
            foreach (ArmyData army in (buildData as BarracksData).trainList)
            {
                Hashtable hArmy = new Hashtable();
                hArmy[@"avatar_id"] = army.avatar_id;
                hArmy[@"level"] = (int)army.level;
                hArmy[@"num"] = army.num;

                listTranList.Add(hArmy);
            }

            hBuildData[@"train_list"] = listTranList;
            hBuildData[@"is_buffered"] = (buildData as BarracksData).buffered;
        }
        else if (buildData is MilitaryCampData)
        {
            ArrayList listMilitaryList = new ArrayList();
            foreach (ArmyData army in (buildData as MilitaryCampData).militaryList)
            {
                Hashtable hArmy = new Hashtable();
                hArmy[@"avatar_id"] = army.avatar_id;
                hArmy[@"level"] = (int)army.level;
                hArmy[@"num"] = army.num;

                listMilitaryList.Add(hArmy);
            }

            hBuildData[@"military_list"] = listMilitaryList;
        }
        else if (buildData is GuildCastleData)
        {
            ArrayList listMilitaryList = new ArrayList();
            foreach (ArmyData army in (buildData as GuildCastleData).dungeonMilitaries)
            {
                Hashtable hArmy = new Hashtable();
                hArmy[@"avatar_id"] = army.avatar_id;
                hArmy[@"level"] = (int)army.level;
                hArmy[@"num"] = army.num;

                listMilitaryList.Add(hArmy);
            }
            hBuildData[@"solider_list"] = listMilitaryList;
            hBuildData[@"total_vol"] = (int)(buildData as GuildCastleData).totalStorage;
            hBuildData[@"last_request_time"] = (int)(buildData as GuildCastleData).lastRequestTime;
            // Stored as 1 or 0; JsonToData reads any nonzero value back as true.
            if ((buildData as GuildCastleData).isComplete)
            {
                hBuildData[@"is_complete"] = 1;
            }
            else
            {
                hBuildData[@"is_complete"] = 0;
            }
        }
        else if(buildData is LaboratoryData)
        {
            hBuildData[@"is_research"] = (buildData as LaboratoryData).isResearch;
            hBuildData[@"research_id"] = (buildData as LaboratoryData).researchID;
            hBuildData[@"research_end_time"] = (int)(buildData as LaboratoryData).researchEndTime;

        }
        else if(buildData is HutData)
        {
            hBuildData[@"upgrade_building_id"] = (buildData as HutData).upgradeBuildingID;
        }
        else if(buildData is TrapTimeData)
        {
            hBuildData[@"effect_end_time"] = (int)(buildData as TrapTimeData).effectEndTime;
        }
        else if(buildData is RallyPointData)
        {
            hBuildData[@"hero_id"] = (buildData as RallyPointData).heroID;
        }
        else if (buildData is AlchemyData)
        {
            AlchemyData alchemy = (buildData as AlchemyData);
            hBuildData[@"train_start_time"] = (int)(alchemy.trainStartTime);
            hBuildData[@"is_buffered"] = alchemy.buffered;

            // Alchemy lists go through the reflector as whole generic objects rather than
            // hand-built army tables, and JsonToData reverses them the same way.
            ArrayList listTranList = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(alchemy.trainList);
            hBuildData[@"train_list"] = listTranList;

            listTranList = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(alchemy.alchemyList);
            hBuildData[@"alchemy_list"] = listTranList;
        }
        else if (buildData is HellTowerData)
        {
            hBuildData["attack_mode"] = (buildData as HellTowerData).attackMode;
            hBuildData["active_times_left"] = (int)(buildData as HellTowerData).activeTimesLeft;
        }
        else if(buildData is GuardianEagleData)
        {
            hBuildData["attack_mode"] = (buildData as GuardianEagleData).attackMode;
            hBuildData["active_times_left"] = (int)(buildData as GuardianEagleData).activeTimesLeft;
        }
        else if (buildData is SlimeTowerData)
        {
            hBuildData["active_times_left"] = (int)(buildData as SlimeTowerData).activeTimesLeft;
        }
        else if (buildData is DalsaVan.DungeonCastleData)
        {
            DalsaVan.DungeonCastleData data = buildData as DalsaVan.DungeonCastleData;
            string key = "order";
            hBuildData[key] = data.order;
        }

        return hBuildData;
    }

    /// <summary>
    /// Picks the concrete data type from build_type, reads that type's extra keys, then fills the
    /// shared fields. Convert.ToInt32 and Convert.ToBoolean turn a missing key (null) into 0 or
    /// false, so most absent fields simply take default values.
    /// </summary>
    private ObjectData JsonToData(Hashtable jObject)
    {
        if (!jObject.ContainsKey("build_type"))
        {
            return null;
        }

        int bid = Convert.ToInt32(jObject[@"build_type"]);

        ObjectData buildData;

        // Ids not listed fall through to default and become a plain BuildingData.
        switch ((WOEObjectID)bid)
        {
            case WOEObjectID.BID_GoldMine:
            case WOEObjectID.BID_Farm:
                {
                    buildData = new ResourceCollectorData();
                    (buildData as ResourceCollectorData).lastClearTime = Convert.ToInt32(jObject[@"last_clear_time"]);
                    (buildData as ResourceCollectorData).plunderedResourceNum = Convert.ToInt32(jObject[@"plundered_num"]);
                }
                break;
            case WOEObjectID.BID_Barracks:
            case WOEObjectID.BID_DarkOilFactory:
                {
                    buildData = new BarracksData();
                    ArrayList arry = jObject["train_list"] as ArrayList;
                    // train_list must be present, since its Count is read directly; the same holds
                    // for military_list below.
                    for (int i = 0; i < arry.Count; ++ i)
                    {
                        Hashtable hArmy = arry[i] as Hashtable;
                        ArmyData army = new ArmyData();
                        army.avatar_id = Convert.ToInt32(hArmy[@"avatar_id"]);
                        army.level = Convert.ToInt32(hArmy[@"level"]);
                        army.num = Convert.ToInt32(hArmy[@"num"]);
                        (buildData as BarracksData).trainList.Add(army);
                    }

                    (buildData as BarracksData).buffered = Convert.ToBoolean(jObject[@"is_buffered"]);
                    (buildData as BarracksData).trainStartTime = Convert.ToInt32(jObject[@"train_start_time"]);
                }
                break;
            case WOEObjectID.BID_MilitaryCamp:
                {
                    buildData = new MilitaryCampData();
                    ArrayList arry = jObject["military_list"] as ArrayList;
                    for (int i = 0; i < arry.Count; ++i)
                    {
                        Hashtable hArmy = arry[i] as Hashtable;
                        ArmyData army = new ArmyData();
                        army.avatar_id = Convert.ToInt32(hArmy[@"avatar_id"]);
                        army.level = Convert.ToInt32(hArmy[@"level"]);
                        army.num = Convert.ToInt32(hArmy[@"num"]);
                        (buildData as MilitaryCampData).militaryList.Add(army);
                    }
                }
                break;
            case WOEObjectID.BID_EmpireCastle:
                {
                    buildData = new GuildCastleData();
                    // The direct cast means solider_list must be present and must be an ArrayList;
                    // an empty list skips the loop.
                    if (((ArrayList)jObject["solider_list"]).Count > 0)
                    {
                        ArrayList arry = jObject["solider_list"] as ArrayList;
                        for (int i = 0; i < arry.Count; ++i)
                        {
                            Hashtable hArmy = arry[i] as Hashtable;
                            ArmyData army = new ArmyData();
                            army.avatar_id = Convert.ToInt32(hArmy[@"avatar_id"]);
                            army.level = Convert.ToInt32(hArmy[@"level"]);
                            army.num = Convert.ToInt32(hArmy[@"num"]);
                            (buildData as GuildCastleData).dungeonMilitaries.Add(army);
                        }
                    }
                    (buildData as GuildCastleData).totalStorage = Convert.ToInt32(jObject[@"total_vol"]);
                    (buildData as GuildCastleData).lastRequestTime = Convert.ToInt32(jObject[@"last_request_time"]);
                    if (Convert.ToInt32(jObject[@"is_complete"]) == 0)
                    {
                        (buildData as GuildCastleData).isComplete = false;
                    }
                    else
                    {
                        (buildData as GuildCastleData).isComplete = true;
                    }
                }
                break;
            case WOEObjectID.BID_Laboratory:
                {
                    // is_research is unboxed with a direct cast, so it must already be a bool, not
                    // a number or a string.
                    buildData = new LaboratoryData();
                    (buildData as LaboratoryData).isResearch = (bool)jObject[@"is_research"];
                    (buildData as LaboratoryData).researchID = Convert.ToInt32(jObject[@"research_id"]);
                    (buildData as LaboratoryData).researchEndTime = Convert.ToInt32(jObject[@"research_end_time"]);
                }
                break;
            case WOEObjectID.BID_Hut:
                {
                    buildData = new HutData();
                    (buildData as HutData).upgradeBuildingID = Convert.ToInt32(jObject[@"upgrade_building_id"]);
                }
                break;

            case WOEObjectID.TID_Trapper_Time:
            case WOEObjectID.TID_Bomb_Time:
            case WOEObjectID.TID_BigBomb_Time:
            case WOEObjectID.TID_GoldenBomb_Time:
            case WOEObjectID.TID_FireworkBomb_Time:
            case WOEObjectID.TID_GFireworkBomb_Time:
                {
                    buildData = new TrapTimeData();
                    (buildData as TrapTimeData).effectEndTime = Convert.ToInt32(jObject[@"effect_end_time"]);
                }
                break;
            case WOEObjectID.AID_Footman:
            case WOEObjectID.AID_Archer:
            case WOEObjectID.AID_Thief:
            case WOEObjectID.AID_Cavalry:
            case WOEObjectID.AID_BombTrojans:
            case WOEObjectID.AID_Griffin:
            case WOEObjectID.AID_Imperian:
            case WOEObjectID.AID_Flamen:
            case WOEObjectID.AID_Dragon:
                {
                    buildData = new AvatarData();
                    (buildData as AvatarData).friend = Convert.ToBoolean(jObject[@"friend"]);
                }
                break;
            case WOEObjectID.BID_RallyPoint:
                {
                    buildData = new RallyPointData();
                    (buildData as RallyPointData).heroID = Convert.ToInt32(jObject[@"hero_id"]);
                }
                break;
            case WOEObjectID.BID_AlchemyFactory:
                {
                    AlchemyData alchemy = new AlchemyData();
                    alchemy.buffered = Convert.ToBoolean(jObject[@"is_buffered"]);
                    alchemy.trainStartTime = Convert.ToInt32(jObject[@"train_start_time"]);

                    ArrayList arry = jObject["train_list"] as ArrayList;
                    alchemy.trainList = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<ArmyData>>(arry);

                    arry = jObject["alchemy_list"] as ArrayList;
                    alchemy.alchemyList = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<ArmyData>>(arry);

                    buildData = alchemy;
                }
                break;
            case WOEObjectID.BID_VipShip:
                {
                    ShipData ship = new ShipData();
                    buildData = ship;
                }
                break;
            case WOEObjectID.BID_HellTower:
                // Both values become 0 when their keys are missing.
                buildData = new HellTowerData() { attackMode = Convert.ToInt32(jObject[@"attack_mode"]), activeTimesLeft = Convert.ToInt32(jObject[@"active_times_left"]) };
                break;
            case WOEObjectID.BID_GuardianEagle:
                buildData = new GuardianEagleData() { attackMode = Convert.ToInt32(jObject[@"attack_mode"]), activeTimesLeft = Convert.ToInt32(jObject[@"active_times_left"]) };
                break;
            case WOEObjectID.BID_SlimeTower:
                SlimeTowerData data = new SlimeTowerData();
                string str = string.Empty;
                string key = "active_times_left";
                // A missing, null or empty value leaves activeTimesLeft at its default; a
                // non-numeric string still makes Convert.ToInt32 throw.
                if (jObject[key] != null)
                { 
                    str = jObject[key].ToString();
                    if(!string.IsNullOrEmpty(str))
                    {
                        data.activeTimesLeft = Convert.ToInt32(str);
                    }
                }
                buildData = data;
                break;
            case WOEObjectID.BID_Dungeon_Castle:
                DalsaVan.DungeonCastleData castle = new DalsaVan.DungeonCastleData();
                string key1 = "order";
                if (jObject.ContainsKey(key1) && jObject[key1] != null)
                { 
                    string stmp1 = jObject[key1].ToString();
                    // TryParse sets order to 0 when the text is not an integer, so a bad value
                    // never throws.
                    int.TryParse(stmp1, out castle.order);
                }
                buildData = castle;
                break;
            case WOEObjectID.BID_Dungeon_HeroRally:
                buildData = new DalsaVan.DungeonHeroRallyData();
                break;
            default:
                buildData = new BuildingData();
                break;
        }

        // The shared fields are set after the switch so every branch gets them; build_type is read
        // again here into objectID.
        buildData.uniqueID = Convert.ToInt32(jObject[@"build_id"]);
        buildData.objectID = Convert.ToInt32(jObject[@"build_type"]);
        buildData.leftTopPos = Convert.ToInt32(jObject[@"position"]);
        buildData.level = Convert.ToInt32(jObject[@"level"]);
        // Building state and end time are read only when the created type is a BuildingData.
        if (buildData is BuildingData)
        {
            (buildData as BuildingData).buildingState = Convert.ToInt32(jObject[@"status"]);
            (buildData as BuildingData).updateEndTime = Convert.ToInt32(jObject[@"update_end_time"]);
        }

        return buildData;
    }

    /// <summary>
    /// Makes sure no two entries claim the same upgradeBuildingID. The first entry keeps it, and
    /// each later duplicate is reset to 0 and marked IsWrong; ids 5, 5, 0, 8 become 5, 0, 0, 8.
    /// Zero is never recorded, so any number of entries with 0 are left untouched. The foreach
    /// casts each list item to HutData.
    /// </summary>
    private void FreeSameWorkerFromBuilding(List<ObjectData> huts)
    {
        // clear invalid building ID
        List<int> repeatIDs = new List<int>();
        foreach (HutData hut in huts)
        {
            if (IsUpgrading(repeatIDs, hut.upgradeBuildingID))
            {
                hut.upgradeBuildingID = 0;
                hut.IsWrong = true;
            }

            if (hut.upgradeBuildingID != 0)
            {
                repeatIDs.Add(hut.upgradeBuildingID);
            }
        }
    }

    /// <summary>
    /// Linear search, so the whole duplicate check grows with the square of the entry count.
    /// </summary>
    private bool IsUpgrading(List<int> bldUids, int uid)
    {
        foreach (int buildingId in bldUids)
        {
            if (uid == buildingId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Ranks objectID 11 as 2, objectID 1 as 1 and all others as 0, so sorting puts 11 last and 1
    /// just before it; e.g. 1, 11, 4 sorts to 4, 1, 11. List.Sort is not stable, so order within a
    /// rank can change.
    /// </summary>
    private int ComparerBuildData(ObjectData one, ObjectData two)
    {
        int rankOne = one.objectID == 11 ? 2 : (one.objectID == 1 ? 1 : 0);
        int rankTwo = two.objectID == 11 ? 2 : (two.objectID == 1 ? 1 : 0);
        return rankOne.CompareTo(rankTwo);
    }

    /// <summary>
    /// Sets up the opponent from the server challenge config: resources and gems, then name, heroes
    /// and finally the map.
    /// </summary>
    private void SetupServerSingleMap()
    {
        Conf.ChallengeConf cc = SnsGameManager.instance.nChallengeCfg;
        PlayerData OpData = PlayerManager.instance.Opponent;

        OpData.InitGem(0);
        OpData.InitFood(0);
        OpData.InitGold(0);
        // Gold and food are set again right after zeroing; food takes the config's oil value.
        OpData.InitGold((int)cc.Data.gold);
        OpData.InitFood((int)cc.Data.oil);
        OpData.InitIron((int)cc.Data.iron);
        // Gems change only when the configured value is positive; otherwise they keep the 0 from
        // the reset.
        if ((int)cc.Data.gem > 0)
        {
            OpData.ClearAddGem();
            OpData.InitGem((int)cc.Data.gem);
        }
        OpData.SetNickName(cc.Data.challenge_name);

        // Cleared so that heroes from an earlier opponent do not remain beside the config's hero
        // list.
        OpData.heroDict.Clear();
        GetOpponentOrNpcRoleVarEvent.SetHeroData(OpData, cc.Data.hero_list, false);

        // InitData runs first so the game manager and mBuildingData exist before the map is built.
        InitData();
        CreateBuildingData(cc.Data.map);
    }
}
