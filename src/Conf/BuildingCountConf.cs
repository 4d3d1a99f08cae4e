/*
 * Holds, per building type, a table of how many copies and what upgrade tier each town-center
 * level allows, and answers questions about it against the live town-center level.
 * TownLimitedConfManager decompresses and JSON-decodes the server config, then folds its rows into
 * one BuildingCountConf per object id. The BuildingCountConf properties read
 * WOECamera.instance.activeSceneManager.townCenter.level on every access, so they need an active
 * scene with a town center. Entry i of allowCounts stands for town-center level i+1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SgJson;
using System.Collections;

namespace Conf
{
    /// <summary>
    /// 数据对象
    /// </summary>
    public class BuildingLimitedConf
    {
        public int level;
        public CryptoIntVar allowCount = 0;
        public CryptoIntVar allowLevel = 0;
    }

    /// <summary>
    /// 数据对象
    /// </summary>
    public class BuildingCountConf
    {
        public WOEObjectID objectID;
        public int id;
        /// <summary>
        /// One entry per town-center level, in order: index 0 is level 1, index 1 is level 2, and
        /// so on.
        /// </summary>
        public List<BuildingLimitedConf> allowCounts;

        /// <summary>
        /// 当前城镇中心等级所允许的当前物体数量
        /// </summary>
        public int Count
        {
            get
            {
                int curTownLv = WOECamera.instance.activeSceneManager.townCenter.level;
                // Clamping maps a town level below 1 to the first entry and one beyond the table
                // to the last, e.g. level 12 with 10 entries reads index 9.
                curTownLv = Mathf.Clamp(curTownLv, 1, allowCounts.Count);
                return allowCounts[curTownLv - 1].allowCount;
            }
        }

        /// <summary>
        /// 已超过最大数量
        /// </summary>
        public bool IsMax
        {
            get
            {
                int curTownLv = WOECamera.instance.activeSceneManager.townCenter.level;
                curTownLv = Mathf.Clamp(curTownLv, 1, allowCounts.Count);
                // True when the allowance at the current level already equals the allowance in the
                // last entry, so with counts [1, 2, 3, 3] a town at level 3 counts as max even
                // though a level 4 entry exists.
                return (int)allowCounts[curTownLv - 1].allowCount ==
                    (int)allowCounts[allowCounts.Count - 1].allowCount;
            }
        }

        /// <summary>
        /// 所以想要提前完成一个建筑，需要升级到多少级的城镇中心
        /// </summary>
        public int Requirement
        {
            get
            {
                int curTownLv = WOECamera.instance.activeSceneManager.townCenter.level;
                curTownLv = Mathf.Clamp(curTownLv, 1, allowCounts.Count);
                // Scans forward from the current level for the first entry whose allowance is
                // larger; with counts [1, 1, 2, 3] and town level 2 the scan stops at index 2,
                // sets curTownLv to 2, and the property returns 3.
                for (int i = curTownLv - 1; i < allowCounts.Count; i++)
                {
                    if (allowCounts[curTownLv - 1].allowCount <
                        allowCounts[i].allowCount)
                    {
                        curTownLv = i;
                        break;
                    }
                }
                // If no later entry is larger, the loop leaves curTownLv at the clamped current
                // level and this returns that level plus one.
                return curTownLv + 1;
            }
        }
    }

    /// <summary>
    /// 配置轻量级存储对象
    /// </summary>
    public class TownLimitedConfManager : BaseConf<TownLimitedConfManager>
    {
        private const string CFG_KEY = "cnf_client_townlevel";

        public List<BuildingCountConf> townLimitedCfgs;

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
            ArrayList srcArr = NSSnsProxy.Instance.jsonDecode(jsstr) as ArrayList;

            // The list is rebuilt on every parse, so a reload replaces earlier rows instead of
            // merging into them.
            townLimitedCfgs = new List<BuildingCountConf>();
            CopySrcDataToConfs(srcArr);
        }

        public BuildingCountConf GetData(WOEObjectID id){
            return GetConf(id);
        }

        /// <summary>
        /// Linear search by object id; returns null when the id has no row, which GetMaxLevel and
        /// GetBuildingMaxUpgradeLevel turn into 0.
        /// </summary>
        public BuildingCountConf GetConf(WOEObjectID id)
        {
            foreach (BuildingCountConf conf in townLimitedCfgs)
            {
                if (id == conf.objectID)
                {
                    return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取某建筑的最大有效等级
        /// </summary>
        /// <param name="tgtId"></param>
        /// <returns></returns>
        public int GetMaxLevel(WOEObjectID tgtId)
        {
            BuildingCountConf conf = GetConf(tgtId);
            if (conf == null)
            {
                return 0;
            }
            // Highest index of allowCounts, so a table with 10 entries gives 9.
            return conf.allowCounts.Count - 1;
        }

        /// <summary>
        /// 获取某建筑的可二阶升级到的最大阶数
        /// </summary>
        /// <param name="tgtId"></param>
        /// <returns></returns>
        public int GetBuildingMaxUpgradeLevel(WOEObjectID tgtId)
        {
            BuildingCountConf conf = GetConf(tgtId);
            if (conf == null)
            {
                return 0;
            }
            // Reads allowLevel from the last entry only, whatever the current town level is.
            return (int)conf.allowCounts[conf.allowCounts.Count - 1].allowLevel;
        }

        private void CopySrcDataToConfs(ArrayList srcArr)
        {
            Type conftp = typeof(BuildingLimitedConf);
            foreach (Hashtable hs in srcArr)
            {
                // Enum.Parse throws if the id text names no WOEObjectID member, which aborts the
                // rest of the parse.
                WOEObjectID tgtId = (WOEObjectID)Enum.Parse(typeof(WOEObjectID),
                    hs["id"].ToString());
                // Rows that share an id reuse the same BuildingCountConf instead of adding a
                // duplicate, and CopyCombatDataToObject is given BuildingLimitedConf as the
                // element type for the data copied from each row.
                BuildingCountConf conf = GetConf(tgtId);
                if (conf == null)
                {
                    conf = new BuildingCountConf();
                    townLimitedCfgs.Add(conf);
                }
                CopyCombatDataToObject(hs, conf, conftp);
            }
        }
    }
}
