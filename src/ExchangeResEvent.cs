/*
 * Requests "api.exchangeRes" to exchange for a given resource type and amount. The event is marked
 * crucial, and the processing mask is shown while encoding and hidden on decode. Data turns the
 * reply into a code and a resource block.
 */
using UnityEngine;



public class ExchangeResEvent : NSSnsEvent
{
    private const string api_name = "api.exchangeRes";
    public class ServerData
    {
        public int code;
        public ServerResData res;
    }

    public ExchangeResEvent()
    {
        isCrucial = true;
    }

    //jsonの暗号化
    public override void encode()
    {
        base.encode();

        addJsonData("api_name", api_name);

        ProcessingMask.Show();
    }

    //jsonに復号化
    public override void decode()
    {
        base.decode();

        ProcessingMask.Hide();
    }

    //JSONデータセット
    public void SetData(Resource type, int num)
    {
        // The resource enum is converted to the name the server expects.
        string sType = WOEUtility.ConvertServerResName(type);
        addJsonData("type", sType);
        addJsonData("num", num);
    }

    //JSONデータ取得
    public ServerData Data
    {
        get
        {
            // The reply is parsed again on every read of Data, with no caching.
            ServerData mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerData>(RecvData);
            return mData;
        }
    }
}
