/*
 * Scroll list row for one attacking member's war record. Init takes the row data and index from
 * ScrollItem, then fills a player block with order number, level, indexed name, job and one slot
 * per configured attack. Each slot shows the opponent's name, the stars earned and the star
 * multiplier. When the member made fewer attacks than there are slots, the extra slots show the
 * unused text. The row's total stars come from get_star.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;

namespace EWar
{
    public class EWarTeamAtkCard : ScrollItem
    {
        public UIPlayerRef uiPlayer;
        public UILabel txtStar;

        int mIdx = 0;
        EWarData.OneBaseBattleAtkData mData = null;

        [System.Serializable]
        public class UIAtkRef
        {
            public UILabel txtName;
            public UILabel txtMult;
            public List<GameObject> stars;

            /// <summary>
            /// All stars are hidden first, then those with index below dt.star are shown; e.g. 3
            /// star objects with dt.star 2 shows the first two. Shown stars are in color when
            /// is_best_star is above zero and gray otherwise.
            /// </summary>
            public void RefreshUI(EWarData.BattleDefBaseData dt)
            {
                HideStars();

                // null means this slot holds no attack.
                if (null == dt)
                {
                    txtName.text = Conf.LangMappingKeys.EWar_BattleUnused;
                    txtMult.text = string.Empty;
                    return;
                }

                txtName.text = string.Format("{0}. {1}", dt.opp.index, dt.opp.nickname);
                
                for (int i = 0; i < stars.Count; i++)
                {
                    if (i >= dt.star)
                    {
                        continue;
                    }

                    stars[i].SetActive(true);
                    UISprite starSpt = stars[i].GetComponent<UISprite>();
                    if (null != starSpt)
                    {
                        if (dt.is_best_star > 0)
                        {
                            starSpt.grayScale = 0f;
                        }
                        else
                        {
                            starSpt.grayScale = 1f;
                        }
                    }
                }

                // The multiplier shows only with at least one star; star_mult 2 gives "x2".
                if (dt.star > 0)
                {
                    txtMult.text = "x" + dt.star_mult;
                }
                else
                {
                    txtMult.text = string.Empty;
                }
            }

            private void HideStars()
            {
                foreach(GameObject star in stars)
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
            public List<UIAtkRef> atkOpps;

            public void RefreshUI(int idx, EWarData.OneBaseBattleAtkData dt)
            {
                // The order is one-based: index 0 shows "1.".
                txtOrder.text = string.Format("{0}.", idx + 1);
                txtLv.text = dt.buddy.level.ToString();
                txtName.text = string.Format("{0}. {1}", dt.buddy.index, dt.buddy.nickname);
                txtJob.text = CocUIUtility.ConvertJob(dt.buddy.role_grade);

                // The slot count comes from the inspector list; attacks beyond it are not shown,
                // and slots with no attack get null.
                for (int i = 0; i < atkOpps.Count; i++)
                {
                    if (dt.opps.Count > i)
                    {
                        atkOpps[i].RefreshUI(dt.opps[i]);
                    }
                    else
                    {
                        atkOpps[i].RefreshUI(null);
                    }
                }
            }
        }

        public override void Init(object dt, int idx)
        {
            base.Init(dt, idx);
            mIdx = idx;
            // mTgtData is set by base.Init; data of another type gives null, and RefreshUI then
            // does nothing.
            mData = mTgtData as EWarData.OneBaseBattleAtkData;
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
            txtStar.text = mData.get_star.ToString();
        }
    }
}
