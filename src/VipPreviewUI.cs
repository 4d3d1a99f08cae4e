/*
 * Popup that lists one privilege card per configured VIP level in a draggable panel, with a
 * progress bar toward the next level. Open instantiates the popup once and builds the cards. Every
 * call then stores the cost and schedules a refresh. Update performs that refresh, filling the bar
 * and jumping the panel to the current level's card. The previous and next clicks animate the
 * panel's drag position along mCurve toward a neighbouring card's position.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using Conf;

public class VipPreviewUI : MonoBehaviour
{
    [Serializable]
    public class UIVipBar
    {
        public UILabel txtVipVal;
        public UILabel txtVipPro;
        public UISlider sliderVip;

        /// <summary>
        /// Derives the level from cost, then takes the next level's config for its threshold.
        /// </summary>
        public void RefreshUI(int curCost)
        {
            int curLv = 0;
            float prePercent = 0;
            curLv = Conf.BaseConf<Conf.VipConfManager>.Instance.GetVipLevel(curCost);
            Conf.VipConf next = Conf.BaseConf<Conf.VipConfManager>.Instance.GetNextVipByLevel(curLv);

            // This is the share of the next level's full threshold, not progress within the
            // current level: cost 300 toward a 500 threshold gives 0.6.
            prePercent = (float)curCost / next.cost;
            txtVipVal.text = string.Format(Conf.LangMappingKeys.VIP_Name, curLv);
            sliderVip.sliderValue = prePercent;
            txtVipPro.text = string.Format(Conf.LangMappingKeys.VIP_NextRatio, curCost, next.cost);
        }
    }

    public UIGrid RootPrevileges;
    public PrivilegeCard prefabCard;
    public UIVipBar vipBar;

    /// <summary>
    /// Moving advances the drag animation in Update; Done leaves the panel alone.
    /// </summary>
    enum PreviewSk
    {
        None,
        Moving,
        Done,
    }

    PreviewSk mStatus;
    public AnimationCurve mCurve;
    float mCvScale;
    float mCvTime;
    float mElapse;
    float mCurPos;
    float mToPos;
    UIDraggablePanel mCachedPanel;

    //~~~~~~~~~~~~~Core~~~~~~~~~~~
    public static VipPreviewUI sInstance = null;
    void Awake()
    {
        sInstance = this;
    }
    void OnDestroy()
    {
        sInstance = null;
    }
    void Start()
    {
        // Cached here because Update and the click handlers drive this panel.
        mCachedPanel = RootPrevileges.GetComponent<UIDraggablePanel>();
    }
    public static void Open(Transform parent, int cost)
    {
        VipPreviewUI pUi = null;
        if (null == sInstance)
        {
            pUi = GameObject.Instantiate(PrefabAssets.Instance.prefabVip) as VipPreviewUI;
            pUi.transform.parent = parent;
            pUi.transform.localPosition = Vector3.zero;
            pUi.transform.localScale = Vector3.one;
            // Cards are built only when a new popup is created; reopening reuses the existing
            // cards.
            pUi.RefreshUI(Conf.BaseConf<Conf.VipConfManager>.Instance);
        }
        else
        {
            pUi = sInstance;
        }
        pUi.gameObject.SetActive(true);
        //delay refresh UI
        pUi.mCost = cost;
        // Update counts this down and refreshes on the second frame. This gives Start time to
        // cache the panel that MoveToCurVipPage uses.
        pUi.mRefreshCount = 2;
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    void Update()
    {
        float prePos = 0;
        if (mRefreshCount > 0)
        {
            --mRefreshCount;
            if (0 >= mRefreshCount)
            {
                vipBar.RefreshUI(mCost);
                MoveToCurVipPage(mCost);
            }
        }
        switch(mStatus)
        {
            case PreviewSk.Moving:
                mElapse += Time.deltaTime;
                // Position is start plus curve(t) times distance times mCvScale, and mCvScale
                // cancels the curve's peak. Example: a curve peaking at 2, moving from 0.25 to
                // 0.5, reaches 0.25 + 2 × 0.25 × 0.5 = 0.5 at the peak.
                prePos = mCurPos + mCurve.Evaluate(mElapse) * (mToPos - mCurPos)  * mCvScale;
                mCachedPanel.SetDragAmount(prePos,0,false);
                // Stops once elapsed time reaches the curve's last key time; the position is not
                // snapped to mToPos afterwards.
                if (mElapse >= mCvTime)
                {
                    mElapse = 0;
                    mStatus = PreviewSk.Done;
                }
                break;
            case PreviewSk.Done:break;
        }
    }
    //~~~~pop Click~~~~
    void OnPreClick()
    {
        int indx = 0;
        SetCurveParams();
        mCurPos = mCachedPanel.CurrentOff;
        // Maps the scroll fraction to a card index, then steps back one. With 5 cards at 0.5 this
        // gives 2, then 1, and a target of 1/4 = 0.25. At offset 1.0 the index is 5, pulled back
        // to 4 first, so the step lands on 3.
        indx = (int)(mCurPos * mVipCards.Count);
        if (indx == mVipCards.Count)
        {
            indx--;
        }
        indx--;
        indx = Mathf.Clamp(indx, 0, mVipCards.Count-1);
        mToPos = (float)indx / (float)(mVipCards.Count-1);
        mElapse = 0;
        mStatus = PreviewSk.Moving;
    }
    void OnNextClick()
    {
        int indx = 0;
        SetCurveParams();
        mCurPos = mCachedPanel.CurrentOff;
        // Same mapping, stepping forward and clamped to the last card: 5 cards at 0.5 give 3, a
        // target of 0.75.
        indx = (int)(mCurPos * mVipCards.Count);
        indx++;
        indx = Mathf.Clamp(indx, 0, mVipCards.Count-1);
        mToPos = (float)indx / (float)(mVipCards.Count - 1);
        mElapse = 0;
        mStatus = PreviewSk.Moving;
    }
    /// <summary>
    /// Scans the key frames for the largest value and the latest time. mCvTime bounds the
    /// animation, and mCvScale becomes the reciprocal of the peak.
    /// </summary>
    void SetCurveParams()
    {
        mCvScale = 0;
        mCvTime = 0;
        foreach (var keyFrame in mCurve.keys)
        {
            if (keyFrame.value > mCvScale)
            {
                mCvScale = keyFrame.value;
            }
            if (keyFrame.time > mCvTime)
            {
                mCvTime = keyFrame.time;
            }
        }
        mCvScale = 1.0f / mCvScale;
    }
    void MoveToCurVipPage(int cost)
    {
        int lv = 0;
        float prePos = 0;
        lv = Conf.BaseConf<Conf.VipConfManager>.Instance.GetVipLevel(cost);
        // Treats the level as the card index, with levels starting at 0: level 2 of 5 cards gives
        // 0.5.
        prePos = (float)lv / (float)(mVipCards.Count-1);
        mCachedPanel.SetDragAmount(prePos, 0, false);
    }
    void ClearVipCards()
    {
        if (null == mVipCards)
        {
            mVipCards = new List<PrivilegeCard>();
        }
        else
        {
            foreach (var one in mVipCards)
            {
                DestroyImmediate(one.gameObject);
            }
            mVipCards.Clear();
            // Re-lays out the grid after its children are removed.
            RootPrevileges.Reposition();
        }
    }
    List<PrivilegeCard> mVipCards;
    void RefreshUI(Conf.VipConfManager assets)
    {
        PrivilegeCard pCard = null;
        ClearVipCards();
        // One card per config entry, in config order.
        foreach (Conf.VipConf info in assets.cnf_vips)
        {
            pCard = GameObject.Instantiate(prefabCard) as PrivilegeCard;
            pCard.SetVipConfig(info);
            mVipCards.Add(pCard);
            pCard.transform.parent = RootPrevileges.transform;
            pCard.transform.localPosition = Vector3.zero;
            pCard.transform.localScale = Vector3.one;
        }
        // Asks the grid to lay itself out on its next update rather than immediately.
        RootPrevileges.repositionNow = true;
    }
    int mRefreshCount;
    int mCost;

    void OnRechargeClick()
    {
        Close();
        // Uses the Lua in-app store when one is available. Otherwise it initialises the shop UI
        // and calls its treasure handler.
        if (IxleRia.WoeLuaProxy.Instance.HasLuaInAppStore > 0)
        {
            IxleRia.WoeLuaProxy.Instance.OpenLuaInAppStore();
        }
        else
        {
            ShopUI pUi = null;
            pUi = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            pUi.Init();
            pUi.OnTreasureClick();
        }
    }
}
