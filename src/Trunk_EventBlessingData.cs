/*
 * Request and response wrappers for the blessing server API, one NSSnsEvent subclass per call.
 * Each encode runs the base encoding and then adds its Blessing.* method name under API_NAME.
 * SetRequestData adds the call's parameters to the same JSON payload, and Data turns RecvData into
 * a typed response object through a reflection-based JSON mapper. Several calls share response
 * classes: VIP blessing reuses the single blessing result, bulk selling the single sale result and
 * bulk saving the single save result. Calls with an empty SetRequestData send only the method
 * name.
 */
using System.Collections.Generic;

#region 发送装备物品

public class SendBlessEquipEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.equipItem";

    public SendBlessEquipEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        // The name is added after the base encoding on every encode call.
        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData(string uid, int place, int position, string targetID)
    {
        // Keys must match the server's field names exactly; equipping sends the slot as position,
        // while unequipping uses bag_position.
        addJsonData("target_item_guid", uid);
        addJsonData("place", place);
        addJsonData("position", position);
        addJsonData("target_id", targetID);
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public EquipData Data
    {
        get
        {
            // RecvData is parsed again on every read, so each access returns the result of a new
            // parse.
            EquipData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<EquipData>(RecvData);
            return rtnValue;
        }
    }

    /// <summary>
    /// Response shape; its field names are the JSON keys the mapper fills: code, the list
    /// be_unequip_item and the single equip_item.
    /// </summary>
    public class EquipData
    {
        public int code;
        public List<BlessingItemData> be_unequip_item;
        public BlessingItemData equip_item;
    }
}
#endregion

#region 發送祝福品質上限
public class SendBlessMaxQualityEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.setMaxQuality";

    public SendBlessMaxQualityEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData(int quality)
    {
        // The only parameter goes under the key max_quality.
        addJsonData("max_quality", quality);
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public SetMaxQualityData Data
    {
        get
        {
            SetMaxQualityData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SetMaxQualityData>(RecvData);
            return rtnValue;
        }
    }

    public class SetMaxQualityData
    {
        /// <summary>
        /// The response carries only a code.
        /// </summary>
        public int code;
    }
}

#endregion

#region 单次祝福

public class SendBlessOnceEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.bless";

    public SendBlessOnceEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData(int godNumber)
    {
        // The god number is sent under the key no_id.
        addJsonData("no_id", godNumber);
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public BlessData Data
    {
        get
        {
            BlessData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<BlessData>(RecvData);
            return rtnValue;
        }
    }


    public class BlessData
    {
        public int code;
        /// <summary>
        /// Initialized from an int literal through CryptoIntVar's implicit conversion, so it reads
        /// 0 when nothing overwrites it.
        /// </summary>
        public CryptoIntVar gold = 0;
        /// <summary>
        /// Kept as raw strings; nothing here parses them further.
        /// </summary>
        public List<string> open_blessing;
        public List<BlessingItemData> items;
    }
}
#endregion

#region 祝福召唤
public class SendBlessSummonEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.buyAdvancedBless";

    public SendBlessSummonEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData()
    {
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public BlessSummonData Data
    {
        get
        {
            BlessSummonData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<BlessSummonData>(RecvData);
            return rtnValue;
        }
    }

    public class BlessSummonData
    {
        public int code;
        /// <summary>
        /// Starts at 0 through the same int conversion as BlessData.gold.
        /// </summary>
        public CryptoIntVar gem = 0;
        public List<string> open_blessing;
    }
}


#endregion

#region 发送卸载装备

public class SendBlessUnEquipEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.unequipItem";

    public SendBlessUnEquipEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData(string uid, int place, int position)
    {
        // Same item key as equipping, but the slot goes under bag_position and no target_id is
        // sent.
        addJsonData("target_item_guid", uid);
        addJsonData("place", place);
        addJsonData("bag_position", position);
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public UnEquipData Data
    {
        get
        {
            UnEquipData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<UnEquipData>(RecvData);
            return rtnValue;
        }
    }

    public class UnEquipData
    {
        public int code;
        /// <summary>
        /// Only a code and the be_unequip_item list come back.
        /// </summary>
        public List<BlessingItemData> be_unequip_item;
    }
}
    #endregion

