/*
 * Drives the ladder popup through a small state machine run in Update. Open shows a one-time
 * promotion or demotion screen when the level changed, or else calls OpenNormal. OpenNormal reuses
 * cached ladder data unless none exists or m_GetDataInterval seconds of real time have passed. The
 * Init state sends a GetUpwardDataEvent and waits; SnsReceived passes the reply to CheckNextState,
 * which stores data, looks up the current and next level configs and picks the state the next
 * Update acts on. Every panel opener hides the other panels first, so one sub-view shows at a
 * time.
 */
using UnityEngine;

public class SubPopupUpwardsUI : MonoBehaviour
{
    /// <summary>
    /// State codes compared against LadderData.state. A later reply carrying NoChanged is not
    /// stored by CheckNextState.
    /// </summary>
    public enum DataState
    {
        None = -100,
        NotStart = -1,
        NotInLeaderBoard = -2,
        NoChanged = -3,
        NeedRefresh = 0,
    }

    [System.Serializable]
    public class TopUIRef
    {
        public GameObject rootWait;
        public UpwardsNotStartViewUI rootNotStart;
        public UpwardsNoLadderViewUI rootNoUpwards;
        public UpwardsNormalViewUI rootNormal;

        public UpwardsDetailUI rootDetail;

        public UpwardsCongratulationViewUI rootCongratulation;
        public UpwardsDemotionViewUI rootDemotion;

        public TopUIRef()
        {

        }

        /// <summary>
        /// Resets every sub-view; each Open* and On*Click panel opener calls this first.
        /// </summary>
        public void HideAllUIs()
        {
            rootWait.SetActive(false);
            rootNotStart.Close();
            rootNormal.Close();
            rootDetail.Close();
            rootNoUpwards.Close();

            rootCongratulation.Close();
            rootDemotion.Close();
        }
    }

    public TopUIRef topRefs;

    public float m_GetDataInterval = 30;
    /// <summary>
    /// Holds the most recently awakened instance.
    /// </summary>
    public static SubPopupUpwardsUI sInstance = null;

    private enum UIState
    {
        None = 0,
        NotStart,
        WaitData,
        NoLadder,
        Init,
        Reload,
        CreateRankUIs,
        Done,
    }

    private UIState mState;
    private LadderConfgData mLdrCfg = null;
    private LadderData mLdrData = null;

    /// <summary>
    /// Real time of the last data request; OpenNormal compares it with m_GetDataInterval.
    /// </summary>
    private float mLastTimeGetUpwardData = 0;

    private LadderConfig mCurCfg = null, mNextCfg = null;
    // Use this for initialization
    void Awake ()
{
        sInstance = this;
    }

    public void OpenWithRefresh()
    {
        gameObject.SetActive(true);

        // Unlike OpenNormal, this ignores the interval and always requests fresh data. It also
        // hides every panel, including the wait panel, until the reply arrives.
        float realTime = Time.realtimeSinceStartup;

        mState = UIState.Init;
        mLastTimeGetUpwardData = realTime;
        topRefs.HideAllUIs();
    }


    public void Open()
    {
        // Does nothing when the ladder feature is off in the game settings.
        if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.Ladder)
            return;

