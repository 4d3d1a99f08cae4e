using System;
using System.Collections;
using SgJson;

/// <summary>
/// Gets the lottery machine's prizes for each coin, the server's time stamp of that table and when the next draw is allowed.
/// </summary>
public class RequestLotteryItems : NSSnsEvent
{
    private const string api_name = "lottery.getLotteryItems";

    public class LotteryData
    {
        public int code;

        /// <summary>
        /// Time stamp of the prize table, sent back with each draw.
        /// </summary>
        public int time;

        [ServerName("next_time")]
        public int nextTime;

        [ServerName("bronze_gifts")]
        public LotteryAssets.Gift[] bronzeGifts;

        [ServerName("sliver_gifts")]
        public LotteryAssets.Gift[] sliverGifts;

        [ServerName("gold_gifts")]
        public LotteryAssets.Gift[] goldGifts;
    }

    private LotteryData mData;

    public RequestLotteryItems()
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