#region 合成机会
public class SendBlessVipComposeEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.vipComposeItem";

    public SendBlessVipComposeEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData()
    {
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public VipComposeData Data
    {
        get
        {
            VipComposeData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<VipComposeData>(RecvData);
            return rtnValue;
        }
    }

    public class VipComposeData
    {
        public int code;
        /// <summary>
        /// Returns the whole player_bag list plus a single item field.
        /// </summary>
        public List<BlessingItemData> player_bag;
        public BlessingItemData item;
    }
}


#endregion

#region VIP祝福

public class SendBlessVipEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.vipBless";

    public SendBlessVipEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData()
    {
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public SendBlessOnceEvent.BlessData Data
    {
        get
        {
            // Parsed as SendBlessOnceEvent.BlessData, so VIP blessing exposes the same gold,
            // open_blessing and items fields as a single blessing.
            SendBlessOnceEvent.BlessData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendBlessOnceEvent.BlessData>(RecvData);
            return rtnValue;
        }
    }
 }
#endregion

#region 发送获取装备信息

public class SendGetEquipsEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.getEquips";

    public SendGetEquipsEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData()
    {
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public EquipsData Data
    {
        get
        {
            EquipsData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<EquipsData>(RecvData);
            return rtnValue;
        }
    }

    /// <summary>
    /// Items come back split into three lists: equip, army and build.
    /// </summary>
    public class EquipsData
    {
        public int code;
        public List<BlessingItemData> equip;
        public List<BlessingItemData> army;
        public List<BlessingItemData> build;
    }
}
#endregion

#region 一键分解
public class SendSellLowsEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.sellLowItems";

    public SendSellLowsEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData()
    {
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public SendSellOnceEvent.BlessSellOnceData Data
    {
        get
        {
            // Parsed with the single sale's BlessSellOnceData shape.
            SendSellOnceEvent.BlessSellOnceData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendSellOnceEvent.BlessSellOnceData>(RecvData);
            return rtnValue;
        }
    }
}
#endregion

#region 一次分解

public class SendSellOnceEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.sellItems";

    public SendSellOnceEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData(List<string> guids)
    {
        // Each GUID is appended as one entry of the items array in list order; an empty list makes
        // no addJsonDataArray call.
        foreach (var item in guids)
        {
            addJsonDataArray("items", item);
        }

        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public BlessSellOnceData Data
    {
        get
        {
            BlessSellOnceData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<BlessSellOnceData>(RecvData);
            return rtnValue;
        }
    }

    public class BlessSellOnceData
    {
        public int code;
        /// <summary>
        /// Starts at 0 through CryptoIntVar's int conversion.
        /// </summary>
        public CryptoIntVar gold = 0;
        public List<BlessingItemData> items;
    }
}
#endregion

#region 一键保存
public class SendToBagHighsEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.saveAllHighToBag";

    public SendToBagHighsEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData()
    {
        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public SendToBagOnceEvent.ToBagOnceData Data
    {
        get
        {
            // Parsed with SendToBagOnceEvent's ToBagOnceData shape.
            SendToBagOnceEvent.ToBagOnceData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendToBagOnceEvent.ToBagOnceData>(RecvData);
            return rtnValue;
        }
    }
}
#endregion

#region 单次保存
public class SendToBagOnceEvent : NSSnsEvent
{
    // api名称（范例）
    private const string api_name = @"Blessing.saveToBag";

    public SendToBagOnceEvent() : base()
    {
    }

    public override void encode()
    {
        base.encode();

        addJsonData(API_NAME, api_name);
    }

    // 設置提交伺服器的data
    public void SetRequestData(List<string> guids)
    {
        // Builds the array the same way as selling: one items entry per GUID, in list order.
        foreach (var item in guids)
        {
            addJsonDataArray("items", item);
        }

        string sendString = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    // 收到響應的data
    public ToBagOnceData Data
    {
        get
        {
            ToBagOnceData rtnValue = null;
            rtnValue = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ToBagOnceData>(RecvData);
            return rtnValue;
        }
    }

    public class ToBagOnceData
    {
        /// <summary>
        /// Only a code and the items list come back.
        /// </summary>
        public int code;
        public List<BlessingItemData> items;
    }
}
#endregion
