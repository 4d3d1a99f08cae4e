/*
 * Request for the player's daily login reward state. encode sends only the API name, and
 * RecvReward parses the reply into code, day, server time, interval and achievement values.
 */
using UnityEngine;

public class DailyLoginRewardEvent : NSSnsEvent {

    private const string api_name = "event.getLoginReward";

    public DailyLoginRewardEvent() {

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
    /// Builds a new Rewards object on every access, so DailyGiftTest keeps the instance it reads
    /// and changes its day directly.
    /// </summary>
    public Rewards RecvReward {
        get {
            Rewards rwd = null;

            rwd = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<Rewards>(RecvData);

            return rwd;
        }
    }

    public class Rewards {
        //玩家本次登录是领取第几天的每日奖励，1-N
        //玩家距上次成功领取奖励是否已经过了奖励间隔天数
        //可以领取0,不可以为-1
        //服务器时间
        public int code;
        /// <summary>
        /// 玩家本次登录是领取第几天的每日奖励，1-N
        /// -1表示不可领取，可以作为判断标志，非该值都可以领奖
        /// 如果可领取，需要+1 领取后则进入下一天的数据
        /// </summary>
        public int day;
        /// <summary>
        /// 服务器时间
        /// </summary>
        public int time;

        /// <summary>
        /// 领取2次间的时间间隔
        /// 提醒玩家下次可以领取奖励的时间
        /// </summary>
        public int interval;

        /// <summary>
        /// 当前成就奖励访问值
        /// </summary>
        public int achieve;
    }
}
