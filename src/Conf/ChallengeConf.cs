/*
 * Holds one challenge entry's settings and derives from its armyLimit text the list of allowed
 * army ids and the first id in a hero range. Both derived values are computed on demand from the
 * string, and the army list is cached after its first read.
 */
using System;
using System.Collections.Generic;

using DalsaVan;
using SgJson;
namespace Conf
{
    public class ChallengeConf
    {
        public int level;
        public DungeonSK category;
        public string challenge_name = string.Empty;
        public string challenge_id = string.Empty;
        [IgnoreNull("na")]
        public string unlock_stage = string.Empty;
        [IgnoreNull("na")]
        public string pre_challenge_id = string.Empty;
        public string map_id = string.Empty;
        public CryptoIntVar townLimit = 0;
        public CryptoIntVar levelLimit = 0;
        public string armyLimit = string.Empty;
        public int is_extra;
        public Resource reward_type;
        public CryptoIntVar reward_num = 0;
        public LevelSaveData.Difficulty difficulty;
        ChallengeMapData mMapData;
        public ChallengeMapData Data { get { return mMapData; } set { mMapData = value; } }
        List<WOEObjectID> mAvailableArmies;
        public List<WOEObjectID> AvailableArmies
        {
            get
            {
                // The list is built only while mAvailableArmies is null, so a later change to
                // armyLimit is not reflected in it.
                if (mAvailableArmies == null)
                {
                    mAvailableArmies = new List<WOEObjectID>();
                    // Splits on CocUIUtility.ServerArraySplit and drops empty pieces, so an empty
                    // armyLimit yields an empty list.
                    string[] ids = armyLimit.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string sid in ids)
                    {
                        // Enum.Parse accepts either a member name or a numeric string and throws
                        // on anything else.
                        WOEObjectID id = (WOEObjectID)System.Enum.Parse(typeof(WOEObjectID), sid);
                        // ID_None entries are dropped and never reach the list.
                        if (id == WOEObjectID.ID_None)
                            continue;
                        mAvailableArmies.Add(id);
                    }
                }

                return mAvailableArmies;
            }
        }
        public WOEObjectID AvailableHero
        {
            get
            {
                List<WOEObjectID> aids = AvailableArmies;
                for (int i = 0; i < aids.Count; i++)
                {
                    // Returns the first allowed id whose integer value is strictly between 600 and
                    // 635, that is 601 to 634; for ids 12, 605, 610 the result is 605.
                    if ((int)aids[i] > 600 && (int)aids[i] < 635)
                    {
                        return aids[i];
                    }
                }
                // When no id falls in that range, ID_None is returned.
                return WOEObjectID.ID_None;
            }
        }
    }
}
