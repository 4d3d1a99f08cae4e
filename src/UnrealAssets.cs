/*
 * Holds hero stat bonuses per town level in a ScriptableObject, loaded on first use by
 * GameDataLoader under RES_NAME.
 */
using UnityEngine;

public class UnrealAssets : ScriptableObject {
    public const string RES_NAME = "UnrealAssets";

    [System.Serializable]
    public class HeroPropPlus
    {
        public int townLevel;
        public int armorPlus;
        public int hpPlus;
        public int attackPlus;
        public float hpVar;
    }

    public HeroPropPlus[] HeroPropPlusArr;

    /// <summary>
    /// Linear search returning the first match, so later entries with the same townLevel are never
    /// reached.
    /// </summary>
    public HeroPropPlus GetHeroPropPlus(int townLevel)
    {
        foreach (var item in HeroPropPlusArr)
        {
            if (item.townLevel == townLevel)
            {
                return item;
            }
        }
      
        return HeroPropPlusArr[0]; // fall back to the first entry when no town level matches
        
    }

    private static UnrealAssets _instance = null;
    public static UnrealAssets Instance {
        get {
            if (null == _instance) { _instance = GameDataLoader.Load<UnrealAssets>(RES_NAME); }
            return _instance;
        }
    }

}
