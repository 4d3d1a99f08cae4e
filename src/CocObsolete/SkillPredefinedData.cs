/*
 * Stores predefined data for each skill in a Unity asset and looks it up by skill id. On the first
 * GetData call, CachedSkillDict reflects over the asset's public fields, keeps those that hold
 * SkillBasePredefinedData and indexes them by their type value. Adding a skill therefore only
 * needs a new field of that kind.
 */
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace CocObsolete
{
    [System.Serializable]
    public class SupportCallUpgradeSubPreData
    {
        public WOEObjectID objectID;
        public int level;
        public int count;
        public int probability;
    }

    [System.Serializable]
    public class SupportCallUpgradePredefinedData : SkillBaseUpgradeData
    {
        public float intervalTime;
        public SupportCallUpgradeSubPreData[] subData;
    }

    [System.Serializable]
    public class SupportCallPredefinedData : SkillBasePredefinedData
    {
        public SupportCallUpgradePredefinedData[] upgradeData;
    }

    [System.Serializable]
    public class QinglongaoyiUpgradeData : SkillBaseUpgradeData
    {
        public float duration;
        public float interval;
    }

    [System.Serializable]
    public class QinglongaoyiPredefinedData : SkillBasePredefinedData
    {
        public QinglongaoyiUpgradeData[] upgradeData;
    }

    public class SkillPredefinedData : ScriptableObject
    {
        public WhirlwindPredefinedData whirlwind;
        public AuroraPredefinedData aurora;
        public SupportCallPredefinedData supportCall;
        public SupportCallPredefinedData footCall;

        public QinglongaoyiPredefinedData qinglongaoyi;

        /// <summary>
        /// Stays null until the first GetData call and is reused afterwards, so fields changed
        /// later are not picked up.
        /// </summary>
        private Dictionary<WOESkillID, SkillBasePredefinedData> mDict = null;

        public SkillBasePredefinedData GetData(WOESkillID skillID)
		{
            this.CachedSkillDict();
            if (!this.mDict.ContainsKey(skillID))
            {
                return null;
            }
            return this.mDict[skillID];
		}

        /// <summary>
        /// Null fields fail the is-check and are skipped. If two fields, such as supportCall and
        /// footCall, held the same type value, Dictionary.Add would throw, so each type value must
        /// be unique across fields.
        /// </summary>
        private void CachedSkillDict()
        {
            FieldInfo[] fields = null;
            SkillBasePredefinedData tempData = null;
            object tempObj = null;

            if (null != this.mDict)
            {
                return;
            }

            fields = this.GetType().GetFields();
            this.mDict = new Dictionary<WOESkillID, SkillBasePredefinedData>();
            foreach (FieldInfo fl in fields)
            {
                tempObj = fl.GetValue(this);
                if (!(tempObj is SkillBasePredefinedData))
                {
                    continue;
                }
                tempData = tempObj as SkillBasePredefinedData;
                this.mDict.Add(tempData.type, tempData);
            }
        }
    }
}
