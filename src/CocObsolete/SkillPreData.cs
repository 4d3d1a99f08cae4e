/*
 * Plain data holders for two skills: a base with a skill type and trigger time, then per-level
 * arrays of attack value, range and probability, with the second skill also adding a speed.
 */
using System;
using UnityEngine;

namespace CocObsolete
{
	public class SkillBasePredefinedData {
		public WOESkillID type;
		
		public float triggerTime;
	}

	[System.Serializable]
	public class SkillBaseUpgradeData 
	{
		public int attackValue;
		public float attackRange;
		public float probability;

	}
	
	[System.Serializable]
	public class WhirlwindPredefinedData  : SkillBasePredefinedData
	{
		// ID : mID = WOESkillID.WS
		public SkillBaseUpgradeData[] upgradeData;
	}

	[System.Serializable]
	public class AuroraPredefinedData : SkillBasePredefinedData 
	{
		// ID : mID = WOESkillID.AS
		// 이동 속도
		public float speed;
		public SkillBaseUpgradeData[] upgradeData;
	}
}
