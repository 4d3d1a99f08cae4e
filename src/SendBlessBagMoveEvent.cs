/*
 * Request for the Blessing.moveBagItems call. SetRequestData serialises one item into the items
 * array, encode adds the api name, and Data parses the result code from the reply.
 */
using System.Collections;
using UnityEngine;

public class SendBlessBagMoveEvent : NSSnsEvent {
    private const string api_name = "Blessing.moveBagItems";

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public void SetRequestData(BlessingItemData data) 
    {
        Hashtable table = SgJson.JsonDataReflector.Instance.getJsonDataFromObject(data);
        addJsonDataArray("items", table);

        string json = NSSnsProxy.Instance.jsonEncode(SendData);

    }

    public override void decode()
    {
        base.decode();
    }

    public MoveData Data {
        get {
            MoveData data = null;
            data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<MoveData>(RecvData);
            return data;
        }
    }

    /// <summary>
    /// Reply shape; only the result code is read.
    /// </summary>
    public class MoveData {
        public int code;
    }
}
