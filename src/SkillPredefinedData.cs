/*
 * Defines skill data: a base with type and trigger time, per-skill upgrade arrays, and a
 * support-call skill whose levels list summoned units with level, count and probability.
 * SkillPredefinedData maps skill types to its entries through a cache built by reflection over its
 * own public fields. Adding a public field of a skill type is therefore enough to register it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SkillBasePredefinedData
{
	public WOESkillID type;

	public float triggerTime;
}

[System.Serializable]
public class WhirlwindUpgradePredefinedData
{
	public int attackValue;
	public float attackRange;
	public float probability;
}

[System.Serializable]
public class WhirlwindPredefinedData  : SkillBasePredefinedData 
{
	// ID : mID = WOESkillID.WS
	public WhirlwindUpgradePredefinedData[] upgradeData;
}

[System.Serializable]
public class AuroraUpgradePredefinedData
{
	public int attackValue;
	public float attackRange;
	public float probability;
}

[System.Serializable]
public class AuroraPredefinedData : SkillBasePredefinedData
{
	// ID : mID = WOESkillID.AS
	// 이동 속도
	public float speed;
	public AuroraUpgradePredefinedData[] upgradeData;
}

[System.Serializable]
public class SupportCallUpgradeSubPreData
{
	public WOEObjectID objectID;
	//-- 업그레이드 레벨
	public int level;
	//--등장 숫자
	public int count;
	//--등장 확률
	public int probability;
}

[System.Serializable]
public class SupportCallUpgradePredefinedData
{
	public float intervalTime;
	/// <summary>
	/// 세부 스킬
	/// </summary>
	public SupportCallUpgradeSubPreData[] subData;
}

/// <summary>
/// 지원부대 명령 
/// </summary>
/// 
// Warning!!! The name,Name and type must be same
[System.Serializable]
public class SupportCallPredefinedData : SkillBasePredefinedData
{		
	public SupportCallUpgradePredefinedData[] upgradeData;
}


public class SkillPredefinedData : ScriptableObject
{
	// Warning!!! the name should be same as per WOESkillName
	public WhirlwindPredefinedData whirlwind;
	public AuroraPredefinedData aurora;
	public SupportCallPredefinedData supportCall;
	public SupportCallPredefinedData footCall;
	
	private Dictionary<WOESkillID,SkillBasePredefinedData> mDict;
	
	/// <summary>
	/// Builds the cache on the first call; a skill type with no matching field returns null.
	/// </summary>
	public SkillBasePredefinedData GetData (WOESkillID skillID)
	{
		CachedSkillDict ();
		if (!mDict.ContainsKey (skillID)) {
			return null;
		}
		return mDict [skillID];
	}

	// Cached skill dictionary
	private void CachedSkillDict ()
	{
		if (mDict != null) {
			return;
		}

		// GetFields() returns only public fields, so the private mDict is not picked up.
		System.Reflection.FieldInfo[] fields = GetType().GetFields();
		SkillBasePredefinedData data = null;
		object skillData = null;
		
		mDict = new Dictionary<WOESkillID,SkillBasePredefinedData>();

		foreach (System.Reflection.FieldInfo val in fields) 
		{
			skillData = val.GetValue(this);
			
			// Skips fields of other types and null fields, since the type test is false for null.
			if (!(skillData is SkillBasePredefinedData))
				continue; 
			
			data = skillData as SkillBasePredefinedData;
			
			// Entries are keyed by each one's own type value rather than by field name, and Add
			// throws on a duplicate. Every skill field must therefore carry a distinct type, so
			// supportCall and footCall, which share a class, still need different type values.
			mDict.Add (data.type, data);
		}
	}
}
