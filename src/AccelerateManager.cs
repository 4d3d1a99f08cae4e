/*
 * Holds the acceleration pricing table, loaded as a Unity asset, and the two server requests that
 * list and buy building accelerations. ProType values carry a multiplier through RatioAttribute.
 * GetAccCostConfig first finds the AccelerateConfig for a type, then the first cost row that fits
 * the building level. GetAccelerateBuildingsEvent and PurchaseAccelerateEvent each add their
 * api_name after the base encode and read their results from RecvData: the list of accelerations,
 * the single bought acceleration and the remaining gem count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgJson;

public class ProductiveAssets : ScriptableObject
{
    public enum ProType
    {
        /// <summary>
        /// GetRatio reads these multipliers back, so None and Normal both give 1.
        /// </summary>
        [ProductiveAssets.RatioAttribute(1)]
        None,
        [ProductiveAssets.RatioAttribute(1)]
        Normal,
        [ProductiveAssets.RatioAttribute(2)]
        Duplation,
        [ProductiveAssets.RatioAttribute(4)]
        Quatary,
        [ProductiveAssets.RatioAttribute(8)]
        Octuple
    }

    public const string RES_NAME = "ProductiveAssets";

    public class RatioAttribute : System.Attribute
    {
        private int mRatio;

        public RatioAttribute(int r)
        {
            mRatio = r;
        }
        public int Ratio { get { return mRatio; } }
        /// <summary>
        /// Looks up the enum member by its ToString name and reads its RatioAttribute, so
        /// ProType.Quatary gives 4. A value with no named member, such as (ProType)3, prints as "3"
        /// and finds no member. That case falls back to 1, as does a member without the attribute.
        /// </summary>
        public static int GetRatio(object enm)
        {
            var fld = enm.GetType().GetMember(enm.ToString());
            if (fld != null && fld.Length > 0)
            {
                RatioAttribute attr = System.Attribute.GetCustomAttribute(fld[0], typeof(RatioAttribute)) as RatioAttribute;
                if (null != attr)
                {
                    return attr.Ratio;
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
    }
    [Serializable]
    public class CostConfig
    {
        [ServerName("num")]
        public int  num;
        [ServerName("building_lv")]
        public CryptoIntDefined buildingLv = 0;
        [ServerName("factor")]
        public CryptoIntDefined factor = 0;
        [ServerName("res")]
        public Resource res = Resource.RESOURCE_Diamond;
    }

    [Serializable]
    public class AccelerateConfig
    {
        /// <summary>
        /// Unlike the other fields this one has no ServerName mapping; GetAccCfg selects configs by
        /// this value.
        /// </summary>
        public ProType type = ProType.Normal;
        [ServerName("costs")]
        public List<CostConfig> costs;
        [ServerName("time")]
        public CryptoIntDefined time = 0;
    }

    public AccelerateConfig[] accelerateCfgs;

    private static ProductiveAssets _instance = null;
    /// <summary>
    /// Loads the asset named RES_NAME on first access and caches it; if the load gives null, the
    /// next access tries again.
    /// </summary>
    public static ProductiveAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = GameDataLoader.Load<ProductiveAssets>(RES_NAME);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Linear search that returns the first config whose type matches, or null when none does.
    /// </summary>
    public AccelerateConfig GetAccCfg(ProType type)
    {
        foreach (AccelerateConfig cfg in this.accelerateCfgs)
        {
            if (type == cfg.type)
            {
                return cfg;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first cost row whose buildingLv is 0 or equals lv, so 0 acts as a catch-all and
    /// list order decides precedence. With rows [lv 0, lv 5], a level-5 building gets the lv-0 row.
    /// Returns null when the type has no config or no row matches.
    /// </summary>
    public CostConfig GetAccCostConfig(ProType type, int lv)
    {
        AccelerateConfig accCfg = this.GetAccCfg(type);
        if (null == accCfg)
        {
            return null;
        }
        CostConfig cfg = null;
        foreach (CostConfig config in accCfg.costs)
        {
            if (0 == (int)config.buildingLv || lv == (int)config.buildingLv)
            {
                cfg = config;
                break;
            }
        }
        return cfg;
    }
}

public class GetAccelerateBuildingsEvent : NSSnsEvent
{
    private const string api_name = "api.getAccBuildings";

    public GetAccelerateBuildingsEvent()
        : base()
    {

    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", GetAccelerateBuildingsEvent.api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Converts the reply's items array into AccelerateData objects through JsonDataReflector each
    /// time it is read; nothing is cached.
    /// </summary>
    public List<Conf.AccelerateData> AccData
    {
        get
        {
            ArrayList nestedObject = null;
            nestedObject = this.RecvData["items"] as ArrayList;

            List<Conf.AccelerateData> data = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<Conf.AccelerateData>>(nestedObject);

            return data;
        }
    }
}

public class PurchaseAccelerateEvent : NSSnsEvent
{
    private const string api_name = "api.accBuilding";
    public PurchaseAccelerateEvent()
        : base()
    {

    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", PurchaseAccelerateEvent.api_name);
    }

    public override void decode()
    {
        base.decode();
    }
    
    public void SetData(int toWhatGuid, int type, int lv)
    {
        addJsonData("b_uid", toWhatGuid);
        addJsonData("type", type);
        addJsonData("building_lv", lv);
    }

    /// <summary>
    /// Uses the server's gem value, converted with Convert.ToInt32, when the reply has one;
    /// otherwise falls back to the gem count the local player already holds.
    /// </summary>
    public int LeftGem
    {
        get
        {
            int result = PlayerManager.instance.Player.GetGem();
            if (this.RecvData.ContainsKey("gem"))
            {
                result = Convert.ToInt32(this.RecvData["gem"]);
            }
            return result;
        }
    }

    /// <summary>
    /// Builds the purchased acceleration from the reply's item object on every read.
    /// </summary>
    public Conf.AccelerateData Data
    {
        get
        {
            Conf.AccelerateData data = null;
            data = JsonDataReflector.Instance.getCustomObjectFromJsonData<Conf.AccelerateData>(this.RecvData["item"] as Hashtable);
            return data;
        }
    }
}
