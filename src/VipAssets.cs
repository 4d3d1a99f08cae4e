/*
 * Loadable asset that holds the VIP tables: per-level configs with cost thresholds and privileges,
 * iron amounts, periodic item rewards and hero privileges. Instance loads it once by RES_NAME and
 * caches it. Level lookups scan linearly for an exact match. Cost-based lookups pick the highest
 * level whose cost threshold has been reached.
 */
using UnityEngine;
using System.Collections.Generic;
using SgJson;

public class VipAssets : ScriptableObject
{
    public const string RES_NAME = "VipAssets";

    public enum PrivilegeType
    {
        None,
        Dungeons,
        EmpireOfRaids,
        Alchemy,
        ChallengeCount,
        GetIron,
        /// <summary>
        /// Fixed at 603 instead of following GetIron's implicit value.
        /// </summary>
        HeroAnthony = 603,
    }

    [System.Serializable]
    public class VipConfig
    {
        /// <summary>
        /// Acts as a threshold: GetVipByCost grants this level once accumulated cost is at least
        /// this value.
        /// </summary>
        public CryptoIntDefined cost = 0;
        public CryptoIntDefined level = 0;

        public List<PrivilegeConfig> privileges;
    }

    [System.Serializable]
    public class VipBaseDescription
    {
    }

    [System.Serializable]
    public class VipGetIronDescription : VipBaseDescription
    {
        public int level;
        /// <summary>
        /// Maps the server key privileges onto this list.
        /// </summary>
        [ServerName("privileges")]
        public List<PrivilegeConfig> descriptions;
    }
    [System.Serializable]
    public class ItemConfig
    {
        public string item_code = string.Empty;
        public int level;
        public int stack;
    }
    [System.Serializable]
    public class PeriodConfig
    {
        public int level;
        [ServerName("privileges")]
        public List<ItemConfig> items;
    }
    [System.Serializable]
    public class PeriodPackConfig
    {
        public List<PeriodConfig> levels;
    }
    [System.Serializable]
    public class HeroConfig
    {
        public int level;
        public List<PrivilegeConfig> privileges;
    }
    [System.Serializable]
    public class PrivilegeConfig
    {
        public CryptoIntDefined number = 0;
        public PrivilegeType type;
    }


    public List<VipConfig> vips;
    public List<VipGetIronDescription> irons;
    public List<PeriodConfig> periods;
    public List<HeroConfig> heroes;


    static private VipAssets _instance = null;
    static public VipAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                // Loaded on first access; a null load result means the next access tries again.
                _instance = GameDataLoader.Load<VipAssets>(RES_NAME);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Exact level match, or null when no entry has that level.
    /// </summary>
    public VipConfig GetVip(int lv)
    {
        foreach (var vip in vips)
        {
            if (lv == vip.level)
            {
                return vip;
            }
        }
        return null;
    }
    /// <summary>
    /// Picks the highest level whose threshold is at or below cost, whatever the list order.
    /// Example: thresholds 0 (lv0), 100 (lv1) and 500 (lv2) with cost 300 give lv1. Level 0 never
    /// wins because curLv starts at 0, so a cost below level 1 returns null.
    /// </summary>
    public VipConfig GetVipByCost(int cost)
    {
        int curLv = 0;
        VipConfig curOne = null;
        foreach (var vip in vips)
        {
            if (cost >= vip.cost && curLv < vip.level)
            {
                curLv = vip.level;
                curOne = vip;
            }
        }
        return curOne;
    }
    /// <summary>
    /// Returns the first privilege of the type at the reached level; null if no level is reached or
    /// the type is absent.
    /// </summary>
    public PrivilegeConfig GetPrivilegeByCost(int cost, PrivilegeType type)
    {
        VipConfig vip = null;
        vip = GetVipByCost(cost);
        if (vip != null)
        {
            foreach (PrivilegeConfig config in vip.privileges)
            {
                if (type == config.type)
                {
                    return config;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 0 when no level above 0 is reached.
    /// </summary>
    public int GetVipLevel(int cost)
    {
        VipConfig vip = null;
        vip = GetVipByCost(cost);
        if (vip != null)
            return vip.level;
        else
            return 0;
    }
    public VipConfig GetNextVipByCost(int cost)
    {
        int lv = 0;
        lv = GetVipLevel(cost);
        return GetNextVipByLevel(lv);
    }
    /// <summary>
    /// Looks for exactly lv+1. If there is none, for example at the top level or after a gap, it
    /// falls back to MaxVip, so the top level returns its own config.
    /// </summary>
    public VipConfig GetNextVipByLevel(int lv)
    {
        VipConfig next = null;
        foreach (var vip in vips)
        {
            if ((lv + 1) == vip.level)
            {
                next = vip;
                break;
            }
        }
        if (next == null)
            return MaxVip;

        return next;
    }
    /// <summary>
    /// Entry with the highest cost; on ties, &gt;= keeps the later entry in list order. Returns
    /// null for an empty list.
    /// </summary>
    public VipConfig MaxVip
    {
        get
        {
            VipConfig pMax = null;
            int iMax = 0;
            foreach (var vip in vips)
            {
                if (vip.cost >= iMax)
                {
                    iMax = vip.cost;
                    pMax = vip;
                }
            }
            return pMax;
        }
    }

    public int GetIronNum(int lv)
    {
        foreach (var ii in irons)
        {
            if (lv == ii.level)
            {
                // Uses only the first description's number; 0 when the level has no iron entry.
                return ii.descriptions[0].number;
            }
        }
        return 0;
    }

    public HeroConfig GetHeroConfig(int lv)
    {
        foreach (var hero in heroes)
        {
            if (lv == hero.level)
            {
                return hero;
            }
        }
        return null;
    }
    public PeriodConfig GetPeriodConfig(int lv)
    {
        foreach (PeriodConfig period in periods)
        {
            if (lv == period.level)
            {
                return period;
            }
        }
        return null;
    }
}
