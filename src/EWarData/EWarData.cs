/*
 * Data records for alliance war screens: calendars, flag rewards, union win records, battle
 * summaries and histories, per-member attack stats and map layouts. Most classes only hold fields
 * with default values. The logic sits in merging refreshed data. EWarBattleMember.CloneProperties
 * finds each incoming member's existing record by uid and copies its fields. It then merges the
 * member's castle soldiers by avatar and level, drops armies that have reached zero, and calls
 * NotifyChanged. SoldierCapacity totals the housing space of those soldiers from avatar config.
 */
using System.Collections.Generic;
using Inv;

namespace EWarData
{
    //=====================================log 用的time和state==========================================
    public class CalendarState
    {
        public int time = 0;
        public string state = string.Empty;
    }
    //=====================================log 用的time和state==========================================



    //==================================== RankUnion的Rewards======================================
    public class FlagRewards : Gof.ASubject
    {
        public int index = 0;
        public int flag = 0;
        public int can_reward = 0;
        public int gold = 0;
        public List<Item> rewards = null;
        public string union_id = string.Empty;
        public string name = string.Empty;
    }
    //==================================== RankUnion的Rewards======================================

    public class UnionData
    {
        public int flag = 0;
        public int win = 0;
        public int lost = 0;
        public int win_streak = 0;
        public int best_win_streak = 0;
        public string union_id = string.Empty;
        public string name = string.Empty;
    }

    /// <summary>
    /// my_union and opp_union share the UnionData shape, which holds the win, loss and streak
    /// counts for each side.
    /// </summary>
    public class UnionWarData
    {
        public int code = 0;
        public List<CalendarState> calendar = null;
        public UnionData my_union = null;
        public UnionData opp_union = null;      
        public int is_sign_up = 0;
    }

    /// <summary>
    /// One finished war from the viewpoint of my_union, with star totals and member counts for both
    /// sides.
    /// </summary>
    public class UnionBattleResultData
    {
        public int index = 0;
        public int time = 0;
        public int all_win_star = 0;
        public int join_member_num = 0;
        public int opp_win_star = 0;
        public int opp_member_num = 0;
        public UnionData my_union = null;
        public UnionData opp_union = null;
        public int is_win = 0;
        public string all_win_rate = string.Empty;
        public string opp_win_rate = string.Empty;
        public int have_record = 0;
    }

    public class UnionBattleHistoryData
    {
        public int code = 0;
        public UnionData my_union = null;
        public List<UnionBattleResultData> history = null;
    }

    public class UnionRewards
    {
        public int gold = 0;
        public int oil = 0;
        public int iron = 0;
        public int gem = 0;
    }

    public class UnionBattleFreeData
    {
        public int code = 0;
        public UnionBattleResultData result_summary = null;
        public UnionRewards all_reward = null;
    }

    //==================================unionwarView需要的数据结构====================================
    public class TeamOverview
    {
        public int all_use_attacks = 0;
        public int win_attacks = 0;
        public int lost_attacks = 0;
        public int left_attacks = 0;
        public int star3 = 0;
        public int star2 = 0;
        public int star1 = 0;
        public string star_p_battle = string.Empty;
        public string avg_rate = string.Empty;
    }

    public class BattleCountData
    {
        public TeamOverview my_union = null;
        public TeamOverview opp_union = null;        
    }

    public class BattlePlayerData
    {
        public int index = 0;
        public string uid = string.Empty;
        public string nickname = string.Empty;
        public int level = 0;
        public int flag = 0;
        public string union_id = string.Empty;
        public string name = string.Empty;
        public int role_grade = 0;
    }

    /// <summary>
    /// Adds battle details on top of the buddy and opp pair from OneBaseBattleData.
    /// </summary>
    public class OneBattleData : OneBaseBattleData
    {
        public string battle_id = string.Empty;
        public int time = 0;
        public int star = 0;
        public int star_mult = 0;
        public string rate = string.Empty;
        public int is_atk = 0;
        public int is_replay_available = 0;
    }

