/// <summary>
/// Chat message of the old chat (ChatManager): a NewMsgchat set from the message's fields one by
/// one, with the sender's job set afterwards.
/// </summary>
public class MsgChat : NewMsgchat
{
    public void SetChatMessage(string msg, string id, string name, string messageID, int timeStamp, int exp)
    {
        setPlayerInfo(id, name, Job);
        SetMessage(msg, messageID, timeStamp);
        FadeIn();
    }

    public void SetJob(int job)
    {
        setPlayerInfo(PlayerID, Name, job);
    }
}
