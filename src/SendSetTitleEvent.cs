/*
 * Builds the request that sets the player's avatar title. encode adds the API name, SetRequestData
 * adds the title ID, and Data maps the received JSON onto SetAvatarTitleData with its code, title
 * ID and title text.
 */
using SgJson;

public class SendSetTitleEvent : NSSnsEvent
{
    private const string api_name = "api.setAvatarTitle";
    public class SetAvatarTitleData
    {
        public int code;
        /// <summary>
        /// The title ID starts at -1 and the title text starts empty before any reply data is
        /// mapped onto them.
        /// </summary>
        public CryptoIntVar avatar_title = -1;
        public string title = string.Empty;
    }


    public SendSetTitleEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();
        this.addJsonData("api_name", SendSetTitleEvent.api_name);
    }

    public void SetRequestData(int id)
    {
        // The ID goes in under the key "avatar_title_id".
        this.addJsonData("avatar_title_id", id);

        string data = NSSnsProxy.Instance.jsonEncode(this.SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public SendSetTitleEvent.SetAvatarTitleData Data
    {
        get
        {
            SendSetTitleEvent.SetAvatarTitleData obj = null;
            obj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendSetTitleEvent.SetAvatarTitleData>(this.RecvData);
            return obj;
        }
    }
}
