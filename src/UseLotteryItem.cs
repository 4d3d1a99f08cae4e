using System;
using System.Collections;
using SgJson;

/// <summary>
/// Draws once with a lottery coin; the reply names the prize drawn, the coin as it is left and the next draw time.
/// </summary>
public class UseLotteryItem : NSSnsEvent
{
    private const string api_name = "lottery.useLotteryItem";

    public class LotteryData
    {
        public int code;

        /// <summary>
        /// The uid of the prize drawn.
        /// </summary>
        public int drop_item;

        public Inv.Item use_item;

        public int next_time;
    }

    private LotteryData mData;

    public UseLotteryItem()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetRequestData(string item_guid, int time)
    {
        addJsonData("item_guid", item_guid);
        addJsonData("time", time);
    }

    public LotteryData Data
    {
        get
        {
            if (mData == null)
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<LotteryData>(RecvData);
            return mData;
        }
    }
}
