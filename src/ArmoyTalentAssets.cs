/*
 * Holds talent tables for towers and army units plus wall and hero tuning values, loaded once as a
 * shared asset. Each GeninusFactor pairs an object ID with a rate and a per-level list of fixed
 * values. The getters find the entry for an ID and read either its rate or its value for a level,
 * returning zero when no entry matches.
 */
using UnityEngine;
using System;

[Serializable]
public class GeninusFactor
{
    public WOEObjectID id = WOEObjectID.AID_Titan;
    /// <summary>
    /// Indexed by level minus one, so level 1 reads element 0.
    /// </summary>
    public GeninusFactorUpgrade[] values;
    public float rate;
}

[Serializable]
public class GeninusFactorUpgrade
{
    public int value;
}

[Serializable]
public class HouseSpaceFactor
{
    public int houseSpace;
    public float rate;
}

public class ArmoyTalentAssets : ScriptableObject
{
    public const string RES_NAME = "ArmoyTalentAssets";

    public GeninusFactor[] towerTalents;
    public GeninusFactor[] armyTalents;

    public HouseSpaceFactor[] houseSpaceFactor;
    public float wallAvgRatio = 300;//墙平均的属性值
    public float wallNumRation = 0.1f;//城墙数量的影响系数
    public float heroHpRate = 80;//将领的体力值

    private static ArmoyTalentAssets _instance = null;
    public static ArmoyTalentAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                // While the loader returns null, every access of Instance tries the load again.
                _instance = GameDataLoader.Load<ArmoyTalentAssets>(RES_NAME);
            }

            return _instance;
        }
    }

    /// <summary>
    /// 得到塔因子属性
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GeninusFactor GetTowerFactor(WOEObjectID id)
    {
        return GetFactor(towerTalents, id);
    }

    /// <summary>
    /// Returns the first entry whose id matches, so later duplicates of an ID are never reached, or
    /// null when none matches.
    /// </summary>
    private GeninusFactor GetFactor(GeninusFactor[] srcArr, WOEObjectID id)
    {
        foreach (GeninusFactor v in srcArr)
        {
            if (id == v.id)
            {
                return v;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取塔的被动技能，百分比
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public float GetTowerRate(WOEObjectID id)
    {
        GeninusFactor itemIdValue = GetFactor(towerTalents, id);
        if (null == itemIdValue)
        {
            return 0f;
        }

        return itemIdValue.rate;//只需要取不同的值所增加的数量
    }

    /// <summary>
    /// 获取塔的被动技能，固定值
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public float GetTowerValue(WOEObjectID id, int level)
    {
        GeninusFactor factor = GetFactor(towerTalents, id);
        if (null != factor && factor.values.Length > 0)
        {
            // Levels above the table clamp to its last entry: with 3 values, level 5 reads
            // values[2].
            if (level > factor.values.Length)
            {
                level = factor.values.Length;
            }
            return factor.values[level - 1].value;
        }
        return 0f;
    }

    /// <summary>
    /// 获取兵种的被动技能，固定值
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public float GetArmyValue(WOEObjectID id, int level)
    {
        // Same lookup and clamping as GetTowerValue, but over armyTalents.
        GeninusFactor factor = GetFactor(armyTalents, id);
        if (null != factor && factor.values.Length > 0)
        {
            if (level > factor.values.Length)
            {
                level = factor.values.Length;
            }
            return factor.values[level - 1].value;
        }
        return 0f;
    }
}
