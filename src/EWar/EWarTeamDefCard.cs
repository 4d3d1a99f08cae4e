/*
 * Scroll list row for one defending member's war record. Init takes the row data and index, then
 * fills order, level, indexed name and job, and passes the same record to a defense block. That
 * block shows the defense rate as a percent, the win result text, successful defenses over total
 * defenses, the attacker's name, and as many star objects as dt.star.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarTeamDefCard : ScrollItem
    {
        public UIPlayerRef uiPlayer;

        int mIdx = 0;
        EWarData.OneBaseBattleDefData mData = null;

        [System.Serializable]
        public class UIDefRef
        {
            public UILabel txtName;
            public UILabel txtJob;
            public List<GameObject> stars;
            public UILabel txtRate;
            public UILabel txtResult;
            public UILabel txtCnt;

            public UIDefRef() 
            {
                // Starts with an empty star list, so HideStars and the star loop always have a
                // list to walk.
                this.stars = new List<GameObject>();
            }

            public void RefreshUI(EWarData.OneBaseBattleDefData dt)
            {
                HideStars();

                // Example: rate 75, succeed_def 3 and all_def 4 give "75%" and "3/4".
                txtRate.text = string.Format("{0}%", dt.rate);
                txtResult.text = Conf.LangMappingKeys.IET_DEFENSERESULTWIN;
                txtCnt.text = string.Format("{0}/{1}", dt.succeed_def, dt.all_def);

                if (null == dt)
                {
                    txtName.text = "not used!";
                    return;
                }
                // With no opponent the name is blank and every star stays hidden.
                if (null == dt.opp)
                {
                    txtName.text = string.Empty;
                    return;
                }
                txtName.text = string.Format("{0}. {1}", dt.opp.index, dt.opp.nickname);                

                // Stars with index below dt.star are shown; dt.star 1 shows only the first.
                for(int i = 0; i < stars.Count; i++)
                {
                    if (i >= dt.star)
                    {
                        continue;
                    }

                    stars[i].SetActive(true);
                }
            }

            private void HideStars()
            {
                foreach (GameObject star in stars)
                {
                    star.SetActive(false);
                }
            }
        }

        [System.Serializable]
        public class UIPlayerRef
        {
            public UILabel txtOrder;
            public UILabel txtLv;
            public UILabel txtName;
            public UILabel txtJob;
            public UIDefRef defOpp;

            public void RefreshUI(int idx, EWarData.OneBaseBattleDefData dt)
            {
                // The order is one-based: index 0 shows "1.".
                txtOrder.text = string.Format("{0}.", idx + 1);
                txtLv.text = dt.buddy.level.ToString();
                txtName.text = string.Format("{0}. {1}", dt.buddy.index, dt.buddy.nickname);
                txtJob.text = CocUIUtility.ConvertJob(dt.buddy.role_grade);
                defOpp.RefreshUI(dt);
            }
        }

        public override void Init(object dt, int idx)
        {
            base.Init(dt, idx);
            mIdx = idx;
            // mTgtData is set by base.Init; data of another type gives null, and RefreshUI then
            // skips.
            mData = mTgtData as EWarData.OneBaseBattleDefData;
            RefreshUI();
        }

        public void OnReplayClick()
        {
        }

        public void RefreshUI()
        {
            if (null == mData)
            {
                return;
            }

            uiPlayer.RefreshUI(mIdx, mData);
        }
    }
}
