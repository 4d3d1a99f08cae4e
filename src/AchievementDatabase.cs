/*
 * Holds predefined achievement entries in a static array; each entry has a name and description,
 * jagged reward lists of object id and count, and completion values.
 */
using UnityEngine;

public class WOEAchievementPredefinedData
{
    public string Name;
    public string Description;
    public Reward[][] Rewards;
    public int[] CompleteValues;

    public class Reward
    {
        public WOEObjectID Id;
        public int Count;

        public Reward(WOEObjectID id, int count)
        {
            Id = id;
            Count = count;
        }
    }
}

public static class AchievementDatabase
{
    public static WOEAchievementPredefinedData[] sPredefinedData;
}
