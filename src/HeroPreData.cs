using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HeroUpgradePredefinedData
{
	// Hit Points
	public CryptoIntDefined hitPoints;
	// Attack Value
	public CryptoIntDefined attackValue;
	// Armor Value
	public CryptoIntDefined armorValue;
}

[System.Serializable]
public class HeroLevelRestriction
{
	public CryptoIntDefined cityLevel = 0;
	public CryptoIntDefined heroLevel = 0;
}

[System.Serializable]
public class HeroBasePredefinedData
{
	// ID
	public int id;

	public string name;

	// UI Y Offset
	public float uiYOffset;

	// Shrine Level (0:None   1~5)
	public int shrineLevel;

	// Movement Speed
	public float movementSpeed;

	// Attack Range
	public float attackRange;
	// Attack Interval
	public float attackInterval;
	
	public CryptoFloatDefined minDamaged = 0f;

	public FavoriteTarget favoriteTarget;

	public int additionalEffect;
	public ArmyType armyType;
	// !Ground Only!
	public Targets targets;
	public DamageType damageType;
	public float areaAttackRange;
	// For Air unit
	public float flightHeight;
	public bool shakeCamera;
	public float recoverPercent;
	
	public WOESkillID skillID;

	// init Upgrade
	public HeroUpgradePredefinedData[] upgradeData;
}

// Warning!!! Known issue : Adding new hero need using only one reference type member!!!,or
// else "MissingScriptException" happened,but mend Monobehaviour is OK
// using reference type : HeroUpgradePredefinedData....
public class HeroPredefinedData : ScriptableObject
{
	public CryptoIntDefined[] slotUnlockReqs;
	// Warnnig!!! Do NOT modified the keyName in the Editor,if so rename it here
	public HeroLevelRestriction[] restrictions;
	public HeroBasePredefinedData centurion;
	public HeroBasePredefinedData anthony;
	public HeroBasePredefinedData athena;
	public HeroBasePredefinedData mercenary;
	
	private Dictionary<WOEObjectID, HeroBasePredefinedData> mDict;
	
	public HeroBasePredefinedData GetData (WOEObjectID objectID)
	{
		CachedHeroDict ();
		if (!mDict.ContainsKey (objectID)) {
			return null;
		}
		return mDict [objectID];
	}

	public int GetMaxLevel (WOEObjectID objectID)
	{
		CachedHeroDict ();
		if ((mDict == null) || (mDict.ContainsKey (objectID) == false)) {
			return 0;
		} else {
			return mDict [objectID].upgradeData.Length;
		}
	}
	
	public int GetMaxHeroLevel (int objID, int townLv)
	{
		foreach (HeroLevelRestriction l in restrictions) {
			if (townLv == l.cityLevel)
				return l.heroLevel;
		}
		return 0;
	}

	// Cached hero dictionary
	private void CachedHeroDict ()
	{
		object heroData = null;
		HeroBasePredefinedData data = null;
		
		if (mDict != null) {
			return;
		}

		System.Reflection.FieldInfo[] fields = GetType ().GetFields ();
		
		mDict = new Dictionary<WOEObjectID, HeroBasePredefinedData> ();
		foreach (System.Reflection.FieldInfo val in fields) {
			heroData = val.GetValue (this);
			
			
			if (!(heroData is HeroBasePredefinedData)) {
				continue;
			}
			data = heroData as HeroBasePredefinedData;
			
			mDict.Add ((WOEObjectID)data.id, data);
		}
	}
}
