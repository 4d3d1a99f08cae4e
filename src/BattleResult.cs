// 战斗结果：星数与摧毁百分比，随战报一起保存和回放
public class BattleResult
{
    public int star;
    public int damageRatio;
}
