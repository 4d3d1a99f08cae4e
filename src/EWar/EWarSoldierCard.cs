/*
 * Card for one soldier type in a send list, showing its icon, remaining count and level stars. A
 * click offers one soldier to the owner's SentDlg callback, and the count goes down only if the
 * callback returns true; RestoreSoldier adds one back. At zero the icon and stars turn gray and
 * clicks do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EWar
{
    public class EWarSoldierCard : MonoBehaviour
    {
        public UISprite sprIcon;
        public UILabel txtCnt;
        public GameObject pfbStar;

        WOEObjectID mArmyId = WOEObjectID.AID_Archer;
        int mLevel = 0;
        int mCount = 0;
        SentDlg mDlg = null;
        List<GameObject> mLvStars = null;

        /// <summary>
        /// Returns whether the owner took the soldier; false leaves the card's count unchanged.
        /// </summary>
        public delegate bool SentDlg(WOEObjectID aid, int level, int cnt);

        public void Init(WOEObjectID aid, int level, int cnt, SentDlg dlg)
        {
            mArmyId = aid;
            mLevel = level;
            mCount = cnt;
            mDlg = dlg;
            RefreshUI();
        }

        public WOEObjectID SoldierID
        {
            get { return mArmyId; }
        }

        public void RestoreSoldier()
        {
            mCount++;
            RefreshUI();
        }

        /// <summary>
        /// Example: count 2 and an accepted click gives 1; another accepted click gives 0 and grays
        /// the card; the next click returns at once.
        /// </summary>
        void OnClick()
        {
            if (mCount <= 0)
            {
                return;
            }

            if (mDlg != null)
            {
                bool ret = mDlg(mArmyId, mLevel, 1);
                if (true == ret)
                {
                    mCount--;
                    RefreshUI();
                }
            }
        }

        void RefreshUI()
        {
            sprIcon.spriteName = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(mArmyId).name;
            txtCnt.text = string.Format(Conf.LangMappingKeys.SENDSOLDIER_02, mCount);
            RefreshLevel();
            SetGrayScale();
        }

        void RefreshLevel()
        {
            // The star list is created once and then reused, passed with the star prefab and level
            // to SoldierCard_Train.
            if (null == mLvStars)
            {
                mLvStars = new List<GameObject>();
            }

            SoldierCard_Train.SetSoldierStars(pfbStar, mLvStars, mLevel);
        }

        /// <summary>
        /// The stars copy the icon's gray value: 0 while soldiers remain, 1 when none do.
        /// </summary>
        void SetGrayScale()
        {
            if (mCount > 0)
            {
                sprIcon.grayScale = 0f;             
            }
            else
            {
                sprIcon.grayScale = 1f;
            }

            SoldierCard_Train.SetStarsGrayScale(mLvStars, sprIcon.grayScale);
        }
    }
}
