// 战报事件：recvier 的目标改为 rover，x、z 为重新寻路的起点
public class ChangeTargetEvent : RecordEvent
{
    public int rover;
    public string x;
    public string z;
}
