/*
 * List view of one union's team records, used for both the my-team and opposing-team pages. Init
 * stores the statistics data and page, hooks up the two sub-tabs and makes sure the first sub-tab
 * is checked. Sub-tab 0 lists attack cards and any other lists defense cards. Each refresh passes
 * the matching list from my union or the opposing union, with the matching card prefab, to the
 * infinite scroll view, then asks the grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarTeamView : MonoBehaviour
    {
        public EWarTeamAtkCard pfbLogAtkCard;
        public EWarTeamDefCard pfbLogDefCard;
        public InfiniteScrollView scrollView;
        public List<UICheckbox> ckTabs;

        EWarData.BattleResultDetailData mData = null;
        int mCkIdx = 0;
        UIGrid mCardGrid = null;

        EWarStatistics.TabPage mPage = EWarStatistics.TabPage.Warmyteam;
        
        public void Init(EWarData.BattleResultDetailData dt, EWarStatistics.TabPage page)
        {
            this.gameObject.SetActive(true);
            mData = dt;
            mPage = page;
            AttachTabDlgs();
            InitAllCards();

            // An already checked first tab is refreshed directly; otherwise checking it calls
            // OnCheckStateChanged, which stores index 0 and refreshes.
            if (ckTabs[0].isChecked)
            {
                RefreshUI();
            }
            else
            {
                ckTabs[0].isChecked = true;
            }

            if (null == mCardGrid)
            {
                // The grid is the one on the attack card prefab's parent.
                mCardGrid = pfbLogAtkCard.transform.parent.GetComponent<UIGrid>();
            }
        }

        public void RefreshUI()
        {
            if (null == mData)
            {
                return;
            }

            if (mPage == EWarStatistics.TabPage.Warmyteam)
            {
                if (mCkIdx == 0)
                {
                    InitAtkCards(mData.my_union);
                }
                else
                {
                    InitDefCards(mData.my_union_def);
                }
            }
            else
            {
                if (mCkIdx == 0)
                {
                    InitAtkCards(mData.opp_union);
                }
                else
                {
                    InitDefCards(mData.opp_union_def);
                }
            }

            if (null != mCardGrid)
            {
                mCardGrid.repositionNow = true;
            }
        }

        /// <summary>
        /// Plain assignment replaces any earlier handler, so repeated Init calls leave one handler
        /// on each checkbox.
        /// </summary>
        void AttachTabDlgs()
        {
            foreach (UICheckbox ck in ckTabs)
            {
                ck.onStateChange = OnCheckStateChanged;
            }
        }

        void OnCheckStateChanged(bool bChecked)
        {
            if (false == bChecked)
            {
                return;
            }
            // This is the index in ckTabs: 0 picks attacks, anything else picks defenses.
            mCkIdx = ckTabs.IndexOf(UICheckbox.current);
            RefreshUI();
        }

        void InitAllCards()
        {
        }

        void HideAllCards()
        {
        }

        void InitAtkCards(List<EWarData.OneBaseBattleAtkData> srcArr)
        {
            scrollView.InitData(srcArr, pfbLogAtkCard);
        }

        void InitDefCards(List<EWarData.OneBaseBattleDefData> srcArr)
        {
            scrollView.InitData(srcArr, pfbLogDefCard);
        }

        void HideCards<T>(List<T> srcArr) where T : MonoBehaviour
        {
            foreach(T card in srcArr)
            {
                card.gameObject.SetActive(false);
            }
        }

        void Update()
        {

        }
    }
}