    public class OneBaseBattleData
    {
        public BattlePlayerData buddy = null;
        public BattlePlayerData opp = null;
    }

    public class BattleDefBaseData
    {
        public BattlePlayerData opp = null;
        public int star = 0;
        public int star_mult = 0;
        public int rate = 0;
        public int is_best_star = 0;
    }

    /// <summary>
    /// One attacker with every defender it hit; each BattleDefBaseData carries the stars earned
    /// against that opponent.
    /// </summary>
    public class OneBaseBattleAtkData
    {
        public BattlePlayerData buddy = null;
        public List<BattleDefBaseData> opps = null;
        public int get_star = 0;
    }

    public class OneBaseBattleDefData : OneBaseBattleData
    {        
        public int star = 0;
        public int star_mult = 0;
        public int rate = 0;
        public int succeed_def = 0;
        public int all_def = 0;
    }

    /// <summary>
    /// Aggregates a finished war: the summary, the per-team counts, the event list, and each side's
    /// attack and defence records.
    /// </summary>
    public class BattleResultDetailData
    {
        public UnionBattleResultData result_summary = null;
        public BattleCountData count = null;
        public List<OneBattleData> war_events = null;
        public List<OneBaseBattleAtkData> my_union = null;
        public List<OneBaseBattleAtkData> opp_union = null;
        public List<OneBaseBattleDefData> my_union_def = null;
        public List<OneBaseBattleDefData> opp_union_def = null;
    }

    //==================================新UnionWar地图界面所需数据结构=====================================

    public class EWarArmy : ReinforceArmy
    {
        public int vol = 0;
    }

    public class EWarReward
    {
        public int gold = 0;
        public int oil = 0;
        public int iron = 0;
        public int gem = 0;
    }

    public class EWarStateData
    {
        public int all_use_attacks = 0;
        public int all_total_attacks = 0;
        public int all_win_star = 0;
        public int all_total_star = 0;
        public string all_win_rate = string.Empty;
        public int opp_use_attacks = 0;
        public int opp_total_attacks = 0;
        public int opp_win_star = 0;
        public int opp_total_star = 0;
        public string opp_win_rate = string.Empty;

        public int my_left_attacks = 0;
        public int my_attack_rate = 0;
        public int my_lost_star = 0;
        public EWarReward my_reward = null;

        /// <summary>
        /// The reward object gets a second CloneSameProperties call of its own. newDt must be
        /// non-null, because its my_reward is read here.
        /// </summary>
        public void CloneProperties(EWarStateData newDt)
        {
            WOEUtility.CloneSameProperties(this, newDt);
            WOEUtility.CloneSameProperties(my_reward, newDt.my_reward);
        }
    }

    public class EWarMapData
    {
        public int code = 0;
        public int exp = 0;
        public int achieve_point = 0;
        public List<ObjectData> map = null;
        public List<ReinforceArmy> castle_soldiers = null;
        public List<HeroData> hero_list = null;
        public string nickname = string.Empty;
        public SendGetEquipsEvent.EquipsData bless;
    }

    public class EWarNewMapData
    {
        public int code = 0;
        public int exp = 0;
        public int achieve_point = 0;
        public int my_left_attacks = 0;
        public List<ObjectData> map = null;
        public List<ReinforceArmy> castle_soldiers = null;
        public List<HeroData> hero_list = null;
        public string nickname = string.Empty;
        public SendGetEquipsEvent.EquipsData bless;
        public EWarMemberData member_data = null;
    }

    /// <summary>
    /// Reuses every map field of EWarMapData and adds the battle id and this battle's reward.
    /// </summary>
    public class EWarBattleData : EWarMapData
    {
        public string battle_id = string.Empty;
        public EWarReward my_reward = null;
    }

    public class EWarMemberData : Gof.ASubject
    {
        public int level = 0;
        public int index = 0;
        public string nickname = string.Empty;
        public int left_attacks = 0;
        public int avatar = 0;
        public int avatar_frame = 0;
        public int town = 0;
        public string uid = string.Empty;

