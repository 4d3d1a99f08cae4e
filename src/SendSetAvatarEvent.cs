/*
 * Request for api.setAvatar. encode adds the api name, and SetRequestData adds avatar_id. Data
 * parses the reply into a code and the avatar id that the server set. MenuAvatarPanel stores that
 * id on the player and casts it to int for display.
 */
using SgJson;

public class SendSetAvatarEvent : NSSnsEvent
{
    private const string api_name = "api.setAvatar";

    public SendSetAvatarEvent()
    { }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public void SetRequestData(int id)
    {
        addJsonData("avatar_id", id);
        string strJson = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public SetAvatarData Data
    {
        get
        {
            SetAvatarData d = null;
            d = JsonDataReflector.Instance.getCustomObjectFromJsonData<SetAvatarData>(RecvData);
            return d;
        }
    }

    public class SetAvatarData
    {
        public int code;
        /// <summary>
        /// A CryptoIntVar assigned from the int -1, which is its starting value before parsing.
        /// </summary>
        public CryptoIntVar avatar = -1;
    }
}
