/*
 * Config row for one tutorial mission, filled from server JSON. Values derived from raw fields are
 * computed on first access and then cached: the target id parsed from args_1, the category list
 * split from category, and the reward icon and amount pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WoeTut
{
    public class WoeTutorialConf
    {
        public string name = string.Empty;
        public string id = string.Empty;
        public string intro_id = string.Empty;
        public CryptoIntVar townlevel = 0;
        public string type = string.Empty;
        public string icon = string.Empty;
        public string category = string.Empty;
        public CryptoIntVar complete_val = 0;

        public string reward_icon_1 = string.Empty;
        public CryptoIntVar reward_num_1 = 0;
        public string reward_icon_2 = string.Empty;
        public CryptoIntVar reward_num_2 = 0;
        public string reward_icon_3 = string.Empty;
        public CryptoIntVar reward_num_3 = 0;

        public int priority = 0;
        public int tutorial = 0;
        public int item_num = 0;

        public string pre_mission_1 = string.Empty;
        public string pre_mission_2 = string.Empty;
        public string pre_mission_3 = string.Empty;
        public string pre_mission_4 = string.Empty;
        public string pre_mission_5 = string.Empty;

        public string args_1 = string.Empty;
        public string args_2 = string.Empty;
        public string args_3 = string.Empty;
        public string args_4 = string.Empty;
        public string args_5 = string.Empty;

        public string desc = string.Empty;

        WOEObjectID mTgtId = WOEObjectID.ID_None;
        public int CompleteVal
        {
            get
            {
                return complete_val;
            }
        }

        public WOEObjectID TargetId
        {
            get
            {
                 
                // Parses args_1 as a WOEObjectID name, which throws when the name is unknown. A
                // result of ID_None is not treated as cached and is parsed again on each access.
                if (mTgtId == WOEObjectID.ID_None
                    &&!string.IsNullOrEmpty(args_1))
                {
                    mTgtId = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), args_1);
                }
                return mTgtId;
            }
        }

        string[] mCtgs;
        public string[] Categorys
        {
            get
            {
                if (null == mCtgs)
                {
                    // Splits on CocUIUtility.ServerArraySplit and drops empty pieces. The result
                    // is cached, so later changes to category are not seen.
                    mCtgs = category.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                }
                return mCtgs;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against each split category name.
        /// </summary>
        public bool ContainsCategory(string ctg)
        {
            for (int i = 0; i < Categorys.Length; ++i)
            {
                if (ctg == Categorys[i])
                {
                    return true;
                }
            }
            return false;
        }

        List<string> mRewards;
        /// <summary>
        /// Only rewards with a positive count are added. For example, counts 100, 0 and 5 give
        /// [icon1, "x100", icon3, "x5"]. The list is built once.
        /// </summary>
        public List<string> Rewards
        {
            get
            {
                if (null == mRewards)
                {
                    mRewards = new List<string>();
                    if (reward_num_1 > 0)
                    {
                        mRewards.Add(reward_icon_1);
                        mRewards.Add("x" + reward_num_1);
                    }
                    if (reward_num_2 > 0)
                    {
                        mRewards.Add(reward_icon_2);
                        mRewards.Add("x" + reward_num_2);
                    }
                    if (reward_num_3 > 0)
                    {
                        mRewards.Add(reward_icon_3);
                        mRewards.Add("x" + reward_num_3);
                    }
                }
                return mRewards;
            }
        }

    }
}
