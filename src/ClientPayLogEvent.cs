/// <summary>
/// Builds the client pay log request. SetCustomData adds the API name, product code, currency code,
/// trade id, the locally stored installed device id and the pay type as an integer (None 0, Before
/// 1, Later 2). encode only defers to the base class.
/// </summary>
public class ClientPayLogEvent : NSSnsEvent
{
    public enum CPayType
    {
        None = 0,
        Before = 1,
        Later = 2
    };

    private const string api_name = "api.clientPayLog";

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetCustomData(string product_code, string cash_code, string trade_id, CPayType tp)
    {
        addJsonData("api_name", api_name);
        addJsonData("product_code", product_code);//商品ID
        addJsonData("installed_device_id", DalsaVan.LocalStorageUtility.Instance.InstalledDeviceID);
        addJsonData("cash_code", cash_code);//货币类型
        addJsonData("type", (int)tp);
        addJsonData("trade_id", trade_id);
    }
}
