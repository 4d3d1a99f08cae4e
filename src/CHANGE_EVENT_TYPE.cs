// 记录战报事件的种类，取值与 RecordEvent.MType 一致
public enum CHANGE_EVENT_TYPE
{
    STATE = 0,
    TARGET = 1,
    TARGETS = 3,
}
