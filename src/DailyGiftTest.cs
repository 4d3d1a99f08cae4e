/*
 * Drives the daily login gift UI from server events. It registers an SNS listener, queues login
 * and daily reward requests, and keeps reward day state in step with the replies. A login reward
 * reply is stored and used to work out which day can be claimed now and which comes next. A
 * successful claim advances the stored day, wrapping back to 1 after the last configured day.
 */
using UnityEngine;
using System;

public class DailyGiftTest : MonoBehaviour {

    public DailyGiftsUI giftsUI;

    private int rewardDay;
    private int nextRewardDay;
    private DailyLoginRewardEvent.Rewards dailyRewards;


    void Start() {
        // The UI is first built with no server data and is rebuilt when the login reward reply
        // arrives.
        giftsUI.InitGiftDatas(null);

        NSSnsProxy.SnsReceived myPeerConnectionWasOpen = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(myPeerConnectionWasOpen);
    }

    void Update() {

    }

    void OnDestroy() {
        if (NSSnsProxy.IsCreated) {
            NSSnsProxy.Instance.removeListener(this);
        }
    }

    void OnDailyGift() {
        DailyLoginRewardEvent req = null;

        req = new DailyLoginRewardEvent();
        NSSnsProxy.Instance.addToSendQueue(req);
    }

    void OnLogin() {
        DTLoginEvent loginEvent = new DTLoginEvent();
        loginEvent.setData(SystemInfo.deviceUniqueIdentifier, ServerConfig.IntSiteID);
        NSSnsProxy.Instance.addToSendQueue(loginEvent);
    }

    public bool snsReceived(object evt) {
        DailyLoginRewardEvent dailyRewardEvt = null;
        DailyReceiveRewardEvent recvDailyReward = null;
        DailyReceiveRewardEvent.Rewards rewards = null;

        // Login replies are accepted but need no handling here.
        if (evt is DTLoginEvent) {

        } else if (evt is DailyLoginRewardEvent) {
            dailyRewards = ((DailyLoginRewardEvent)evt).RecvReward;
            countRewardDay(dailyRewards);
            giftsUI.InitGiftDatas(dailyRewards);
        } else if (evt is DailyReceiveRewardEvent) {
            recvDailyReward = evt as DailyReceiveRewardEvent;
            rewards = recvDailyReward.RecvReward;
            // Code 0 is a successful claim. dailyRewards must already hold a login reward reply,
            // because the day is advanced on that object. A day of 0 or less becomes 1, and with 7
            // configured days, day 7 wraps to 1.
            if (rewards.code == 0) {
                rewardDay = -1;
                if (dailyRewards.day <= 0) {
                    dailyRewards.day = 1;
                } else {
                    dailyRewards.day++;
                    if (dailyRewards.day > DailyAssets.Instance.dailyCfgs.Count) {
                        dailyRewards.day = 1;
                    }
                }
            }
        }

        // Returns true for every event.
        return true;
    }

    /// <summary>
    /// 根据返回信息结算登陆奖励时间
    /// </summary>
    /// <param name="reward"></param>
    private void countRewardDay(DailyLoginRewardEvent.Rewards reward) {
        int lastLogTime = 0;
        int today = 0;
        int now = 0;

        DailyAssets config = null;

        config = DailyAssets.Instance;

        if (null != DalteRen.instance) {
            now = (int)DalteRen.instance.GetServerTime();
        } else {
            now = DailyGiftsUI.LocalTime;
        }

        // Both times are reduced to whole days by integer division by 86400 seconds. For example,
        // a last time of 172800 and a now of 259300 give days 2 and 3, so a reward is claimable.
        lastLogTime = reward.time / 86400;
        today = now / 86400;

        if ((today - lastLogTime) > 0) {
            if (reward.day < 0) {
                reward.day = 0;
            }
            // A negative day is clamped first, so the first claim is day 1. With 7 configured days
            // and reward.day 6, this gives day 7 and a next day of 8, which wraps to 1 below.
            rewardDay = reward.day + 1;
            if (rewardDay > config.dailyCfgs.Count) {
                rewardDay = 1;
            }
            nextRewardDay = rewardDay + 1;
        } else {
            // -1 marks that nothing can be claimed yet; the next day is the stored day plus one.
            rewardDay = -1;
            nextRewardDay = reward.day + 1;
        }
        if (nextRewardDay > config.dailyCfgs.Count) {
            nextRewardDay = 1;
        }
    }
}
