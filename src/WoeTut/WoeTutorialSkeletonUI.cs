/*
 * Unity panel that shows the active missions as cards cloned from a template card, with a hint bar
 * and a slide-out arrow. Open keeps one cached instance per panel type and binds data through
 * SetData. SetData subscribes the panel to the general Observer, and to per-mission changes only
 * when a hint bar exists. Each general change rebuilds the cards; a completed mission also slides
 * a hidden panel back out and shows the hint. Update hides the hint after hintDuration. When auto
 * hint is on, because the town level is at or below the config limit, Update also shows the hint
 * again every mWaitingDuration seconds.
 */
using System;
using System.Collections.Generic;
using Conf;
using UnityEngine;

namespace WoeTut
{
    public class WoeTutorialSkeletonUI : MonoBehaviour, Gof.IWoeObserver, IMissionDataObserver
    {
        /// <summary>
        /// Gameplay config keys read in Start.
        /// </summary>
        public const string cMaxTownLevelForTutorial = "MaxTownLevelForTutorial";
        public const string cAutoHintDuration = "AutoHintDuration";
        public const string cSkeletonName = "WoeTutorialSkeletonUI";

        public WoeSkeletonTutorialCard pfbCard;
        public TweenPosition moveArrow;

        public bool is_left_hide = false;

        public UISprite sprLeftArrow;
        public UISprite sprRightArrow;
        public GameObject goHintBar;

        public float hintDuration;

        /// <summary>
        /// Zero or less means no limit on the number of cards shown.
        /// </summary>
        public int maxMission = -1;
        /// <summary>
        /// Seconds between automatic hints. It keeps this default unless Start reads the config
        /// value.
        /// </summary>
        private float mWaitingDuration = 1;

        bool mAutoHint;
        float mHintElapseTime;
        /// <summary>
        /// Slide state of the panel. Hide stops the hint from showing.
        /// </summary>
        HandSk mHdState = HandSk.Show;

        WoeTutorialData mData;
        List<WoeSkeletonTutorialCard> mCards;
        float mShowElapseTime;

        enum HandSk
        {
            Show,
            Hide,
        }

        public WoeTutorialSkeletonUI(){}

        /// <summary>
        /// Static registry of open panels, shared by all subclasses; entries are removed in
        /// OnDestroy.
        /// </summary>
        private static List<WoeTutorialSkeletonUI> sCachedInsts = null;
        /// <summary>
        /// Null data is ignored. A panel missing from the cache is loaded from Resources by resName
        /// and placed under tRoot at zero position and unit scale. Each call then activates the
        /// panel and rebinds its data.
        /// </summary>
        public static void Open<T>(WoeTutorialData dt, string resName, Transform tRoot) where T : WoeTutorialSkeletonUI
        {
            if (dt == null) return;

            if (sCachedInsts == null)
                sCachedInsts = new List<WoeTutorialSkeletonUI>();

            WoeTutorialSkeletonUI inst = Instance<T>();
            if (null == inst)
            {
                T t = Resources.Load<T>(resName);
                inst = GameObject.Instantiate(t) as WoeTutorialSkeletonUI;
                inst.transform.SetParent(tRoot);
                inst.transform.localPosition = Vector3.zero;
                inst.transform.localScale = Vector3.one;
                sCachedInsts.Add(inst);
            }
            inst.gameObject.SetActive(true);
            inst.SetData(dt);
        }

        /// <summary>
        /// Returns the first cached panel that is a T, so a subclass instance also matches a base
        /// T.
        /// </summary>
        protected static WoeTutorialSkeletonUI Instance<T>()
        {
            if (sCachedInsts == null) return null;

            for (int i = 0; i < sCachedInsts.Count; i++)
            {
                if (sCachedInsts[i] is T)
                    return sCachedInsts[i];
            }
            return null;

        }

        /// <summary>
        /// Auto hint turns on only at or below the town level limit, and the config returns whole
        /// seconds. RefreshHint reads mData here, which Open has already set through SetData.
        /// </summary>
        void Start()
        {
            mAutoHint = false;
            int townLimit = BaseConf<GameplayConfManager>.Instance.GetConfField(cMaxTownLevelForTutorial);
            int curHallLv = PlayerManager.instance.Player.GetTownCenterLevel();
            if (curHallLv <= townLimit)
            {
                mAutoHint = true;
                mWaitingDuration = BaseConf<GameplayConfManager>.Instance.GetConfField(cAutoHintDuration);
            }
            if (null != goHintBar) goHintBar.SetActive(false);
            RefreshHint();
        }

        void OnDestroy()
        {
            if (mData != null)
            {
                mData.RemoveMissionDataObserver(this);
                mData.Observer.RemoveObserver(this);
            }
            if(sCachedInsts != null)
                sCachedInsts.Remove(this);
        }

        /// <summary>
        /// While the hint is visible, time accumulates until it reaches hintDuration and the hint
        /// hides. The auto-hint timer then re-shows the hint on each interval; for example, with an
        /// interval of 5 it re-shows about every 5 seconds.
        /// </summary>
        protected virtual void Update()
        {
            if (null != goHintBar && goHintBar.activeSelf)
            {
                mShowElapseTime += Time.deltaTime;
                if (mShowElapseTime >= hintDuration)
                {
                    mShowElapseTime = 0;
                    OnHideHint();
                }
            }

            if (!mAutoHint)
                return;

            mHintElapseTime += Time.deltaTime;
            if (mHintElapseTime < mWaitingDuration)
                return;

            mHintElapseTime = 0;
            RefreshHint();
        }

