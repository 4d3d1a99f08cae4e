/*
 * Runs a slot-machine style lottery panel. Opening it with a coin item fetches the gift list from
 * the server, or reuses the stored list until its renewal time, and lays the gifts out in a ring.
 * Each spin sends a use request while a vernier marker steps around the ring. Update drives a
 * state machine, and snsReceived moves it forward when replies arrive. Gifts won on the server are
 * queued in mGainItems, and the marker keeps circling until it lands on each one in turn. Nothing
 * advances while rootDisplayGo is hidden. The panel listens to the network proxy from OpenSlot
 * until it is closed or destroyed.
 */
using System;
using System.Collections.Generic;
using Conf;
using Inv;
using UnityEngine;
using SgJson;
using IxleRia;
using LuaFramework;

public class UILotteryMachine : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken instance.
    /// </summary>
    public static UILotteryMachine sInstance = null;
    // Conts define
    protected const string cItemCode_Coin1  = "2040001";
    protected const string cItemCode_Coin2  = "2040002";
    protected const string cItemCode_Coin3  = "2040003";

    // Sk define
    private enum LottterySk
    {
        /// <summary>
        /// On open the flow is RequestGifts, then Waiting if a request was sent, then Init and
        /// Ready. Each spin runs Sloting, Lottery and Done.
        /// </summary>
        None          = 0,
        Init          = 1,
        RequestGifts  = 2,
        Waiting       = 3,
        Ready         = 4,
        Sloting       = 5,
        Lottery       = 6,
        Done          = 7,
    }

    public GameObject rootDisplayGo;
    public GameObject rootPrompt;
    public UICircleGrid rootGifts;
    public Transform slotVernier;
    /// <summary>
    /// Per-frame step added to mStep, sampled by time since the spin began; the marker advances one
    /// slot each time mStep passes 1.
    /// </summary>
    public AnimationCurve speed;

    public UILabel  txtNextRenewalTime;
    public UILabel  txtCoins;
    public UILabel  txtGems;
    public UILabel  txtLeftTimes;
    public ParticleSystem []ptAnimator;
	
    private RequestLotteryItems.LotteryData   mServerData;       
    private List<Inv.Item>                     mCurCoins;
    private List<UILotteryRef>                 mUiLotteryRefs;

    private List<LotteryAssets.Gift>           mGainItems;
    private LottterySk                         mStatus;
    private Inv.Item                           mSelLottery;

    private float                              mNextTime;
    private LotteryAssets.Gift                 mGainItemCode;
    private int                                mCurLottery;
    private float                              mCurTime;
    private float                              mStep;
    /// <summary>
    /// Curve time of the highest keyframe, set in Start. Past this time the spin holds its top
    /// speed and may settle on a result.
    /// </summary>
    private float                              mMaxSpeedTime;
    private int                                mLeftCoins;

    /// <summary>
    /// Counts visible frames; the UI text refreshes once every renewCounter of them, 100 by
    /// default.
    /// </summary>
    private int                                mCounter;
    public int                                 renewCounter = 100;

    void Awake()
    {
        sInstance = this;
        mGainItems = new List<LotteryAssets.Gift>();
        mStatus = LottterySk.None;
    }

    void OnDestroy()
    {
        NSSnsProxy.Instance.removeListener(this);
    }

    // Use this for initialization
    void Start ()
    {
        SetMaxSpeedTime();
    }

    // Update is called once per frame
    void Update ()
    {
        // Nothing runs while the panel is hidden, including the countdown refresh at the end.
        if (!rootDisplayGo.activeSelf)
        {
          return;
        }

        switch (mStatus)
        {
            case LottterySk.None:
                break;

            case LottterySk.RequestGifts:
                SendRequestEvent();
                break;

            case LottterySk.Waiting:
                break;

            case LottterySk.Init:
                FillTargetItems();
                mStatus = LottterySk.Ready;
                break;

            case LottterySk.Ready:
                break;

            case LottterySk.Sloting:
                // Worked example: at a constant 0.25 per frame, mStep goes 0.25, 0.5, 0.75, 1.0,
                // 1.25. Only the fifth frame passes 1; it moves one slot and leaves 0.25, so later
                // moves come every four frames.
                mCurTime += Time.deltaTime;
                if (mCurTime < mMaxSpeedTime)
                {
                    mStep += speed.Evaluate(mCurTime);
                }
                else
                {
                    mStep += speed.Evaluate(mMaxSpeedTime);
                }

                if (mStep > 1.0f)
                {
                    mStep--;
                    mCurLottery++;
                    ReinitVernier();
                }
                // Switches to Lottery only once top speed is reached and a server result is
                // queued; until then the spin keeps circling.
                CheckLettery();
                break;

            case LottterySk.Lottery:
                // mCurTime no longer advances in this state, so the marker moves at the fixed
                // speed reached when Sloting ended, until it stops on the won gift's slot.
                mStep += speed.Evaluate(mCurTime);
                if (mStep > 1.0f)
                {
                    mStep--;
                    mCurLottery++;
                    ReinitVernier();

                    // This compares object references, so the target must be the same Gift object
                    // that SearchLotteryGift found among mUiLotteryRefs.
                    if(mGainItemCode == mUiLotteryRefs[mCurLottery].mGift)
                    {
                      DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.Lottery_Congratulation, Color.green);
                      SetPartices(true);

                      mStatus = LottterySk.Done;
                    }
                }
                break;

            case LottterySk.Done:
                // A queued result starts another spin at once, and StartSlot sends another use
                // request as part of it.
                if (mGainItems.Count > 0)
                {
                    StartSlot();
                }
                // Hides the effects once the first particle system has finished.
                if (!ptAnimator[0].IsAlive()) 
                {
                  SetPartices(false);
                }
                break;

            default:
                break;
        }

        UpdateNextRenewTime();
    }

    private void UpdateNextRenewTime()
    {
        mCounter++;
        if (mCounter < renewCounter)
        {
            return;
        }
        mCounter = 0;

        UIRefresh();
    }

    /// <summary>
    /// Each Open*Slot method builds a default item from its CoinType's item code and opens the
    /// panel with it.
    /// </summary>
    public void OpenBronzeSlot()
    {
        string itemCode = String.Empty;
        itemCode= EnumExAttribute.GetName(CoinType.bronze);
      
        OpenSlotWithItemCode(itemCode);
    }

    public void OpenSliverSlot()
    {
        string itemCode = String.Empty;
        itemCode= EnumExAttribute.GetName(CoinType.sliver);
      
        OpenSlotWithItemCode(itemCode);
    }

    public void OpenGoldSlot()
    {
        string itemCode = String.Empty;
        itemCode= EnumExAttribute.GetName(CoinType.gold);
      
        OpenSlotWithItemCode(itemCode);
    }

    private void OpenSlotWithItemCode(string itemCode)
    {
        Item itRef = null;
        itRef = ItemDataManager.Instance.newDefaultItem(itemCode);
         
        OpenSlot(itRef);
    }

    /// <summary>
    /// mCurCoins must be filled before CheckNextCoin, which can replace mSelLottery with a
    /// same-code coin that still has stack.
    /// </summary>
    public void OpenSlot(Inv.Item itRef)
    {
        rootDisplayGo.SetActive(true);
            
        mStatus = LottterySk.RequestGifts;
        mSelLottery = itRef;
	    mCurCoins = ItemDataManager.Instance.getSameItemsByCode(null, itRef.item_code);

        rootPrompt.SetActive(false);

        SetPartices(false);
        
        CheckNextCoin();
      
        NSSnsProxy.SnsReceived d = new NSSnsProxy.SnsReceived(this.snsReceived);
        NSSnsProxy.Instance.addListener(d);
    }

    /// <summary>
    /// Shows or hides the parent of ptAnimator[0]; when showing, every system in the array is
    /// played.
    /// </summary>
    private void SetPartices(bool bPlay)
    {
        ptAnimator[0].transform.parent.gameObject.SetActive(bPlay);

        if (!bPlay)
        {
          return;
        }

        foreach(var ptRef in ptAnimator)
        {
            ptRef.Play();
        }
    }

    /// <summary>
    /// Wraps the index back to slot 0 past the last gift, then moves the marker onto that slot.
    /// </summary>
    private void ReinitVernier()
    {
        if (mCurLottery >= mUiLotteryRefs.Count)
        {
            mCurLottery = 0;
        }

        slotVernier.localPosition = mUiLotteryRefs[mCurLottery].transform.localPosition;
    }

    /// <summary>
    /// Does nothing unless the selected coin's config is a CoinConf and server data exists.
    /// Otherwise it rebuilds one UILotteryRef per gift for that coin and lets the ring grid lay
    /// them out.
    /// </summary>
    private void FillTargetItems()
    {
        string name = string.Empty;
        UILotteryRef itemRef = null;
        CoinConf cnfRef = null;

        cnfRef = mSelLottery.ItCf as CoinConf;
        if (cnfRef == null || mServerData == null)
        {
            return;
        }

        ClearUILotteryRefs();
        foreach (LotteryAssets.Gift gift in LotteryGifts)
        {
            itemRef = UILotteryRef.Create(gift);
            itemRef.transform.parent = rootGifts.transform;
            itemRef.transform.localPosition = Vector3.zero;
            itemRef.transform.localScale = Vector3.one;

            itemRef.UIRefresh();
            mUiLotteryRefs.Add(itemRef);
        }
          
        rootGifts.Reposition();
    }

    /// <summary>
    /// Only keyframes above zero count, and ties keep the earliest. For keys (0, 0.1), (1, 0.5) and
    /// (2, 0.5) the result is 1.
    /// </summary>
    private void SetMaxSpeedTime()
    {
        float fMaxVelocity = 0.0f;

        foreach(Keyframe kf in speed.keys)
        {
            if (kf.value > fMaxVelocity)
            {
                fMaxVelocity = kf.value;
                mMaxSpeedTime = kf.time;
            }
        }
    }

    /// <summary>
    /// Starts only from Ready or Done. It resets position, time and step, clears the previous
    /// result, and then asks the server to use the selected coin.
    /// </summary>
    private void StartSlot()
    {
        if (mStatus != LottterySk.Done &&
            mStatus != LottterySk.Ready) 
        {
            return;
        }

        mCurLottery = 0;
        mCurTime = 0.0f;
        mStep = 0.0f;
        SetPartices(false);

        mGainItemCode = null;
        mStatus = LottterySk.Sloting;

        SendUseEvent();
    }

    /// <summary>
    /// Remaining seconds are nextTime minus server time, clamped at 0, and stay 0 when there is no
    /// server data. For example, nextTime 1000 at server time 940 shows 60 seconds, formatted by
    /// ConvertToString.
    /// </summary>
    private void UIRefresh()
    {
        int second = 0;
        string strNexttime = String.Empty;
        if (mServerData != null && null != DalteRen.instance)
        {
            second = (int)(mServerData.nextTime - DalteRen.instance.GetServerTime());
            if(second < 0)
            {
                second = 0;
            }
        }
        strNexttime = WOEUtility.ConvertToString(second);
        txtNextRenewalTime.text = String.Format(Conf.LangMappingKeys.Lottery_NextRenewalTime, strNexttime);
        txtCoins.text = String.Empty + mLeftCoins;
    }

    private void CheckLettery()
    {
        if (mCurTime < mMaxSpeedTime)
        {
            return;
        }

        if (null == mGainItems ||
            mGainItems.Count < 1)
        {
            return;
        }

        // Takes the oldest queued result off the front of the queue.
        mGainItemCode = mGainItems[0];
        mGainItems.Remove(mGainItemCode);
        mStatus = LottterySk.Lottery;
    }
 
    private void GetLotteryItems()
    {
        mStatus = LottterySk.RequestGifts;
    }

    /// <summary>
    /// Stored gift data is reused until server time reaches nextTime. Only then is a fresh request
    /// queued, and the machine waits in Waiting until snsReceived answers.
    /// </summary>
    private void SendRequestEvent()
    {
        if (mServerData !=null && DalteRen.instance.GetServerTime() < mServerData.nextTime)
        {
            mStatus = LottterySk.Init;
            return;
        }

        RequestLotteryItems reqRef = null;
        reqRef = new RequestLotteryItems();

        NSSnsProxy.Instance.addToSendQueue(reqRef); 

        mStatus = LottterySk.Waiting;
    }

    private void SendUseEvent()
    {
        UseLotteryItem reqRef = null;
        reqRef = new UseLotteryItem();

        // Sends the selected coin's guid together with the time value from the server data.
        reqRef.SetRequestData(mSelLottery.item_guid, mServerData.time);
        NSSnsProxy.Instance.addToSendQueue(reqRef); 
    }

    /// <summary>
    /// The first call only creates the list. Later calls destroy the existing gift views
    /// immediately and then clear the list, so a rebuild starts from an empty ring.
    /// </summary>
    private void ClearUILotteryRefs()
    {
        if (null == mUiLotteryRefs)
        {
            mUiLotteryRefs = new List<UILotteryRef>();

            return;
        }

        foreach(UILotteryRef itemRef in mUiLotteryRefs)
        {
            DestroyImmediate(itemRef.gameObject);
        }
            
        mUiLotteryRefs.Clear();
    }

    /// <summary>
    /// Picks the gift array that matches the selected coin's item code; any other code gives null.
    /// </summary>
    LotteryAssets.Gift[] LotteryGifts{
        get{
            LotteryAssets.Gift[] giftArr = null;
            string itemCode = String.Empty;
                        
            itemCode= EnumExAttribute.GetName(CoinType.bronze);
            if (mSelLottery.item_code.Equals(itemCode))
            {
                giftArr = mServerData.bronzeGifts;
            }
            else
            {
                itemCode= EnumExAttribute.GetName(CoinType.sliver);
                if (mSelLottery.item_code.Equals(itemCode))
                {
                    giftArr = mServerData.sliverGifts;
                }
                else
                {
                    itemCode= EnumExAttribute.GetName(CoinType.gold);
                    if (mSelLottery.item_code.Equals(itemCode))
                    {
                        giftArr = mServerData.goldGifts;
                    }
                }
            }

            return giftArr;
        }
    }
        
    /// <summary>
    /// The value GetName returns for each member is used as that coin's item code.
    /// </summary>
    private enum CoinType
    {
      [EnumExAttribute(cItemCode_Coin1)]          bronze      = 0,
      [EnumExAttribute(cItemCode_Coin2)]          sliver      = 1,
      [EnumExAttribute(cItemCode_Coin3)]          gold        = 2
    }

    #region Lib methods, override base

    /// <summary>
    /// A RequestLotteryItems reply stores the data, refreshes the text and goes to Init to rebuild
    /// the ring. A UseLotteryItem reply with code 0 updates the renewal time and queues the gift
    /// found among the shown slots, or falls back to Ready if none matches; it then removes the
    /// used coin and recounts. Any other code shows an error tip and returns to Ready. The method
    /// always returns true.
    /// </summary>
    public bool snsReceived(object evt)
    {
        LotteryAssets.Gift   giftRef = null;
        UseLotteryItem.LotteryData useDataRef = null;
        if (evt is RequestLotteryItems)
        {
            mServerData = (evt as RequestLotteryItems).Data;
            UIRefresh();

            mStatus = LottterySk.Init;
        }
        else if (evt is UseLotteryItem)
        {
            useDataRef = (evt as UseLotteryItem).Data;
            if (useDataRef.code == 0)
            {
                mServerData.nextTime = useDataRef.next_time;
                giftRef = SearchLotteryGift(useDataRef.drop_item);

                if (giftRef != null)
                {
                    mGainItems.Add(giftRef);
                }
                else
                {
                    mStatus = LottterySk.Ready;
                }

                ItemDataManager.Instance.removeItemWithCheck(useDataRef.use_item);
                CheckNextCoin();
            }
            else
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.Lottery_Error);
                mStatus = LottterySk.Ready;
            }
        }

        return true;
    }

    private void CheckNextCoin()
    {
        // Recounts the coins and selects the last coin in mCurCoins whose stack is above zero; if
        // none has stack, the previous selection stays.
        mLeftCoins=ItemDataManager.Instance.getLeftNumber(mCurCoins);
        foreach (var item in mCurCoins)
        {
            if((int)item.stack>0)
            {
                mSelLottery = item;
            }
        }
        UIRefresh();
    }

    /// <summary>
    /// Matches the server's drop uid against the gifts currently shown, returning null when none
    /// matches.
    /// </summary>
    private LotteryAssets.Gift SearchLotteryGift(int uid)
    {
        foreach(var itemRef in mUiLotteryRefs)
        {
          if (uid == itemRef.mGift.uid)
          {
            return itemRef.mGift;
          }
        }

        return null;
    }
  #endregion

  #region button callbacks

  private void OnPromptClose()
    {
        rootPrompt.SetActive(false);
    }

    /// <summary>
    /// Closes the panel first, then opens the shop at its hero and equipment section.
    /// </summary>
    private void OnEnterShop()
    {
        ShopUI shopUI = null;

        // jump to home
        OnCloseClick();
        shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
        shopUI.Init();
        shopUI.OnHeroAndEquipmentClick();
    }

    private void OnReturnClick()
    {
        OnCloseClick();
    }

    /// <summary>
    /// Stops the state machine and detaches from the network proxy; OnDestroy detaches as well.
    /// </summary>
    private void OnCloseClick()
    {
      mStatus = LottterySk.None;

      rootPrompt.SetActive(false);
      SetPartices(false);
      rootDisplayGo.SetActive(false);
      NSSnsProxy.Instance.removeListener(this);
    }

    private void OnSlotClick()
    {
        // With no coins left, the prompt is shown instead of starting a spin.
        if (mLeftCoins <= 0)
        {
            rootPrompt.SetActive(true);
            return;
        }

        StartSlot();
    }

    private void OnMultiSlotClick()
    {
      OnSlotClick();
    }
  #endregion
}
