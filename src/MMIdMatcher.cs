/*
 * Loads one asset named MMIapCodeAssets on first use and maps item ids to pay id strings.
 * GetMmPayId returns the mmPayId of the first entry whose itemId matches, or null if none does.
 * The string overload parses an enum name first, and that parse throws for unknown names.
 */
using UnityEngine;
public class MMIapCodeAssets : ScriptableObject
{
	public const string RES_NAME = "MMIapCodeAssets";
	[System.Serializable]
	public class MmIdMatcher
	{
		public WOEObjectID  itemId;
		public string mmPayId;
	}

	private static MMIapCodeAssets  _instance = null;
	public static MMIapCodeAssets Instance {
		get {
			if(null == _instance)
			{
				_instance = GameDataLoader.Load<MMIapCodeAssets>(RES_NAME);
			}
			return _instance;
		}
	}

	public MmIdMatcher [] m_MmIdMatcher;

	public string GetMmPayId(string idName)
	{
			WOEObjectID id = (WOEObjectID)System.Enum.Parse(typeof( WOEObjectID), idName);
			return GetMmPayId(id);
	}
	
	public string GetMmPayId(WOEObjectID itemId)
	{
		string payId = null;
		foreach (MmIdMatcher itr in m_MmIdMatcher) {
			if(itr.itemId == itemId)
			{
				payId = itr.mmPayId;
				break;
			}
		}
		return payId;
	}
}
