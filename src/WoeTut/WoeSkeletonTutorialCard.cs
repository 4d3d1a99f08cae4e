/*
 * Base card that shows a single mission's description and progress and redraws itself when the
 * mission's observer reports a change. SetData moves the observer subscription from the old
 * mission to the new one. Clear and OnDestroy drop that subscription.
 */
using UnityEngine;

namespace WoeTut
{
    public class WoeSkeletonTutorialCard : MonoBehaviour, Gof.IWoeObserver
    {
        public UILabel txtDesc;
        protected WoeMissionData mData;

        public WoeMissionData Data
        {
            get
            {
                return mData;
            }
        }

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

        public void Clear()
        {
            if (null != mData)
            {
                mData.Observer.RemoveObserver(this);
            }
            mData = null;
        }

        public void SetData(WoeMissionData dt)
        {
            // Subscribes only when the mission changes, so calling SetData again with the same
            // data only redraws.
            if (dt != mData)
            {
                if (null != mData)
                {
                    mData.Observer.RemoveObserver(this);
                }
                mData = dt;
                mData.Observer.AddObserver(this);
            }
            RefreshUI();
        }

        public virtual void RefreshUI()
        {
            if (null == mData)
            {
                return;
            }

            this.gameObject.SetActive(true);
            string mDesc = Conf.LangMappingKeys.IN_Mission_Main;
            // A side mission is detected by comparing the config type string with the name of
            // TutorialType.Side. Any other type uses the main-mission format.
            if (WoeTut.TutorialType.Side.ToString() == mData.Conf.type)
            {
                mDesc = Conf.LangMappingKeys.IN_Mission_Side;
            }
            
            // The format receives, in order: the description, the current progress and the
            // completion value.
            txtDesc.text = string.Format(mDesc, mData.Conf.desc, mData.progress, mData.Conf.complete_val);
        }

        /// <summary>
        /// Opens the combined tutorial and achievement window on the tutorial tab.
        /// </summary>
        public virtual void OnClick()
        {
            Transform guiRoot = CocGameManager.instance.ShopUI.transform.parent;
            WoeTutorialAndAchievementUI demandUI = WoeTutorialAndAchievementUI.Open(guiRoot);
            demandUI.OpenTutorial();
        }

        public void OnDataChanged()
        {
            RefreshUI();
        }

    }
}
