/*
 * Reward reveal for a flag reward, built on AFortune. Open creates it and at once sends a badge
 * reward request for the reward's index, while setting up the prize display from the reward list.
 * The reply either shows an error, or sets the target item from the returned reward id and stores
 * the event for the caller.
 */
using UnityEngine;
using System;

namespace EWar
{
    public class EWarUIGetRewards : AFortune
    {
        Action<EWarSendBadgeRewardEvent>        mSnsDlg = null;
        EWarSendBadgeRewardEvent                mData = null;

        public static void Open(Transform tRoot, float z, EWarData.FlagRewards dt, Action<EWarSendBadgeRewardEvent> dlg)
        {                        
            EWarUIGetRewards pfb = PrefabAssets.Instance.ewarPfbs.pfbGetRewards;
            EWarUIGetRewards obj = Instantiate<EWarUIGetRewards>(pfb);
            obj.transform.SetParent(tRoot);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.LoadEWarRewards(dt, dlg);
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {            
            // While the base status is Finished and a callback was given, each frame passes the
            // stored reply to the callback before the base update runs.
            if (mStatus == FStatus.Finished && null != mSnsDlg)
            {
                mSnsDlg(mData);
            }

            base.Update();
        }

        void LoadEWarRewards(EWarData.FlagRewards dt, Action<EWarSendBadgeRewardEvent> dlg)
        {
            mSnsDlg = dlg;
            
            SnsGameManager.instance.BindAllSendData();
            EWarSendBadgeRewardEvent evt = new EWarSendBadgeRewardEvent();
            // The request carries only the reward's index; the prizes shown come from dt.rewards.
            evt.SetIndex(dt.index);
            evt.SetSnsDlg(OnSnsRewardsReceived);   
            NSSnsProxy.Instance.addToSendQueue(evt);
            
            InitPrizes(dt.rewards);
        }

        void OnSnsRewardsReceived(NSSnsEvent evt)
        {
            EWarSendBadgeRewardEvent re = evt as EWarSendBadgeRewardEvent;
            // A nonzero code shows the error popup and leaves both the target item and mData
            // unset.
            if (0 != (int)re.code)
            {
                DalteRen.instance.PopupUnkowError((int)re.code);
                return;
            }

            SetTargetItem(re.Data.reward_id);            
            mData = re;            
        }
    }
}
