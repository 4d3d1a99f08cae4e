/*
 * Request for the Blessing.composeItem call. SetRequestData adds the used and target item guids,
 * encode adds the api name, and Data parses the reply's code and resulting item.
 */
using UnityEngine;

public class SendBlessComposeEvent : NSSnsEvent {
    private const string api_name = "Blessing.composeItem";

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public void SetRequestData(string used, string target) 
    {
        addJsonData("target_item_guid", target);
        addJsonData("item_guid", used);

        string json = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public ComposeData Data {
        get {
            ComposeData data = null;
            data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ComposeData>(RecvData);
            return data;
        }
    }

    /// <summary>
    /// Reply shape: the result code plus the item after composing.
    /// </summary>
    public class ComposeData {
        public int code;
        public BlessingItemData item;
    }
}
