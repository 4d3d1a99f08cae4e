/*
 * Holds the client settings for six spell types: a base record per spell plus a per-level upgrade
 * list. The data arrives as a compressed JSON array stored under the key cnf_client_magics. Init
 * uses reflection to create one empty conf object for each attributed field and indexes it by
 * object id; ParseServerConf then decompresses and decodes the data and copies each row onto the
 * matching object. The upgrade lookup and the enabled-spell list are built lazily on first use.
 * Init discards both, so they are rebuilt from the objects that the latest InitDict created.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;
using System.Reflection;

namespace Conf
{

    /// <summary>
    /// One level of a spell's upgrade table. GetUpgradeData returns level N as entry N-1 of the
    /// spell's upgradeData list.
    /// </summary>
    public class MagicUpgradeConf
    {
        public int laboratoryLevel;
        public CryptoIntVar upgradeTimeDay = 0;
        public CryptoIntVar upgradeTimeHour = 0;
        public CryptoIntVar upgradeTimeMinute = 0;
        public Resource trainingResource = Resource.RESOURCE_Food;
        public Resource upgradeResource = Resource.RESOURCE_Food;
        public CryptoIntVar trainingCost = 0;
        public CryptoIntVar upgradeCost = 0;
    }

    public class MagicBaseConf
    {
        public int id;
        public string name = string.Empty;
        public CryptoIntVar m_TrainingTime = 0;
        /// <summary>
        /// Read-only int view of the stored training time, converted from the CryptoIntVar on each
        /// read.
        /// </summary>
        public int trainingTime
        {
            get { return m_TrainingTime; }
        }
        public int alchemyLevel;
        public CryptoIntVar maxBuild = 0;
        public float effectRange;
        public float effectInterval;
        public float effectTimes;
        /// <summary>
        /// A spell appears in ExistMagicConfs only when this is above 0, so the default -1 keeps it
        /// out unless the loaded data sets a positive value.
        /// </summary>
        public int enable = -1;
    }

    public class LightingPos
    {
        public List<OffPosition> offPositions;
    }

    public class OffPosition
    {
        public float offX;
        public float offY;
    }

    public class MagLightingConf : MagicBaseConf
    {
        public string LightingPos = string.Empty;
        public float effectRandomRange;
        List<LightingPos> mPoses;
        /// <summary>
        /// Decodes the JSON text in LightingPos on first access and caches the result. Later
        /// changes to LightingPos are not picked up because mPoses stays set.
        /// </summary>
        public List<LightingPos> LightingPoses
        {
            get
            {
                if (mPoses == null)
                {
                    ArrayList arrList = RuntimeJSON.jsonDecode(LightingPos) as ArrayList;
                    mPoses = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<LightingPos>>(arrList);
                }
                return mPoses;
            }
        }
        public List<MagLightingUpgradeConf> upgradeData;
    }

    public class MagLightingUpgradeConf : MagicUpgradeConf
    {
        public CryptoIntVar perDamage = 0;
    }

    public class MagHealUpgradeConf : MagicUpgradeConf
    {
        public CryptoIntVar perHeal = 0;
    }

    public class MagHealConf : MagicBaseConf
    {
        public List<MagHealUpgradeConf> upgradeData;
    }

    public class MagRageUpgradeConf : MagicUpgradeConf
    {
        public CryptoFloatVar attackScale = 0.0f;
        public CryptoFloatVar speedPlus = 0.0f;
    }

    public class MagRageConf : MagicBaseConf
    {
        public List<MagRageUpgradeConf> upgradeData;
    }

    public class MagJumpUpgradeConf : MagicUpgradeConf
    {
        public CryptoFloatVar lastSeconds = 0.0f;
    }

    public class MagJumpConf : MagicBaseConf
    {
        public List<MagJumpUpgradeConf> upgradeData;
    }

    public class MagFrozeUpgradeConf : MagicUpgradeConf
    {
        public CryptoFloatVar lastSeconds = 0.0f;
        public CryptoFloatVar speedPlus = 0.0f;
    }

    public class MagFrozeConf : MagicBaseConf
    {
        public List<MagFrozeUpgradeConf> upgradeData;
    }

    public class MagEarthquakeConf : MagicBaseConf
    {
        public string damageReduce = string.Empty;
        public string immunityBuilding = string.Empty;
        public CryptoFloatVar innerCycle = 0.0f;
        public CryptoFloatVar outerCycle = 0.0f;
        List<WOEObjectID> mImmunityIDs;

        /// <summary>
        /// Splits immunityBuilding on the server array separator and parses each piece as a
        /// WOEObjectID enum name, dropping empty pieces. The list is built once and cached.
        /// </summary>
        public List<WOEObjectID> immunityID
        {
            get
            {
                if (mImmunityIDs == null)
                {
                    mImmunityIDs = new List<WOEObjectID>();
                    string[] immuns = immunityBuilding.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strId in immuns)
                    {
                        // Enum.Parse accepts a name or a numeric string and throws on text that
                        // matches neither.
                        WOEObjectID uid = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), strId);
                        mImmunityIDs.Add(uid);
                    }
                }
                return mImmunityIDs;
            }
        }

        List<float> mDamageReduces;

        /// <summary>
        /// Returns the damage factor for the given hit count, read from the separated list in
        /// damageReduce, which is parsed once and cached.
        /// </summary>
        public float DamageReduceByTime(int times)
        {
            if (mDamageReduces == null)
            {
                string[] damages = damageReduce.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                mDamageReduces = new List<float>();
                foreach (string str in damages)
                {
                    float temp = 1.0f;
                    float.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out temp);
                    mDamageReduces.Add(temp);
                }
            }
            // Out-of-range counts use the nearest end of the list. With three values, times 5 is
            // clamped to index 2 and times -1 to index 0.
            times = Mathf.Clamp(times, 0, mDamageReduces.Count - 1);
            return mDamageReduces[times];
        }

        public List<MagEarthquakeUpgradeConf> upgradeData;
    }

    public class MagEarthquakeUpgradeConf : MagicUpgradeConf
    {
        public CryptoFloatVar innerDamage = 0.0f;
        public CryptoFloatVar outerDamage = 0.0f;
        public CryptoFloatVar innerWallDamage = 0.0f;
        public CryptoFloatVar outerWallDamage = 0.0f;
    }

    public class MagicConfManager : BaseConf<MagicConfManager>
    {
        private const string CFG_KEY = "cnf_client_magics";

        /// <summary>
        /// InitDict overwrites each of these attributed fields with a new instance and registers it
        /// under the id named in the attribute. That lets the loaded data be matched to fields by
        /// object id.
        /// </summary>
        [CocID(WOEObjectID.TMID_MagicLighting)]
        public MagLightingConf lightingMagic;

        [CocID(WOEObjectID.TMID_MagicHeal)]
        public MagHealConf healMagic;

        [CocID(WOEObjectID.TMID_MagicRage)]
        public MagRageConf rageMagic;

        [CocID(WOEObjectID.TMID_MagicJump)]
        public MagJumpConf jumpMagic;

        [CocID(WOEObjectID.TMID_MagicFroze)]
        public MagFrozeConf frozeMagic;

        [CocID(WOEObjectID.TMID_MagicEarthquake)]
        public MagEarthquakeConf earthquakeMagic;

        /// <summary>
        /// Maps object ids to the conf objects that InitDict assigned to the fields, so lookups and
        /// the loader share the same instances.
        /// </summary>
        Dictionary<WOEObjectID, MagicBaseConf> mDict;
        /// <summary>
        /// Lazily built per-spell arrays of upgrade levels; null until the first GetUpgradeData or
        /// GetMaxLevel call.
        /// </summary>
        Dictionary<WOEObjectID, MagicUpgradeConf[]> mDictUpgrade;

        public override void LoadAssets(MonoBehaviour launcher, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(launcher, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
        }

        /// <summary>
        /// InitDict must run before any data is copied, because FillDataToDict only fills ids
        /// already present in mDict. The two caches are cleared so they are not left pointing at
        /// the replaced conf objects.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            InitDict();
            mUsedCnfs = null;
            mDictUpgrade = null;
        }

        /// <summary>
        /// Copies each decoded row onto the conf object whose id matches the row's "id" value,
        /// passing the upgrade base type along. Rows for ids with no attributed field are skipped.
        /// </summary>
        void FillDataToDict(ArrayList srcArr)
        {
            Type upgradeType = typeof(MagicUpgradeConf);
            foreach (Hashtable ht in srcArr)
            {
                WOEObjectID objID = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), ht["id"].ToString());
                if (!mDict.ContainsKey(objID))
                    continue;

                MagicBaseConf objConf = mDict[objID];
                CopyCombatDataToObject(ht, objConf, upgradeType);
            }
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string jsonData = NSSnsProxy.Instance.DecompressBytes(bts);

            ArrayList srcArr = NSSnsProxy.Instance.jsonDecode(jsonData) as ArrayList;

            FillDataToDict(srcArr);
        }

        /// <summary>
        /// Scans the public fields for types derived from MagicBaseConf that carry a CocID
        /// attribute. For each one it creates a fresh instance, stores it in the field and adds it
        /// to mDict.
        /// </summary>
        void InitDict()
        {
            if (mDict == null)
                mDict = new Dictionary<WOEObjectID, MagicBaseConf>();
            else
                mDict.Clear();

            FieldInfo[] infos = this.GetType().GetFields();

            foreach (FieldInfo info in infos)
            {
                if (!info.FieldType.IsSubclassOf(typeof(MagicBaseConf)))
                    continue;

                CocIDAttribute objAttr = WOEUtility.GetCustomAttribute<CocIDAttribute>(info);
                if (objAttr == null)
                    continue;

                MagicBaseConf baseConf = Activator.CreateInstance(info.FieldType) as MagicBaseConf;
                info.SetValue(this, baseConf);

                // Dictionary.Add throws on a repeated key, so each attributed field needs a
                // distinct id.
                mDict.Add(objAttr.Uid, baseConf);
            }
        }

        /// <summary>
        /// Returns null for ids with no registered spell instead of throwing.
        /// </summary>
        public MagicBaseConf GetData(WOEObjectID objectID)
        {
            if (!mDict.ContainsKey(objectID))
            {
                return null;

            }

            return mDict[objectID];
        }

        /// <summary>
        /// Returns the upgrade entry for a spell at a 1-based level, or null when the id is not one
        /// of the six spells.
        /// </summary>
        public MagicUpgradeConf GetUpgradeData(WOEObjectID objectID, int level)
        {
            if (mDictUpgrade == null)
            {
                // Each upgradeData list is copied to an array on this first call. Entries added to
                // the lists afterwards are not seen until Init clears the cache.
                mDictUpgrade = new Dictionary<WOEObjectID, MagicUpgradeConf[]>();
                mDictUpgrade.Add(WOEObjectID.TMID_MagicLighting, lightingMagic.upgradeData.ToArray());
                mDictUpgrade.Add(WOEObjectID.TMID_MagicHeal, healMagic.upgradeData.ToArray());
                mDictUpgrade.Add(WOEObjectID.TMID_MagicRage, rageMagic.upgradeData.ToArray());
                mDictUpgrade.Add(WOEObjectID.TMID_MagicJump, jumpMagic.upgradeData.ToArray());
                mDictUpgrade.Add(WOEObjectID.TMID_MagicFroze, frozeMagic.upgradeData.ToArray());
                mDictUpgrade.Add(WOEObjectID.TMID_MagicEarthquake, earthquakeMagic.upgradeData.ToArray());
            }

            if (!mDictUpgrade.ContainsKey(objectID))
            {
                return null;
            }

            // Levels are clamped into 1..Length before the 1-based to 0-based shift. With 5
            // levels, level 0 reads index 0 and level 9 reads index 4.
            level = Mathf.Clamp(level, 1, mDictUpgrade[objectID].Length);
            return mDictUpgrade[objectID][level - 1];
        }

        /// <summary>
        /// Returns the number of upgrade levels for a spell, or 0 for an unknown id. It calls
        /// GetUpgradeData first so the array cache exists.
        /// </summary>
        public int GetMaxLevel(WOEObjectID objectID)
        {
            if (mDictUpgrade == null)
                GetUpgradeData(objectID, 1);
            if (mDictUpgrade == null || !mDictUpgrade.ContainsKey(objectID))
            {
                return 0;
            }
            return mDictUpgrade[objectID].Length;
        }

        List<MagicBaseConf> mUsedCnfs;
        /// <summary>
        /// Lists the spells whose enable is above 0, sorted by MagicComparer. The list is built
        /// once and reset by Init.
        /// </summary>
        public List<MagicBaseConf> ExistMagicConfs
        {
            get
            {
                if (mUsedCnfs == null)
                {
                    mUsedCnfs = new List<MagicBaseConf>();
                    foreach (MagicBaseConf conf in mDict.Values)
                    {
                        if (conf.enable <= 0)
                            continue;
                        mUsedCnfs.Add(conf);
                    }
                    mUsedCnfs.Sort(MagicComparer);
                }
                return mUsedCnfs;
            }
        }

        /// <summary>
        /// Orders by alchemyLevel ascending, then by id. Spells at levels 2 and 1 sort as the
        /// level-1 spell first; two level-3 spells with ids 7 and 4 sort as 4 then 7.
        /// </summary>
        int MagicComparer(MagicBaseConf one, MagicBaseConf two)
        {
            int result = one.alchemyLevel - two.alchemyLevel;
            if (result == 0)
                result = one.id - two.id;
            return result;
        }
    }

}
