namespace DalsaVan
{
    // 地下城城堡的数据：order 为该城堡在地图中的序号，对应配置中的出兵波次
    public class DungeonCastleData : BuildingData
    {
        public int order;
    }
}
