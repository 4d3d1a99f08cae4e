/*
 * Describes buildings in two layers. BuildingBasePredefinedData holds the size, collider, cost
 * resource and protection settings shared by all buildings, and each building kind adds its own
 * upgradeData array of per-level rows derived from BuildingUpgradePredefinedData. The base class
 * has no level array, so code that reads a building's levels must use the concrete type, such as
 * StoragePredefinedData or DefencePredefinedData. Level rows share hit points, build cost, a build
 * time split into day, hour, minute and second, and the required town center level. Each derived
 * row adds the figures its kind needs, mostly as CryptoIntDefined fields with getters.
 */
using UnityEngine;
using System.Collections.Generic;

#region Data Definition

[System.Serializable]
public class BuildingUpgradePredefinedData //建筑通用升级数据
{
    public CryptoIntDefined hitPoints = 0;           //生命值
    public CryptoIntDefined buildCost = 0;            //建造费用
    public CryptoIntDefined buildTimeDay = 0;           //建造时间,  "天"
    public CryptoIntDefined buildTimeHour = 0;           //建造时间, "小时"

    /// <summary>
    /// Minute and second are plain ints, unlike day and hour, so they are read without any
    /// conversion.
    /// </summary>
    public int buildTimeMinute;           //建造时间, "分"
    public int buildTimeSecond;            //建造时间，"秒"

    public int townCenterLevel;    //关联大本营等级
    public void refresh()
    {
    }
}

[System.Serializable]
public class BuildingBasePredefinedData //建筑基础数据
{
    public int id;              //建筑Id，对应建筑枚举类型WOEObjectID
    public string name;         //名字

    public float uiYOffset;                      

    public Resource buildResource;         //建造时的花费

    /// <summary>
    /// The building's own size and its collider size are separate fields. Together with the center
    /// fields below, this lets the collider differ from the footprint in both size and position.
    /// </summary>
    public int buildingWidth;            //本身尺寸[宽]
    public int buildingHeight;           //本身尺寸[高]

    public int colliderWidth;            //碰撞体尺寸[宽]
    public int colliderHeight;           //碰撞体尺寸[高]

    public int colliderCenterX;          //碰撞体中心坐标[X]
    public int colliderCenterY;          //碰撞体中心坐标[Y]
    /// <summary>
    /// Defaults to 1 and is stored as CryptoIntDefined, assigned from an int literal through that
    /// type's conversion.
    /// </summary>
    public CryptoIntDefined destoryRate = 1;        //拆除费用比率

    public Conf.ProType proType;             //保护类型
}

[System.Serializable]
public class TownCenterUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined m_maxStoredGold;       //数据中保存的黄金存储上限
    public CryptoIntDefined m_maxStoredFood;        //数据中保存的粮食存储上限


    public int maxStoredGold {
        get { return (int)m_maxStoredGold; }
    }
    public int maxStoredFood {
        get { return (int)m_maxStoredFood; }
    }
  
}

[System.Serializable]
public class TownCenterPredefinedData : BuildingBasePredefinedData //大本营及城堡大本营的预制数据
{
	public TownCenterUpgradePredefinedData[] upgradeData;  //大本营的升级数据
}

[System.Serializable]
public class CollectorUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined m_resourcePerHour;     //每小时产生资源数
    public CryptoIntDefined m_resourceMax;        //最大储量
    public CryptoIntDefined m_resourceIconLimit;   //每收取几个资源冒一个资源Icon

    /// <summary>
    /// Unlike the town center's int getters, these return CryptoIntDefined unconverted, so callers
    /// do the conversion themselves.
    /// </summary>
    public CryptoIntDefined resourcePerHour {
        get { return m_resourcePerHour; }
    }
    public CryptoIntDefined resourceMax {
        get { return m_resourceMax; }
    }
    public CryptoIntDefined resourceIconLimit {
        get { return m_resourceIconLimit; }
    }
}

[System.Serializable]
public class CollectorPredefinedData : BuildingBasePredefinedData {
    public float scale;                                 //缩放值
    public Resource collectResource;           //此建筑搜集资源的类型
    public CollectorUpgradePredefinedData[] upgradeData;//资源搜集器的升级数据
}

[System.Serializable]
public class StorageUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined m_maxStored;           //最大存储量
    
    public CryptoIntDefined maxStored {
        get { return m_maxStored; }
    }
}

[System.Serializable]
public class StoragePredefinedData : BuildingBasePredefinedData //仓库数据
{
	public Resource storageResource;          //存储的资源类型
	public StorageUpgradePredefinedData[] upgradeData;    //仓库的升级数据
}

