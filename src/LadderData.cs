/*
 * Data for the ladder ranking event: per-level configuration, the list of those configurations, a
 * player's promotion state, ranking entries and the event state with its leaderboard. Code that
 * relies on the order of LadderConfgData's list must call Sort first. GetConfig searches linearly
 * and works in any order.
 */
using System;
using System.Collections.Generic;


public class LadderConfig
{
	public int level;	
	public int ladder_level;
	public int h_entry;
	public int h_min;
	public int h_max;
	public int bouns_att_gold;
	public int bouns_att_food;
	public int promotion_bonus;
	public int sub_level;
	public string icon_pic = string.Empty;
	public string icon_bg = string.Empty;
	public string icon_lv = string.Empty;

    public string Name
    {
        // The localization key is Ladder_ plus ladder_level, e.g. ladder_level 4 reads Ladder_4.
        get { return Conf.LangMappingKeys.GetString("Ladder_" + this.ladder_level); }
    }

    public LadderConfig()
    {
    }
}

public class LadderConfgData
{
    public int code;
    public List<LadderConfig> upward_configs;

    /// <summary>
    /// Sorts upward_configs in place by ascending level; a null list throws.
    /// </summary>
    public void Sort()
    {
        upward_configs.Sort(new System.Comparison<LadderConfig>(this.ConfigComparer));
    }

    /// <summary>
    /// Returns the first config whose level equals lv, or null when none matches, so later
    /// duplicates are never returned.
    /// </summary>
    public LadderConfig GetConfig(int lv)
    {
        foreach (LadderConfig cfg in upward_configs)
        {
            if (lv == cfg.level)
            {
                return cfg;
            }
        }
        return null;
    }
    /// <summary>
    /// Compares level only; List.Sort is unstable, so configs with equal level end up in no fixed
    /// order.
    /// </summary>
    private int ConfigComparer(LadderConfig one, LadderConfig two)
    {
        if (one.level > two.level)
            return 1;
        else if (one.level < two.level)
            return -1;
        else
            return 0;
    }

    public LadderConfgData()
    {
    }
}

public class UpwardsStateData
{
    public int upward_level;

    public int last_upward_level;

    public int is_reward;

    public UpwardsStateData()
    {
    }
}

public class LadderRankData
{
    public int rank;
    public int s_rank;

    /// <summary>
    /// 个人积分
    /// </summary>
    public int achieve_point;

    /// <summary>
    /// 个人经验
    /// </summary>
    public int exp;
    public int flag;
    public int server_id;

    /// <summary>
    /// 进攻胜利次数
    /// </summary>
    public int atk_win;

    /// <summary>
    /// 防守胜利次数
    /// </summary>
    public int def_win;
    public int avatar;
    public int avatar_frame;
    public string uid = string.Empty;
    public string nickname = string.Empty;
    public string union_id = string.Empty;
    public string name = string.Empty;

    public LadderRankData()
    {
    }
}

public class LadderData
{
    /// <summary>
    /// 状态：  1活动没开始／2活动进行中／3活动已结束
    /// </summary>
    public int state;

    /// <summary>
    /// 当前晋级标志
    /// </summary>
    public int upward_level;


    /// <summary>
    /// 晋级前位置标志
    /// </summary>
    public int last_upward_level;


    /// <summary>
    /// 历史最佳晋级等级
    /// </summary>
    public int best_upward_level;

    /// <summary>
    /// 下个状态切换的时间
    /// </summary>
    public int next_time;

    /// <summary>
    /// 开服天数
    /// </summary>
    public int start_h;

    public List<LadderRankData> leaderboard_players;
    public LadderData()
    {
    }
}
