using System.Collections;

/// <summary>
/// Sends a recruiting message (a guild inviting players, or a player asking for a guild) to the world chat.
/// </summary>
public class SendRecruitEvent : NSSnsEvent
{
    private const string api_name = "chat.sendRecruit";

    public SendRecruitEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetRequestData(SendHornEvent.HornType type, string message)
    {
        addJsonData("type", (int)type);
        addJsonData("message", message);
    }
}
