/*
 * Builds the request that sets the player's avatar frame. encode adds the API name, SetRequestData
 * adds the frame ID, and Data maps the received JSON onto SetAvatarFrameData.
 */
using SgJson;

public class SendSetFrameEvent : NSSnsEvent
{
    private const string api_name = "api.setAvatarFrame";
    public class SetAvatarFrameData
    {
        public int code;
        /// <summary>
        /// Starts at -1 before any reply data is mapped onto it.
        /// </summary>
        public CryptoIntVar avatar_frame = -1;
    }
    public SendSetFrameEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();
        this.addJsonData("api_name", SendSetFrameEvent.api_name);
    }

    public void SetRequestData(int id)
    {
        // The ID goes in under the key "avatar_frame_id".
        this.addJsonData("avatar_frame_id", id);

        string data = NSSnsProxy.Instance.jsonEncode(this.SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public SendSetFrameEvent.SetAvatarFrameData Data
    {
        get
        {
            SendSetFrameEvent.SetAvatarFrameData obj = null;
            obj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendSetFrameEvent.SetAvatarFrameData>(this.RecvData);
            return obj;
        }
    }
}
