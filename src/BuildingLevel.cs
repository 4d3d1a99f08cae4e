// 建筑等级的常量
public static class BuildingLevel
{
    public const int Forth = 4;
}
