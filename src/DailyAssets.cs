/*
 * Defines the daily login and achievement reward tables and the asset that holds them. Instance
 * loads that asset by name through GameDataLoader on first access. The lookup methods scan
 * achieveCfgs in list order to find the tier reached, the next threshold above a score, or the
 * first listed threshold reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SgJson;
using Inv;

[System.Serializable]
public class AssetsItem {
    public int level;

    public string item_code = string.Empty;
    public int stack = 1;
}

[System.Serializable]
public class DailyConfig {
    public int day;
    public int gold;
    public int oil;
    [ServerName("items")]
    public List<AssetsItem> items;

    [IgnoreDefault(0)]
    public int gem;
}

[System.Serializable]
public class AchieveConfig {
    /// <summary>
    /// 成就总值
    /// </summary>
    public int achieve;
    /// <summary>
    /// 资源奖励及配置
    /// </summary>
    public List<ResConfig> resCfgs;
    /// <summary>
    /// 道具奖励及配置
    /// </summary>
    public List<AssetsItem> itemCfgs;
}


public class DailyAssets : ScriptableObject {
    public const string RES_NAME = "DailyAssets";
    private static DailyAssets _instance = null;

    public List<DailyConfig> dailyCfgs;

    public List<AchieveConfig> achieveCfgs;

    public static DailyAssets Instance {
        get {
            // A null load is not cached, so the next access tries again.
            if (null == _instance) {
                _instance = GameDataLoader.Load<DailyAssets>(RES_NAME);
            }

            return _instance;
        }
    }

    /// <summary>
    /// 获取指定成就值的相关配置
    /// </summary>
    /// <param name="achieve"></param>
    /// <returns></returns>
    public AchieveConfig GetAchieveConfigByAchieve(int achieve) {
        // Picks the largest threshold not above achieve; with thresholds 10, 50 and 100 and
        // achieve 60, the 50 config is returned. Equal thresholds resolve to the later entry, and
        // null comes back when every threshold exceeds achieve.
        int bestScore = 0;
        AchieveConfig bestConfig = null;

        foreach (var item in achieveCfgs)
        {
            if (achieve >= item.achieve && bestScore <= item.achieve)
            {
                bestScore = item.achieve;
                bestConfig = item;
            }
        }
        return bestConfig;
    }

    /// <summary>
    /// 根据当前分数获取下一个成就值
    /// </summary>
    /// <param name="curAch"></param>
    /// <returns></returns>
    public int GetNextAchieveVal(int curAch) {
        int closestDiff = int.MaxValue;
        int closest = 0;
        AchieveConfig bestConfig = null;

        foreach (var item in achieveCfgs)
        {
            // Finds the smallest threshold strictly above curAch; thresholds 10, 50 and 100 with
            // curAch 60 give 100. A result of 0 means no threshold is higher.
            if (item.achieve > curAch && closestDiff > item.achieve - curAch)
            {
                closestDiff = item.achieve - curAch;
                closest = item.achieve;
            }
        }
        return closest;
    }

    /// <summary>
    /// 返回配置中第一个不大于当前分数的成就值，没有则返回0
    /// </summary>
    /// <param name="curAch"></param>
    /// <returns></returns>
    public int CanGetAchieve(int curAch) {
        // The result depends on list order, not size: with 100, 50, 10 listed in that order and
        // curAch 60, 50 is returned, but 10, 50, 100 would give 10.
        foreach (var item in achieveCfgs)
        {
            if (curAch >= item.achieve)
            {
                return item.achieve;
            }
        }
        return 0;
    }
}
