/*
 * Full mission card that extends the skeleton card with name, icon, progress bar, rewards and the
 * intro and claim buttons. RefreshUI redraws all of these from the mission and its config.
 * Claiming checks the bag for free space before asking the tutorial manager to pick the mission.
 * Reward widgets are pooled and reused across refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

namespace WoeTut
{
    public class WoeTutorialCard : WoeSkeletonTutorialCard
    {
        public UILabel txtName;
        public UISprite iconBox;
        public UISprite sprIcon;
        public GameObject pfbReward;
        public UIFilledSprite progressBar;
        public UILabel txtProgress;
        public UIButton btnIntro;
        public UIButton btnClaim;

        List<GameObject> mRewardGos;

        void Start()
        {
        }

        void OnDestroy()
        {
            if (null != mData)
            {
                mData.Observer.RemoveObserver(this);
            }
        }

        /// <summary>
        /// The base call sets visibility and text first. The description text it writes is then
        /// replaced with the plain config description.
        /// </summary>
        public override void RefreshUI()
        {
            if (null == mData)
            {
                return;
            }
            base.RefreshUI();

            bool bCompleted = mData.IsCompleted;
            bool bShowIntroBtn = !bCompleted;
            // The intro button shows only for an unfinished mission whose config has a tutorial
            // value above zero.
            if (mData.Conf.tutorial <= 0)
            {
                bShowIntroBtn = false;
            }
            txtName.text = mData.Conf.name;
            txtDesc.text = mData.Conf.desc;

            // Both values are cast to int before the float division. For example, progress 3 of 10
            // fills the bar to 0.3.
            float progress = (int)mData.progress;
            progress /= (int)mData.Conf.complete_val;
            progressBar.fillAmount = progress;

            sprIcon.spriteName = mData.Conf.icon;
            WOEUtility.SetSpritePerfectScale(sprIcon, iconBox.transform.localScale);

            SetRewards();

            string fmt = "{0}/{1}";
            txtProgress.text = string.Format(fmt, mData.progress, mData.Conf.complete_val);

            btnIntro.gameObject.SetActive(bShowIntroBtn);
            btnClaim.gameObject.SetActive(bCompleted);
        }

        public void OnIntroClick()
        {
            if (null == mData)
            {
                return;
            }
            RecAchArrowRoot.StartIntros(mData.id);
            WoeTutorialAndAchievementUI.Close();
        }

        public void OnClaimClick()
        {
            if (null == mData || !mData.IsCompleted)
            {
                return;
            }
            ItemDataManager idm = UISingletonManager.Instance.Singleton<ItemDataManager>();
            // Claiming needs at least item_num empty bag cells. Otherwise a bag-full dialog
            // appears and its confirm handler does nothing.
            if (idm.EmptyCellNumber < mData.Conf.item_num)
            {
                DalteRen.instance.dialogUI.InitSimple(OnBagFullConfirm, LangMappingKeys.ITEM_BagFullHint);
                return;
            }
            WoeTutorialManager.Instance.PickMision(mData);
        }

        private void OnBagFullConfirm(bool bConfirm)
        {

        }

        /// <summary>
        /// Overridden as empty, so clicking this card does not reopen the window the way the base
        /// card would.
        /// </summary>
        public override void OnClick()
        {
        }

        private void SetRewards()
        {
            if (null == mRewardGos)
            {
                mRewardGos = new List<GameObject>();
            }
            pfbReward.gameObject.SetActive(false);
            List<string> rwds = mData.Conf.Rewards;
            // Rewards holds icon and amount pairs, so the reward count is half its length. Pooled
            // widgets beyond that count are hidden.
            int rewardCount = rwds.Count / 2;
            for (int i = rewardCount; i < mRewardGos.Count; ++i)
            {
                mRewardGos[i].SetActive(false);
            }
            rewardCount = 0;
            // Steps by two and stops before a trailing odd entry. For example, with two rewards
            // and three pooled widgets, the first two are reused and the third stays hidden.
            for (int i = 0; i < rwds.Count - 1; i += 2)
            {
                GameObject goReward = null;
                if (rewardCount < mRewardGos.Count)
                {
                    goReward = mRewardGos[rewardCount];
                }
                rewardCount++;
                if (null == goReward)
                {
                    // New widgets are cloned from the hidden template and added to the pool for
                    // later refreshes.
                    goReward = Instantiate(pfbReward);
                    goReward.transform.SetParent(pfbReward.transform.parent);
                    goReward.transform.localPosition = Vector3.zero;
                    goReward.transform.localScale = Vector3.one;
                    goReward.SetActive(true);
                    mRewardGos.Add(goReward);
                }
                goReward.SetActive(true);
                CocUIUtility.AutoSetSprite(goReward, "IconDiamond", rwds[i]);
                CocUIUtility.AutoSetLabel(goReward, "DiamondNum", rwds[i + 1]);
            }
        }
    }

}
