/*
 * Request for api.getAvatarList with no parameters beyond the api name. Data parses the reply into
 * a code and a list of entries, each with an avatar id and an expiration.
 */
using System.Collections.Generic;
using SgJson;

public class SendGetAvatarListEvent : NSSnsEvent
{
    private const string api_name = "api.getAvatarList";

    public SendGetAvatarListEvent()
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

	public GetAvatarData Data
	{
		get
		{
			GetAvatarData d = null;
			d = JsonDataReflector.Instance.getCustomObjectFromJsonData<GetAvatarData>(RecvData);
			return d;
		}
	}

    public class GetAvatarData
    {
        public int code;
        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public List<AvatarData> avatar_list = new List<AvatarData>();
    }

    public class AvatarData
    {
        public int id;
        /// <summary>
        /// Starts at -1 before the reply is parsed into it.
        /// </summary>
        public int expiration = -1;
    }
}
