/*
 * Request event for the achievement reward. encode sends only the API name, and RecvReward turns
 * the reply into a Rewards object holding a result code, resource data and items.
 */
using System.Collections.Generic;
using UnityEngine;
using Inv;

public class DailyAchieveEvent : NSSnsEvent {

    private const string api_name = "event.getAchieveReward";

    public DailyAchieveEvent() {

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
    /// Deserialized from RecvData again on every access.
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
        public ServerResData res;
        public List<Item> items;
    }
}