        public int attack_rate = 0;
        public int total_vol = 0;
        public int can_attack = 0;
        public int lost_star = 0;
        public int star_mult = 0;
        public int exp_level = 0;
        public EWarReward win_reward = null;
        public List<EWarArmy> castle_soldiers = null;
        public int best_be_atk_index = 0;
        public string best_be_atk_name = string.Empty;
        public string best_be_atk_battle_id = string.Empty;


        /// <summary>
        /// Needs castle_soldiers to be non-null. Example: existing (avatar 1, level 2, num 5) and
        /// (3, 1, 4), incoming (1, 2, 0) and (7, 1, 2). The first count becomes 0 and (7, 1, 2) is
        /// appended. The cleanup then leaves (3, 1, 4) and (7, 1, 2). Existing armies missing from
        /// the incoming list keep their counts.
        /// </summary>
        public void CopyCastleSoldiers(List<EWarArmy> soldiers)
        {
            foreach (EWarArmy dt in soldiers)
            {
                CopySoldierProperties(dt);
            }

            ClearEmptyArmyDatas();
        }

        private void CopySoldierProperties(EWarArmy dt)
        {
            bool bFind = false;
            foreach (var data in castle_soldiers)
            {
                // There is no break, so every existing entry with the same avatar and level gets
                // the new count.
                if (data.avatar_id == dt.avatar_id && data.level == dt.level)
                {
                    bFind = true;
                    data.num = dt.num;
                }
            }

            if (!bFind)
            {
                // The incoming object itself is appended, so later changes to it also show in this
                // member's list.
                castle_soldiers.Add(dt);
            }
        }

        private void ClearEmptyArmyDatas()
        {
            // The loop runs backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = castle_soldiers.Count - 1; i >= 0; i--)
            {
                if (castle_soldiers[i].num <= 0)
                {
                    castle_soldiers.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Recomputed on every read. Example: 3 soldiers with housingSpace 5 plus 2 with
        /// housingSpace 1 give 17. housingSpace is cast to int before the multiplication.
        /// </summary>
        public int SoldierCapacity
        {
            get
            {
                int capacity = 0;
                foreach (EWarArmy army in castle_soldiers)
                {
                    Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf((WOEObjectID)army.avatar_id);
                    capacity += army.num * (int)conf.housingSpace;
                }
                return capacity;
            }
        }
    }

    public class EWarBattleMember
    {
        public int code = 0;
        public List<EWarMemberData> join_members = null;
        public EWarStateData state_data = null;

        /// <summary>
        /// Returns the join_members list itself, not a copy.
        /// </summary>
        public List<EWarMemberData> AllMembers
        {
            get { return join_members; }
        }

        /// <summary>
        /// Incoming members whose uid is not already present are skipped. Existing members missing
        /// from newDt keep their old data. state_data is not merged here.
        /// </summary>
        public void CloneProperties(EWarBattleMember newDt, bool isMe)
        {
            foreach (EWarMemberData person in newDt.join_members)
            {
                EWarMemberData myPerson = GetMember(person);
                if (myPerson == null)
                {
                    continue;
                }

                WOEUtility.CloneSameProperties(myPerson, person);
                myPerson.CopyCastleSoldiers(person.castle_soldiers);
                // Called after both copy steps, so it runs once per member with the merged data in
                // place.
                myPerson.NotifyChanged();
            }            
        }

        /// <summary>
        /// Linear search that returns the first member with the same uid, or null.
        /// </summary>
        private EWarMemberData GetMember(EWarMemberData dtRef)
        {
            foreach (EWarMemberData dt in join_members)
            {
                if (dtRef.uid == dt.uid)
                {
                    return dt;
                }
            }

            return null;
        }
    }

    //=============================切换徽章==============
    public class BadgeData
    {
        public int code = 0;
        public List<FlagRewards> bagde_list = null;
        public List<Item> first_reward = null;
    }
}
