/*
 * Defines serialized Unity configuration assets. They cover temple magic with per-level upgrade
 * data, per-building count limits keyed by town-center level, and VIP pack and privilege tables.
 * Most types only hold data. BuildingCountPreData reads the active scene's town-center level on
 * each property access and picks the matching entry from allowCounts. TownCenterLevelPreData
 * indexes its entries by WOEObjectID in a dictionary built on first use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TemplePreData : ScriptableObject
{
    public TemplePre[] templeMagic;
}

[Serializable]
public class TemplePre
{
    public CryptoIntDefined level = 0;
    public WOEObjectID magicID;
    public TempleLevelPre[] upgradeData;
}

[Serializable]
public class TempleLevelPre
{
    public CryptoIntDefined continueTime = 0;
    public CryptoIntDefined  effectValue = 0;
    public Resource upgradeResourceType = Resource.RESOURCE_Food;
    public CryptoIntDefined upgradeCost = 0;
    public CryptoIntDefined cooldownTime = 0;
}



#region Township Center Level

[Serializable]
public class BuildingLimited
{
    public int allowLevel;
    public CryptoIntDefined allowCount = 0;
}

[Serializable]
public class BuildingCountPreData
{
    public WOEObjectID objectID;
    public int          id;
    public BuildingLimited[] allowCounts;

    /// <summary>
    /// Clamps the live town-center level into 1..allowCounts.Length and returns that 1-based
    /// entry's count. With five entries, level 8 reads entry 5 and level 0 reads entry 1.
    /// </summary>
    public int count
    {
        get
        {
            int level   = WOECamera.instance.activeSceneManager.townCenter.level;
            level       = Mathf.Clamp(level, 1, this.allowCounts.Length);
            return (int)this.allowCounts[level - 1].allowCount;
        }
    }

    /// <summary>
    /// True when the current count equals the last entry's count, so it turns true as soon as
    /// counts stop rising: with counts 1, 2, 2 it is already true at level 2.
    /// </summary>
    public bool isMax
    {
        get
        {
            int level = WOECamera.instance.activeSceneManager.townCenter.level;
            level = Mathf.Clamp(level, 1, this.allowCounts.Length);
            return (int)this.allowCounts[level - 1].allowCount == (int)this.allowCounts[this.allowCounts.Length - 1].allowCount;
        }
    }

    /// <summary>
    /// Returns the 1-based level of the first entry from the current one onward whose count exceeds
    /// the current count. With counts 1, 1, 2 at level 1, the loop stops at index 2 and returns 3.
    /// </summary>
    public int requirement
    {
        get
        {
            int level = WOECamera.instance.activeSceneManager.townCenter.level;
            level = Mathf.Clamp(level, 1, this.allowCounts.Length);

            for (int i = level - 1; i < this.allowCounts.Length; ++i)
            {
                if ((int)this.allowCounts[level - 1].allowCount < (int)this.allowCounts[i].allowCount)
                {
                    level = i;
                    break;
                }
            }
            return level + 1;
        }
    }
    
}

#endregion

public class TownCenterLevelPreData : ScriptableObject
{
    /// <summary>
    /// New assets start with eleven empty slots. InitDictionary keys every slot by its objectID, so
    /// a repeated objectID makes Dictionary.Add throw.
    /// </summary>
    public BuildingCountPreData[] buildingCountPreData = new BuildingCountPreData[11];

    /// <summary>
    /// InitDictionary builds this once and never rebuilds it, so later edits to
    /// buildingCountPreData are not seen by GetData or CenterDict.
    /// </summary>
    Dictionary<WOEObjectID, BuildingCountPreData> mDict;


    public BuildingCountPreData GetData(WOEObjectID objectID)
    {
        // Any id whose enum name contains _Time is shifted down by 50 before lookup, so a value of
        // 150 is looked up as 100; ids not in the table give null.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("_Time");

        if (reg.IsMatch(objectID.ToString()))
        {
            //减50 取得相应的n级的收集器
            objectID = (WOEObjectID)((int)objectID - 50);
        }
        this.InitDictionary();
        if (!this.mDict.ContainsKey(objectID))
        {
            return null;
        }

        return this.mDict[objectID];
    }

    private void InitDictionary()
    {
        if (null == this.mDict)
        {
            this.mDict = new Dictionary<WOEObjectID, BuildingCountPreData>();
            foreach (BuildingCountPreData data in this.buildingCountPreData)
            {
                this.mDict.Add(data.objectID, data);
            }
        }
    }

    /// <summary>
    /// Returns the cached dictionary itself, not a copy, so changes made through it also affect
    /// GetData.
    /// </summary>
    public Dictionary<WOEObjectID, BuildingCountPreData> CenterDict
    {
        get
        {
            this.InitDictionary();
            return this.mDict;
        }
    }
}


#region Vip Pack

[Serializable]
public class VipPackPredefineData : ScriptableObject
{
    public VipSinglePackPredefine[] packs = new VipSinglePackPredefine[1];
}

[Serializable]
public class VipSinglePackPredefine
{
    public int level;
    public string levelIntro    = "礼包等级";
    public string priceIntro    = "礼包赠品";
    public VipSinglePackItem[] list_price = new VipSinglePackItem[0];
}

[Serializable]
public class VipSinglePackItem
{
    public Enum_Vip_Pack_ItemType type;
    public int count = 0;
}

#endregion

#region Vip Previlege

[Serializable]
public class VipPrevilegeStructureData
{
    public Enum_Vip_Structure_Type type;
    public int count = 0;
}


[Serializable]
public class VipPrevilegeSpecialData
{
    public Enum_Vip_Special_Type type;
    public int count = 0;
}

[Serializable]
public class VipPrevilegeGainData
{
    public Enum_Vip_Gain_Type type;
    public int count = 0;
}

[Serializable]
public class VipPrevilegeDisplayData
{
    public Enum_Vip_Display_Type type;
    public int count = 0;
}


[Serializable]
public class VipPrevilegeDailyData
{
    public int goldPlus = 0;
    public int foodPlus = 0;
    public int gemPlus  = 0;

    public string goldIntro = "金币";
    public string foodIntro = "粮食";
    public string gemIntro  = "钻石";

    public VipPrevilegePackage[] list_package = new VipPrevilegePackage[0];
}

[Serializable]
public class VipPrevilegePackage
{
    public Enum_Vip_Pack packType;

}

[Serializable]
 public class VipPrevilegePredefineData : ScriptableObject
{
   /// <summary>
   /// Each entry holds one VIP level's privileges; a new asset starts with one slot.
   /// </summary>
   public VipLevelPrevilegePredefineData[] Vip = new VipLevelPrevilegePredefineData[1];
}

[Serializable]
 public class VipLevelPrevilegePredefineData
{
    public int VipLevel             = 0;
    public string StructureIntro    = "建筑相关特权";
    public VipPrevilegeStructureData[] list_structure = new VipPrevilegeStructureData[0];
    public string SpecialIntro      = "特殊商品";
    public VipPrevilegeSpecialData[] list_special = new VipPrevilegeSpecialData[0];
    public string GainIntro         = "数值增益";
    public VipPrevilegeGainData[] list_gain = new VipPrevilegeGainData[0];
    public string DisplayIntro      = "特殊显示";
    public VipPrevilegeDisplayData[] list_display = new VipPrevilegeDisplayData[0];
    public string DailyIntro        = "每日升级奖励";
    /// <summary>
    /// Starts as a fresh instance, so a newly created level entry never has daily set to null.
    /// </summary>
    public VipPrevilegeDailyData daily = new VipPrevilegeDailyData();
}

#endregion
