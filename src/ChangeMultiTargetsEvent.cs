// 战报事件：recvier 同时攻击的多个目标
public class ChangeMultiTargetsEvent : RecordEvent
{
    public int[] rovers;
}
