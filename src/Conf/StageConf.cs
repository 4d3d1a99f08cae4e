/*
 * Describes one dungeon stage with its challenge list and UI position. It finds a challenge by id,
 * sorts challenges by level, and reports completion from the player's star counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    public class StageConf
    {
        public string name = string.Empty;
        public WOEObjectID unlock_hero = WOEObjectID.ID_None;
        public string hero_icon = string.Empty;
        [SgJson.IgnoreNull("na")]
        public string pre_stage_id = string.Empty;
        public string stage_id = string.Empty;
        public DungeonSK category;
        public List<ChallengeConf> challenges;
        public int ui_x;
        public int ui_y;

        /// <summary>
        /// A stage is complete only when every challenge has at least one star, and a null or empty
        /// challenge list counts as complete. With stars 3, 1, 0, the scan stops at the third
        /// challenge and returns false.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                bool isFinished = true;
                if (challenges != null)
                {
                    for (int i = 0; i < challenges.Count; i++)
                    {
                        int star = PlayerManager.instance.singleData.GetStar(challenges[i].challenge_id);
                        if (star <= 0)
                        {
                            isFinished = false;
                            break;
                        }
                    }
                }
                return isFinished;
            }
        }
        /// <summary>
        /// Returns the first match in list order, or null when challenges is null or no id matches.
        /// </summary>
        public ChallengeConf GetChallengeConf(string challenge_id)
        {
            if (challenges == null)
                return null;
            for (int i = 0; i < challenges.Count; i++)
            {
                if (challenge_id == challenges[i].challenge_id)
                {
                    return challenges[i];
                }
            }
            return null;
        }
        public void SortChallenges()
        {
            if (challenges == null)
                return;
            // List.Sort is not stable, so challenges with equal level may end up in either order.
            challenges.Sort(SortByLevel);
        }
        /// <summary>
        /// Orders by ascending level: 1 when the first is higher, -1 when it is lower, 0 when they
        /// are equal.
        /// </summary>
        int SortByLevel(ChallengeConf one, ChallengeConf two)
        {
            if (one.level > two.level)
            {
                return 1;
            }
            else if (one.level < two.level)
            {
                return -1;
            }
            return 0;
        }
    }
}
