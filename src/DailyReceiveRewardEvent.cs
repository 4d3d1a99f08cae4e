/*
 * Request to claim the current login reward. The reply is parsed into a result code, gold, oil and
 * gem amounts and any items, and DailyGiftTest advances its day only when code is 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Inv;

public class DailyReceiveRewardEvent : NSSnsEvent {

    private const string api_name = "event.receiveLoginRewardV2";

    public DailyReceiveRewardEvent() {

    }

    public override void encode() {
        base.encode();
        addJsonData("api_name", api_name);
        //无其他参数
    }

    public override void decode() {
        base.decode();
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public Rewards RecvReward {
        get {
            Rewards rwd = null;

            rwd = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<Rewards>(RecvData);

            return rwd;
        }
    }

    public class Rewards {
        public int code;
        public int gold;
        public int oil;
        public int gem;
        public List<Item> items;
    }
}
