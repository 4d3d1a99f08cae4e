using System.Collections.Generic;

namespace DalsaVan
{
    // 地下城城堡的一波敌军：打完这一波得到 star 颗星
    public class DungeonWaveData
    {
        public int star;
        public List<ArmyData> solider_list = new List<ArmyData>();
    }
}
