// 战报事件：recvier 被 sender 摧毁
public class ChangeStateEvent : RecordEvent
{
    public int sender;
}
