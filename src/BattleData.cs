using System.Collections;
using System.Collections.Generic;

// 当前战斗的数据：对战信息、奖励，以及录制或回放的战报
public class BattleData
{
    public string BattleID;
    public int[] AttackPoints;
    public int[] BeAttackPoints;
    public int[] WarPoints;
    public SearchOpponentEvent.MedalAward ExtraAwards;
    public SearchOpponentEvent.ChestAward ExtraChest;
    public int LootGold;
    public int LootOil;

    public int RandSeed;
    public int UsedRearchPos;
    public int BattleTime;
    public ArrayList BattleReplayData = new ArrayList();
    public List<RecordEvent> battleReplayEvents = new List<RecordEvent>();
    public BattleResult battleResult;
}
