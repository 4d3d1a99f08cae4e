/*
 * Plain data holders for building kinds that extend BuildingData, plus army, VIP, resource,
 * challenge and chat records. Most numeric fields are CryptoIntVar. They are set from and read as
 * plain ints, so the type converts implicitly both ways. Every constructor that builds a class
 * with army lists creates them, so a new object never holds a null list. ArmyData and WonderData
 * each create an observer proxy on first use, and their Notify forwards to it. WonderData also
 * looks up its config by wonder_id the first time it is read and keeps it.
 */
using UnityEngine;
using Conf;
using Gof;
using System.Collections.Generic;
using SgJson;

public class BarracksData : BuildingData
{
    [ServerName("train_list")]
    public List<ArmyData> trainList;

    [ServerName("is_buffered")]
    public bool buffered = false;

    [ServerName("train_start_time")]
    public CryptoIntVar trainStartTime = 0;

    /// <summary>
    /// The list is created here so callers can add to trainList without a null check.
    /// </summary>
    public BarracksData()
    {
        trainList = new List<ArmyData>();
    }       
}

public class MilitaryCampData : BuildingData
{
	[ServerName("military_list")]
    public List<ArmyData> militaryList;

    public MilitaryCampData()
    {
        militaryList = new List<ArmyData>();
    }
}

public class GuildCastleData : BuildingData
{
    [ServerName("solider_list")]
    public List<ArmyData> dungeonMilitaries;    

    public PlayerCastleArmy reinforcements;     // 增援

    [ServerName("is_complete")]
    public bool isComplete = false;

    [ServerName("total_vol")]
    public CryptoIntVar totalStorage = 0;

    /// <summary>
    /// This backing field has no ServerName attribute, unlike its neighbours. It is read and
    /// written only through currentStorage, which converts it to and from int.
    /// </summary>
    CryptoIntVar mCurrentStorage = 0;
    [ServerName("last_request_time")]
    public CryptoIntVar lastRequestTime = 0;

    public GuildCastleData()
    {
        dungeonMilitaries = new List<ArmyData>();
    }

    /// <summary>
    /// Exposes mCurrentStorage as a plain int through the implicit conversions of CryptoIntVar.
    /// </summary>
    public int currentStorage
    {
        get 
        {
            return this.mCurrentStorage;
        }
        set 
        {
            this.mCurrentStorage = value;
        }
    }
}

public class LaboratoryData : BuildingData
{
    [ServerName("is_research")]
    public bool isResearch = false;

    [ServerName("research_id")]
    public int researchID;

    [ServerName("research_end_time")]
    public CryptoIntVar researchEndTime = 0;
}

public class HutData : BuildingData
{
    [ServerName("upgrade_building_id")]
    public int upgradeBuildingID;

    public bool IsWrong { get; set; }
}

public class HellTowerData : BuildingData
{
    [ServerName("attack_mode")]
    public int attackMode = 0;

    [ServerName("active_times_left")]
    public CryptoIntVar activeTimesLeft = 0;
}
public class SlimeTowerData : BuildingData
{
    [ServerName("active_times_left")]
    public CryptoIntVar activeTimesLeft = 0;
}

public class GuardianEagleData : BuildingData
{
    [ServerName("attack_mode")]
    public int attackMode = 0;

    [ServerName("active_times_left")]
    public CryptoIntVar activeTimesLeft = 0;
}

public class TrapTimeData : BuildingData
{
    [ServerName("effect_end_time")]
    public CryptoIntVar effectEndTime = 0;
}

public class ArmyData
{
    [ServerName("num")]
    public CryptoIntVar mNum = 0;
    public CryptoIntVar level = 0;
    public int avatar_id = 0;
    public CryptoIntVar leftTime = 0;

    /// <summary>
    /// Int view of mNum. The constructors below set the count through this property.
    /// </summary>
    public int num
    {
        get { return this.mNum; }
        set { this.mNum = value; }
    }

    public ArmyData() {  }

    /// <summary>
    /// Copies only avatar_id, level and num. leftTime stays 0 and no observer is carried over, so
    /// the copy starts with a fresh proxy on first access.
    /// </summary>
    public ArmyData( ArmyData d )
    {
        avatar_id = d.avatar_id;
        level = d.level;
        num = d.num;
    }

    /// <summary>
    /// Builds a list entry from a ReinforceArmy by taking the same three fields as the copy
    /// constructor.
    /// </summary>
    public ArmyData(ReinforceArmy d)
    {
        avatar_id = d.avatar_id;
        level = d.level;
        num = d.num;
    }

