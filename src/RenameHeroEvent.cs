// 战报事件：防守英雄（recvier 为其 objectID）在本场战斗中的 uID
public class RenameHeroEvent : RecordEvent
{
    public int newUid;
}
