/*
 * A singleton component that spreads the creation of list cards over several frames. Each
 * Set*Cards call wraps its arguments in a process object, queues it and enables the component.
 * LateUpdate then calls Do on every live process once per frame and drops the ones that report
 * done. Each process spends its first Do only on moving its start index past the first page, so
 * the caller builds that page itself. Every later frame adds at most one page of cards and re-lays
 * the grid. Clear stops all queued processes and removes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeferredCardsCreator : MonoBehaviour
{

    /// <summary>
    /// Do returns true when the process has finished or been stopped. Stop makes the next Do return
    /// true without building anything.
    /// </summary>
    public interface IProcess
    {
        bool Do();

        void Stop();
    }

    /// <summary>
    /// Page sizes. Each one is both the index where deferred creation starts and the most cards a
    /// process creates in one frame.
    /// </summary>
    public const int kPageCardCount_Shop = 6;
    public const int kPageCardCount_Empire = 6;
    public const int kPageCardCount_Inbox = 3;

    /// <summary>
    /// Set by the first instance to wake. Any later instance destroys itself, and OnDestroy clears
    /// the field only for the owner.
    /// </summary>
    public static DeferredCardsCreator sInstance;

    List<IProcess> mProcesses;

    public DeferredCardsCreator()
    {
    }

    /// <summary>
    /// The component starts disabled so LateUpdate does not run until AddProcess queues work. The
    /// process list is created only on the surviving instance.
    /// </summary>
    void Awake()
    {
        if (null == sInstance)
        {
            sInstance = this;
            enabled = false;
            mProcesses = new List<IProcess>();
        }
        else
        {
            Destroy(this);
        }
    }

    void OnDestroy()
    {
        if (this == sInstance)
        {
            sInstance = null;
        }
    }

    /// <summary>
    /// Enabling the component starts the per-frame LateUpdate pumping.
    /// </summary>
    void AddProcess(IProcess proc)
    {
        mProcesses.Add(proc);
        enabled = true;
    }

    /// <summary>
    /// The returned process lets the caller Stop this one job alone, without clearing the others.
    /// </summary>
    public IProcess SetShopCards(List<ShopItemCard> cards, UIGrid grid, Transform tsfGrid, List<ShopItemDatabase.ItemBase> items, ShopItemCard prefab, UIDraggablePanel dgPanel)
    {
        ProcessShop ps = new ProcessShop(cards, grid, tsfGrid, items, prefab, dgPanel);
        AddProcess(ps);
        return ps;
    }
    

    public IProcess SetTopEmpireCards(EmpireAndRankUI owner, List<GuildRankData> ld, UIGrid grid, Transform tsfGrid, EmpireTopCardUI prefab, UIDraggablePanel dgPanel, List<EmpireDetailCardUI> container)
    {
        ProcessTopEmpire pte = new ProcessTopEmpire(owner, ld, grid, tsfGrid, prefab, dgPanel, container);
        AddProcess(pte);
        return pte;
    }

    public IProcess SetTopPlayerCards(EmpireAndRankUI owner, List<PlayerRankData> ld, UIGrid grid, Transform tsfGrid, PlayerTopCardUI prefab, UIDraggablePanel dgPanel, List<EmpireDetailCardUI> container, int startIndex)
    {
        ProcessTopPlayer ptp = new ProcessTopPlayer(owner, ld, grid, tsfGrid, prefab, dgPanel, container, startIndex);
        AddProcess(ptp);
        return ptp;
    }

    public IProcess SetEmpireDetailCards(EmpireAndRankUI owner, List<GuildMemberDetailData> ld, UIGrid grid, Transform tsfGrid, EmpireMemberCardUI prefab, UIDraggablePanel dgPanel, List<EmpireDetailCardUI> container, int remainKnightCount)
    {
        ProcessEmpireDetail ed = new ProcessEmpireDetail(owner, ld, grid, tsfGrid, prefab, dgPanel, container, remainKnightCount);
        AddProcess(ed);
        return ed;
    }

    public IProcess SetInboxCards(EmpireAndRankUI owner, List<WOEMailData> ld, UIGrid grid, Transform tsfGrid, InboxInviteCardUI inviteCard, InboxSysGiftCardUI sysGiftCard, UIDraggablePanel dgPanel, List<InboxCardUI> container)
    {
        ProcessInbox pi = new ProcessInbox(owner, ld, grid, tsfGrid, inviteCard, sysGiftCard, dgPanel, container);
        AddProcess(pi);
        return pi;
    }

    public IProcess SetBattleLogCards(EmpireAndRankUI owner, List<BattleLogData> ld, UIGrid grid, Transform tsfGrid, BattleLogCardUI prefab, UIDraggablePanel dgPanel, List<InboxCardUI> container)
    {
        ProcessBattleLog pbl = new ProcessBattleLog(owner, ld, grid, tsfGrid, prefab, dgPanel, container);
        AddProcess(pbl);
        return pbl;
    }

    public IProcess SetAchievementCards(EmpireAndRankUI owner, List<Conf.AchievementConf> ld, UIGrid grid, Transform tsfGrid, AchievementCardUI prefab, UIDraggablePanel dgPanel, List<InboxCardUI> container)
    {
        ProcessAchievement pa = new ProcessAchievement(owner, ld, grid, tsfGrid, prefab, dgPanel, container);
        AddProcess(pa);
        return pa;
    }

    /// <summary>
    /// done starts at the number of processes and drops for each empty or finished slot. Finished
    /// slots are set to null instead of removed, so indices stay stable during the loop. Only when
    /// every slot is empty is the list cleared and the component disabled. With three processes and
    /// one finishing, done is 2 and pumping continues.
    /// </summary>
    void LateUpdate()
    {
        int llen = mProcesses.Count;
        int done = llen;
        for (int i = 0; i != llen; ++i)
        {
            IProcess proc = mProcesses[i];
            if (null == proc)
            {
                --done;
                continue;
            }

            if (proc.Do())
            {
                --done;
                mProcesses[i] = null;
            }
        }

        // An empty list, as left by Clear, also reaches done 0 here, so that is what turns the
        // component off after Clear.
        if (0 == done)
        {
            mProcesses.Clear();
            enabled = false;
        }
    }

    /// <summary>
    /// Stops every live process and empties the list, but leaves the component enabled. The next
    /// LateUpdate finds no entries and disables it.
    /// </summary>
    public void Clear()
    {
        foreach (var proc in mProcesses)
        {
            if (null == proc)
            {
                continue;
            }

            proc.Stop();
        }

        mProcesses.Clear();
    }

    #region Internal Class

    /// <summary>
    /// Fills shop cards. Cards that already exist in the list are reused and reactivated; items
    /// past them get new cards created by the item and appended to the list.
    /// </summary>
    class ProcessShop : IProcess
    {
        bool mStop;
        List<ShopItemCard> mCards;
        int mCardsCount;
        UIGrid mGrid;
        Transform mTsfGrid;
        List<ShopItemDatabase.ItemBase> mItems;
        int mItemsCount;
        ShopItemCard mPrefab;
        UIDraggablePanel mDgPanel;

        /// <summary>
        /// A value of -1 marks that the first Do has not happened yet.
        /// </summary>
        int mStartIndex;

        public ProcessShop(List<ShopItemCard> cards, UIGrid grid, Transform tsfGrid, List<ShopItemDatabase.ItemBase> items, ShopItemCard prefab, UIDraggablePanel dgPanel)
        {
            mStop = false;

            mCards = cards;
            mCardsCount = cards.Count;
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mItems = items;
            mItemsCount = items.Count;
            mPrefab = prefab;
            mDgPanel = dgPanel;

            mStartIndex = -1;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            // The first call only moves the start past the first page and builds nothing this
            // frame.
            if (-1 == mStartIndex)
            {
                mStartIndex = kPageCardCount_Shop;
                return false;
            }

            int cCount = 0;

            int i;
            // The loop stops when the page cap is hit and saves the next index. Reaching the end
            // makes i equal the count, which reports done. With 20 items: the first frame skips,
            // then 6 to 11, then 12 to 17, then 18 to 19 and done.
            for (i = mStartIndex; i != mItemsCount; ++i)
            {
                var item = mItems[i];
                if (cCount < kPageCardCount_Shop)
                {
                    // mCardsCount is the count taken at construction, so cards appended by this
                    // process are never treated as reusable.
                    if (i < mCardsCount)
                    {
                        ShopItemCard card = mCards[i];
                        card.gameObject.SetActive(true);
                        item.CreateCard(card);
                    }
                    else
                    {
                        ShopItemCard card = item.CreateCard(mPrefab, mTsfGrid, mDgPanel);
                        mCards.Add(card);
                    }

                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            // The panel position is reset before the grid re-lays its children, and both happen
            // after every page.
            mDgPanel.ResetPosition();
            mGrid.Reposition();

            return (i == mItemsCount);
        }

        public void Stop()
        {
            mStop = true;
        }
    }

    /// <summary>
    /// Creates a new ranking card under the grid for each guild entry, initialises it with the
    /// owner and adds it to the shared container.
    /// </summary>
    class ProcessTopEmpire : IProcess
    {
        bool mStop;
        EmpireAndRankUI mOwner;
        List<GuildRankData> mItems;
        int mItemsCount;
        UIGrid mGrid;
        Transform mTsfGrid;
        EmpireTopCardUI mPrefab;
        UIDraggablePanel mDgPanel;
        List<EmpireDetailCardUI> mContainer;

        int mStartIndex;

        public ProcessTopEmpire(EmpireAndRankUI owner, List<GuildRankData> ld, UIGrid grid, Transform tsfGrid, EmpireTopCardUI prefab, UIDraggablePanel dgPanel, List<EmpireDetailCardUI> container)
        {
            mStop = false;

            mOwner = owner;
            mItems = ld;
            mItemsCount = ld.Count;
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mPrefab = prefab;
            mDgPanel = dgPanel;
            mContainer = container;

            mStartIndex = -1;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            if (-1 == mStartIndex)
            {
                mStartIndex = kPageCardCount_Empire;
                return false;
            }

            int cCount = 0;

            int i;
            for (i = mStartIndex; i != mItemsCount; ++i)
            {
                GuildRankData item = mItems[i];
                if (cCount < kPageCardCount_Empire)
                {
                    EmpireTopCardUI card = CocUIUtility.CreateInstance(mPrefab, mTsfGrid);
                    card.Init(mOwner, item);
                    mContainer.Add(card);
                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            mDgPanel.ResetPosition();
            mGrid.Reposition();

            return (i == mItemsCount);
        }

        public void Stop()
        {
            mStop = true;
        }
    }

    /// <summary>
    /// The caller's start index is stored negated as the pending marker. For example, 6 becomes -6,
    /// and the first Do flips it back to 6 and returns. A start index of 0 stays 0, so that case
    /// builds from index 0 on the very first call.
    /// </summary>
    class ProcessTopPlayer : IProcess
    {
        bool mStop;
        EmpireAndRankUI mOwner;
        List<PlayerRankData> mItems;
        int mItemsCount;
        UIGrid mGrid;
        Transform mTsfGrid;
        PlayerTopCardUI mPrefab;
        UIDraggablePanel mDgPanel;
        List<EmpireDetailCardUI> mContainer;

        int mStartIndex;

        public ProcessTopPlayer(EmpireAndRankUI owner, List<PlayerRankData> ld, UIGrid grid, Transform tsfGrid, PlayerTopCardUI prefab, UIDraggablePanel dgPanel, List<EmpireDetailCardUI> container, int startIndex)
        {
            mStop = false;

            mOwner = owner;
            mItems = ld;
            mItemsCount = ld.Count;
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mPrefab = prefab;
            mDgPanel = dgPanel;
            mContainer = container;

            mStartIndex = -startIndex;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            if (mStartIndex < 0)
            {
                mStartIndex = -mStartIndex;
                return false;
            }

            int cCount = 0;

            int i;
            for (i = mStartIndex; i != mItemsCount; ++i)
            {
                PlayerRankData item = mItems[i];
                if (cCount < kPageCardCount_Empire)
                {
                    PlayerTopCardUI card = CocUIUtility.CreateInstance(mPrefab, mTsfGrid);
                    card.Init(mOwner, item);
                    mContainer.Add(card);
                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            mDgPanel.ResetPosition();
            mGrid.Reposition();

            return (i == mItemsCount);
        }

        public void Stop()
        {
            mStop = true;
        }
    }

    /// <summary>
    /// mRemainKnightCount is passed by ref to each card's Init. Whatever one card leaves in it is
    /// seen by the next card, across frames as well.
    /// </summary>
    class ProcessEmpireDetail : IProcess
    {
        bool mStop;
        EmpireAndRankUI mOwner;
        List<GuildMemberDetailData> mItems;
        int mItemsCount;
        UIGrid mGrid;
        Transform mTsfGrid;
        EmpireMemberCardUI mPrefab;
        UIDraggablePanel mDgPanel;
        List<EmpireDetailCardUI> mContainer;
        int mRemainKnightCount;

        int mStartIndex;

        public ProcessEmpireDetail(EmpireAndRankUI owner, List<GuildMemberDetailData> ld, UIGrid grid, Transform tsfGrid, EmpireMemberCardUI prefab, UIDraggablePanel dgPanel, List<EmpireDetailCardUI> container, int remainKnightCount)
        {
            mStop = false;

            mOwner = owner;
            mItems = ld;
            mItemsCount = ld.Count;
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mPrefab = prefab;
            mDgPanel = dgPanel;
            mContainer = container;
            mRemainKnightCount = remainKnightCount;

            mStartIndex = -1;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            if (-1 == mStartIndex)
            {
                mStartIndex = kPageCardCount_Empire;
                return false;
            }

            int cCount = 0;

            int i;
            for (i = mStartIndex; i != mItemsCount; ++i)
            {
                var item = mItems[i];
                if (cCount < kPageCardCount_Empire)
                {
                    EmpireMemberCardUI card = CocUIUtility.CreateInstance(mPrefab, mTsfGrid);
                    // Besides the data, the card receives its list index i and the shared running
                    // knight count.
                    card.Init(mOwner, item, i, ref mRemainKnightCount);
                    mContainer.Add(card);
                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            mDgPanel.ResetPosition();
            mGrid.Reposition();

            return (i == mItemsCount);
        }

        public void Stop()
        {
            mStop = true;
        }
    }


    /// <summary>
    /// Builds inbox mail cards and chooses the invite or system-gift prefab by the mail's type.
    /// Mail of any other type gets no card but still counts toward the page cap.
    /// </summary>
    class ProcessInbox : IProcess
    {
        bool mStop;
        EmpireAndRankUI mOwner;
        List<WOEMailData> mItems;
        int mItemsCount;
        UIGrid mGrid;
        Transform mTsfGrid;
        InboxInviteCardUI mInvitePrefab;
        InboxSysGiftCardUI mSysGiftPrefab;
        UIDraggablePanel mDgPanel;
        List<InboxCardUI> mContainer;

        int mStartIndex;

        public ProcessInbox(EmpireAndRankUI owner, List<WOEMailData> ld, UIGrid grid, Transform tsfGrid, InboxInviteCardUI inviteCard, InboxSysGiftCardUI sysGiftCard, UIDraggablePanel dgPanel, List<InboxCardUI> container)
        {
            mStop = false;
            mOwner = owner;
            mItems = ld;
            mItemsCount = ld.Count;
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mInvitePrefab = inviteCard;
            mSysGiftPrefab = sysGiftCard;
            mDgPanel = dgPanel;
            mContainer = container;

            mStartIndex = -1;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            if (-1 == mStartIndex)
            {
                mStartIndex = kPageCardCount_Inbox;
                return false;
            }

            int cCount = 0;

            int i;
            // Zero-pad width equals the digit count of the item total. For example, 120 items
            // gives Log10 of about 2.08, so "D3", and item 7 is named with "_007". This way name
            // order follows list order.
            string preStr = "D" + ((int)Mathf.Log10(mItemsCount) + 1).ToString(); //D2, D3
            // This loop is bounded by the list's live Count rather than the count cached at
            // construction.
            for (i = mStartIndex; i < mItems.Count; ++i)
            {
                WOEMailData item = mItems[i];
                if (cCount < kPageCardCount_Inbox)
                {
                    if (item is WOEMailData.Invite)
	                {
                        InboxInviteCardUI card = CocUIUtility.CreateInstance(mInvitePrefab, mTsfGrid);
                        card.Init(mOwner, item as WOEMailData.Invite);
                        card.name = mInvitePrefab.name + "_" + i.ToString(preStr);
                        mContainer.Add(card);
	                }
	                else if (item is WOEMailData.SystemGift)
	                {
                        InboxSysGiftCardUI card = CocUIUtility.CreateInstance(mSysGiftPrefab, mTsfGrid);
                        card.Init(mOwner, item as WOEMailData.SystemGift);
                        card.name = mSysGiftPrefab.name + "_" + i.ToString(preStr);
                        mContainer.Add(card);
	                }
                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            // Sorting is turned on only for this Reposition, so the grid orders children by their
            // zero-padded names and then returns to its unsorted mode.
            mGrid.sorted = true;
            mGrid.Reposition();
            mGrid.sorted = false;
            
            // The owner repositions the card container first, then the panel is reset.
            mOwner.ResetPosition(mContainer);
            mDgPanel.ResetPosition();

            return (i == mItems.Count);
        }

        public void Stop()
        {
            mStop = true;
        }
    }

    /// <summary>
    /// Same paging pattern as the inbox, with one battle-log card per entry and the inbox page
    /// size.
    /// </summary>
    class ProcessBattleLog : IProcess
    {
        bool mStop;
        EmpireAndRankUI mOwner;
        List<BattleLogData> mItems;
        int mItemsCount;
        UIGrid mGrid;
        Transform mTsfGrid;
        BattleLogCardUI mPrefab;
        UIDraggablePanel mDgPanel;
        List<InboxCardUI> mContainer;

        int mStartIndex;

        public ProcessBattleLog(EmpireAndRankUI owner, List<BattleLogData> ld, UIGrid grid, Transform tsfGrid, BattleLogCardUI prefab, UIDraggablePanel dgPanel, List<InboxCardUI> container)
        {
            mStop = false;

            mOwner = owner;
            mItems = ld;
            mItemsCount = ld.Count;
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mPrefab = prefab;
            mDgPanel = dgPanel;
            mContainer = container;

            mStartIndex = -1;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            if (-1 == mStartIndex)
            {
                mStartIndex = kPageCardCount_Inbox;
                return false;
            }

            int cCount = 0;

            int i;
            for (i = mStartIndex; i != mItemsCount; ++i)
            {
                BattleLogData item = mItems[i];
                if (cCount < kPageCardCount_Inbox)
                {
                    BattleLogCardUI card = CocUIUtility.CreateInstance(mPrefab, mTsfGrid);
                    card.Init(mOwner, item);
                    mContainer.Add(card);
                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            mDgPanel.ResetPosition();
            mGrid.Reposition();

            return (i == mItemsCount);
        }

        public void Stop()
        {
            mStop = true;
        }
    }


    /// <summary>
    /// Keeps no cached count, so both the loop and the done check read the list's current Count.
    /// </summary>
    class ProcessAchievement : IProcess
    {
        bool mStop;
        EmpireAndRankUI mOwner;
        List<Conf.AchievementConf> mItems;
        
        UIGrid mGrid;
        Transform mTsfGrid;
        AchievementCardUI mPrefab;
        UIDraggablePanel mDgPanel;
        List<InboxCardUI> mContainer;

        int mStartIndex;

        public ProcessAchievement(EmpireAndRankUI owner, List<Conf.AchievementConf> ld, UIGrid grid, Transform tsfGrid, 
            AchievementCardUI prefab, UIDraggablePanel dgPanel, List<InboxCardUI> container)
        {
            mStop = false;
            mOwner = owner;
            mItems = ld;
            
            mGrid = grid;
            mTsfGrid = tsfGrid;
            mPrefab = prefab;
            mDgPanel = dgPanel;
            mContainer = container;

            mStartIndex = -1;
        }

        public bool Do()
        {
            if (mStop)
            {
                return true;
            }

            if (-1 == mStartIndex)
            {
                mStartIndex = kPageCardCount_Inbox;
                return false;
            }

            int cCount = 0;

            int i;
            for (i = mStartIndex; i != mItems.Count; ++i)
            {
                Conf.AchievementConf item = mItems[i];
                
                if (cCount < kPageCardCount_Inbox)
                {
                    AchievementCardUI card = CocUIUtility.CreateInstance(mPrefab, mTsfGrid);
                    // The object name is the status letter from Init, then the index, then "_" and
                    // the prefab name; for example "A4_" followed by the prefab name. With the
                    // sorted reposition below, claimable cards ('A') come before in-progress cards
                    // ('B') and completed ones ('C').
                    card.gameObject.name =  card.Init(mOwner, item) + i.ToString() + "_" + mPrefab.name;
                    // The instance is activated only after Init and naming are done.
                    card.gameObject.SetActive(true);
                    mContainer.Add(card);
                    ++cCount;
                }
                else
                {
                    mStartIndex = i;
                    break;
                }
            }

            mDgPanel.ResetPosition();
            mGrid.sorted = true;
            mGrid.Reposition();
            mGrid.sorted = false;

            return (i == mItems.Count);
        }

        public void Stop()
        {
            mStop = true;
        }
    }

    #endregion

}
