/*
 * Loads the settings for production speed-ups from the compressed JSON under
 * cnf_client_productive. For each speed-up type it holds a duration and a list of costs by
 * building level. Init uses reflection to create one AccelerateConf per attributed field and keys
 * it by its ProType; ParseServerConf then copies each decoded row onto the conf with the matching
 * "type". Callers look up a type's conf with GetAccCfg and pick a cost row for a building level
 * with GetAccCostConfig. The file also defines a data holder with a change callback and an
 * attribute that attaches an integer ratio to enum members.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SgJson;

namespace Conf
{
    public class RatioAttribute : Attribute
    {
        int mRatio;

        public RatioAttribute(int r)
        {
            mRatio = r;
        }

        public int Ratio
        {
            get { return mRatio; }
        }

        /// <summary>
        /// Looks up the member whose name matches enm.ToString() on the value's type and returns
        /// its RatioAttribute value. An enum member marked Ratio(4) gives 4. A member with no
        /// attribute, or a value with no member of that name, gives 1.
        /// </summary>
        public static int GetRatio(object enm)
        {
            MemberInfo[] infos = enm.GetType().GetMember(enm.ToString());
            if (infos != null && infos.Length > 0)
            {
                RatioAttribute attri = Attribute.GetCustomAttribute(infos[0], typeof(RatioAttribute)) as RatioAttribute;
                if (attri != null)
                {
                    return attri.Ratio;
                }
            }
            return 1;
        }
    }

    public class AccelerateData
    {
        [ServerName("acc_id")]
        public int toGuid;

        [ServerName("start_time")]
        public int startTime;

        [ServerName("end_time")]
        public int endTime;

        [ServerName("type")]
        public int type;

        public int factor = 1;

        public Action<bool> sDataChanged;

        /// <summary>
        /// Calls sDataChanged with true when a handler is attached and does nothing otherwise.
        /// </summary>
        public void Notify()
        {
            if (sDataChanged != null)
            {
                sDataChanged(true);
            }
        }
    }

    public class ProductiveIdAttribute : Attribute
    {
        ProType mAccId;

        public ProductiveIdAttribute(ProType accId)
        {
            mAccId = accId;
        }

        public ProType AccId
        {
            get { return mAccId; }
        }
    }

    public class CostConf
    {
        [ServerName("building_lv")]
        public CryptoIntVar buildingLv = 0;

        [ServerName("factor")]
        public CryptoIntVar factor = 0;

        [ServerName("res")]
        public Resource res = Resource.RESOURCE_Diamond;

        [ServerName("num")]
        public CryptoIntVar num = 0;
    }

    public class AccelerateConf
    {
        public ProType type = ProType.Normal;

        [ServerName("time")]
        public CryptoIntVar time = 0;

        [ServerName("costs")]
        public List<CostConf> costs;
    }

    public class ProductiveConfManager : BaseConf<ProductiveConfManager>
    {
        const string CFG_KEY = "cnf_client_productive";

        [ProductiveId(ProType.Duplation)]
        public AccelerateConf mDuplationCnfs;

        [ProductiveId(ProType.Quatary)]
        public AccelerateConf mQuataryCnfs;

        Dictionary<ProType, AccelerateConf> mDict;

        /// <summary>
        /// Returns the conf registered for the type, or null. It walks the dictionary entries
        /// instead of using a keyed lookup.
        /// </summary>
        public AccelerateConf GetAccCfg(ProType type)
        {
            foreach (var kvp in mDict)
            {
                if (kvp.Key == type)
                    return kvp.Value;
            }
            return null;
        }

        /// <summary>
        /// Returns the first cost row whose buildingLv is 0 or equals lv, in list order. A row with
        /// level 0 matches any level, so once reached it ends the search. With rows [lv 3, lv 0],
        /// level 3 gets the first row and level 5 gets the second.
        /// </summary>
        public CostConf GetAccCostConfig(ProType type, int lv)
        {
            AccelerateConf conf = GetAccCfg(type);
            if (conf == null)
                return null;
            foreach (var cost in conf.costs)
            {
                if (cost.buildingLv == 0 || lv == cost.buildingLv)
                    return cost;
            }

            return null;
        }

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
        }

        /// <summary>
        /// InitDict must run before ParseServerConf, because FillDataToDict fills only the types
        /// already registered in mDict.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            InitDict();
        }
        protected override void ParseServerConf(byte[] bts)
        {
            string jsonData = NSSnsProxy.Instance.DecompressBytes(bts); //解压缩

            ArrayList srcArr = NSSnsProxy.Instance.jsonDecode(jsonData) as ArrayList;

            FillDataToDict(srcArr);
        }

        /// <summary>
        /// Rows without a "type" value, or with an empty one, are skipped. The value is parsed as a
        /// ProType name or number, and rows for types with no attributed field are ignored.
        /// </summary>
        void FillDataToDict(ArrayList srcArr)
        {
            Type objTyep = typeof(CostConf);
            string KEY_ID = "type";
            foreach (Hashtable ht in srcArr)
            {
                string key = string.Empty;
                if (ht.ContainsKey(KEY_ID))
                {
                    key = ht[KEY_ID].ToString();
                }

                if (string.IsNullOrEmpty(key))
                    continue;

                ProType type = (ProType)Enum.Parse(typeof(ProType), key);

                if (!mDict.ContainsKey(type))
                    continue;

                AccelerateConf objConf = mDict[type];

                CopyCombatDataToObject(ht, objConf, objTyep);
            }
        }

        /// <summary>
        /// Only public fields whose type is exactly AccelerateConf and that carry ProductiveId get
        /// a new instance. The instance is tagged with the attribute's type and registered under
        /// it; a repeated type makes Dictionary.Add throw.
        /// </summary>
        void InitDict()
        {
            if (mDict != null)
                mDict.Clear();
            else
                mDict = new Dictionary<ProType, AccelerateConf>();


            FieldInfo[] infos = this.GetType().GetFields();
            Type objType = typeof(AccelerateConf);
            foreach (FieldInfo info in infos)
            {
                if (info.FieldType != objType)
                    continue;

                ProductiveIdAttribute objAttr = WOEUtility.GetCustomAttribute<ProductiveIdAttribute>(info);

                if (objAttr == null)
                    continue;

                AccelerateConf baseConf = new AccelerateConf();
                baseConf.type = objAttr.AccId;

                info.SetValue(this, baseConf);
                mDict.Add(objAttr.AccId, baseConf);
            }
        }
    }

}
