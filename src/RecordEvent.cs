// 战报中的一条事件，releaseTime 为事件发生时的 FixedUpdate 帧数，msgType 为事件种类
public class RecordEvent
{
    public enum MType
    {
        ChangeState = 0,
        ChangeTarget = 1,
        RenameHeroUid = 2,
        ChangeMultiTargets = 3,
    }

    public int msgType;
    public int releaseTime;
    public int recvier;
}
