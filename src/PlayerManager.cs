/*
 * Holds what the game knows of the player and the world around it, from login to quitting: the
 * player and the opponent of the moment (PlayerData), achievements and the guide achievements,
 * the limited shop items, the battle being played, battle logs, mails, news, rankings, guild
 * lists, the ladder and the single-player dungeon. The server answers fill it; the screens read it.
 * One instance, made on first use.
 */
using System.Collections.Generic;
using Conf;

public class PlayerManager
{
    private static PlayerManager _instance = null;
    public static PlayerManager instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new PlayerManager();
            }
            return _instance;
        }
    }

    public PlayerData Player = new PlayerData();
    public PlayerData Opponent = new PlayerData();

    public BattleData battleData = new BattleData();
    public SinglePlayData singleData = new SinglePlayData();
    public SnsWonder.GetWonderDataEvent.ServerWonderData WonderData;

    public Dictionary<int, WOEAchievementData> achievements = new Dictionary<int, WOEAchievementData>();
    public Dictionary<int, WOEAchievementData> recAchievements = new Dictionary<int, WOEAchievementData>();
    public int curRecAchieveIndex = 0;

    public List<WOEItemConf> items = new List<WOEItemConf>();
    public List<FeedbackData> feedbackDataList = new List<FeedbackData>();
    public List<Announcement> announcemnets = new List<Announcement>();
    public List<WOEMailData> mails = new List<WOEMailData>();
    public List<BattleLogData> battleLog = new List<BattleLogData>();
    public List<FastBattleLogData> fastBattleLog = new List<FastBattleLogData>();

    public GuildDetailData guildDetail = new GuildDetailData();
    public List<GuildJoinData> guildJoin = new List<GuildJoinData>();
    public List<GuildJoinData> guildSearch = new List<GuildJoinData>();
    public List<GuildRankData> guildRank = new List<GuildRankData>();
    public List<PlayerRankData> playerRank = new List<PlayerRankData>();
    public List<PlayerRankData> worldRank = new List<PlayerRankData>();
    public List<PlayerRankData> caesarRank = new List<PlayerRankData>();
    public List<InvitePlayerData> invitePlayers = new List<InvitePlayerData>();
    public int curPlayerRank = 0;

    // server times of the next ranking rewards, -1 once passed
    public int PlayerRankAwardTime = -1;
    public int EmpireRankAwardTime = -1;
    public int CaesarRankAwardTime = -1;
    public int CaesarReqiredPoint = 0;

    public LadderConfgData mLadderCfg;
    public UpwardsStateData mLadderUpdate;

    // share of the opponent's resources a battle may take
    public float RobGoldRate = 1.0f;
    public float RobFoodRate = 1.0f;

    private bool mVipShipOnline = false;
    public bool IsVipShipOnline
    {
        get { return mVipShipOnline; }
    }

    public void SetVipShops(int flag)
    {
        mVipShipOnline = flag > 0;
    }

    #region achievements
    // One record per configured achievement and guide achievement, kept across reloads.
    public void InitAchievements()
    {
        AchievementConfManager conf = BaseConf<AchievementConfManager>.Instance;
        foreach (AchievementConf c in conf.cnf_achievement_cnfs)
        {
            if (!achievements.ContainsKey(c.id))
            {
                WOEAchievementData d = new WOEAchievementData();
                d.Id = c.id;
                achievements.Add(c.id, d);
            }
        }
        foreach (RecAchievementConf c in conf.cnf_recachievement_cnfs)
        {
            if (!recAchievements.ContainsKey(c.id))
            {
                WOEAchievementData d = new WOEAchievementData();
                d.Id = c.id;
                recAchievements.Add(c.id, d);
            }
        }
    }

    // Counts one more of what each guide achievement asks; showTip brings up the guide's bubble.
    public void UpdateRecAchievements(int[] ids, bool showTip)
    {
        foreach (int id in ids)
        {
            WOEAchievementData d;
            if (recAchievements.TryGetValue(id, out d))
            {
                d.CurrentValue++;
                d.isDirty = true;
            }
        }
        if (showTip && CocGameManager.instance != null)
        {
            CocGameManager.instance.buildUI.ShowRecAchPopup();
        }
    }

    // Guide achievements that ask for a level: each takes the level reached.
    public void UpdateRecAchievements(int[] ids, int level)
    {
        foreach (int id in ids)
        {
            WOEAchievementData d;
            if (recAchievements.TryGetValue(id, out d) && d.CurrentValue < level)
            {
                d.CurrentValue = level;
                d.isDirty = true;
            }
        }
    }

    // Each guide achievement counts the buildings of this kind at home that reached the level
    // paired with it.
    public void UpdateRecAchievements(int[] ids, int[] levels, WOEObjectID objectID)
    {
        if (WOECamera.instance == null || WOECamera.instance.buildSceneManager == null)
            return;
        List<WOEObject> buildings = WOECamera.instance.buildSceneManager.GetBuilding(objectID);
        for (int i = 0; i < ids.Length; i++)
        {
            WOEAchievementData d;
            if (!recAchievements.TryGetValue(ids[i], out d))
                continue;
            int count = 0;
            foreach (WOEObject b in buildings)
            {
                if (b.level >= levels[i])
                    count++;
            }
            if (count != d.CurrentValue)
            {
                d.CurrentValue = count;
                d.isDirty = true;
            }
        }
    }
    #endregion

    #region limited items
    public void InitItems()
    {
        items = new List<WOEItemConf>(BaseConf<ItemLimitedConfManager>.Instance.Items);
    }

    public WOEItemConf GetItemData(WOEObjectID id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].objectID == id)
                return items[i];
        }
        return null;
    }

    public void SetItemData(WOEItemConf item)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].objectID == item.objectID)
            {
                items[i] = item;
                return;
            }
        }
        items.Add(item);
    }
    #endregion

    #region tips: what came since the page was last opened
    public int CheckBattleLogTipsCount()
    {
        int last = SaveDataManager.instance.LoadTimeStamp(SaveDataManager.SAVETIMESTAMP.BattleLog);
        int count = 0;
        foreach (BattleLogData log in battleLog)
        {
            if (log.TimeStamp > last)
                count++;
        }
        return count;
    }

    public int CheckMailTipsCount()
    {
        int last = SaveDataManager.instance.LoadTimeStamp(SaveDataManager.SAVETIMESTAMP.Mail);
        int count = 0;
        foreach (WOEMailData mail in mails)
        {
            if (mail.TimeStamp > last)
                count++;
        }
        return count;
    }

    public int CheckAllLogTipsCount()
    {
        return CheckBattleLogTipsCount() + CheckMailTipsCount();
    }

    public int CheckNewsCount()
    {
        int last = SaveDataManager.instance.LoadTimeStamp(SaveDataManager.SAVETIMESTAMP.News);
        int count = 0;
        foreach (Announcement news in announcemnets)
        {
            if (news.TimeStamp > last)
                count++;
        }
        return count;
    }
    #endregion

    // The dungeon page lists singleData's challenges; a player the server sent none has none.
    public void CheckTutDungeon()
    {
        if (singleData.challenge_data == null)
            singleData.challenge_data = new List<SingleChallengeData>();
    }

    public Resource GetArmyTrainResource(WOEObjectID id, int level)
    {
        AvatarConf conf = BaseConf<AvatarConfManager>.Instance.GetConf(id);
        return conf.upgradeData[level - 1].trainingResource;
    }
}
