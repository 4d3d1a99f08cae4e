/*
 * Request for api.getAvatarFrameList, which sends only the api name. Data parses the reply into a
 * code and a list of frame entries holding an id and an expiration. MenuAvatarPanel passes that
 * list to ChangeFramePanel.UpdateFrameList on code 0.
 */
using System.Collections.Generic;
using SgJson;

public class SendGetFrameListEvent : NSSnsEvent
{
    private const string api_name = "api.getAvatarFrameList";

    public SendGetFrameListEvent()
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

    public GetAvatarFrameData Data
    {
        get
        {
            GetAvatarFrameData d = null;
            d = JsonDataReflector.Instance.getCustomObjectFromJsonData<GetAvatarFrameData>(RecvData);
            return d;
        }
    }

    public class GetAvatarFrameData
    {
        public int code;
        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public List<AvatarFrameData> avatar_frame_list = new List<AvatarFrameData>();
    }

    public class AvatarFrameData
    {
        public int id;
        /// <summary>
        /// Starts at -1 before the reply is parsed into it.
        /// </summary>
        public int expiration = -1;
    }
}