[System.Serializable]
public class BarrackUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined m_unitProduction;       //单位时间内产生的单位量
    public CryptoIntDefined unitProduction {
        get { return m_unitProduction; }
    }
}

[System.Serializable]
public class BarrackPredefinedData : BuildingBasePredefinedData //兵营数据
{
	public BarrackUpgradePredefinedData[] upgradeData;    //兵营的升级数据
}


[System.Serializable]
public class MilitaryCampUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined m_housingSpace;              //军营的住房容量
    public CryptoIntDefined housingSpace {
        get { return m_housingSpace; }
    }
}
[System.Serializable]
public class MilitaryCampPredefinedData:BuildingBasePredefinedData
{
	public MilitaryCampUpgradePredefinedData[] upgradeData;//军营的数据
}

[System.Serializable]
public class DefenceUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined m_attackValue;         //炮台攻击力
    public CryptoIntDefined attackValue {
        get { return m_attackValue; }
    }
}

[System.Serializable]
public class HellTowerUpgradePredefinedData : BuildingUpgradePredefinedData {
    public CryptoIntDefined reloadCost;            //重装费用
    public CryptoIntDefined m_singleAttackValue_0;     //单体攻击值  0 -> 物防
    public CryptoIntDefined m_singleAttackValue_2;     //单体攻击值  2 -> 魔防
    public CryptoIntDefined m_singleAttackValue_5;     //单体攻击值  5 -> 护甲
    public CryptoIntDefined m_multiAttackValue;     //群体攻击值
    public Resource reloadType;               //重装需要的资源类型
    public CryptoIntDefined singleAttackValue_0 {
        get { return m_singleAttackValue_0; }
    }
    public CryptoIntDefined singleAttackValue_2 {
        get { return m_singleAttackValue_2; }
    }
    public CryptoIntDefined singleAttackValue_5 {
        get { return m_singleAttackValue_5; }
    }
    public CryptoIntDefined multiAttackValue { get { return m_multiAttackValue; } }
}

[System.Serializable]
public class GuaridianEagleUpgradePredefinedData : BuildingUpgradePredefinedData {
    public Resource reloadType;               //重装需要的资源类型
    public CryptoIntDefined reloadCost;            //重装费用
    public CryptoIntDefined m_attackValue;         //炮台攻击力
    public CryptoIntDefined attackValue {
        get { return m_attackValue; }
    }
}

[System.Serializable]
public class DefencePredefinedData : BuildingBasePredefinedData //普通炮台的预制数据
{

    public FavoriteTarget favoriteTarget;          //默认对最近的目标进行攻击
    public List<WOEObjectID> avoidObjects;             //要避开的目标数组
    public int additionalEffect;             //对目标的附加效果，定义在Type.cs中
    public CryptoIntDefined antiArmor = 0;                 //对护甲防御的穿刺能力
    public Targets targets;                //攻击目标类型
    public DamageType damageType;            //攻击方式：单体、群体攻击

    public float attackRange;               //攻击距离
    public float forbidRange;
    public float areaAttackRange;           //单体攻击时的散射范围
    public float attackInterval;            //攻击从发炮到下次攻击之间的时间
    public bool shakeCamera;                //攻击时是否摇晃摄像机
    public DefenceUpgradePredefinedData[] upgradeData;//对应的等级表
}

[System.Serializable]
public class HellTowerPredefinedData : BuildingBasePredefinedData //炼狱炮台的预制数据
{
    public FavoriteTarget favoriteTarget;          //默认对最近的目标进行攻击
    public List<WOEObjectID> avoidObjects;             //要避开的目标数组
    public int additionalEffect;             //对目标的附加效果，定义在Type.cs中
    public CryptoIntDefined antiArmor = 0;                 //对护甲防御的穿刺能力
    public Targets targets;                //攻击目标类型
    public DamageType damageType;            //攻击方式：单体、群体攻击

    public float attackRange;               //攻击距离
    public float forbidRange;
    public float areaAttackRange;           //单体攻击时的散射范围
    public bool shakeCamera;                //攻击时是否摇晃摄像机

    public int activeTimes;
    public int multiAttackNum;
    public float heroDamageRate;//对英雄的伤害倍数
    public float ironArmyDamageRate;//对钢铁军团的伤害倍数

    public float attackIntervalSingleMode;                //单体攻击时的攻击间隔
    public float attackIntervalMultMode;             //群体攻击时的攻击间隔

    public HellTowerUpgradePredefinedData[] upgradeData;//对应的等级表
}

#endregion
