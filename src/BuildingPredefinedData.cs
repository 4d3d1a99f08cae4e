/*
 * Defines serializable configuration classes for each building and trap type, most of which carry
 * an upgradeData array with one entry per level, plus a ScriptableObject, BuildingPredefinedData,
 * that holds one instance of each. Lookups by WOEObjectID go through two dictionaries that are
 * built lazily from the serialized fields on first use. One dictionary maps an id to the
 * building's data and the other maps it to that building's upgrade array. refresh forces both
 * tables to be built, calls refresh on every upgrade entry, then sets each building's id from its
 * WOEObjectID. DecorationBasePreData keeps its build cost XOR-masked in a hidden field and unmasks
 * it on read, so its refresh must run before buildCost is read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Attack settings for the eagle defence; InitDictionary registers this instance and its
/// upgradeData under BID_GuardianEagle.
/// </summary>
[Serializable]
public class GuaridianEaglePredefinedData : BuildingBasePredefinedData
{
	/// <summary>
	/// Starts from the int literal 0 through an implicit conversion, so the field has a value even
	/// when the asset doesn't set one.
	/// </summary>
	public CryptoIntDefined antiArmor = 0;

	public FavoriteTarget favoriteTarget;
	public List<WOEObjectID> avoidObjects;
	public int additionalEffect; 
	public DamageType damageType;
	public float forbidRange;
	public float areaAttackRange;
	public float attackInterval;
	public bool shakeCamera;
	public int activeTimes;
	public float attackRangeGroundAir;	//地空模式的攻击范围
	public float attackRangeGround;		//地上模式的攻击范围

	/// <summary>
	/// Indexed by level in GetUpgradeData; GetMaxLevel reports its last index.
	/// </summary>
	public GuaridianEagleUpgradePredefinedData[] upgradeData;
}
/// <summary>
/// Its upgradeData comes from DefencePredefinedData, and each trap id in both lookup tables points
/// at its own instance of this type.
/// </summary>
[Serializable]
public class TrapPredefinedData : DefencePredefinedData
{
	public List<WOEObjectID> immunityID;
}
/// <summary>
/// Timed trap variants use this type; each timed id maps to a separate instance from its untimed
/// counterpart, so the two are configured independently.
/// </summary>
[Serializable]
public class TrapTimePredefinedData : TrapPredefinedData
{
	public CryptoIntDefined LastTimeDay;
	public CryptoIntDefined LastTimeHour;
	public CryptoIntDefined LastTimeMinute;
}
[Serializable]
public class WallPredefinedData : BuildingBasePredefinedData
{
	public BuildingUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class EmpireCastleUpgradePredefinedData : BuildingUpgradePredefinedData
{
	public CryptoIntDefined m_housingSpace;	// 容量
	/// <summary>
	/// Read-only accessor; the value is set only through the serialized m_housingSpace field, which
	/// stays public because Unity serializes public fields.
	/// </summary>
	public CryptoIntDefined housingSpace
	{
		get{ return m_housingSpace; }
	}
}
[Serializable]
public class EmpireCastlePredefinedData : BuildingBasePredefinedData
{
	public float attackRange;		// 攻击范围

	public CryptoIntDefined m_requestInterval;			// 请求士兵/英雄的时间间隔
	public CryptoIntDefined requestInterval
	{
		get{ return m_requestInterval; }
	}
	
	public Resource CreateRes;		// 建造颗石头需要的资源类型
	public CryptoIntDefined CreatePrice;		// 建造颗石头需要的资源数量
	public CryptoFloatDefined StarPrice;		// 建造胜利之星需要的钻石数

	/// <summary>
	/// InitDictionary stores this array in a BuildingUpgradePredefinedData[] slot through array
	/// covariance, so callers of GetUpgradeData must cast the result back to
	/// EmpireCastleUpgradePredefinedData to reach housingSpace.
	/// </summary>
	public EmpireCastleUpgradePredefinedData[] upgradeData;
}
/// <summary>
/// Adds no fields, but gives the laboratory's upgrade array its own element type.
/// </summary>
[Serializable]
public class LaboratoryUpgradePredefinedData : BuildingUpgradePredefinedData
{
}
[Serializable]
public class LaboratoryPredefinedData : BuildingBasePredefinedData
{
	public LaboratoryUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class HutUpgradePredefinedData : BuildingUpgradePredefinedData
{
}
[Serializable]
public class HutPredefinedData : BuildingBasePredefinedData
{
	public CryptoIntDefined[] gemNeed;		// 氏族内消化对应等级的驻地花费钻石数量


	public HutUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class ShrineUpgradePredefinedData : BuildingUpgradePredefinedData
{
}
[Serializable]
public class ShrinePredefinedData : BuildingBasePredefinedData
{
	public ShrineUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class RallyPointUpgradePredefinedData : BuildingUpgradePredefinedData
{

}
[Serializable]
public class RallyPointPredefinedData : BuildingBasePredefinedData
{
	public float attackRange;		// 攻击范围
	public RallyPointUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class SmithypgradePredefinedData : BuildingUpgradePredefinedData
{
}
[Serializable]
public class VaultpgradePredefinedData : BuildingUpgradePredefinedData
{
	public CryptoIntDefined m_maxStored;		// 资源最大存储量
	/// <summary>
	/// Read-only accessor over the serialized m_maxStored field.
	/// </summary>
	public CryptoIntDefined maxStored
	{
		get { return m_maxStored; }
	}
}
[Serializable]
public class ArchUpgradePredefinedData : BuildingUpgradePredefinedData
{
	public CryptoIntDefined m_dailyReward;		// 每天领取钻石数量
	/// <summary>
	/// Read-only accessor over the serialized m_dailyReward field; heroHpBonus below wraps
	/// m_heroHpBonus the same way.
	/// </summary>
	public CryptoIntDefined dailyReward
	{
		get { return m_dailyReward; }
	}
	public CryptoIntDefined m_heroHpBonus;	
	public CryptoIntDefined heroHpBonus
	{ get{return m_heroHpBonus;} }
}

[Serializable]
public class SmithyPredefinedData : BuildingBasePredefinedData
{
	public SmithypgradePredefinedData[] upgradeData;
}
[Serializable]
public class VaultPredefinedData : BuildingBasePredefinedData
{
	public Resource storageResource;
	public CryptoFloatDefined m_returnRate;		// 资源返还率
	/// <summary>
	/// Read-only accessor over the serialized m_returnRate field.
	/// </summary>
	public CryptoFloatDefined returnRate
	{
		get { return m_returnRate; }
	}

	public VaultpgradePredefinedData[] upgradeData;
}
[Serializable]
public class ArchPredefinedData : BuildingBasePredefinedData
{
	public ArchUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class AlchemyUpgradePredefinedData : BuildingUpgradePredefinedData
{
	/// <summary>
	/// Defaults to 0 through the implicit int conversion; unlike the castle's upgrade type, no
	/// read-only property wraps it.
	/// </summary>
	public CryptoIntDefined m_housingSpace = 0;		// 容量
}
[Serializable]
public class AlchemyPredefinedData : BuildingBasePredefinedData
{
	public AlchemyUpgradePredefinedData[] upgradeData;
}

[Serializable]
public class VipShipPredefinedData : BuildingBasePredefinedData
{
	/// <summary>
	/// Uses the base upgrade type directly, so GetUpgradeData results for BID_VipShip need no cast.
	/// </summary>
	public BuildingUpgradePredefinedData[] upgradeData;
}
[Serializable]
public class DarkOilUpgradePredefinedData : BuildingUpgradePredefinedData
{
	public CryptoIntDefined m_unitProduction;
	/// <summary>
	/// Read-only accessor over the serialized m_unitProduction field.
	/// </summary>
	public CryptoIntDefined unitProduction
	{
		get{ return m_unitProduction; }
	}
}
[Serializable]
public class DarkOilPredefinedData : BuildingBasePredefinedData
{
	public DarkOilUpgradePredefinedData[] upgradeData;
}



/// <summary>
/// Unity asset with one field per building or trap type. A field missing from either table in
/// InitDictionary makes GetData return null for its id, and GetMaxLevel return 0 for it.
/// </summary>
public class BuildingPredefinedData : ScriptableObject
{
	public TownCenterPredefinedData townCenter;
	public CollectorPredefinedData goldMine;
	public StoragePredefinedData goldStorage;
	public CollectorPredefinedData farm;
	public StoragePredefinedData barn;
	public BarrackPredefinedData barrack;
	
	public MilitaryCampPredefinedData militaryCamp;
	/// <summary>
	/// Several defences share DefencePredefinedData; they are distinguished only by the key they
	/// are registered under.
	/// </summary>
	public DefencePredefinedData archerTower;
	public WallPredefinedData wall;
	public EmpireCastlePredefinedData empireCastle;
	public LaboratoryPredefinedData laboratory;
	public DefencePredefinedData fireBombard;
	public HutPredefinedData hut;
	public DefencePredefinedData ballistaTower;
	public DefencePredefinedData jupiterStatue;
	public DefencePredefinedData vulcanStatue;
	public DefencePredefinedData antiAirTower;
	public ShrinePredefinedData shrine;
	public TrapPredefinedData trapper;
	public TrapTimePredefinedData trapperTime;
	public TrapPredefinedData bomb;
	public TrapTimePredefinedData bombTime;
	public TrapPredefinedData bigBomb;
	public TrapTimePredefinedData bigBombTime;
	public TrapPredefinedData goldenBomb;
	public TrapTimePredefinedData goldenBombTime;
	public TrapPredefinedData fireworkBomb;
	public TrapTimePredefinedData fireworkBombTime;
	public TrapPredefinedData gFireworkBomb;
	public TrapTimePredefinedData gFireworkBombTime;
	public StoragePredefinedData gemBox;	
	public RallyPointPredefinedData  rallyPoint; 
	public SmithyPredefinedData smithy;
	public VaultPredefinedData vault;
	public ArchPredefinedData arch;
	public AlchemyPredefinedData alchemy;
	public VipShipPredefinedData ship;

	public DarkOilPredefinedData darkOil;
	public StoragePredefinedData ironStorage;

	public HellTowerPredefinedData hellTower;
	public GuaridianEaglePredefinedData guardianEagle;

	
	/// <summary>
	/// Built once on first access and never rebuilt, so it holds the field references present at
	/// that moment; reassigning a building field later is not reflected here.
	/// </summary>
	private Dictionary<WOEObjectID, BuildingBasePredefinedData> mDict;
	/// <summary>
	/// Returns the live dictionary rather than a copy, so changes a caller makes are seen by
	/// GetData.
	/// </summary>
	public Dictionary<WOEObjectID, BuildingBasePredefinedData> BuildDict
	{
		get
		{
			if(mDict==null)
			{
				InitDictionary();
			}
			
			return mDict;
		}
	}

	/// <summary>
	/// InitDictionary does nothing once both tables exist, so each call costs only two null checks.
	/// An id missing from the table returns null rather than throwing.
	/// </summary>
	public BuildingBasePredefinedData GetData(WOEObjectID objectID)
	{
		InitDictionary();
		if(mDict.ContainsKey(objectID) == false)
		{
			return null;
		}
		return mDict[objectID];
	}

	/// <summary>
	/// Holds references to each building's upgradeData array as they were when the table was built,
	/// keyed the same way as mDict.
	/// </summary>
	private Dictionary<WOEObjectID, BuildingUpgradePredefinedData[]> mDictUpgrade;
	/// <summary>
	/// Returns null for an unregistered id or a null or empty upgrade array; otherwise it returns
	/// the entry at the given level.
	/// </summary>
	public BuildingUpgradePredefinedData GetUpgradeData(WOEObjectID objectID,int level)
	{
		InitDictionary();
		if(mDictUpgrade.ContainsKey(objectID) == false)
		{
			return null;
		}

		if(mDictUpgrade[objectID] == null || mDictUpgrade[objectID].Length == 0)
		{
			return null;
		}

		// Levels above the top entry are clamped to it. With 10 entries, level 15 becomes 9 and
		// returns the last entry. A negative level reaches the indexer unchanged.
		if(level > mDictUpgrade[objectID].Length-1)
		{
			level = mDictUpgrade[objectID].Length-1;
		}
		return mDictUpgrade[objectID][level];
	}
	
	

	/// <summary>
	/// The highest valid level index is the array length minus one, so 10 entries give 9. An
	/// unregistered id returns 0, the same as a building with a single entry.
	/// </summary>
	public int GetMaxLevel(WOEObjectID objectID)
	{
		if(mDictUpgrade==null)
		{
			InitDictionary();
		}

		if(mDictUpgrade.ContainsKey(objectID) == false)
		{
			return 0;
		}
		return mDictUpgrade[objectID].Length - 1;
	}

	/// <summary>
	/// Updates every upgrade entry and sets all building ids; code that reads the id fields depends
	/// on this having run.
	/// </summary>
	public void refresh()
	{
		// 建筑表修改做兼容处理
		GetUpgradeData(WOEObjectID.BID_TownCenter,0);

		// The GetUpgradeData call above is made only so that InitDictionary builds mDictUpgrade
		// before this loop reads it; its return value is discarded.
		foreach(KeyValuePair<WOEObjectID, BuildingUpgradePredefinedData[]> data in mDictUpgrade)
		{
			// Null arrays are skipped; each entry in a non-null array has its own refresh called.
			if(data.Value == null)
			{	continue;}
			for(int i =0;i < data.Value.Length;++i)
			{
				data.Value[i].refresh();
            }
		}

        // Each id comes from GetHashCode of the same WOEObjectID that InitDictionary uses as that
        // object's key, so id and key stay in step.
        townCenter.id = WOEObjectID.BID_TownCenter.GetHashCode();
        goldMine.id = WOEObjectID.BID_GoldMine.GetHashCode();
        goldStorage.id = WOEObjectID.BID_GoldStorage.GetHashCode();
        farm.id = WOEObjectID.BID_Farm.GetHashCode();
        barn.id = WOEObjectID.BID_Barn.GetHashCode();
        barrack.id = WOEObjectID.BID_Barracks.GetHashCode();
        militaryCamp.id = WOEObjectID.BID_MilitaryCamp.GetHashCode();
        archerTower.id = WOEObjectID.BID_ArcherTower.GetHashCode();
        wall.id = WOEObjectID.BID_Wall.GetHashCode();
        empireCastle.id = WOEObjectID.BID_EmpireCastle.GetHashCode();
        laboratory.id = WOEObjectID.BID_Laboratory.GetHashCode();
        fireBombard.id = WOEObjectID.BID_FireBombard.GetHashCode();
        hut.id = WOEObjectID.BID_Hut.GetHashCode();
        ballistaTower.id = WOEObjectID.BID_BallistaTower.GetHashCode();
        jupiterStatue.id = WOEObjectID.BID_JupiterStatue.GetHashCode();
        vulcanStatue.id = WOEObjectID.BID_VulcanStatue.GetHashCode();
        antiAirTower.id = WOEObjectID.BID_AntiAirTower.GetHashCode();
        shrine.id = WOEObjectID.BID_Shrine.GetHashCode();
        trapper.id = WOEObjectID.TID_Trapper.GetHashCode();
        trapperTime.id = WOEObjectID.TID_Trapper_Time.GetHashCode();
        bomb.id = WOEObjectID.TID_Bomb.GetHashCode();
        bombTime.id = WOEObjectID.TID_Bomb_Time.GetHashCode();
        bigBomb.id = WOEObjectID.TID_BigBomb.GetHashCode();
        bigBombTime.id = WOEObjectID.TID_BigBomb_Time.GetHashCode();
        goldenBomb.id = WOEObjectID.TID_GoldenBomb.GetHashCode();
        goldenBombTime.id = WOEObjectID.TID_GoldenBomb_Time.GetHashCode();
        fireworkBomb.id = WOEObjectID.TID_FireworkBomb.GetHashCode();
        fireworkBombTime.id = WOEObjectID.TID_FireworkBomb_Time.GetHashCode();
        gFireworkBomb.id = WOEObjectID.TID_GFireworkBomb.GetHashCode();
        gFireworkBombTime.id = WOEObjectID.TID_GFireworkBomb_Time.GetHashCode();
        gemBox.id = WOEObjectID.BID_GemBox.GetHashCode();
        rallyPoint.id = WOEObjectID.BID_RallyPoint.GetHashCode();
        smithy.id = WOEObjectID.BID_Smithy.GetHashCode();
        vault.id = WOEObjectID.BID_Vault.GetHashCode();
        arch.id = WOEObjectID.BID_Arch.GetHashCode();
        alchemy.id = WOEObjectID.BID_AlchemyFactory.GetHashCode();
        ship.id = WOEObjectID.BID_VipShip.GetHashCode();
        darkOil.id = WOEObjectID.BID_DarkOilFactory.GetHashCode();
        ironStorage.id = WOEObjectID.BID_IronStorage.GetHashCode();
        hellTower.id = WOEObjectID.BID_HellTower.GetHashCode();
        guardianEagle.id = WOEObjectID.BID_GuardianEagle.GetHashCode();		
	}


	/// <summary>
	/// Each table is built on its own when it is null, mDict first. Dictionary.Add throws
	/// ArgumentException on a repeated key, so each WOEObjectID may appear only once per table. The
	/// upgrade table reads upgradeData from every building field, so all of those fields must be
	/// non-null the first time this runs.
	/// </summary>
	private void InitDictionary()
	{
        if(mDict==null)
		{
			mDict = new Dictionary<WOEObjectID, BuildingBasePredefinedData>();
			mDict.Add(WOEObjectID.BID_TownCenter, townCenter);
			mDict.Add(WOEObjectID.BID_GoldMine, goldMine);
			mDict.Add(WOEObjectID.BID_GoldStorage, goldStorage);
			mDict.Add(WOEObjectID.BID_Farm, farm);
			mDict.Add(WOEObjectID.BID_Barn, barn);
			mDict.Add(WOEObjectID.BID_Barracks, barrack);
			mDict.Add(WOEObjectID.BID_MilitaryCamp, militaryCamp);
			mDict.Add(WOEObjectID.BID_ArcherTower, archerTower);
			mDict.Add(WOEObjectID.BID_Wall, wall);
			mDict.Add(WOEObjectID.BID_EmpireCastle, empireCastle);
			mDict.Add(WOEObjectID.BID_Laboratory, laboratory);
			mDict.Add(WOEObjectID.BID_FireBombard, fireBombard);
			mDict.Add(WOEObjectID.BID_Hut, hut);
			mDict.Add(WOEObjectID.BID_BallistaTower, ballistaTower);
			mDict.Add(WOEObjectID.BID_VulcanStatue, vulcanStatue);
			mDict.Add(WOEObjectID.BID_JupiterStatue, jupiterStatue);
			mDict.Add(WOEObjectID.BID_AntiAirTower, antiAirTower);
			mDict.Add(WOEObjectID.BID_Shrine, shrine);
			mDict.Add(WOEObjectID.BID_GemBox, gemBox);
			mDict.Add(WOEObjectID.TID_Trapper, trapper);
			mDict.Add(WOEObjectID.TID_Trapper_Time, trapperTime);
			mDict.Add(WOEObjectID.TID_Bomb, bomb);
			mDict.Add(WOEObjectID.TID_Bomb_Time, bombTime);
			mDict.Add(WOEObjectID.TID_BigBomb, bigBomb);
			mDict.Add(WOEObjectID.TID_BigBomb_Time, bigBombTime);
			mDict.Add(WOEObjectID.TID_GoldenBomb, goldenBomb);
			mDict.Add(WOEObjectID.TID_GoldenBomb_Time, goldenBombTime);
			mDict.Add(WOEObjectID.TID_FireworkBomb, fireworkBomb);
			mDict.Add(WOEObjectID.TID_FireworkBomb_Time, fireworkBombTime);
			mDict.Add(WOEObjectID.TID_GFireworkBomb, gFireworkBomb);
			mDict.Add(WOEObjectID.TID_GFireworkBomb_Time, gFireworkBombTime);
			mDict.Add(WOEObjectID.BID_RallyPoint, rallyPoint);
			mDict.Add(WOEObjectID.BID_Smithy, smithy);
			mDict.Add(WOEObjectID.BID_Vault, vault);
			mDict.Add(WOEObjectID.BID_Arch, arch);
			mDict.Add(WOEObjectID.BID_AlchemyFactory, alchemy);
			mDict.Add(WOEObjectID.BID_VipShip, ship);
			mDict.Add(WOEObjectID.BID_DarkOilFactory, darkOil);
			mDict.Add(WOEObjectID.BID_IronStorage, ironStorage);
			mDict.Add(WOEObjectID.BID_HellTower, hellTower);
            mDict.Add(WOEObjectID.BID_GuardianEagle, guardianEagle);
        }

		// Values may be null arrays; GetUpgradeData returns null for those instead of indexing
		// them.
		if(mDictUpgrade==null)
		{
			mDictUpgrade = new Dictionary<WOEObjectID, BuildingUpgradePredefinedData[]>();
			mDictUpgrade.Add(WOEObjectID.BID_TownCenter, townCenter.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_GoldMine, goldMine.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_GoldStorage, goldStorage.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Farm, farm.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Barn, barn.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Barracks, barrack.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_MilitaryCamp, militaryCamp.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_ArcherTower, archerTower.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Wall, wall.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_EmpireCastle, empireCastle.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Laboratory, laboratory.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_FireBombard, fireBombard.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Hut, hut.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_BallistaTower, ballistaTower.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_VulcanStatue, vulcanStatue.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_JupiterStatue, jupiterStatue.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_AntiAirTower, antiAirTower.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Shrine, shrine.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_GemBox, gemBox.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_Trapper, trapper.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_Trapper_Time, trapperTime.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_Bomb, bomb.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_Bomb_Time, bombTime.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_BigBomb, bigBomb.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_BigBomb_Time, bigBombTime.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_GoldenBomb, goldenBomb.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_GoldenBomb_Time, goldenBombTime.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_FireworkBomb, fireworkBomb.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_FireworkBomb_Time, fireworkBombTime.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_GFireworkBomb, gFireworkBomb.upgradeData);
			mDictUpgrade.Add(WOEObjectID.TID_GFireworkBomb_Time, gFireworkBombTime.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_RallyPoint, rallyPoint.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Smithy, smithy.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Vault, vault.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_Arch, arch.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_AlchemyFactory, alchemy.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_VipShip, ship.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_DarkOilFactory, darkOil.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_IronStorage, ironStorage.upgradeData);
			mDictUpgrade.Add(WOEObjectID.BID_HellTower, hellTower.upgradeData);
            mDictUpgrade.Add(WOEObjectID.BID_GuardianEagle, guardianEagle.upgradeData);
        }
    }

}

/// <summary>
/// Decoration data whose build cost is stored XOR-masked. sBuildCost holds the plain number, and
/// refresh writes its masked form into mBuildCost.
/// </summary>
[Serializable]
public class DecorationBasePreData : BuildingBasePredefinedData
{
	/// <summary>
	/// Holds the masked cost and is hidden from the Inspector; only refresh writes it here, and
	/// buildCost reads it.
	/// </summary>
	[HideInInspector]
	public int mBuildCost;
	
	[HideInInspector]
	public int buildCost
	{
		// XOR with the same mask undoes the masking. For example, sBuildCost 100 becomes
		// mBuildCost 154 in refresh, and 154 ^ 0xFE returns 100 here.
		get { return mBuildCost ^ 0xFE; }
	}
	
	//---------- RUNTIME ----------
	
	public int sBuildCost;  // plain
	
	//---------- RUNTIME ----------
	public void refresh()
	{
		// Until this runs, buildCost returns whatever mBuildCost held, XORed with the mask, not
		// sBuildCost.
		mBuildCost = (int)((sBuildCost) ^ 0xFE);
	}
}
