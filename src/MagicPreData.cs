/*
 * Defines the serialized spell table. Each of five spells has base data (training time, range,
 * interval, effect count) plus a per-level upgrade array. Each spell's upgrade element type adds
 * its own value, such as damage, heal rate, rage multipliers or duration. MagicPredefinedData maps
 * object IDs to the base entries and, separately, to the upgrade arrays, each map built lazily on
 * the first call that needs it. GetMaxLevel only reads the upgrade map, so it returns 0 until
 * GetUpgradeData has run once.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MagicUpgradePredefinedData
{
	// init data
	public int laboratoryLevel;
	
	/// <summary>
	/// Training and upgrading each pair a cost with the resource it is paid in; both resources
	/// default to food.
	/// </summary>
	public CryptoIntDefined trainingCost;	
	public Resource trainingResource = Resource.RESOURCE_Food;	
	public CryptoIntDefined upgradeCost;
	public Resource upgradeResource = Resource.RESOURCE_Food;
	
	/// <summary>
	/// The upgrade duration is split into day, hour and minute parts, each defaulting to zero.
	/// </summary>
	public CryptoIntDefined upgradeTimeDay = 0;
	
	public CryptoIntDefined upgradeTimeHour = 0;
	
	public CryptoIntDefined upgradeTimeMinute = 0;
}

[System.Serializable]
public class MagicBasePredefinedData
{
	// ID
	public int id;
	
	public string name;
	
	/// <summary>
	/// Stored in the crypto wrapper and read through trainingTime, which relies on CryptoIntDefined
	/// converting implicitly to int.
	/// </summary>
	public CryptoIntDefined m_TrainingTime;
	
	public int trainingTime {
		get {
			return m_TrainingTime;
		}
	}
	
	// Alchemy Level
	public int alchemyLevel;
	
	// 효과범위
	public float effectRange;
	
	// 사용 후, 효과를 내기 위한 주기
	public float effectInterval;
	
	// 사용 후 해당 횟수만큼 스킬 효과를 발휘한다
	public float effectTimes;
}

[System.Serializable]
public class MagLightingBasePredefinedData : MagicBasePredefinedData
{
	// 벼락치기 타격 Offset 범위 값
	public float effectRandomRange;
	
	/// <summary>
	/// Array of offset groups, each holding a list of X/Y pairs.
	/// </summary>
	public LightingPos[] LightingPos;
	
	// Upgrade Data
	public MagLightingUpgradePredefinedData[] upgradeData;
}


[System.Serializable]
public class LightingPos
{
	public OffPosition[] offPositions;
}

[System.Serializable]
public class OffPosition
{
	public float offX;
	
	public float offY;	
}

[System.Serializable]
public class MagLightingUpgradePredefinedData : MagicUpgradePredefinedData
{
	// 다른 마법에서 이 부분이 불필요해서 분리함
	// 전초기지 벼락 타격이 피해량을 갖기 때문
	// 탄약 하중	
	public CryptoIntDefined perDamage;
}

[System.Serializable]
public class MagHealBasePredefinedData : MagicBasePredefinedData
{
	// Upgrade Data
	public MagHealUpgradePredefinedData[] upgradeData;
}

[System.Serializable]
public class MagHealUpgradePredefinedData : MagicUpgradePredefinedData
{	
	// 치료형 마법 회복량 : HP/s
	public CryptoIntDefined perHeal;
}

[System.Serializable]
public class MagRagePredefinedData : MagicBasePredefinedData
{
	// Upgrade Data
	public MagRageUpgradePredefinedData[] upgradeData;
}

[System.Serializable]
public class MagRageUpgradePredefinedData : MagicUpgradePredefinedData
{
	// 추가된 피해 : 50%
	public CryptoFloatDefined attackScale;
	// 이동 속도 추가 : 50%
	public CryptoFloatDefined speedPlus;
}

[System.Serializable]
public class MagJumpPredefinedData : MagicBasePredefinedData
{
	public MagJumpUpgradePredefinedData[] upgradeData;
}

[System.Serializable]
public class MagJumpUpgradePredefinedData : MagicUpgradePredefinedData
{
	public CryptoIntDefined lastSeconds;
}

[System.Serializable]
public class MagFrozePredefinedData : MagicBasePredefinedData
{
	public MagFrozeUpgradePredefinedData[] upgradeData;
}

[System.Serializable]
public class MagFrozeUpgradePredefinedData : MagicUpgradePredefinedData
{
	public CryptoIntDefined lastSeconds;
}

public class MagicPredefinedData : ScriptableObject
{
	public MagLightingBasePredefinedData lightingMagic;
	
	public MagHealBasePredefinedData healMagic;
	
	public MagRagePredefinedData rageMagic;
	
	public MagJumpPredefinedData jumpMagic;
	
	public MagFrozePredefinedData frozeMagic;
	
	/// <summary>
	/// Both caches are private, so they are not serialized and start null after each load.
	/// </summary>
	private Dictionary<WOEObjectID, MagicBasePredefinedData> mDict;
	
	private Dictionary<WOEObjectID, MagicUpgradePredefinedData[]> mDictUpgrade;
	
	/// <summary>
	/// Builds the base map on the first call and returns null for any ID other than the five
	/// spells. Entries are typed as the base class, so callers cast to the subtype to reach
	/// spell-specific fields.
	/// </summary>
	public MagicBasePredefinedData GetData (WOEObjectID objectID)
	{
		if (null == mDict) {
			mDict = new Dictionary<WOEObjectID, MagicBasePredefinedData>();
			mDict.Add (WOEObjectID.TMID_MagicLighting, lightingMagic);
			mDict.Add (WOEObjectID.TMID_MagicHeal, healMagic);			
			mDict.Add (WOEObjectID.TMID_MagicRage, rageMagic);
			mDict.Add (WOEObjectID.TMID_MagicJump, jumpMagic);
			mDict.Add (WOEObjectID.TMID_MagicFroze, frozeMagic);
		}
		
		if (!mDict.ContainsKey (objectID)) {
			return null;
		}
		return mDict [objectID];
	}
	
	/// <summary>
	/// Returns the entry for a 1-based level: level 1 reads index 0. A level above the array length
	/// is clamped to the last entry; for example, level 7 with 5 entries returns index 4. Unknown
	/// IDs give null.
	/// </summary>
	public MagicUpgradePredefinedData GetUpgradeData (WOEObjectID objectID, int level)
	{
		if (null == mDictUpgrade) {
			mDictUpgrade = new Dictionary<WOEObjectID, MagicUpgradePredefinedData[]>();
			// Each spell's subtype array is stored as a base-typed array through array covariance,
			// so no copying or conversion is needed.
			mDictUpgrade.Add (WOEObjectID.TMID_MagicLighting, lightingMagic.upgradeData);
			mDictUpgrade.Add (WOEObjectID.TMID_MagicHeal, healMagic.upgradeData);
			mDictUpgrade.Add (WOEObjectID.TMID_MagicRage, rageMagic.upgradeData);
			mDictUpgrade.Add (WOEObjectID.TMID_MagicJump, jumpMagic.upgradeData);
			mDictUpgrade.Add (WOEObjectID.TMID_MagicFroze, frozeMagic.upgradeData);
		}
		
		if (!mDictUpgrade.ContainsKey (objectID)) {
			return null;
		}
		if (level > mDictUpgrade [objectID].Length) {
			level = mDictUpgrade [objectID].Length;			
		}
		return mDictUpgrade [objectID] [level - 1];		
	}
	
	/// <summary>
	/// Does not build the map itself: it reports the array length only once GetUpgradeData has
	/// filled mDictUpgrade.
	/// </summary>
	public int GetMaxLevel (WOEObjectID objectID)
	{
		if ((mDictUpgrade == null) || (mDictUpgrade.ContainsKey (objectID) == false)) {
			return 0;
		} else {
			return mDictUpgrade [objectID].Length;
		}
	}
}
