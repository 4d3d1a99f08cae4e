/// <summary>
/// Pairs a message ID with a count of soldiers to send.
/// </summary>
public class SendSoldierData
{
    public string messageID;
    public int sendNum;
}
