// 战斗地图（44x44）上每一格的类型，供 BFSManager 搜索
public enum MapNodeType
{
    Empty = 0,
    Wall = 1,
    WallCorner = 2,
}