        // mLdrCfg is set only here, and CheckNextState uses it to look up configs, so Open must
        // have run before a data reply is handled.
        mLdrCfg = PlayerManager.instance.mLadderCfg;
        UpwardsStateData upData = PlayerManager.instance.mLadderUpdate;
        if (upData != null && upData.upward_level != upData.last_upward_level)
        {// 只弹窗一次
            gameObject.SetActive(true);
            if (upData.upward_level > upData.last_upward_level) // 升级了
            {
                OpenCongratulation(PlayerManager.instance.mLadderUpdate);
            }
            else// 降级了
            {
                OpenDemotion(PlayerManager.instance.mLadderUpdate);
            }
            // Copying the level back makes the next Open find the two equal and go to OpenNormal,
            // so the screen shows once per change.
            upData.last_upward_level = upData.upward_level;
        }
        else
        {
            OpenNormal();
        }
    }

    public void OpenNormal()
    {
        gameObject.SetActive(true);

        float realTime = Time.realtimeSinceStartup;

        // With the default 30-second interval, opening 10 seconds after the last request reuses
        // the cache, while opening 40 seconds after sends a new request.
        if (mLdrData == null || realTime - mLastTimeGetUpwardData >= m_GetDataInterval)
        {
            mState = UIState.Init;
            mLastTimeGetUpwardData = realTime;
        }
        else
        {
            // With cached data the state is chosen directly. NotStart and NotInLeaderBoard are
            // handled by the next Update, and any other state opens the normal panel at once.
            if(mLdrData.state == (int)DataState.NotStart)
            {
                mState = UIState.NotStart;
            }
            else if(mLdrData.state == (int)DataState.NotInLeaderBoard)
            {
                mState = UIState.NoLadder;
            }
            else
            {
                OnNormalClick();
            }
        }
    }

    public void OpenCongratulation(UpwardsStateData upData)
    {
        topRefs.HideAllUIs();
        topRefs.rootCongratulation.Open(upData);
    }

    public void OpenDemotion(UpwardsStateData upData)
    {
        topRefs.HideAllUIs();
        topRefs.rootDemotion.Open(upData);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnWaitClick()
    {
        if (mLdrData == null)
            return;
        topRefs.HideAllUIs();
        topRefs.rootWait.SetActive(true);
    }

    public void OnNormalClick()
    {
        // Each panel opener does nothing until ladder data has arrived.
        if (mLdrData == null)
            return;
        topRefs.HideAllUIs();
        topRefs.rootNormal.Open(mLdrData, mLdrCfg, CurrentConfig, NextConfig);
    }

    public void OnDetailClick()
    {
        if (mLdrData == null)
            return;
        EmpireAndRankUI empAndRank = CocGameManager.instance.empireAndRankUI;
        empAndRank.SendMessage("HidePopup");
        topRefs.HideAllUIs();
        topRefs.rootDetail.Open(mLdrData, mLdrCfg, CurrentConfig);
    }

    public void OnNotStartClick()
    {
        if (mLdrData == null)
            return;
        topRefs.HideAllUIs();
        topRefs.rootNotStart.Open(mLdrData);
    }

    public void OnNoLadderClick()
    {
        if (mLdrData == null)
            return;
        topRefs.HideAllUIs();
        topRefs.rootNoUpwards.Open(mLdrData);
    }

    void Update()
    {
        // NotStart, NoLadder and Reload each open their panel once and move to Done. Init sends
        // the request and parks in WaitData, which only CheckNextState leaves.
        switch (mState)
        {
            case UIState.None:
                break;
            case UIState.NotStart:
                OnNotStartClick();
                mState = UIState.Done;
                break;
            case UIState.NoLadder:
                OnNoLadderClick();
                mState = UIState.Done;
                break;
            case UIState.Init:

                GetUpwardData();
                mState = UIState.WaitData;

                break;
            case UIState.WaitData:
                // do nothing
                break;
            case UIState.Reload:
                OnNormalClick();
                // SetToNewUIs runs only after the normal panel has been opened with the new data.
                topRefs.rootNormal.SetToNewUIs();
                mState = UIState.Done;
                break;
            case UIState.Done:
                break;
        }
    }

    #region private functions
    private void GetUpwardData()
    {
        NSSnsProxy.SnsReceived tmp = new NSSnsProxy.SnsReceived(SnsReceived);
        NSSnsProxy.Instance.addListener(tmp, false);
        GetUpwardDataEvent snsEvt = new GetUpwardDataEvent();
        // The update flag is set only when nothing is cached.
        if (mLdrData == null)
        {
            snsEvt.SetUpdateFlag(1);
        }

        NSSnsProxy.Instance.addToSendQueue(snsEvt);
        mState = UIState.WaitData;
    }

    public bool SnsReceived(System.Object obj)
    {
        NSSnsEvent evt = obj as NSSnsEvent;
        GetUpwardDataEvent concreteEvt = null;
        if (evt is GetUpwardDataEvent)
        {
            bool isFirst = false;
            concreteEvt =  evt as GetUpwardDataEvent;
                        // isFirst must be read before CheckNextState replaces mLdrData.
                        if (mLdrData == null)
            {
                isFirst = true;
            }
            LadderData data = concreteEvt.GetData();
            
            CheckNextState(isFirst, data);

            // 只用一次的监听可以这么写
            NSSnsProxy.Instance.removeListener(this);
        }

        // Returns true for every event; only a GetUpwardDataEvent detaches the listener.
        return true;
    }

    private void CheckNextState(bool isFirst, LadderData newData)
    {
        // 非第一次拿到的数据，且数据没改变
        if (isFirst || newData.state != (int)DataState.NoChanged)
        {
            mLdrData = newData;

            mCurCfg = mLdrCfg.GetConfig(mLdrData.upward_level);
            // The next config is looked up for upward_level + 1, so level 4 loads the configs for
            // 4 and 5.
            mNextCfg = mLdrCfg.GetConfig(mLdrData.upward_level + 1);
        }

        // These checks read mLdrData, which after a NoChanged reply is still the cached data, so
        // the panel follows the cached state. Reload follows unless the cached data itself carries
        // NoChanged on a later reply, in which case mState stays WaitData and the shown panels are
        // left as they are.
        if (mLdrData.state == (int)DataState.NotStart)
        {
            mState = UIState.NotStart;
        }
        else if (mLdrData.state == (int)DataState.NotInLeaderBoard)
        {
            mState = UIState.NoLadder;
        }                       
        else if (isFirst || mLdrData.state != (int)DataState.NoChanged)
        {
             mState = UIState.Reload;
        }
   }
    #endregion

    #region properties
    LadderConfig CurrentConfig
    {
        get
        {
            return mCurCfg;
        }
    }

    LadderConfig NextConfig
    {
        get
        {
            return mNextCfg;
        }
    }
    #endregion
}
