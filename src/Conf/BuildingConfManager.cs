/*
 * Holds the single set of building confs: one public field per building id, each tagged with
 * CocIDAttribute. Init calls InitDict, which uses reflection to create an empty conf for each
 * tagged field and register it by id. ParseServerConf then decodes the downloaded data and passes
 * each row to the conf with the matching id. A building's upgrade list is pulled out of its conf
 * by reflection on first request and cached. InitDict must have run before parsing or any lookup,
 * since each of them reads mBuildDict directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Conf {
	public class BuildingConfManager : BaseConf<BuildingConfManager> {

        const string cAttacksKey = "cnf_client_attacks";
        const string cNoAttacksKey = "cnf_client_noattacks";
        /// <summary>
        /// Both table names joined by '-' into one key; ParseServerConf later reads each table
        /// under its own name.
        /// </summary>
        const string CFG_KEY = cAttacksKey + "-" + cNoAttacksKey;

        /// <summary>
        /// Only public fields whose type derives from BuildingConf and carry this attribute are
        /// filled and registered, under the attribute's id. Several fields share a type, such as
        /// the DefenceConf towers, but each gets its own instance.
        /// </summary>
        [CocIDAttribute(WOEObjectID.BID_TownCenter)]
        public TownCenterConf townCenter;
        [CocIDAttribute(WOEObjectID.BID_GoldMine)]
        public CollectorConf goldMine;
        [CocIDAttribute(WOEObjectID.BID_GoldStorage)]
        public StorageConf goldStorage;
        [CocIDAttribute(WOEObjectID.BID_Farm)]
        public CollectorConf farm;
        [CocIDAttribute(WOEObjectID.BID_Barn)]
        public StorageConf barn;
        [CocIDAttribute(WOEObjectID.BID_Barracks)]
        public BarrackConf barrack;
        [CocIDAttribute(WOEObjectID.BID_MilitaryCamp)]
        public MilitaryCampConf militaryCamp;
        [CocIDAttribute(WOEObjectID.BID_ArcherTower)]
        public DefenceConf archerTower;
        [CocIDAttribute(WOEObjectID.BID_Wall)]
        public WallConf wall;
        [CocIDAttribute(WOEObjectID.BID_EmpireCastle)]
        public EmpireCastleConf empireCastle;
        [CocIDAttribute(WOEObjectID.BID_Laboratory)]
        public LaboratoryConf laboratory;
        [CocIDAttribute(WOEObjectID.BID_FireBombard)]
        public DefenceConf fireBombard;
        [CocIDAttribute(WOEObjectID.BID_Hut)]
        public HutConf hut;
        [CocIDAttribute(WOEObjectID.BID_BallistaTower)]
        public DefenceConf ballistaTower;
        [CocIDAttribute(WOEObjectID.BID_JupiterStatue)]
        public DefenceConf jupiterStatue;
        [CocIDAttribute(WOEObjectID.BID_VulcanStatue)]
        public DefenceConf vulcanStatue;
        [CocIDAttribute(WOEObjectID.BID_AntiAirTower)]
        public DefenceConf antiAirTower;
        
        [CocIDAttribute(WOEObjectID.BID_Shrine)]
        public ShrineConf shrine;

        [CocIDAttribute(WOEObjectID.TID_Trapper)]
        public TrapConf trapper;
        [CocIDAttribute(WOEObjectID.TID_Trapper_Time)]
        public TrapTimeConf trapperTime;

        [CocIDAttribute(WOEObjectID.TID_Bomb)]
        public TrapConf bomb;
        [CocIDAttribute(WOEObjectID.TID_Bomb_Time)]
        public TrapTimeConf bombTime;

        [CocIDAttribute(WOEObjectID.TID_BigBomb)]
        public TrapConf bigBomb;
        [CocIDAttribute(WOEObjectID.TID_BigBomb_Time)]
        public TrapTimeConf bigBombTime;

        [CocIDAttribute(WOEObjectID.TID_GoldenBomb)]
        public TrapConf goldenBomb;
        [CocIDAttribute(WOEObjectID.TID_GoldenBomb_Time)]
        public TrapTimeConf goldenBombTime;

        [CocIDAttribute(WOEObjectID.TID_FireworkBomb)]
        public TrapConf fireworkBomb;
        [CocIDAttribute(WOEObjectID.TID_FireworkBomb_Time)]
        public TrapTimeConf fireworkBombTime;

        [CocIDAttribute(WOEObjectID.TID_GFireworkBomb)]
        public TrapConf gFireworkBomb;
        [CocIDAttribute(WOEObjectID.TID_GFireworkBomb_Time)]
        public TrapTimeConf gFireworkBombTime;

        #region woe
        [CocIDAttribute(WOEObjectID.BID_GemBox)]
        public StorageConf gemBox;
        [CocIDAttribute(WOEObjectID.BID_RallyPoint)]
        public RallyPointConf rallyPoint;
        [CocIDAttribute(WOEObjectID.BID_Smithy)]
        public SmithyConf smithy;
        [CocIDAttribute(WOEObjectID.BID_Vault)]
        public VaultConf vault;
        [CocIDAttribute(WOEObjectID.BID_Arch)]
        public ArchConf arch;
        [CocIDAttribute(WOEObjectID.BID_AlchemyFactory)]
        public AlchemyConf alchemy;
        [CocIDAttribute(WOEObjectID.BID_VipShip)]
        public VipShipConf ship;
        [CocIDAttribute(WOEObjectID.BID_DarkOilFactory)]
        public DarkOilConf darkOil;
        [CocIDAttribute(WOEObjectID.BID_IronStorage)]
        public StorageConf ironStorage;
        [CocIDAttribute(WOEObjectID.BID_HellTower)]
        public HellTowerConf hellTower;
        [CocIDAttribute(WOEObjectID.BID_GuardianEagle)]
        public GuaridianEagleConf guardianEagle;
        [CocIDAttribute(WOEObjectID.BID_SlimeTower)]
        public SlimeTowerConf slimeTower;

        [CocIDAttribute(WOEObjectID.BID_Dungeon_Castle)]
        public DungeonCastleConf dungeonCastle;      
        [CocIDAttribute(WOEObjectID.BID_Dungeon_HeroRally)]
        public DungeonHeroRallyConf dungeonHeroRally;
        #endregion

        /// <summary>
        /// Keyed by attribute id; the values are the same objects held in the fields above.
        /// </summary>
        Dictionary<WOEObjectID, BuildingConf> mBuildDict;
        Dictionary<WOEObjectID, BuildingUpgradeConf[]> mUpgradeDict;

        MonoBehaviour mRunner;
        /// <summary>
        /// Stores the callback in mDlg, then asks the base loader for the combined key, passing
        /// ConfKeysManager's IsAssetNeedUpdata and GetUrl as delegates.
        /// </summary>
        public override void LoadAssets(MonoBehaviour launcher, Action dlg) {
            mDlg = dlg;
            mRunner = launcher;
            LoadAssetsWithKey(mRunner, 
            BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata,
            BaseConf<ConfKeysManager>.Instance.GetUrl,CFG_KEY); 
        }

        /// <summary>
        /// InitDict creates new conf objects, so references taken before a re-init still point at
        /// the old ones.
        /// </summary>
        protected override void Init() { 
            base.Init();
            InitDict();
        }
        
        /// <summary>
        /// Returns the object stored in the field, not a copy; unknown ids give null.
        /// </summary>
        public BuildingConf GetData(WOEObjectID id) { 
            if(mBuildDict.ContainsKey(id)) { 
                return mBuildDict[id];
            }
            return null;
        }

        /// <summary>
        /// Levels are indices into the upgrade array, so the max is its length minus one: 10
        /// entries give 9. An id with no conf or no list also gives 0, the same as a building with
        /// one level.
        /// </summary>
        public int GetMaxLevel(WOEObjectID id) { 
            var dArr = GetUpgradeList(id);
            if(dArr != null) { 
                return dArr.Length-1;
            }
            return 0;
        }

        /// <summary>
        /// On first request the list is copied to an array and cached; a null result is not cached
        /// and is retried on each call. Since ToArray copies, items added to the list later are
        /// missing from the cached array until InitDict clears it.
        /// </summary>
        public BuildingUpgradeConf[] GetUpgradeList(WOEObjectID id) { 
            if(!mBuildDict.ContainsKey(id)) { 
                return null;
            }
            BuildingUpgradeConf[] upgradArr = null;
            if(mUpgradeDict.ContainsKey(id)){
                upgradArr = mUpgradeDict[id];
            } else {
                upgradArr = GetUprageData(mBuildDict[id]);
                if(upgradArr != null) { 
                    mUpgradeDict.Add(id, upgradArr);
                }
            }
            return upgradArr;
        }
        
        public BuildingUpgradeConf GetUpgradeData(WOEObjectID id, int lv) { 
            BuildingUpgradeConf[] arr = GetUpgradeList(id);
            var len = arr.Length;
            // Levels past the end are clamped to the last entry: with 5 entries, lv 7 returns
            // arr[4].
            if(lv >= len) {
                lv = (len-1);
            }
            return arr[lv];
        }
        
        public void InitDict() { 
            if(mBuildDict != null) { 
                mBuildDict.Clear();
            } else { 
                mBuildDict = new Dictionary<WOEObjectID, BuildingConf>();
            }

            if(mUpgradeDict != null) {   
                mUpgradeDict.Clear();
            } else { 
                mUpgradeDict = new Dictionary<WOEObjectID, BuildingUpgradeConf[]>();
            }

            // GetFields returns only public fields, and IsSubclassOf excludes BuildingConf itself,
            // so a field declared as plain BuildingConf is skipped.
            var fieldArr = GetType().GetFields();
            foreach(var field in fieldArr) {
                if(!field.FieldType.IsSubclassOf(typeof(BuildingConf))){
                    continue;
                }
                var attr = WOEUtility.GetCustomAttribute<CocIDAttribute>(field);
                if(attr == null) { 
                    continue;
                }
                var obj = Activator.CreateInstance(field.FieldType) as BuildingConf;
                field.SetValue(this, obj);
                // Dictionary.Add throws ArgumentException if two fields carry the same id.
                mBuildDict.Add(attr.Uid, obj);
            }
        }

        /// <summary>
        /// Takes a public field of the conf whose type is generic and invokes its ToArray by
        /// reflection. List&lt;TownCenterUpgradeConf&gt; gives TownCenterUpgradeConf[], and array
        /// covariance lets that array pass as BuildingUpgradeConf[]. Returns null when no such
        /// field exists.
        /// </summary>
        BuildingUpgradeConf[] GetUprageData(BuildingConf bCfg) { 
            var fieldArr = bCfg.GetType().GetFields();
            foreach(var field in fieldArr) {
                if(field.FieldType.IsGenericType) { 
                    var objList = field.GetValue(bCfg);
                    var oM = field.FieldType.GetMethod("ToArray");
                    var arr = oM.Invoke(objList, null) as BuildingUpgradeConf[];              
                    return arr;
                }
            }
            return null;
        }

        /// <summary>
        /// Each row's "id" holds a WOEObjectID name; Enum.Parse throws on a name the enum lacks,
        /// while a known id with no registered conf is skipped.
        /// </summary>
        void FillDataToDict(ArrayList srcArr) { 
            var tTp = typeof(BuildingUpgradeConf);
            foreach(Hashtable item in srcArr) { 
                var wUid = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), item["id"].ToString());
                if(!mBuildDict.ContainsKey(wUid)) {
                    continue;
                }             
                var cfg = mBuildDict[wUid];
                CopyCombatDataToObject(item, cfg, tTp);               
            }
        }

        /// <summary>
        /// The attack table is applied before the no-attack table, both to the same conf objects.
        /// </summary>
        protected override void ParseServerConf(byte[] bts) { 
            string strs = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hash = NSSnsProxy.Instance.jsonDecode(strs) as Hashtable;
            ArrayList attackArray = hash[cAttacksKey] as ArrayList;
            FillDataToDict(attackArray);
            attackArray = hash[cNoAttacksKey] as ArrayList;
            FillDataToDict(attackArray);
        }
    }   
}
