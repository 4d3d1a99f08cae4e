// 战报中的一条出兵记录：出兵的单位数据及其出兵时刻（FixedUpdate帧数）
public class RecordData
{
    public AvatarData data;
    public int ReleaseTime;
}
