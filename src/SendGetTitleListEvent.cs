/*
 * Request for api.getAvatarTitleList, which sends only the api name. Data parses the reply into a
 * code and a list of title entries, each with an id, an expiration and the title text. On code 0,
 * MenuAvatarPanel shows ChangeTitlePanel and passes it that list.
 */
using System.Collections.Generic;
using SgJson;

public class SendGetTitleListEvent : NSSnsEvent
{
    private const string api_name = "api.getAvatarTitleList";

    public SendGetTitleListEvent()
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

    public GetAvatarTitleData Data
    {
        get
        {
            GetAvatarTitleData d = null;
            d = JsonDataReflector.Instance.getCustomObjectFromJsonData<GetAvatarTitleData>(RecvData);
            return d;
        }
    }

    public class GetAvatarTitleData
    {
        public int code;
        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public List<AvatarTitleData> avatar_title_list = new List<AvatarTitleData>();
    }

    public class AvatarTitleData
    {
        public int id;
        public int expiration = -1;
        /// <summary>
        /// Server title text. PlayerAvatarTitle shows it unless the config id is 0.
        /// </summary>
        public string title = string.Empty;
    }
}
