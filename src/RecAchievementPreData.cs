/*
 * Defines achievement entries with crypto-wrapped goals and rewards, plus rob-limit tables that
 * map a town level to a cap or return percentage.
 */
using UnityEngine;

[System.Serializable]
public class RecAchievementBasePreData
{
	public int id = 1;

	public string description = "description";

	public CryptoIntDefined m_completeValue;
	public int completeValue
	{
		get {
			return m_completeValue;
		}
	}

	public CryptoIntDefined m_rewardGem;
	public int rewardGem
	{
		get {
			return m_rewardGem;
		}
	}

	public Resource rewardResource;
	public CryptoIntDefined m_rewardCount;
	public int rewardCount
	{
		get {
			return m_rewardCount;
		}
	}

	/// <summary>
	/// NonSerialized, so these tip flags are not saved and start false on each load.
	/// </summary>
	[System.NonSerialized]
	public bool showTips = false;

	[System.NonSerialized]
	public bool showCompleteTips = false;
}

public class RecAchievementPreData : ScriptableObject
{
	public RecAchievementBasePreData[] data;
}

public class RobResourceLimitPreData : ScriptableObject
{
	[System.Serializable]
	public class WorldBattleLimitPreData
	{
		public int townLevel;
		public float returnPercent;
	}

	public float[] limitPercents;
	public WorldBattleLimitPreData[] wbLimitPercents;
	public int[] garageRobMaxCount;
	public int[] collectorRobMaxCount;
	public int[] limitPercentsTownMap;
	
	public float getReturnPercentByTLevel(int townLevel)
	{		
		float pt = 0.0f;
		// Returns the matching level's percentage. With no match it keeps the last entry's value,
		// and it returns 0 only when the array is empty.
		foreach(WorldBattleLimitPreData wbp in wbLimitPercents) {
			pt = wbp.returnPercent;
			if ( wbp.townLevel == townLevel ) {
				break;
			}
		}
		return pt;
	}
	
	public int getGarageMaxCount(int townLevel)
	{
		// Town levels are 1-based: level 3 reads index 2. A level above the length, such as 12
		// with 10 entries, reads the last entry, index 9; the two methods below follow the same
		// rule.
		int level = townLevel > garageRobMaxCount.Length ? garageRobMaxCount.Length : townLevel;
		return garageRobMaxCount[level - 1];
	}
	
	public int getCollectorMaxCount(int townLevel)
	{
		int level = townLevel > collectorRobMaxCount.Length ? collectorRobMaxCount.Length : townLevel;
		return collectorRobMaxCount[level-1];
	}
	
	public int getLimitPercentsTownMap(int townLevel)
	{
		int level = townLevel > limitPercentsTownMap.Length ? limitPercentsTownMap.Length : townLevel;
		return limitPercentsTownMap[level - 1];	
	}
}
