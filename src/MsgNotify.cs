/// <summary>
/// Guild notice of the old chat (ChatManager): a NewMsgNotify set from the notice's fields one by
/// one, with the job set afterwards.
/// </summary>
public class MsgNotify : NewMsgNotify
{
    public void SetNotifyMessage(int opType, string targetID, string targetName, string messageID, int timeStamp, string opName, int exp)
    {
        SetNotifyMessage(opType, targetID, messageID, timeStamp, opName, targetName);
        setPlayerInfo(targetID, targetName, Job);
    }

    public void SetJob(int job)
    {
        setPlayerInfo(PlayerID, Name, job);
    }
}
