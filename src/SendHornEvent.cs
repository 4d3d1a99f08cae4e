using System.Collections;
using SgJson;

/// <summary>
/// Sends a horn message to the world chat, paid with the item given by guid or, with no guid, with a free horn.
/// </summary>
public class SendHornEvent : NSSnsEvent
{
    private const string api_name = "chat.sendHorn";

    /// <summary>
    /// The kind of a horn message; the socket's global messages carry it as their type.
    /// </summary>
    public enum HornType
    {
        worldHorn = 0,
        invite = 1,
        askHorn = 5,
        provokeP = 6,
        RecruitInvite = 7,
        RecruitAsk = 8,
    }

    public class HornData
    {
        public int code;

        public Inv.Item item;

        public int free_bugle;
    }

    public SendHornEvent()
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

    public void SetRequestData(HornType type, string itemGuid, string message)
    {
        addJsonData("type", (int)type);
        if (itemGuid != null)
        {
            addJsonData("item_guid", itemGuid);
        }
        addJsonData("message", message);
    }

    public HornData Data
    {
        get
        {
            HornData data = null;
            data = JsonDataReflector.Instance.getCustomObjectFromJsonData<HornData>(RecvData);
            return data;
        }
    }
}
