/*
 * Shows the player's ladder rank badge and keeps it in step with the server. SetNewDataFlag, which
 * Start calls and which other code can reach through sInstance, starts a countdown of
 * GetNewDataCount Update calls, after which one upward-state request is sent. SnsReceived stores
 * the reply and raises a flag; the next Update clears it, reopens the rank panel on the ladder tab
 * if the level changed, and redraws the badge sprites.
 */
using UnityEngine;
using Conf;

public class UILadderController : MonoBehaviour {
    const int GetNewDataCount = 10;

    UpwardsStateData mData;
    public static UILadderController sInstance = null;

	public UISprite sprLadderBg;
	public UISprite sprLadderLv;

	/// <summary>
	/// Countdown state: a positive value counts down once per frame, 0 sends the request, and -1
	/// means idle. After SetNewDataFlag sets it to 10, the request goes out on the tenth Update.
	/// </summary>
	int mNeedGetNewData = 0;
	bool mNeedRefreshUI = false;
    void Awake()
    {
        sInstance = this;
    }
    void OnDestroy()
    {
        sInstance = null;
    }

    public void SetNewDataFlag()
    {
        mNeedGetNewData = GetNewDataCount;
    }

    void Start()
    {
        SetNewDataFlag();
    }
	void Update () {
		if( 0 < mNeedGetNewData )
		{
			mNeedGetNewData--;
		}

		if( 0 == mNeedGetNewData )
		{
			mNeedGetNewData = -1;
			//发消息
			GetUpwardsState();
		}


		// The refresh flag set by SnsReceived is consumed here, so each reply redraws the badge
		// once.
		if( mNeedRefreshUI )
		{
			mNeedRefreshUI = false;
            // The rank panel is opened only when the new level differs from last_upward_level.
            if (mData.upward_level != mData.last_upward_level) {
                EmpireAndRankUI rankUI = CocGameManager.instance.empireAndRankUI;
                rankUI.m_TabGroups[(int)EmpireAndRankUI.TabGroup.Rank].m_SelectedTabIndex =
                    3; // the Rank group's TopWorld2 tab: the ladder page
                rankUI.Init(EmpireAndRankUI.TabGroup.Rank);
            }
            RefreshUI();
			
		}
	}

	void RefreshUI()
	{
		if( null == mData )
		{
			return;
		}

		// Without a config entry for the level, the level sprite is hidden and the background
		// keeps its previous sprite.
		LadderConfgData cfg = PlayerManager.instance.mLadderCfg;
		LadderConfig cfgItem = cfg.GetConfig(mData.upward_level);
		if( null != cfgItem )
		{
			sprLadderBg.spriteName = cfgItem.icon_bg;
			sprLadderBg.MakePixelPerfect();
			// An empty icon_lv means the level has no level overlay, so that sprite is hidden.
			if( string.IsNullOrEmpty(cfgItem.icon_lv) )
			{
				sprLadderLv.gameObject.SetActive(false);
			}
			else
			{
				sprLadderLv.gameObject.SetActive(true);
				sprLadderLv.spriteName = cfgItem.icon_lv;
				sprLadderLv.MakePixelPerfect();
			}
		}
		else
		{
			sprLadderLv.gameObject.SetActive(false);
		}
	}

	public void OnUpwardsClick()
	{
		EmpireAndRankUI rankUI = CocGameManager.instance.empireAndRankUI;
		rankUI.m_TabGroups[(int)EmpireAndRankUI.TabGroup.Rank].m_SelectedTabIndex =
			3; // the Rank group's TopWorld2 tab: the ladder page
		rankUI.Init(EmpireAndRankUI.TabGroup.Rank);
	}

	void GetUpwardsState()
	{
        // With the Ladder setting off, no request is sent and the countdown stays idle until
        // SetNewDataFlag is called again.
        if (!BaseConf<Conf.GameSettingsConfManager>.Instance.Ladder)
            return;
		NSSnsProxy.SnsReceived eventReceived = new NSSnsProxy.SnsReceived(SnsReceived);
		// A listener is added for each request and removed in SnsReceived when the first
		// GetUpwardStateEvent arrives.
		NSSnsProxy.Instance.addListener(eventReceived, false);
		
		GetUpwardStateEvent getUpwardStateEvent = new GetUpwardStateEvent(); 
		NSSnsProxy.Instance.addToSendQueue(getUpwardStateEvent);
	}

    /// <summary>
    /// Returns true for every event; only GetUpwardStateEvent updates the data, and a copy also
    /// goes to PlayerManager.mLadderUpdate.
    /// </summary>
    public bool SnsReceived(object obj)
    {
        NSSnsEvent sns = obj as NSSnsEvent;
        if (sns is GetUpwardStateEvent)
        {
            NSSnsProxy.Instance.removeListener(this);
            GetUpwardStateEvent evt = sns as GetUpwardStateEvent;
			PlayerManager.instance.mLadderUpdate = evt.Data;
			mData = evt.Data;
			mNeedRefreshUI = true;
        }

        return true;
    }
}
