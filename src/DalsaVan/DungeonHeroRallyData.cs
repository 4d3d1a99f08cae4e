namespace DalsaVan
{
    // 地下城中英雄出发点的数据
    public class DungeonHeroRallyData : BuildingData
    {
    }
}
