/*
 * Runs a horizontal prize reel that spins and stops on a chosen prize. InitPrizes stores the prize
 * list and sets the Init state, and the next Update builds the icon strip. Each Sloting frame
 * shifts the grid by a speedCurve value and wraps it so the strip looks endless. Once past the
 * curve's peak time, reaching the index from SetTargetItem switches to Gift, where CheckGift snaps
 * onto that cell, plays particles and a sound, and finishes.
 */
using UnityEngine;
using System.Collections.Generic;
   
public abstract class AFortune : MonoBehaviour
{
    /// <summary>
    /// Update state: Init builds the strip and moves straight to Sloting, Sloting spins, Gift keeps
    /// moving until the target cell arrives, and Finished or Error fall back to None on the next
    /// frame.
    /// </summary>
    protected enum FStatus
    {
        None,
        Init,
        Sloting,
        Gift,
        Finished,
        Error,
    }

    public UIItemRef    pfbItemRef;
    public GameObject   gridIcons;
    public GameObject   txtNetlag;
    public List<ParticleSystem> particlePackUps = null;
    public AnimationCurve speedCurve;

    public float cellWidth = 80f;
    public int   cellCount = 5;
    public int   checkStep = 2;
    public int   preCount = 2;
    private bool clockwise = true;          // slot 左/右

    private int              mGiftCount;    // 总物品数
    private float            mStartPos;     // 开始Pos
    private float            mMaxSlotTime = 1f;
    /// <summary>
    /// Time of the highest key in speedCurve, set by ReinitSpeedTime; after it, spinning holds the
    /// curve value at this time.
    /// </summary>
    private float            mMaxSpeedTime = 1f;
    private float            mCurTime;      // 当前slot时间

    private List<UIItemRef> mUIGifts;
    protected FStatus      mStatus = FStatus.None; // cur status
    private List<Inv.Item>  mPrizes;        // 所有物品
    private List<Inv.Item>  mLeftGifts;     // 剩余物品
    private int              mLeftNumber = 0;
    /// <summary>
    /// Prize index the reel must stop on, given by SetTargetItem.
    /// </summary>
    private int              target_item_idx;

    protected virtual void Awake()
    {
        // The prefab only serves as a template; clones are activated in createTemporaryUIItemRef,
        // and the lag text stays visible until InitPrizes runs.
        pfbItemRef.gameObject.SetActive(false);
        txtNetlag.SetActive(true);
        mStatus = FStatus.None;
    }
    
    public void InitPrizes(List<Inv.Item> prizes)
    {
        mPrizes = prizes;
        txtNetlag.SetActive(false);
        mStatus = FStatus.Init;
    }

    protected virtual void Start()
    {
        clockwise = true;
        ClearGifts();
    }

	protected virtual void Update() 
    {
        switch (mStatus)
        {
            case FStatus.None:
                break;
            case FStatus.Init:
                LoadPrizes();
                mStatus = FStatus.Sloting;
                break;
            case FStatus.Sloting:
                // The step is added per frame without deltaTime scaling: the curve value at the
                // elapsed time until mMaxSpeedTime, then the value at mMaxSpeedTime, so a value of
                // 20 moves the grid 20 units every frame.
                mCurTime += Time.deltaTime;
                if (mCurTime < mMaxSpeedTime)
                {
                    mStartPos += speedCurve.Evaluate(mCurTime);
                }
                else
                {
                    mStartPos += speedCurve.Evaluate(mMaxSpeedTime);
                }
                UpdateGiftPosition();
                UpdateSlotStatus();
                break;
            case FStatus.Gift:
                mCurTime += Time.deltaTime;
                mStartPos += speedCurve.Evaluate(mCurTime);
                UpdateGiftPosition();
                CheckGift();
                break;
            case FStatus.Finished:
                mStatus = FStatus.None;
                break;
            case FStatus.Error:
                mStatus = FStatus.None;
                break;
            default:
                break;
        }
	}

    private void UpdateGiftPosition()
    {
        float tmpPos = 0;
        float minPos = 0;
        if (clockwise)
        {
            // Wrap: once the strip moves right past cellCount/2 cells (−160 for width 80, count
            // 5), it jumps back one prize cycle; with 4 prizes (9 icons), −150 becomes −480 + 10 =
            // −470, showing the same icons.
            minPos = -(cellWidth * (cellCount / 2));
            if (mStartPos > minPos)
            {
                tmpPos = mStartPos - minPos;
                mStartPos = -(cellWidth * (mUIGifts.Count - 1 - cellCount / 2));
                mStartPos += tmpPos;
            }
        }
        gridIcons.transform.localPosition = new Vector3(mStartPos, 0, 0);
    }

    private void UpdateSlotStatus()
    {
        int itemIdx = 0;
        if (mCurTime < mMaxSpeedTime)
        {
            return;
        }
        // Visible index is the truncated cell under x, folded into the prize range, e.g. x = −470
        // gives 5 % 4 = 1.
        itemIdx = (int)((-gridIcons.transform.localPosition.x) / cellWidth);
        itemIdx %= mGiftCount;
        if (target_item_idx == itemIdx)
        {
            mStatus = FStatus.Gift;
        }
    }

    protected void SetTargetItem(int idx)
    {
        target_item_idx = idx;
    }

    protected virtual void OnCloseClick()
    {
        Destroy(gameObject);
    }

