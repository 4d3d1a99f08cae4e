/// <summary>
/// Request for reinforcements in the old chat (ChatManager): a NewMsgSendSoldier set from the
/// request's fields one by one, with the job set afterwards.
/// </summary>
public class MsgSendSoldier : NewMsgSendSoldier
{
    public void SetSoldierRequest(string id, string name, int curStorage, int maxStorage, string messageID, int timeStamp, int exp)
    {
        setPlayerInfo(id, name, Job);
        SetSoldierRequest(curStorage, maxStorage, messageID, timeStamp);
    }

    public void UpdateSoldierRequest(int curStorage, int maxStorage)
    {
        UpdateSoldierRequest(PlayerID, curStorage, maxStorage);
    }

    public void SetJob(int job)
    {
        setPlayerInfo(PlayerID, Name, job);
    }
}
