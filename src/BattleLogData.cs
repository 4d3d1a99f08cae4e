using System.Collections.Generic;

// 防守战报中的一条记录
public class BattleLogData
{
    public string BattleId;
    public int TimeStamp;
    public int ReputationPointDelta;
    public bool IsRevenged;
    public string EnemyId;
    public string EnemyName;
    public int EnemyReputationPoint;
    public int EnemyExp;
    public int EnemyGotGold;
    public int EnemyGotFood;
    public string EnemyGuildId;
    public string EnemyGuildName;
    public int EnemyGuildBannerId;
    public List<ArmyData> EnemyArmy = new List<ArmyData>();
    public int IsWorldBattle;
    public int Player_Server_ID;
    public int Opponent_server_ID;
    public int is_replay_available;
    public int collect_star;
}
