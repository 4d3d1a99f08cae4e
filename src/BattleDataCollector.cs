/// <summary>
/// Holds one battle's achievement points, gold, oil and extra hero hit points, each starting at
/// zero.
/// </summary>
public class BattleDataCollector
{
	public class Data
    {
        public int achieve_point = 0;
        public int gold = 0;
        public int oil = 0;

        //英雄血量
        public int hero_extra_hp = 0;
    }
}