    /// <summary>
    /// Created on first Observer access, so entries that never call Notify do not create a proxy.
    /// </summary>
    WoeObserverProxy mObserver;
    public WoeObserverProxy Observer
    {
        get
        {
            if (this.mObserver == null)
            {
                mObserver = WoeObserverProxy.NewInstance();
            }
            return mObserver;
        }
    }

    /// <summary>
    /// Goes through Observer rather than mObserver, so the proxy exists before OnDataChanged is
    /// called.
    /// </summary>
    public void Notify() {
        Observer.OnDataChanged();
    }
}

public class ArmyLevel
{
    public CryptoIntVar avatar_id = 0;
    public CryptoIntVar level = 0;
}

public class AlchemyData : BuildingData
{
    [ServerName("train_list")]
    public List<ArmyData> trainList;

    [ServerName("is_buffered")]
    public bool buffered = false;

    [ServerName("alchemy_list")]
    public List<ArmyData> alchemyList;

    [ServerName("train_start_time")]
    public CryptoIntVar trainStartTime = 0;

    public AlchemyData()
    {
        trainList = new List<ArmyData>();
        alchemyList = new List<ArmyData>();
    }
}

public class PrivilegeData
{
    public VipAssets.PrivilegeType type;
    public int number;
}

public class VipExtra
{
    public int level;
    public int expire_time;
}

public class VipData
{
    public int cost;
    public List<PrivilegeData> privileges;
    public VipExtra extra;

    public int challenge_times;

    /// <summary>
    /// Returns the number of the first entry whose type matches, or 0 when none does. The
    /// privileges list must be set before this is called.
    /// </summary>
    public int GetNumber(VipAssets.PrivilegeType type)
    {
        foreach (PrivilegeData d in this.privileges)
        {
            if (type == d.type)
            {
                return d.number;
            }
        }
        return 0;
    }

    /// <summary>
    /// Updates every entry with a matching type, so duplicate entries all get the same number. When
    /// no entry matches, nothing is added and the call does nothing.
    /// </summary>
    public void SetNumber(VipAssets.PrivilegeType type, int number)
    {
        foreach (PrivilegeData d in this.privileges)
        {
            if (type == d.type)
            {
                d.number = number;
            }
        }
    }
}

public class SearchOpponentV2
{
    public CryptoIntVar rate = 0;       // 消耗比例
    public CryptoIntVar count = 0;
}

public class ServerResData
{
    public int gem;
    public int oil = 0;
    public int iron = 0;
    public int gold = 0;
}

public class ChallengeInfo
{
    public int pvpCount;
    public int buyCount;
}

public class ShipData : BuildingData
{
    public ShipData() { }
}

public class ChatData
{
    public string module = string.Empty;
    public int time = 0;
}

public class RallyData :BuildingData 
{
    public int heroId;

    public RallyData() { }
    /// <summary>
    /// Only these five inherited fields are copied from dt; heroId comes from hid.
    /// </summary>
    public RallyData(BuildingData dt, int hid)
    {
        this.buildingState = dt.buildingState;
        this.leftTopPos = dt.leftTopPos;
        this.level = dt.level;
        this.objectID = dt.objectID;
        this.uniqueID = dt.uniqueID;
        this.heroId = hid;
    }
}

public class WonderData : BuildingData
{
    public int wonder_id;

    public int exp;
    public int percent;

    public WonderData() { }

    /// <summary>
    /// Cache for DataConf. It is filled using wonder_id at the moment of the first read, so later
    /// changes to wonder_id do not reload it. A null lookup result is retried on the next read.
    /// </summary>
    Conf.WonderConf mCfg;
    public Conf.WonderConf DataConf
    {
        get
        {
            if (mCfg == null)
            {
                mCfg = BaseConf<WonderConfManager>.Instance.GetConf(wonder_id);
            }
            return mCfg;
        }
    }

    /// <summary>
    /// True only when a config exists with at least one upgrade entry whose first upgrade_cost is
    /// above 0. For example, a cost of 0, a missing config or an empty list all give false.
    /// </summary>
    public bool NeedRepair
    {
        get
        {
            Conf.WonderConf conf = this.DataConf;
            if (conf == null || conf.upgrade_cfgs == null || conf.upgrade_cfgs.Count <= 0)
            {
                return false;
            }
            if (conf.upgrade_cfgs[0].upgrade_cost <= 0)
            {
                return false;
            }
            return true;
        }
    }

    WoeObserverProxy mObserver;
    public WoeObserverProxy Observer
    {
        get
        {
            if (this.mObserver == null)
            {
                mObserver = WoeObserverProxy.NewInstance();
            }
            return mObserver;
        }
    }

    public void Notify()
    {
        Observer.OnDataChanged();
    }
}
