// 快速战报中的一条记录
public class FastBattleLogData
{
    public string NickName;
    public int Exp;
    public int ReputationPoint;
    public int TimeStamp;
    public int isWorldBattle;
}
