/*
 * Drives the empire war panel through a loading page, a start-war page with two challenge targets
 * and a statistics page with a member list and an info subview. Init either shows loading and
 * creates a server request, at most once every 30 seconds per page, or fills the page straight
 * from the shared EWarEvent.Data. FillPageStartWar and FillPageStatistic read that data and set
 * both page fields. Update refreshes the countdown of the shown page every 5 seconds.
 * m_CurrentPage is what is on screen, while m_TargetPage is where loading leads and where the
 * return button goes back from.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EmpireWarUI : CocUIBase
{
    /// <summary>
    /// Both intervals are in seconds, since they are compared with Time.time.
    /// </summary>
    const float kRequestInterval = 30;
    const float kUpdateInterval = 5;

    /// <summary>
    /// The display groups extend each other, so a full challenge entry has every banner, name, loss
    /// and rank field plus its challenge button.
    /// </summary>
    [Serializable]
    public class EmpireShowParams
    {
        public UISprite m_EmpireBanner;
        public UILabel m_EmpireName;
    }

    [Serializable]
    public class EmpireShowStatParams : EmpireShowParams
    {
        public UILabel m_Star;
        public Transform m_StarBar;
    }

    [Serializable]
    public class EmpireShowDetailParams : EmpireShowParams
    {
        public UILabel m_LossAchieve;
        public UILabel m_LossStar;
    }

    [Serializable]
    public class EmpireShowFullParams : EmpireShowDetailParams
    {
        public UILabel m_Rank;
        public UILabel m_AchievePoint;
        public UIDisabled m_BtnChallenge;
    }

    [Serializable]
    public class StartWarParams
    {
        public EmpireShowDetailParams m_MyEmpire;
        public EmpireShowFullParams[] m_ChallengeEmpires;
        public UILabel m_ShieldCountdown;
    }

    [Serializable]
    public class StatisticsParams
    {
        public EmpireShowStatParams[] m_Empires;
        public UILabel m_CountdownTitle;
        public UILabel m_Countdown;
        public Transform m_VSBlock;
        public GameObject m_RootMemberList;
        public GameObject m_RootInfo;
        public UIDisabled m_BtnShowInfo;
        public UIDisabled m_BtnAttack;
        public EmpireWarMemberCardUI m_MemberCardPrefab;
        public Transform m_MemberCardsRoot;
        /// <summary>
        /// Filled at runtime with the spawned cards, so the next statistics fill can destroy them.
        /// </summary>
        [NonSerialized]
        public List<EmpireWarMemberCardUI> m_MemberCards = new List<EmpireWarMemberCardUI>();
        public UILabel[] m_Days;
        public Transform m_TodayBackground;
    }

    public enum Page
    {
        Loading,
        StartWar,
        Statistics,
        StatisticsInfo,
    }

    public StartWarParams m_StartWarParams;
    public StatisticsParams m_StatisticsParams;
    public GameObject m_RootLoading;
    public GameObject m_RootStartWar;
    public GameObject m_RootStatistics;

    Page m_CurrentPage;
    Page m_TargetPage;
    /// <summary>
    /// Starting at minus the interval lets the first Init pass the throttle: at Time.time 0, 0 -
    /// (-30) = 30 reaches the 30-second limit.
    /// </summary>
    float mLastRequestTime = -kRequestInterval;
    float mLastDetailRequestTime = -kRequestInterval;
    /// <summary>
    /// Shared by both pages, so switching pages does not reset the 5-second refresh timer.
    /// </summary>
    float mLastUpdateTime;
    float mStarBarAvgWidth;
    float mVSBlockWidth;

    public static EmpireWarUI sInstance;

    void Awake()
    {
        sInstance = this;

        // Half the x distance between the two star bars. With bars at x -200 and 200, the average
        // width is 200, and that value is the bar scale when the stars are even.
        mStarBarAvgWidth = 0.5f * (m_StatisticsParams.m_Empires[1].m_StarBar.localPosition.x - m_StatisticsParams.m_Empires[0].m_StarBar.localPosition.x);
        mVSBlockWidth = 55f;
    }

    void OnDestroy()
    {
        sInstance = null;
    }

    protected override void Update()
    {
        base.Update();

        // Re-enabled every frame, so the countdown refresh below keeps running.
        enabled = true;

        switch (m_CurrentPage)
        {
            case Page.StartWar:
                var curTime = Time.time;
                if (curTime - mLastUpdateTime >= kUpdateInterval)
                {
                    mLastUpdateTime = curTime;
                    SetShieldCountdown();
                }
                break;

            case Page.Statistics:
                var curTime2 = Time.time;
                if (curTime2 - mLastUpdateTime >= kUpdateInterval)
                {
                    mLastUpdateTime = curTime2;
                    SetWarCountdown();
                }
                break;

            default:

                break;
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        Debug.Log("OnOpen");
    }

    protected override void OnClose()
    {
        base.OnClose();

        Debug.Log("OnClose");
    }

    /// <summary>
    /// The panel is opened before the page is chosen. Loading and StatisticsInfo fall to the
    /// default case, so they only open the panel.
    /// </summary>
    public void Init(Page targPage)
    {
        Open(true);

        float curTime = Time.time;

        switch (targPage)
        {
            case Page.StartWar:
                // Within 30 seconds of the last start-war request, the page is redrawn from the
                // data already held instead of asking again.
                if (curTime - mLastRequestTime >= kRequestInterval)
                {
                    mLastRequestTime = curTime;

                    m_CurrentPage = Page.Loading;
                    m_TargetPage = Page.StartWar;
                    m_RootLoading.SetActive(true);
                    m_RootStartWar.SetActive(false);
                    m_RootStatistics.SetActive(false);

                    // The loading root stays visible and both page fields stay on Loading or
                    // StartWar until FillPageStartWar runs.
                    new EWarEvent.RequestChallengeEmpireList();
                }
                else
                {
                    FillPageStartWar();
                }
                break;

            case Page.Statistics:
                // Uses its own timestamp, so a recent start-war request does not hold back a
                // statistics request, and the reverse.
                if (curTime - mLastDetailRequestTime >= kRequestInterval)
                {
                    mLastDetailRequestTime = curTime;

                    m_CurrentPage = Page.Loading;
                    m_TargetPage = Page.Statistics;
                    m_RootLoading.SetActive(true);
                    m_RootStartWar.SetActive(false);
                    m_RootStatistics.SetActive(false);

                    new EWarEvent.RequestDetailStatus();
                }
                else
                {
                    FillPageStatistic();
                }
                break;

            default:

                break;
        }
    }

    public void FillPageStartWar()
    {
        m_CurrentPage = Page.StartWar;
        m_TargetPage = Page.StartWar;
        m_RootLoading.SetActive(false);
        m_RootStartWar.SetActive(true);
        m_RootStatistics.SetActive(false);

        PlayerData player = PlayerManager.instance.Player;

        m_StartWarParams.m_MyEmpire.m_EmpireBanner.spriteName = "ES" + player.GuildInfo.BannerId;
        m_StartWarParams.m_MyEmpire.m_EmpireBanner.MakePixelPerfect();
        m_StartWarParams.m_MyEmpire.m_EmpireName.text = player.GuildInfo.GuildName;
        m_StartWarParams.m_MyEmpire.m_LossAchieve.text = EWarEvent.Data.sInstance.mOurLossAchievePoint.ToString();
        m_StartWarParams.m_MyEmpire.m_LossStar.text = EWarEvent.Data.sInstance.mOurLossStar.ToString();

        // Fixed at two targets, so both m_ChallengeEmpires and mChallengeEmpires must hold at
        // least two entries.
        for (int i = 0; i != 2; ++i)
        {
            m_StartWarParams.m_ChallengeEmpires[i].m_AchievePoint.text  = EWarEvent.Data.sInstance.mChallengeEmpires[i].mAchievePoint.ToString();

            // Challenge buttons are enabled only while mWarStartedDifftime is negative.
            if (EWarEvent.Data.sInstance.mWarStartedDifftime < 0)
            {
                m_StartWarParams.m_ChallengeEmpires[i].m_BtnChallenge.Enable();
            }
            else
            {
                m_StartWarParams.m_ChallengeEmpires[i].m_BtnChallenge.Disable();
            }

            m_StartWarParams.m_ChallengeEmpires[i].m_EmpireBanner.spriteName                    = "ES" + EWarEvent.Data.sInstance.mChallengeEmpires[i].mBanner;
            m_StartWarParams.m_ChallengeEmpires[i].m_EmpireBanner.MakePixelPerfect();
            m_StartWarParams.m_ChallengeEmpires[i].m_EmpireName.text                            = EWarEvent.Data.sInstance.mChallengeEmpires[i].mName;
            m_StartWarParams.m_ChallengeEmpires[i].m_LossAchieve.text                           = EWarEvent.Data.sInstance.mChallengeEmpires[i].mLossAchievePoint.ToString();
            m_StartWarParams.m_ChallengeEmpires[i].m_LossStar.text                              = EWarEvent.Data.sInstance.mChallengeEmpires[i].mLossStar.ToString();
            m_StartWarParams.m_ChallengeEmpires[i].m_Rank.text                                  = EWarEvent.Data.sInstance.mChallengeEmpires[i].mRank.ToString();
        }

        // Called at once so the shield label is correct before the first 5-second refresh in
        // Update.
        SetShieldCountdown();
    }

    public void FillPageStatistic()
    {
        m_CurrentPage = Page.Statistics;
        m_TargetPage = Page.Statistics;
        m_RootLoading.SetActive(false);
        m_RootStartWar.SetActive(false);
        m_RootStatistics.SetActive(true);
        // The member list's parent is reactivated because the info subview hides it.
        m_StatisticsParams.m_RootMemberList.transform.parent.gameObject.SetActive(true);
        m_StatisticsParams.m_RootMemberList.SetActive(true);
        m_StatisticsParams.m_RootInfo.SetActive(false);

        PlayerData player = PlayerManager.instance.Player;

        // Buckets the star lead into -3..3. Example: 30 against 5 gives a difference of 25, which
        // falls in the >20 bucket as 2. A difference of exactly -20 gives -1, and 50 gives 2,
        // since each bound is strict.
        int starDiff            = EWarEvent.Data.sInstance.mOurStar - EWarEvent.Data.sInstance.mTheirStar;
        float starDiffNormalized;
        if (starDiff < -50)
        {
            starDiffNormalized = -3;
        }
        else if (starDiff < -20)
        {
            starDiffNormalized = -2;
        }
        else if (starDiff < 0)
        {
            starDiffNormalized = -1;
        }
        else if (starDiff > 50)
        {
            starDiffNormalized = 3;
        }
        else if (starDiff > 20)
        {
            starDiffNormalized = 2;
        }
        else if (starDiff > 0)
        {
            starDiffNormalized = 1;
        }
        else
        {
            starDiffNormalized = 0;
        }

        m_StatisticsParams.m_Empires[0].m_EmpireBanner.spriteName   = "ES" + player.GuildInfo.BannerId;
        m_StatisticsParams.m_Empires[0].m_EmpireBanner.MakePixelPerfect();
        m_StatisticsParams.m_Empires[0].m_EmpireName.text           = player.GuildInfo.GuildName;
        m_StatisticsParams.m_Empires[0].m_Star.text                 = EWarEvent.Data.sInstance.mOurStar.ToString();

        Vector3 scale_0                                             = m_StatisticsParams.m_Empires[0].m_StarBar.localScale;
        // Our bar grows by the bucket times 55 while theirs shrinks by the same amount, so the two
        // scales always add up to twice the average. For bucket 2 and an average of 200, that is
        // 310 and 90.
        scale_0.x                                                   = mStarBarAvgWidth + starDiffNormalized * mVSBlockWidth;
        m_StatisticsParams.m_Empires[0].m_StarBar.localScale        = scale_0;

        m_StatisticsParams.m_Empires[1].m_EmpireBanner.spriteName   = "ES" + EWarEvent.Data.sInstance.mTheirBanner;
        m_StatisticsParams.m_Empires[1].m_EmpireBanner.MakePixelPerfect();
        m_StatisticsParams.m_Empires[1].m_EmpireName.text           = EWarEvent.Data.sInstance.mTheirName;
        m_StatisticsParams.m_Empires[1].m_Star.text                 = EWarEvent.Data.sInstance.mTheirStar.ToString();

        Vector3 scale_1                                             = m_StatisticsParams.m_Empires[1].m_StarBar.localScale;
        scale_1.x                                                   = mStarBarAvgWidth - starDiffNormalized * mVSBlockWidth;
        m_StatisticsParams.m_Empires[1].m_StarBar.localScale        = scale_1;

        Vector3 localPosVS                                          = m_StatisticsParams.m_VSBlock.localPosition;
        // The VS block shifts by the same offset and sits where the bars meet. Bucket 0 puts it at
        // x 0.
        localPosVS.x                                                = starDiffNormalized * mVSBlockWidth;
        m_StatisticsParams.m_VSBlock.localPosition                  = localPosVS;

        // The label for mDay shows the today text and takes the highlight background. The others
        // show 1-based numbers, so index 2 is formatted with 3.
        for (int i = 0; i != m_StatisticsParams.m_Days.Length; ++i)
        {
            if (i == EWarEvent.Data.sInstance.mDay)
            {
                m_StatisticsParams.m_Days[i].text = Conf.LangMappingKeys.EWAR_PLAYER_TODAY;
                m_StatisticsParams.m_TodayBackground.localPosition = m_StatisticsParams.m_Days[i].cachedTransform.localPosition;
            }
            else
            {
                m_StatisticsParams.m_Days[i].text = string.Format(Conf.LangMappingKeys.EWAR_PLAYER_DAY, i + 1);
            }
        }

        // States other than Ready and War leave the countdown title and attack button as they
        // were.
        switch (EWarEvent.Data.sInstance.CurrentState)
        {
            case EWarEvent.Data.State.Ready:
                m_StatisticsParams.m_CountdownTitle.text = Conf.LangMappingKeys.EWAR_COUNTDOWN_TIME;
                m_StatisticsParams.m_BtnAttack.Disable();
                break;
            case EWarEvent.Data.State.War:
                m_StatisticsParams.m_CountdownTitle.text = Conf.LangMappingKeys.EWAR_REMAIN_TIME;
                // Attack is allowed while today's attack count in the first mMembers entry is
                // below its maximum.
                var attackCount = EWarEvent.Data.sInstance.mMembers[0].mAttackStatus[EWarEvent.Data.sInstance.mDay];
                if (attackCount.mAttackCount < attackCount.MaxAttackCount)
                {
                    m_StatisticsParams.m_BtnAttack.Enable();
                }
                else
                {
                    m_StatisticsParams.m_BtnAttack.Disable();
                }
                break;
        }

        SetWarCountdown();

        m_StatisticsParams.m_BtnShowInfo.Enable();

        // Destroy takes effect only at the end of the frame, so each old card is deactivated first
        // to hide it at once, and the list is cleared before the new cards are added.
        foreach (EmpireWarMemberCardUI card in m_StatisticsParams.m_MemberCards)
        {
            card.gameObject.SetActive(false);
            Destroy(card.gameObject);
        }
        m_StatisticsParams.m_MemberCards.Clear();

        Transform cardsRoot         = m_StatisticsParams.m_RootMemberList.transform;
        UIDraggablePanel dragPanel  = m_StatisticsParams.m_RootMemberList.GetComponent<UIDraggablePanel>();
        foreach (EWarEvent.MemberInfo memberInfo in EWarEvent.Data.sInstance.mMembers)
        {
            var card = CocUIUtility.CreateInstance(m_StatisticsParams.m_MemberCardPrefab, cardsRoot);
            card.Init(this, memberInfo);

            // Linking each card to the list's drag panel lets a drag that starts on a card scroll
            // the list.
            card.GetComponent<UIDragPanelContents>().draggablePanel = dragPanel;
            m_StatisticsParams.m_MemberCards.Add(card);
        }
        // Asks the grid to lay out the new cards.
        m_StatisticsParams.m_RootMemberList.GetComponent<UIGrid>().repositionNow = true;
    }

    void SetShieldCountdown()
    {
        // Remaining seconds are the shield end time minus the server time. Zero or less shows the
        // none text instead of a duration.
        int seconds = EWarEvent.Data.sInstance.mShieldTime - (int)DalteRen.instance.GetServerTime();
        m_StartWarParams.m_ShieldCountdown.text = seconds <= 0
            ? Conf.LangMappingKeys.EWAR_NONE
            : WOEUtility.ConvertToStringShort(seconds);
    }

    void SetWarCountdown()
    {
        // Counts down to mEndTime. In the Ready state this is the start of the war, and in War it
        // is the remaining time, as the titles set in FillPageStatistic show.
        int seconds = EWarEvent.Data.sInstance.mEndTime - (int)DalteRen.instance.GetServerTime();
        if (seconds < 0)
        {
            switch (EWarEvent.Data.sInstance.CurrentState)
            {
                case EWarEvent.Data.State.Ready:
                    // The state is set to War before the request, so the next tick, still past
                    // mEndTime, goes to the War case and does not request again every 5 seconds.
                    EWarEvent.Data.sInstance.CurrentState = EWarEvent.Data.State.War;
                    m_CurrentPage = Page.Loading;
                    m_TargetPage = Page.Statistics;
                    m_RootLoading.SetActive(true);
                    m_RootStartWar.SetActive(false);
                    m_RootStatistics.SetActive(false);

                    new EWarEvent.RequestDetailStatus();
                    break;
                case EWarEvent.Data.State.War:
                    break;
            }
        }
        m_StatisticsParams.m_Countdown.text = WOEUtility.ConvertToStringShort(seconds);
    }

    void OnStartWarClick(GameObject sender)
    {
        // The button's index in m_ChallengeEmpires picks the matching entry in mChallengeEmpires.
        // A disabled button is matched but ignored, and the loop stops at the first match.
        for (int i = 0; i != m_StartWarParams.m_ChallengeEmpires.Length; ++i)
        {
            var btnChallenge = m_StartWarParams.m_ChallengeEmpires[i].m_BtnChallenge;
            if (btnChallenge.gameObject == sender)
            {
                if (btnChallenge.IsEnable)
                {
                    m_CurrentPage = Page.Loading;
                    m_TargetPage = Page.StartWar;
                    m_RootLoading.SetActive(true);
                    m_RootStartWar.SetActive(false);
                    m_RootStatistics.SetActive(false);

                    // The loading page stays up with StartWar as the target while the request is
                    // pending.
                    new EWarEvent.StartWar(EWarEvent.Data.sInstance.mChallengeEmpires[i].mUid);
                }
                break;
            }
        }
    }

    void OnDetailClick()
    {
        // Runs only from the member list view. Disabling the button and setting both page fields
        // to StatisticsInfo makes the return button go back to the list instead of leaving the
        // panel.
        if (m_CurrentPage == Page.Statistics && m_StatisticsParams.m_BtnShowInfo.IsEnable)
        {
            m_StatisticsParams.m_RootInfo.SetActive(true);
            m_StatisticsParams.m_RootMemberList.transform.parent.gameObject.SetActive(false);
            m_StatisticsParams.m_BtnShowInfo.Disable();
            m_CurrentPage = m_TargetPage = Page.StatisticsInfo;
        }
    }

    void OnAttackClick()
    {
        if (m_StatisticsParams.m_BtnAttack.IsEnable)
        {

            // The delegate is set before FadeIn so the battle starts once the fade animation ends,
            // after the panel has closed.
            CloudFadeUI.instance.animEndDelegate = () =>
            {
                SnsGameManager.instance.battleType = SnsGameManager.BattleType.EmpireWar;
                CocGameManager.instance.BuildToBattle();
            };

            CloudFadeUI.instance.FadeIn();
            Close(false);
        }
    }

    void OnCloseClick()
    {
        Close(false);
    }

    void OnReturnClick()
    {
        // Goes by the target page, so a return during loading acts for the page being loaded. The
        // StartWar and Statistics cases hand control to the battle choice panel.
        switch (m_TargetPage)
        {
            case Page.StartWar:
            case Page.Statistics:
                CocGameManager.instance.battleChooseUI.Init();
                break;
            case Page.StatisticsInfo:
                // Reverses OnDetailClick: hides the info, shows the list again and re-enables the
                // info button.
                m_StatisticsParams.m_RootInfo.SetActive(false);
                m_StatisticsParams.m_RootMemberList.transform.parent.gameObject.SetActive(true);
                m_StatisticsParams.m_BtnShowInfo.Enable();
                m_CurrentPage = m_TargetPage = Page.Statistics;
                break;
            default:
                break;
        }
    }
}