    private void CheckGift()
    {
        int itemIdx = 0;
        int oldItemIdx = 0;
        Vector3 tmpPos = Vector3.zero;
        itemIdx = (int)((-gridIcons.transform.localPosition.x) / cellWidth);
        itemIdx %= mGiftCount;

        // Adding back this frame's step gives the index before the move, so the snap fires only on
        // the frame the target cell first arrives.
        oldItemIdx = (int)((-gridIcons.transform.localPosition.x + speedCurve.Evaluate(mCurTime) ) / cellWidth);
        oldItemIdx %= mGiftCount;
        if (itemIdx >= 0 && itemIdx == target_item_idx && itemIdx != oldItemIdx)
        {
            tmpPos = gridIcons.transform.localPosition;
            // E.g. target 1 with 4 prizes snaps to x = −400 instead of −80, which with default
            // settings keeps the grid at or below the wrap limit of UpdateGiftPosition.
            if (itemIdx < preCount)
                itemIdx += mGiftCount;
            tmpPos.x = -(itemIdx * cellWidth);
            gridIcons.transform.localPosition = tmpPos;
            foreach (var particle in particlePackUps)
            {
                particle.gameObject.SetActive(true);
                particle.Play();
            }

            CocMusicManager.instance.PlaySE(104.ToString() + "-" + SEIndex.ObtainGift.ToString()); 
            mStatus = FStatus.Finished;
        }
    }

    private void ClearGifts()
    {
        // The first call only creates the list; later calls destroy the existing icon objects and
        // empty it.
        if (null == mUIGifts)
        {
            mUIGifts = new List<UIItemRef>();
        }
        else
        {
            foreach (var giftRef in mUIGifts)
            {
                Destroy(giftRef.gameObject);
            }
            mUIGifts.Clear();
        }
    }

    private void LoadPrizes()
    {
        int itemIdx = 0;
        int giftcountIdx = 0;
        UIItemRef giftRef = null;
        ClearGifts();
        mGiftCount = mPrizes.Count;

        // Builds prizes plus cellCount icons, repeating from the start, e.g. 4 prizes and count 5
        // give 0,1,2,3,0,1,2,3,0; an empty prize list makes the modulo throw
        // DivideByZeroException.
        for (itemIdx = 0; itemIdx < mPrizes.Count + cellCount; ++itemIdx)
        {
            giftcountIdx = itemIdx % mGiftCount;
            giftRef = CreateItemIcon(mPrizes[giftcountIdx], gridIcons.gameObject);
            giftRef.transform.localPosition = Vector3.zero;
            giftRef.transform.localScale = Vector3.one;
            mUIGifts.Add(giftRef);
        }

        for (itemIdx = 0; itemIdx < mUIGifts.Count; ++itemIdx)
        {
            mUIGifts[itemIdx].transform.localPosition = new Vector3(itemIdx * cellWidth, 0, 0);
        }

        // Start offset is cellWidth × (prizes − cellCount/2), 160 in the example, which the first
        // spinning frame wraps back by one cycle.
        mStartPos = cellWidth * (mGiftCount - cellCount / 2);
        gridIcons.transform.localPosition = new Vector3(mStartPos, 0, 0);
    }

    protected UIItemRef CreateItemIcon(LootConfig lCf, GameObject goRoot)
    {
        ItemConfig itCf = null;
        UIItemRef tmpRef = null;
        itCf = Conf.ItemConfManager.Instance.getItemConfig(lCf.item_code);
        tmpRef = ItemDataManager.Instance.createTemporaryUIItemRef(itCf.item_code, goRoot);
        tmpRef.name = itCf.sprite;
        tmpRef.refresh();

        return tmpRef;
    }

    protected UIItemRef CreateItemIcon(Inv.Item it, GameObject goRoot)
    {
        UIItemRef tmpRef = createTemporaryUIItemRef(it, goRoot);
        tmpRef.itRef = it;
        tmpRef.refresh();
        return tmpRef;
    }

    private UIItemRef createTemporaryUIItemRef(Inv.Item itRef, GameObject rootGo, GameObject dragGo = null)
    {
        UIItemRef tmpRef = null;
        tmpRef = Instantiate(pfbItemRef) as UIItemRef;
        tmpRef.itRef = itRef;
        if (null == dragGo)
            tmpRef.useDrag = false;
        else
            tmpRef.setDragParent(dragGo);
        tmpRef.setParent(rootGo, true);
        tmpRef.gameObject.SetActive(true);
        tmpRef.transform.localPosition = Vector3.zero;
        tmpRef.transform.localScale = Vector3.one;
        tmpRef.refresh();
        return tmpRef;
    }

    /// <summary>
    /// First remaining gift with stock above zero, or null when none has any.
    /// </summary>
    private Inv.Item FirstGift
    {
        get
        {
            Inv.Item giftRef = null;
            foreach (var gift in mLeftGifts)
            {
                if (gift.stack > 0)
                {
                    giftRef = gift;
                    break;
                }
            }
            return giftRef;
        }
    }

    /// <summary>
    /// Takes the last key time as slot time and the time of the first largest key value as peak,
    /// e.g. keys (0,0), (0.5,30), (1.2,5) give 1.2 and 0.5; an empty curve throws on the index.
    /// </summary>
    private void ReinitSpeedTime()
    {
        float maxspeed = 0f;
        var keys = speedCurve.keys;
        mCurTime = 0f;
        mMaxSlotTime = keys[keys.Length - 1].time;
        maxspeed = 0f;
        foreach (var keystate in keys)
        {
            if (keystate.value > maxspeed)
            {
                maxspeed = keystate.value;
                mMaxSpeedTime = keystate.time;
            }
        }
    }

}
