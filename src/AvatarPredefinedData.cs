/*
 * Defines per-unit army stats and lets callers find a unit's row by WOEObjectID. Each unit has one
 * fixed base row plus an upgradeData array with one row per upgrade level. Unit rows are assigned
 * in the asset as named fields. The first lookup through GetData, GetMaxLevel or AvatarDict copies
 * them into a private dictionary, and every later lookup reads only that dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

#region Data

[System.Serializable]
public class AvatarUpgradePredefinedData {
    public int laboratoryLevel;              //关联实验室等级
    public CryptoIntDefined m_AttackValue;        //攻击力
    public CryptoIntDefined m_ArmorValue;         //护甲值
    public CryptoIntDefined m_UpgradeTimeDay = 0; //升级需要时长, "天"
    public CryptoIntDefined m_UpgradeTimeHour = 0; //升级需要时长, "小时"
    public CryptoIntDefined m_UpgradeTimeMinute = 0; //升级需要时长, "分"
    public float movementSpeed;             //移动速度
    public Resource trainingResource = Resource.RESOURCE_Food;     //训练花费的资源类型
    public Resource upgradeResource = Resource.RESOURCE_Food;      //升级花费的资源类型
    public CryptoIntDefined hitPoints = 0;           //生命值
    public CryptoIntDefined upgradeCost = 0;         //升级花费
    public CryptoIntDefined trainingCost = 0;        //训练费用

    /// <summary>
    /// Unlike the time getters below, attack and armor are returned as CryptoIntDefined without
    /// converting them to int.
    /// </summary>
    public CryptoIntDefined attackValue {
        get { return m_AttackValue; }
    }
    public CryptoIntDefined armorValue {
        get { return m_ArmorValue; }
    }
    /// <summary>
    /// The three time parts are kept as separate counts. These getters only convert each one to
    /// int; nothing here combines them into a single duration.
    /// </summary>
    public int upgradeTimeDay {
        get { return (int)m_UpgradeTimeDay; }
    }
    public int upgradeTimeHour {
        get { return (int)m_UpgradeTimeHour; }
    }
    public int upgradeTimeMinute {
        get { return (int)m_UpgradeTimeMinute; }
    }
}

[System.Serializable]
public class AvatarBasePredefinedData {
    public int id;
    public string name;
    public float uiYOffset;
    public CryptoIntDefined m_HousingSpace;                 //住房空间, 占用军营的住房空间
    public CryptoIntDefined m_TrainingTime;                //训练时间
    public WOEBarrackType barrackType;      //类型, 陆军或空军
    public int barrackLevel;             //兵营等级需要
    public float attackRange;               //攻击距离
    public float attackInterval;            //攻击间隔
    public FavoriteTarget favoriteTarget;          //默认对最近的目标进行攻击
    public int additionalEffect;             //对目标的附加效果，定义在Type.cs中
    public ArmyType armyType;               //兵种名称
    public Targets targets;                //攻击目标类型
    public DamageType damageType;            //攻击类型，单体还是群体
    public float areaAttackRange;           //单体攻击时的散射范围
    public float flightHeight;              //飞行高度
    public bool shakeCamera;                //攻击时是否摇晃摄像机
    /// <summary>
    /// Holds one entry per upgrade level, indexed from zero; GetMaxLevel reports the last index.
    /// </summary>
    public AvatarUpgradePredefinedData[] upgradeData;

    public int housingSpace {
        get { return (int)m_HousingSpace; }
    }
    public int trainingTime {
        get { return (int)m_TrainingTime; }
    }
}

#endregion


#region Container
public class AvatarPredefinedData : ScriptableObject {

    public AvatarBasePredefinedData farmer;
    public AvatarBasePredefinedData worker;
    public AvatarBasePredefinedData footMan;
    public AvatarBasePredefinedData archer;
    public AvatarBasePredefinedData thief;
    public AvatarBasePredefinedData trojan;
    public AvatarBasePredefinedData griffin;
    public AvatarBasePredefinedData cavalry;
    public AvatarBasePredefinedData imperian;
    public AvatarBasePredefinedData flamen;
    public AvatarBasePredefinedData jakiro;
    public AvatarBasePredefinedData titan;
    public AvatarBasePredefinedData centaur;
    public AvatarBasePredefinedData tauren;

    /// <summary>
    /// InitDictionary builds this lazily and never rebuilds it, so it keeps the unit objects the
    /// fields referenced at first use. Assigning a new object to a field afterwards does not reach
    /// lookups.
    /// </summary>
    private Dictionary<WOEObjectID, AvatarBasePredefinedData> mDict;

    /// <summary>
    /// Returns null both for an id with no entry and for an id whose field was left unassigned,
    /// because the dictionary stores the field value as it is.
    /// </summary>
    public AvatarBasePredefinedData GetData(WOEObjectID objectID)
    {
        InitDictionary();

        if (!mDict.ContainsKey(objectID))
        {
            return null;
        }

        return mDict[objectID];
    }

    /// <summary>
    /// Turns the upgradeData length into a zero-based top level. Five entries give 4, one entry
    /// gives 0, an empty array gives -1, and an unknown id gives 0.
    /// </summary>
    public int GetMaxLevel(WOEObjectID objectID) {
        InitDictionary();

        if (mDict == null || !mDict.ContainsKey(objectID)) {
            return 0;
        }

        return mDict[objectID].upgradeData.Length -1;
    }

    /// <summary>
    /// Returns the same dictionary used internally, so any change a caller makes to it affects
    /// every later GetData and GetMaxLevel call.
    /// </summary>
    public Dictionary<WOEObjectID, AvatarBasePredefinedData> AvatarDict
    {
        get {
            InitDictionary();
            return mDict;
        }
    }

    void InitDictionary()
    {
        // Each WOEObjectID may appear only once, because Dictionary.Add throws on a duplicate key.
        // A new unit needs both a field above and a line here; otherwise GetData returns null and
        // GetMaxLevel returns 0 for it.
        if (mDict == null) {
            mDict = new Dictionary<WOEObjectID, AvatarBasePredefinedData>();
            mDict.Add(WOEObjectID.AID_Farmer, farmer);
            mDict.Add(WOEObjectID.AID_Worker, worker);
            mDict.Add(WOEObjectID.AID_Footman, footMan);
            mDict.Add(WOEObjectID.AID_Archer, archer);
            mDict.Add(WOEObjectID.AID_Thief, thief);
            mDict.Add(WOEObjectID.AID_BombTrojans, trojan);
            mDict.Add(WOEObjectID.AID_Griffin, griffin);
            mDict.Add(WOEObjectID.AID_Cavalry, cavalry);
            mDict.Add(WOEObjectID.AID_Imperian, imperian);
            mDict.Add(WOEObjectID.AID_Flamen, flamen);
            mDict.Add(WOEObjectID.AID_Jakiro, jakiro);
            mDict.Add(WOEObjectID.AID_Titan, titan);
            mDict.Add(WOEObjectID.AID_Tauren, tauren);
            mDict.Add(WOEObjectID.AID_Centaur, centaur);
        }
    }
}
#endregion
