/*
 * Describes natural map objects (mines, bushes, trees) with their footprint, clearing cost and
 * time, and loot. It also holds respawn settings: a cap, an interval and probability tables
 * bounded by levelMax. NaturalPredefinedData looks entries up by object ID through a map built
 * lazily from its twelve fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NaturalBasePredefinedData
{
	// ID
	public int id;

	public string name;

	// UI Y Offset
	public float uiYOffset;
	
	// Building Width
	public int buildingWidth;
	// Building Height
	public int buildingHeight;
	// Building Collider Width
	public int colliderWidth;
	// Building Collider Height
	public int colliderHeight;
	
	// Clear resource
	public Resource clearResource;
	// Clear time hour
	public int clearTimeHour;
	// Clear time minute
	public int clearTimeMinute;
	// Clear time second
	public int clearTimeSecond;
	// Clearing cost
	public CryptoIntDefined m_clearCost;
	/// <summary>
	/// clearCost and lootCount1 expose the crypto-wrapped values as plain ints through
	/// CryptoIntDefined's implicit conversion; lootCount2 is stored as a plain int.
	/// </summary>
	public int clearCost 
	{
		get 
		{
			return m_clearCost;
		}
	}
	
	// Loot resource 1
	public Resource lootResource1;	
	public CryptoIntDefined m_lootCount1;	
	public int lootCount1 {
		get {
			return m_lootCount1;
		}
	}
	
	// Loot resource 2
	public Resource lootResource2;
	// Loot count 2
	public int lootCount2;
}

[System.Serializable]
public class RespawnData
{
	public WOEObjectID objectID;

	public float probability;
}

[System.Serializable]
public class NaturalRespawnProbData
{
	/// <summary>
	/// One slot per natural object type, matching the twelve object fields of
	/// NaturalPredefinedData.
	/// </summary>
	private const int NATURAL_COUNT = 12;
	
	public int levelMax;

	public RespawnData[] respawnData = new RespawnData[NATURAL_COUNT];
	
	/// <summary>
	/// The field initializer allocates the array before this body runs; the loop then fills every
	/// slot with an ID and a probability of 0.
	/// </summary>
	private NaturalRespawnProbData ()
	{
		for (int i = 0; i < NATURAL_COUNT; i++) {
			RespawnData data = new RespawnData ();
			// Relies on the twelve natural IDs being consecutive in the enum; for example, i = 3
			// gives NID_CopperMineSmall + 3.
			data.objectID = WOEObjectID.NID_CopperMineSmall + i;
			respawnData [i] = data;
		}
	}
}

public class NaturalPredefinedData : ScriptableObject
{
	// 보석 획득 확률, 최종 값은 보석 획득 mg
	public float lootRes1Prob;

	/// <summary>
	/// These defaults apply until the asset supplies values; respawnProbability starts as a
	/// five-element array.
	/// </summary>
	public int countMax = 40;

	public int respawnSeconds = 10;
	
	public NaturalRespawnProbData[] respawnProbability = new NaturalRespawnProbData[5];

	public NaturalBasePredefinedData copperMineSmall;
	
	public NaturalBasePredefinedData copperMineBig;
	
	public NaturalBasePredefinedData silverMineSmall;
	
	public NaturalBasePredefinedData silverMineBig;
	
	public NaturalBasePredefinedData goldMineSmall;
	
	public NaturalBasePredefinedData goldMineBig;
	
	public NaturalBasePredefinedData bush1;
	
	public NaturalBasePredefinedData bush2;
	
	public NaturalBasePredefinedData appleTree;
	
	public NaturalBasePredefinedData orangeTree;
	
	public NaturalBasePredefinedData peachTree;
	
	public NaturalBasePredefinedData goldAppleTree;
	
	private Dictionary<WOEObjectID, NaturalBasePredefinedData> mDict;
	
	public NaturalBasePredefinedData GetData (WOEObjectID objectID)
	{
		InitDictionary ();
		if (!mDict.ContainsKey (objectID)) {
			return null;
		}
		return mDict [objectID];
	}
	
	/// <summary>
	/// Fills the map once, and later calls return at the null check. Each ID appears only once,
	/// because Add rejects repeated keys.
	/// </summary>
	private void InitDictionary ()
	{
		if (null == mDict) {
			mDict = new Dictionary<WOEObjectID, NaturalBasePredefinedData>();
			mDict.Add (WOEObjectID.NID_CopperMineSmall, copperMineSmall);
			mDict.Add (WOEObjectID.NID_CopperMineBig, copperMineBig);
			mDict.Add (WOEObjectID.NID_SilverMineSmall, silverMineSmall);
			mDict.Add (WOEObjectID.NID_SilverMineBig, silverMineBig);
			mDict.Add (WOEObjectID.NID_GoldMineSmall, goldMineSmall);
			mDict.Add (WOEObjectID.NID_GoldMineBig, goldMineBig);
			mDict.Add (WOEObjectID.NID_Bush1, bush1);
			mDict.Add (WOEObjectID.NID_Bush2, bush2);
			mDict.Add (WOEObjectID.NID_AppleTree, appleTree);
			mDict.Add (WOEObjectID.NID_OrangeTree, orangeTree);
			mDict.Add (WOEObjectID.NID_PeachTree, peachTree);
			mDict.Add (WOEObjectID.NID_GoldAppleTree, goldAppleTree);
		}
	}
}