        /// <summary>
        /// Subscriptions move only when the data object changes, but the cards are rebuilt on every
        /// call.
        /// </summary>
        public void SetData(WoeTutorialData dt)
        {
            if (dt != mData)
            {
                if (mData != null)
                {
                    mData.Observer.RemoveObserver(this);
                    mData.RemoveMissionDataObserver(this);
                }
                mData = dt;
                mData.Observer.AddObserver(this);
                if(null != goHintBar)
                    mData.AddMissionDataObserver(this);
            }
            RefreshUI();
        }

        /// <summary>
        /// Virtual so that subclasses can show a different mission list.
        /// </summary>
        protected virtual List<WoeMissionData> ActivityMissions
        {
            get
            {
                return mData.ActiveMissions;
            }
        }

        /// <summary>
        /// Clears every card, caps the count at maxMission and hides cards past that count. Cached
        /// cards are then reused in order, with new ones cloned from the template only when needed.
        /// For example, with 5 missions, maxMission 3 and 4 cached cards, card index 3 is hidden
        /// and cards 0 to 2 are reused.
        /// </summary>
        void RefreshUI()
        {
            if (mData == null) return;

            ClearCardsData();
            List<WoeMissionData> srcLst = ActivityMissions;
            List<WoeSkeletonTutorialCard> cards = CachedCards;

            int num = srcLst.Count;
            if (maxMission > 0 && num > maxMission)
                num = maxMission;

            if (cards.Count > num)
            {
                HideAllCards(num);
            }

            pfbCard.gameObject.SetActive(false);
            for (int i = 0; i < num; i++)
            {
                WoeSkeletonTutorialCard item = null;
                if (i < cards.Count)
                    item = cards[i];
                if (null == item)
                {
                    item = GameObject.Instantiate(pfbCard) as WoeSkeletonTutorialCard;
                    item.transform.SetParent(pfbCard.transform.parent);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    cards.Add(item);
                }
                item.SetData(srcLst[i]);
                // Sibling order follows the sorted mission order, so the grid lays the cards out
                // in that sequence.
                item.transform.SetSiblingIndex(i);
            }
            RearrangeCards();
        }

        public void OnDataChanged()
        {
            RefreshUI();
        }

        public void OnCloseClick()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The direction is chosen by whether the arrow has moved past half of the tween's target
        /// x. Past half means the panel slides away; otherwise it slides back. The arrow sprites
        /// are swapped to match, and hiding also closes the hint.
        /// </summary>
        public void OnMoveArrowClick()
        {
            if (null == moveArrow) return;

            moveArrow.enabled = true;
            bool showLeftArrow = false;

            if (moveArrow.transform.localPosition.x > (moveArrow.to.x/2) )
            {
                mHdState = HandSk.Hide;
                moveArrow.Play(is_left_hide);
            }
            else
            {
                mHdState = HandSk.Show;
                showLeftArrow = true;
                moveArrow.Play(!is_left_hide);
            }

            if(null != sprLeftArrow ) sprLeftArrow.gameObject.SetActive(showLeftArrow);
            if (null != sprRightArrow) sprRightArrow.gameObject.SetActive(!showLeftArrow);

            if (HandSk.Hide == mHdState) OnHideHint();
        }

        public void OnShowDetailClick()
        {
            Transform root = CocGameManager.instance.ShopUI.transform.parent;
            WoeTutorialAndAchievementUI ui = WoeTutorialAndAchievementUI.Open(root);
            ui.OpenTutorial();
        }

        /// <summary>
        /// Expects the template's parent to hold the grid and its grandparent the draggable panel;
        /// a missing component is skipped.
        /// </summary>
        void RearrangeCards()
        {
            UIGrid grid = pfbCard.transform.parent.GetComponent<UIGrid>();
            if (null != grid)
            {
                grid.repositionNow = true;
            }
            UIDraggablePanel panel = pfbCard.transform.parent.parent.GetComponent<UIDraggablePanel>();
            if (null != panel)
            {
                panel.ResetPosition();
            }
        }

        void ClearCardsData()
        {
            List<WoeSkeletonTutorialCard> cards = CachedCards;
            for (int i = 0; i < cards.Count; i++)
            {
                cards[i].Clear();
            }
        }

        void HideAllCards(int start)
        {
            for (int i = start; i < CachedCards.Count; i++)
            {
                CachedCards[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the hint only when a hint bar exists, there is at least one active mission and the
        /// panel is not slid away.
        /// </summary>
        void RefreshHint()
        {
            if (null == goHintBar) return;
            if (mData.ActiveMissions.Count <= 0) return;
            if (mHdState == HandSk.Hide) return;

            goHintBar.SetActive(true);
        }

        void OnHideHint()
        {
            if (null == goHintBar) return;
            goHintBar.SetActive(false);
        }

        /// <summary>
        /// Only completions matter here. A slid-away panel is toggled back out before the cards and
        /// hint are refreshed.
        /// </summary>
        public void OnMissionDataChanged(WoeMissionData dt)
        {
            if (dt.IsCompleted)
            {
                if (mHdState == HandSk.Hide)
                {
                    OnMoveArrowClick();
                }
                RefreshUI();
                RefreshHint();
            }
        }

        /// <summary>
        /// Removes cards whose objects were destroyed, which Unity's == reports as null. The loop
        /// runs backward so removal does not skip entries.
        /// </summary>
        List<WoeSkeletonTutorialCard> CachedCards
        {
            get
            {
                if (mCards == null) mCards = new List<WoeSkeletonTutorialCard>();
                
                for (int i = mCards.Count - 1; i >= 0; i--)
                {
                    if (null == mCards[i]) mCards.Remove(mCards[i]);
                }
                return mCards;

            }
        }
    }
}
