/*
 * Builds and maintains the achievement card list in a scrolling grid. The first
 * SetAchievementCards call only creates the list and arms Update, which builds the cards on the
 * next frame and then disables the component. Later calls reorder the existing cards so that those
 * showing a reward come first, then refresh them. The first three cards are created at once and
 * the rest are handed to DeferredCardsCreator, whose process is kept so OnDestroy can stop it.
 */
using Conf;
using Gof;
using UnityEngine;
using System.Collections.Generic;

namespace WoeTut
{
    public class WoeAchievementUI : MonoBehaviour
    {
        /// <summary>
        /// Update acts only on Init. Reaching Done also disables the component.
        /// </summary>
        private enum AckSk
        {
            None,
            Check,
            Init,
            Done
        }

        public AchievementCardUI pfbCard;
        private DeferredCardsCreator.IProcess mDCCProcessCard;
        private List<InboxCardUI> mCards;

        private AckSk mState;

        void OnDestroy()
        {
            if (null != mDCCProcessCard)
            {
                // Stops deferred card creation so it does not keep adding cards after this UI is
                // gone.
                mDCCProcessCard.Stop();
                mDCCProcessCard = null;
            }
        }

        public void SetAchievementCards()
        {
            if (null != mCards)
            {
                SortCards();
                RefreshCards();
                return;
            }
            mCards = new List<InboxCardUI>();
            // Re-enables the component so Update runs once more and performs the build.
            enabled = true;
            mState = AckSk.Init;
        }

        void Start()
        {

        }

        void Update()
        {
            switch (mState)
            {
                case AckSk.Init:
                    {
                        InitAchievements();
                        enabled = false;
                        mState = AckSk.Done;
                    }
                    break ;
                default:
                    break ;
            }
        }


        /// <summary>
        /// Two passes over the list: reward-ready cards take the lowest sibling indexes in list
        /// order, then all others follow. For example, cards A (no reward), B (reward) and C (no
        /// reward) end up as B, A, C. Cards with null data keep their index.
        /// </summary>
        private void SortCards()
        {
            if (null == mCards)
            {
                return;
            }
            int sibling = 0;
            for (int i = 0; i < mCards.Count; ++i)
            {
                WOEAchievementData ad = (mCards[i] as AchievementCardUI).Data;
                if (null == ad)
                {
                    continue;
                }
                if (ad.ShowReward)
                {
                    mCards[i].transform.SetSiblingIndex(sibling);
                    sibling++;
                }
            }

            for (int i = 0; i < mCards.Count; ++i)
            {
                WOEAchievementData ad = (mCards[i] as AchievementCardUI).Data;
                if (null == ad)
                {
                    continue;
                }
                if (ad.ShowReward)
                {
                    continue;
                }
                mCards[i].transform.SetSiblingIndex(sibling);
                sibling++;
            }
            Transform t = pfbCard.transform.parent;
            UIGrid g = t.GetComponent<UIGrid>();
            // Turning sorting off makes the grid lay out by the sibling order just set rather than
            // re-sorting the cards.
            g.sorted = false;
            g.repositionNow = true;
        }

        private void InitAchievements()
        {
            List<Conf.AchievementConf> list = BaseConf<AchievementConfManager>.Instance.cnf_achievement_cnfs;
            UIDraggablePanel dragP = GetComponent<UIDraggablePanel>();
            Transform pfbT = pfbCard.transform.parent;
            UIGrid gd = pfbT.GetComponent<UIGrid>();

            // Cards for the first three configs (indexes 0 to 2) are built here. At index 3 the
            // whole config list is passed to the deferred creator and the loop stops. With three
            // or fewer configs, no deferred process starts.
            for (int i = 0; i != list.Count; i++)
            {
                AchievementConf a = list[i];
                if (i < 3)
                {
                    AchievementCardUI card = CocUIUtility.CreateInstance<AchievementCardUI>(pfbCard, pfbT);
                    card.gameObject.name = card.Init(null, a) + i.ToString() + "_" + pfbCard.name;
                    card.gameObject.SetActive(true);
                    mCards.Add(card);
                }
                else
                {
                    mDCCProcessCard = DeferredCardsCreator.sInstance
                        .SetAchievementCards(null, list, gd, pfbT, pfbCard, dragP, mCards);
                    break;
                }
            }

            // Sorts only for this first layout, then turns sorting off so that later reordering by
            // SortCards is kept.
            gd.sorted = true;
            gd.Reposition();
            gd.sorted = false;
            dragP.ResetPosition();
        }

        private void RefreshCards()
        {
            if (null == mCards)
            {
                return;
            }
            for (int i = 0; i < mCards.Count; ++i)
            {
                (mCards[i] as AchievementCardUI).Refresh(false);
            }
        }


    }
}
