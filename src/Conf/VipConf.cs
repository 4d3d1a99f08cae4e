/*
 * Holds VIP tables decoded from one server array whose rows each carry a category and a level.
 * ParseServerConf splits the rows into VIP levels, daily iron, periodic rewards and hero limits.
 * CopySrcDataToConfs folds rows with the same level into one object, passing
 * CopyCombatDataToObject the element type of that object's privilege or item list. GetVipByCost
 * underlies GetVipLevel, GetPrivilegeByCost and GetNextVipByCost, and GetNextVipByLevel falls back
 * to MaxVip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SgJson;

namespace Conf
{
    public class VipItemConf
    {
        public string item_code = string.Empty;
        public int item_level;
        public int stack;
    }

    public class VipBaseConf
    {
        /// <summary>
        /// Read from every row by GetTypeArray to route it to one of the four lists.
        /// </summary>
        public CategorySk category;
        public int level;
    }

    public class PeriodConf : VipBaseConf
    {
        public List<VipItemConf> privileges;

    }

    public class PrivilegeConf
    {
        public PrivilegeType type;
        public CryptoIntVar number = 0;
    }

    public class VipHeroConf : VipBaseConf
    {
        public List<PrivilegeConf> privileges;
    }

    public class VipConf : VipBaseConf
    {
        public CryptoIntVar cost = 0;
        public List<PrivilegeConf> privileges;
    }

    public class VipGetIronDescriptionConf : VipBaseConf
    {
        public List<PrivilegeConf> privileges;
    }

    public class VipConfManager : BaseConf<VipConfManager>
    {
        //VIP相关的所有配置--------------------
        //VIP配置信息, 可获取相应等级、所需RMB、各VIP特权
        public List<VipConf> cnf_vips;

        //VIP特权： 每日免费领取铁矿石数量
        private List<VipGetIronDescriptionConf> cnf_irons;

        //VIP特权： 周期性福利
        private List<PeriodConf> cnf_periods = null;

        //VIP特权： VIP5以上可购买的都灵之布的限量信息
        private List<VipHeroConf> cnf_heroes;

        private static string CFG_KEY = "cnf_client_vips";

        #region 数据配置信息获取

        /// <summary>
        /// 获取vip数据配置（某等级）
        /// </summary>
        /// <param name="lv">VIP级别</param>
        /// <returns></returns>
        public VipConf GetVip(int lv)
        {
            foreach (VipConf conf in cnf_vips)
            {
                if (lv == conf.level)
                {
                    return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过累计充值总数计算VIP级别信息
        /// </summary>
        /// <param name="cost">累计充值总数</param>
        /// <returns></returns>
        public VipConf GetVipByCost(int cost)
        {
            // Starts at 0, so only entries with level 1 or above can be chosen.
            int maxLv = 0;
            VipConf retConf = null;
            foreach (VipConf conf in cnf_vips)
            {
                // Keeps the highest level whose cost the total reaches; with costs 100, 500 and
                // 2000 for levels 1 to 3, a total of 600 gives level 2 and a total of 50 gives
                // null.
                if (cost >= conf.cost && maxLv < conf.level)
                {
                    maxLv = conf.level;
                    retConf = conf;
                }
            }
            return retConf;
        }

        /// <summary>
        /// 获取某VIP用户的某个VIP特权信息
        /// </summary>
        /// <param name="cost">累计充值总数</param>
        /// <param name="type">特权类型</param>
        /// <returns></returns>
        public PrivilegeConf GetPrivilegeByCost(int cost, PrivilegeType type)
        {
            VipConf conf = null;
            conf = GetVipByCost(cost);
            if (conf != null)
            {
                // The first privilege of the requested type wins; null when the cost reaches no
                // level or that level lacks the type.
                foreach (PrivilegeConf privConf in conf.privileges)
                {
                    if (type == privConf.type)
                    {
                        return privConf;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取某VIP用户的VIP级别
        /// </summary>
        /// <param name="cost">累计充值总数</param>
        /// <returns></returns>
        public int GetVipLevel(int cost)
        {
            VipConf conf = null;
            conf = GetVipByCost(cost);
            if (conf != null)
            {
                return conf.level;
            }
            // A total below every level's cost counts as level 0.
            return 0;
        }

        /// <summary>
        /// 获取某VIP下一级数据
        /// </summary>
        /// <param name="cost">累计充值总数</param>
        /// <returns></returns>
        public VipConf GetNextVipByCost(int cost)
        {
            int maxLv = 0;
            maxLv = GetVipLevel(cost);
            return GetNextVipByLevel(maxLv);
        }

        public VipConf GetNextVipByLevel(int lv)
        {
            VipConf conf = null;
            foreach (VipConf tmpConf in cnf_vips)
            {
                // Looks for the entry exactly one level up; at the top level none exists, so
                // MaxVip is returned instead.
                if (lv == tmpConf.level - 1)
                {
                    conf = tmpConf;
                    break;
                }
            }
            if (conf == null)
            {
                return MaxVip;
            }
            return conf;
        }

        /// <summary>
        /// 获取最高VIP级别等级
        /// </summary>
        public VipConf MaxVip
        {
            get
            {
                VipConf ret = null;
                int maxCost = 0;
                foreach (VipConf conf in cnf_vips)
                {
                    // Picks the entry with the highest cost; the >= lets a later entry with an
                    // equal cost replace an earlier one, and the result stays null when cnf_vips
                    // is empty.
                    if (conf.cost >= maxCost)
                    {
                        maxCost = conf.cost;
                        ret = conf;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 获取某等级用户VIP的铁矿石福利
        /// </summary>
        /// <param name="lv">VIP级别</param>
        /// <returns></returns>
        public int GetIronNum(int lv)
        {
            foreach (VipGetIronDescriptionConf conf in cnf_irons)
            {
                if (lv == conf.level)
                {
                    // Only the first privilege of the matching level is read; 0 when no level
                    // matches.
                    return (int)conf.privileges[0].number;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取某VIP级别用户的都灵之布限量信息
        /// </summary>
        /// <param name="lv">VIP级别</param>
        public VipHeroConf GetHeroConfig(int lv)
        {
            foreach (VipHeroConf conf in cnf_heroes)
            {
                if (lv == conf.level)
                {
                    return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取某VIP级别用户的周期性福利信息
        /// </summary>
        /// <param name="lv">VIP级别</param>
        public PeriodConf GetPeriodConfig(int lv)
        {
            foreach (PeriodConf conf in cnf_periods)
            {
                if (lv == conf.level)
                {
                    return conf;
                }
            }
            return null;
        }
        #endregion

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono,
                new DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata),
                new DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }
        protected override void ParseServerConf(byte[] bts)
        {
            string jsstr = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList canlst = NSSnsProxy.Instance.jsonDecode(jsstr) as ArrayList;

            // The four categories are filtered from the same decoded array, each pass scanning all
            // rows.
            ArrayList srclst = GetTypeArray(canlst, CategorySk.Vip);
            cnf_vips = new List<VipConf>();
            CopySrcDataToConfs<VipConf, PrivilegeConf>(cnf_vips, srclst);

            srclst = GetTypeArray(canlst, CategorySk.Iron);
            cnf_irons = new List<VipGetIronDescriptionConf>();
            CopySrcDataToConfs<VipGetIronDescriptionConf, PrivilegeConf>(cnf_irons, srclst);

            srclst = GetTypeArray(canlst, CategorySk.Period);
            cnf_periods = new List<PeriodConf>();
            CopySrcDataToConfs<PeriodConf, VipItemConf>(cnf_periods, srclst);

            srclst = GetTypeArray(canlst, CategorySk.VipHero);
            cnf_heroes = new List<VipHeroConf>();
            CopySrcDataToConfs<VipHeroConf, PrivilegeConf>(cnf_heroes, srclst);
        }

        private void CopySrcDataToConfs<T,U>(List<T> cnfs, ArrayList srcArr)
            where T : VipBaseConf, new()
        {
            // Rows are grouped by their "level" value; rows without it or with empty text are
            // skipped, and int.Parse throws on text that is not an integer.
            string srcKey = "level";
            Type uType = typeof(U);
            foreach (Hashtable hs in srcArr)
            {
                string lvStr = string.Empty;
                if (hs.ContainsKey(srcKey))
                {
                    lvStr = hs[srcKey].ToString();
                }
                if (string.IsNullOrEmpty(lvStr))
                {
                    continue;
                }
                int lv = int.Parse(lvStr);
                // A later row with a level already seen is copied into the existing object instead
                // of creating a duplicate.
                T conf = GetConf<T>(cnfs, lv);
                if (conf == null)
                {
                    conf = new T();
                    cnfs.Add(conf);
                }
                CopyCombatDataToObject(hs, conf, uType);
            }
        }

        private T GetConf<T>(List<T> srcLst, int lv)
            where T : VipBaseConf
        {
            // Linear search by level; null when no entry has that level, which tells
            // CopySrcDataToConfs to create one.
            foreach (T conf in srcLst)
            {
                if (conf.level == lv)
                {
                    return conf;
                }
            }
            return null;
        }

        private ArrayList GetTypeArray(ArrayList srcLst, CategorySk sk)
        {
            ArrayList ret = new ArrayList();
            foreach (Hashtable hs in srcLst)
            {
                // Each row is deserialized as VipBaseConf only to read its category.
                VipBaseConf conf = JsonDataReflector.Instance
                    .getCustomObjectFromJsonData<VipBaseConf>(hs);
                if (sk == conf.category)
                {
                    ret.Add(hs);
                }
            }
            return ret;
        }
    }
}
