// 建筑轮廓边缘上的一个攻击位置：pos 为小格坐标，num 为被选为攻击位置的次数，weight 为离最近点的等级（小的优先）
public class TargetPoint
{
    public MapPos pos;
    public int num;
    public int weight;

    public TargetPoint(MapPos p)
    {
        pos = p;
        num = 0;
        weight = 0;
    }
}
