/*
 * Request for api.getProfile, which sends only the api name. Data parses the reply into a code,
 * the avatar, frame and title ids, and the title text. Data parses RecvData again on each read.
 */
using SgJson;

public class SendGetProfileEvent : NSSnsEvent
{
    private const string api_name = "api.getProfile";

    public SendGetProfileEvent()
    { }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
        string strJson = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public GetProfileData Data
    {
        get
        {
            GetProfileData d = null;
            d = JsonDataReflector.Instance.getCustomObjectFromJsonData<GetProfileData>(RecvData);
            return d;
        }
    }

    public class GetProfileData
    {
        public int code;
        public int avatar;
        public int avatar_frame;
        public int avatar_title;
        /// <summary>
        /// Starts as an empty string before parsing.
        /// </summary>
        public string title = string.Empty;
    }
}
