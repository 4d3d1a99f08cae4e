/*
 * Defines three request events for blessing data. Each encode adds its api_name to the request
 * JSON. Each Data property turns the received JSON into a nested data class through SgJson. The
 * data classes hold the bag contents and capacity, the highest quality the bag can hold, and the
 * blessing state with its lottery bag, currencies and counters. Data parses again on every read
 * and returns a new object each time.
 */
using System.Collections.Generic;
using Conf;


/// <summary>
/// 获取祝福道具背包
/// </summary>
public class GetBlessBagEvent : NSSnsEvent
{
    /// <summary>
    /// Written into the request by encode, after the base fields.
    /// </summary>
    const string api_name = "Blessing.getBag";

    public class BlessBagData
    {
        public int code;
        public List<BlessingItemData> player_bag;
        //已装备的放在这些数组里
        public List<BlessingItemData> equip;

        public List<BlessingItemData> army;
        public List<BlessingItemData> build;
        //背包容量
        public int bag_size;
    };


    public override void encode()
    {
        base.encode();

        addJsonData("api_name", api_name);
    }

    /// <summary>
    /// Encodes SendData to JSON and discards the string; it adds no fields to the request.
    /// </summary>
    public void SetRequestData()
    {
        string sstring = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }


    public BlessBagData Data
    {
        get
        {
            BlessBagData data = null;
            // Returns the parsed reply, or whatever the reflector yields when RecvData does not
            // fit.
            data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<BlessBagData>(RecvData);
            return data;
        }
    }
};


public class GetBlessMaxQualityEvent : NSSnsEvent
{
    const string api_name = "Blessing.getMaxQuality";

    /// <summary>
    /// 最大背包能装的品质
    /// </summary>
    public class GetMaxQualityData
    {
        public int code;
        public int max_quality;
    };


    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public void SetRequestData()
    {
        string sstring = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public GetMaxQualityData Data
    {
        get
        {
            GetMaxQualityData data = null;
            data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<GetMaxQualityData>(RecvData);
            return data;
        }
    }
};


/// <summary>
/// Inside this class the short name BlessingData means the nested reply class, not
/// Conf.BlessingData.
/// </summary>
public class GetBlessingDataEvent : NSSnsEvent
{
    const string api_name = "Blessing.getBlessingData";

    /// <summary>
    /// 装备祝福背包的数据
    /// </summary>
    public class BlessingData
    {
        public int code;
        public List<string> open_blessing;
        public List<BlessingItemData> lottery_bag;
        public int lottery_bag_size;
        /// <summary>
        /// Currency amounts are held as CryptoIntVar, like item levels.
        /// </summary>
        public CryptoIntVar gem = 0;
        public CryptoIntVar gold = 0;
        public int bag_free_place;
        public int vip_times;
    };


    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public void SetRequestData()
    {
        string sstring = NSSnsProxy.Instance.jsonEncode(SendData);
    }

    public override void decode()
    {
        base.decode();
    }

    public BlessingData Data
    {
        get
        {
            BlessingData data = null;
            data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<BlessingData>(RecvData);
            return data;
        }
    }
};
