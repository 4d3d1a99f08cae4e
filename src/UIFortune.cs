/*
 * Runs a slot-machine style gift opening. OpenSlot collects the player's stacks of one gift item
 * and shows the panel, and Update then steps a state machine. That machine builds a strip of
 * reward icons, sends a use-gift request and scrolls the strip using speedCurve. The reply in
 * snsReceived names the reward to stop on. Once the spin is past peak speed and that reward shows
 * in the reference cell, checkGift snaps the strip onto it, plays the pack-up particles and
 * finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIFortune : MonoBehaviour
{
    public static UIFortune sInstance = null;

    /// <summary>
    /// Width of one icon slot; both the layout and every cell index calculation divide by it.
    /// </summary>
    public float cellWidth = 80.0f;

    /// <summary>
    /// cellCount / 2 is integer division, so 5 gives 2.
    /// </summary>
    public int cellCount = 5;

    public int checkStep = 2;

    public GameObject uiRoot;
    public GameObject gridIcons;
    public List<ParticleSystem> particlePackUps; 
    public UISprite spriteGift;
    public UILabel txtLeftNumber;
    public AnimationCurve speedCurve;

    public UIButton btnNext;

    private int mGiftCount;
    /// <summary>
    /// Current x of gridIcons. It is advanced by the curve each frame and wrapped in
    /// updateGiftPosition.
    /// </summary>
    private float mStartPos   = 0;

    private float mCurTime     = 0.0f;

    private List<UIItemRef> mUIGifts;

    /// <summary>
    /// The normal flow is Init, RequestGift, Sloting, Gift, Finished. Error is set by a failed
    /// reply and leaves the strip where it is, and OnNextSlot re-enters at RequestGift.
    /// </summary>
    private enum FStatus
    {
        None,
        Init,
        RequestGift,
        Sloting,
        Gift,
        Finished,
        Error,
    };

    private FStatus mStatus = FStatus.None;

    void Awake()
    {
        sInstance = this;
        mStatus = FStatus.None;
    }

    void OnDestroy()
    {
        sInstance = null;
        NSSnsProxy.Instance.removeListener(this);
    }

    List<Inv.Item> mLeftGifts;
    int mLeftNumber;

    String target_item_code;

    bool clockwise = true;
    // Use this for initialization
    void Start()
    {
        clockwise = true;
        clearGifts();
    }

    public void OpenSlot(Inv.Item it)
    {
        ItemDataManager idm = null;
        idm = ItemDataManager.Instance;
        mLeftGifts = idm.getSameItemsByCode(null, it.item_code, 0, 0);
        UIRefreshLeftNumber(0);

        NSSnsProxy.SnsReceived cb = snsReceived;
        // The reply handler is unregistered again in CloseSlot and OnDestroy.
        NSSnsProxy.Instance.addListener(cb, false);

        spriteGift.spriteName = it.ItCf.sprite;
        spriteGift.MakePixelPerfect();

        mStatus = FStatus.Init;
        uiRoot.SetActive(true);

        UIHerosAndBags.sInstance.rootHeroUI.gameObject.SetActive(false);
    }

    public void CloseSlot()
    {
        HideCfx();
        // Closing is refused while the request or the fast spin is running, though the particles
        // have already been stopped.
        if (mStatus == FStatus.Sloting || mStatus == FStatus.RequestGift)
        {
            return;
        }
        uiRoot.SetActive(false);

        NSSnsProxy.Instance.removeListener(this);

        UIHerosAndBags.sInstance.rootHeroUI.gameObject.SetActive(true);

    }

    Inv.Item FirstGift
    {
        get
        {
            Inv.Item it = null;
            // Returns the first stack with a count above zero, or null once all are used up.
            foreach(Inv.Item item in mLeftGifts){
                if(item.stack > 0){
                    it = item;
                    break;
                }
            }
            return it;
        }
    }

    void updateGiftPosition()
    {
        float diff = 0.0f;
        float real = 0.0f;

        if (clockwise)
        {
            // Wrap example with cellWidth 80, cellCount 5 and 13 icons: real is -160. A start of
            // 480 gives diff 640 and becomes -800 + 640 = -160. The strip thus moves back one full
            // cycle of distinct gifts, and the repeated icons make the jump invisible.
            real = -(cellWidth * (cellCount / 2));
            if (mStartPos > real)
            {
                diff = mStartPos - real;
                mStartPos = -(cellWidth * (mUIGifts.Count - 1 - cellCount / 2));
                mStartPos += diff;
            }
        }

        gridIcons.transform.localPosition = new Vector3(mStartPos, 0, 0);
    }

    void UpdateSlotStatus()
    {
        int index = 0;
        int start = 0;
        if (mCurTime < mMaxSpeedTime)
        {
            return;
        }
        // Example: x = -400 with cellWidth 80 gives (400 - 80) / 80 = 4, so cell 4 is compared.
        index = (int)(-(gridIcons.transform.localPosition.x + cellWidth) / cellWidth);
        index = index % mUIGifts.Count;

        // target_item_code is filled in by snsReceived from the server reply, so switching to Gift
        // waits on that reply.
        if (target_item_code == mUIGifts[index].itRef.item_code)
        {
            mStatus = FStatus.Gift;
        }
    }

    void checkGift()
    {
        int index = 0;
        int start = 0;
        Vector3 pos = Vector3.zero;



        // Example: x = -400 and cellWidth 80 give index 480 / 80 = 6. A curve value of 30 gives
        // start 510 / 80 = 6, so nothing happens; a value of 90 gives 570 / 80 = 7, and the strip
        // snaps if cell 6 matches.
        index = (int)(-(gridIcons.transform.localPosition.x - cellWidth) / cellWidth);

        start = (int)((-(gridIcons.transform.localPosition.x - cellWidth) + speedCurve.Evaluate(mCurTime)) / cellWidth);

        if (index >= 0 && mUIGifts[index].itRef.item_code == target_item_code && (index != start))
        {
            pos = gridIcons.transform.localPosition;
            // Snapping aligns cell index exactly: index 6 puts the grid at -480.
            pos.x = -(index * cellWidth);
            gridIcons.transform.localPosition = pos;

            foreach (ParticleSystem particle in particlePackUps) {
                particle.gameObject.SetActive(true);
                particle.Play();
            }
            StartCoroutine(DelayHideCfx(3.0f));
			// The next button is only enabled again while gifts remain; otherwise it stays
			// disabled from the RequestGift step.
			if (mLeftNumber > 0) {
                ReinitNextButton(true);
            }

            CocMusicManager.instance.PlaySE(104+"-" +SEIndex.ObtainGift);
            mStatus = FStatus.Finished;
        }

    }

    void clearGifts()
    {
        if (mUIGifts == null)
        {
            mUIGifts = new List<UIItemRef>();
        }
        else
        {
            foreach (UIItemRef item in mUIGifts)
            {
                Destroy(item.gameObject);
            }
            mUIGifts.Clear();
        }

    }

    void loadGifts()
    {
        int count = 0;
        int i = 0;
        Inv.Item it = null;
        UIItemRef itRef = null;
        List<LootConfig> itemList;

        clearGifts();

        // FirstGift's config is cast to GiftConf. A null FirstGift or another config type throws
        // here.
        itemList = (FirstGift.ItCf as Conf.GiftConf).Target_items;

        mGiftCount = itemList.Count;

        // The reward list is repeated past its end by cellCount icons. For example, 8 rewards and
        // 5 cells give 13 icons, where icons 8 to 12 repeat rewards 0 to 4, so the wrap looks
        // seamless.
        for (i = 0; i < (itemList.Count + cellCount); ++i)
        {
            count = i % itemList.Count;

            itRef = createItemIcon(itemList[count], gridIcons.gameObject);

            itRef.transform.localPosition = Vector3.zero;
            itRef.transform.localScale = Vector3.one;

            mUIGifts.Add(itRef);
        }

        for (i = 0; i < mUIGifts.Count; ++i)
        {
            mUIGifts[i].transform.localPosition = new Vector3(i * cellWidth, 0, 0);
        }

        // With 8 rewards, 5 cells and width 80, this gives 480, which the first updateGiftPosition
        // call wraps to -160.
        mStartPos = (cellWidth) * (mGiftCount - cellCount / 2);

        gridIcons.transform.localPosition = new Vector3(mStartPos, 0, 0);
    }

    UIItemRef createItemIcon(LootConfig lCf, GameObject goRoot)
    {
        ItemConfig itCf = null;
        UIItemRef itRef = null;
        itCf = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig(lCf.item_code);

        itRef = ItemDataManager.Instance.createTemporaryUIItemRef(itCf.item_code, goRoot, null);
        itRef.name = itCf.sprite;
        itRef.refresh(0);
        return itRef;
    }

    void OnNextSlot()
    {
        if (mLeftNumber <= 0)
        {
            return;
        }
        if (mStatus == FStatus.RequestGift || mStatus == FStatus.Sloting)
        {
            return;
        }

        // Skips Init, so a repeated spin reuses the existing strip and its current position.
        if(FirstGift != null){
            mStatus = FStatus.RequestGift;
        }
    }

    void UIRefreshLeftNumber(int code) 
    {
        mLeftNumber = ItemDataManager.Instance.getLeftNumber(mLeftGifts);
        txtLeftNumber.text = string.Empty + mLeftNumber;
    }
    float mMaxSlotTime = 1.0f;
    float mMaxSpeedTime = 1.0f;

    void reinitSpeedTime()
    {
        float maxSp = 0;
        Keyframe[] keys = speedCurve.keys;
        mCurTime = 0.0f;

        // The peak-speed time is taken from the first key with the highest value. If no key is
        // above zero, the previous mMaxSpeedTime stays.
        mMaxSlotTime = keys[keys.Length-1].time;

        maxSp = 0;

        foreach(Keyframe k in keys){
            if (k.value > maxSp)
            {
                maxSp = k.value;
                mMaxSpeedTime = k.time;
            }
        }
    }

    void ReinitNextButton(bool isValid)
    {
        UISprite[] allSp = null;
        btnNext.isEnabled = isValid;
        allSp = btnNext.GetComponentsInChildren<UISprite>();
        foreach (UISprite sp in allSp)
        {
            sp.grayScale = isValid ? 0f : 1f;
        }
    }

    #region Update
    // Update is called once per frame
    void Update()
    {

        switch (mStatus)
        {
            case FStatus.None:
                break;
            case FStatus.Init:
                loadGifts();
                // The strip is built only once per OpenSlot; later spins start at RequestGift.
                mStatus = FStatus.RequestGift;
                break;
            case FStatus.RequestGift:
            {
                // Update moves on to Sloting even when requestGiftEvent found no gift to send.
                requestGiftEvent();
                reinitSpeedTime();
                ReinitNextButton(false);
                mStatus = FStatus.Sloting;
                break;
            }
            case FStatus.Sloting:
                mCurTime += Time.deltaTime;
                // The curve value is added once per frame without deltaTime, so it acts as a
                // distance per frame. The strip accelerates along the curve until the peak time
                // and then holds peak speed.
                if (mCurTime < mMaxSpeedTime)
                {
                    mStartPos += speedCurve.Evaluate(mCurTime);
                }
                else
                {
                    mStartPos += speedCurve.Evaluate(mMaxSpeedTime);
                }

                updateGiftPosition();

                UpdateSlotStatus();
                break;
            case FStatus.Gift:
                mCurTime += Time.deltaTime;
                // Past the peak, the curve is evaluated at the growing time, so the strip follows
                // the curve's tail while checkGift waits for the target cell.
                mStartPos += speedCurve.Evaluate(mCurTime);
                updateGiftPosition();
                checkGift();
                break;
            case FStatus.Finished:
                break;
            case FStatus.Error:
                break;
            default:
                break;

        }

        if (uiRoot.activeSelf)
        {
            // Leaving for the login scene closes the panel, unless a spin currently refuses the
            // close.
            if (Application.loadedLevelName == "Login")
            {
                CloseSlot();
            }

        }
    }
    #endregion

    private void requestGiftEvent()
    {
        Inv.Item it = null;

        it = FirstGift;
        if (it == null) {
            return;
        }

        InvUseGiftEvent evt = new InvUseGiftEvent();

        // The request names the first stack that still has items, by its guid.
        evt.setGuid(it.item_guid);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public bool snsReceived(object evt)
    {
        InvUseGiftEvent retEvt = null;
        if (evt is InvUseGiftEvent)
        {
            retEvt = evt as InvUseGiftEvent;

            if (retEvt.Code == 0)
            {
                // Only the first gained item decides where the strip stops.
                target_item_code = retEvt.GainItems[0].item_code;
                retEvt.ReinitGifts();
                UIHerosAndBags.sInstance.reload(-1);
            }
            else
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_NoGiftBox);
                // Update does nothing in the Error state, so the strip stops where it is.
                mStatus = FStatus.Error;
            }
            UIRefreshLeftNumber(retEvt.Code);
        }
        return true;
    }
    IEnumerator DelayHideCfx(float delay){
        yield return new WaitForSeconds(delay);
        HideCfx();
    }

    void HideCfx(){
        foreach(ParticleSystem p in particlePackUps){
            p.Stop();
        }
    }
}
