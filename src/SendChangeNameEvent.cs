/*
 * Request and reply for api.changeName. encode adds the api name, and SetRequestData adds the
 * nickname field. Data parses the reply into a code and the resource totals, which MenuAvatarPanel
 * applies on success.
 */
using SgJson;

public class SendChangeNameEvent : NSSnsEvent
{
    private const string api_name = "api.changeName";

    public SendChangeNameEvent()
    { }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public void SetRequestData(string name)
    {
        addJsonData("nickname", name);
        string strJson = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Parses RecvData again on each read, so callers keep the result in a local.
    /// </summary>
    public ChangeNameData Data
    {
        get
        {
            ChangeNameData d = null;
            d = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChangeNameData>(RecvData);
            return d;
        }
    }

    public class ChangeNameData
    {
        public int code;
        public ServerResData res;
    }
}
