/*
 * Drives one challenge card in a scrolling list, built either from a saved-level challenge record
 * or from a configuration entry. Each Init overload fills the reward icon and count and hooks the
 * card into the draggable panel two levels up. It then checks unlock conditions in a fixed order
 * and either enables the card or disables it with the reason as its title, returning a key that
 * ranks the outcome. Clicks branch on whether mNewData was set. Starting a battle stores the
 * challenge on SnsGameManager, fades in clouds and asks the root UI to close.
 */
using UnityEngine;


public class EmpireChallengeCard : UIDisabled2
{
    public UILabel		m_Title;
    public UISprite   m_ResourceIcon;
    public UILabel    m_ResourceCount;
    /// <summary>
    /// Set only by the configuration-based Init; when non-null, both click handlers hand off to the
    /// OnNew variants.
    /// </summary>
    private Conf.ChallengeConf mNewData;
    /// <summary>
    /// Mirrors the enabled state, is kept in step by the Enable and Disable overrides, and is read
    /// by every click handler.
    /// </summary>
    private bool                      mEnable = false;
    private LevelSaveData.Challenge   mData;
    private EmpireAndRankUI           mMessageReceiver;
    
    /// <summary>
    /// Record-based setup. Only the first reward is shown, so data.m_Rewards must hold at least one
    /// entry.
    /// </summary>
    public string Init(EmpireAndRankUI root, LevelSaveData.Challenge data, int index, bool canChallenge)
    {
        int townHallLevel = WOECamera.instance.buildSceneManager.townCenter.level;

        mData = data;
        mMessageReceiver = root;
        LevelSaveData.Reward reward = data.m_Rewards[0];
        m_ResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(reward.m_Res);
        m_ResourceIcon.MakePixelPerfect();
        m_ResourceCount.text = reward.m_Value.ToString();

        // Points the card's drag contents at the UIDraggablePanel two levels up, so dragging the
        // card scrolls the list.
        UIDragPanelContents dragContents = GetComponent<UIDragPanelContents>();
        dragContents.draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();

        // m_Limits[0] is the required town hall level and m_Limits[1] the required guild level; a
        // null or short array counts a missing limit as 0, which any level meets.
        int limitCount = data.m_Limits == null ? 0 : data.m_Limits.Length;
        int townLevelLimit = limitCount > 0 ? data.m_Limits[0] : 0;
        int levelLimit = limitCount > 1 ? data.m_Limits[1] : 0;
        // The first failing check wins: with town hall 5 and a limit of 6 the card shows the town
        // hall message even if the guild level is also too low.
        if (townHallLevel < townLevelLimit)
        {
            m_Title.text = string.Format(Conf.LangMappingKeys.IST_LEVELLIMIT, townLevelLimit);
            Disable();
            // Keys start with A for playable, B for out of attempts and C for locked, so an
            // ordinal string comparison places them in that order.
            return "C-" + index.ToString();
        }
        else if ( PlayerManager.instance.Player.GuildInfo.Level < levelLimit)
        {
            m_Title.text = string.Format(Conf.LangMappingKeys.IET_LEVELLIMIT, levelLimit);
            Disable();
            return "C-" + index.ToString();
        }
        else if ( !canChallenge )
        {
            m_Title.text = Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT;
            Disable();
            return "B-" + index.ToString();
        }

        m_Title.text = Conf.LangMappingKeys.GetString("ECN_" + mData.m_MapId);
        Enable();

        // Playable keys use int.MaxValue minus index, so index 3 gives A-2147483644 and index 4
        // gives A-2147483643. While the number keeps ten digits (index up to 1147483647), string
        // comparison puts higher indices first.
        return "A-" + (int.MaxValue - index).ToString();
    }

    /// <summary>
    /// Record-based start. A disabled card only repeats its title, which holds the lock reason, as
    /// a tip. Otherwise the player needs an army and a bag with room before the record is handed to
    /// SnsGameManager as a local battle.
    /// </summary>
    void OnChallengeClick()
    {
        if (mNewData != null)
        {
            OnNewChallengeClick();
            return;
        }
        if (mEnable)
        {
            if (!WOECamera.instance.buildSceneManager.HasArmy)
            {
                DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_NOARMY);
                return;
            }

			if (ItemDataManager.Instance.IsFull)
			{
				DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_BagFullHint);
				return;
			}

            SnsGameManager.instance.challenge = mData;
            SnsGameManager.instance.battleType = SnsGameManager.BattleType.LocalBattle;
            // CloudFadeInEnd runs once the fade-in animation ends, and the root UI is told to
            // close right after the fade starts.
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
            mMessageReceiver.SendMessage("OnCloseClick");
        }
        else
        {
            DalteRen.instance.popupTips.PushTip(m_Title.text);
        }
    }

    /// <summary>
    /// Record-based sweep; needs at least one remaining EmpireOfRaids VIP use and room in the bag,
    /// then passes the record's UniqueId to SweepUI.
    /// </summary>
    void OnSweepClick()
    {
        if (mNewData != null)
        {
            OnNewSweepClick();
            return;
        }
        if (mEnable)
        {
            if (PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.EmpireOfRaids) <= 0)
            {
                DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.VIP_RunOut);
                return;
            }

			if (ItemDataManager.Instance.IsFull)
			{
				DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_BagFullHint);
				return;
			}

            SweepUI.sInstance.DoSweep(VipAssets.PrivilegeType.EmpireOfRaids, mData.UniqueId);
        }
        else
        {
            DalteRen.instance.popupTips.PushTip(m_Title.text);
        }
    }

    /// <summary>
    /// Animation-end callback for both battle paths; it constructs a GetChallengeData request with
    /// true.
    /// </summary>
    void CloudFadeInEnd()
    {
        new EmpireChallengeEvents.GetChallengeData(true);
    }

    /// <summary>
    /// Both overrides call the base first and then set mEnable, so the flag matches the base state
    /// after either call.
    /// </summary>
    public override void Enable()
    {
        base.Enable();
        mEnable = true;
    }

    /// <summary>
    /// Sets the title first, so the reason shown on later clicks matches this disabled state.
    /// </summary>
    public void Disable(string txt)
    {
        m_Title.text = txt;
        Disable();
    }

    public override void Disable()
    {
        base.Disable();
        mEnable = false;
    }

    /// <summary>
    /// Configuration-based sweep with the same checks in the same order as OnSweepClick, but it
    /// sends challenge_id through DoSweepV2.
    /// </summary>
    void OnNewSweepClick()
    {
        if (!mEnable)
        {
            DalteRen.instance.popupTips.PushTip(m_Title.text);
            return;
        }

        if (PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.EmpireOfRaids) <= 0)
        {
            DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.VIP_RunOut);
            return;
        }

        if (ItemDataManager.Instance.IsFull)
        {
            DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_BagFullHint);
            return;
        }
        
        SweepUI.sInstance.DoSweepV2( VipAssets.PrivilegeType.EmpireOfRaids, mNewData.challenge_id );
    }

    /// <summary>
    /// Configuration-based start. After the enable, army and bag checks, cached map data lets the
    /// battle start at once; otherwise the map is requested by challenge_id and the battle starts
    /// from OnSingleMapDataReceived.
    /// </summary>
    void OnNewChallengeClick()
    {
        if (!mEnable)
        {
            DalteRen.instance.popupTips.PushTip(m_Title.text);
            return;
        }

        if (!WOECamera.instance.buildSceneManager.HasArmy)
        {
            DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_NOARMY);
            return;
        }

        if (ItemDataManager.Instance.IsFull)
        {
            DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_BagFullHint);
            return;
        }

        if (mNewData.Data != null)
        {
            EnterSingleBattle();
            return;
        }

        SinglePlayEvents.GetSingleMapEvents request = new SinglePlayEvents.GetSingleMapEvents();
        request.SetData(this.mNewData.challenge_id);
        request.SetSnsDlg(OnSingleMapDataReceived);

        NSSnsProxy.Instance.addToSendQueue(request);
    }

    /// <summary>
    /// Configuration-based setup. Before the town hall, guild level and attempt checks of the
    /// record-based Init, it requires the challenge's unlock hero to be owned with extra_slot above
    /// 0.
    /// </summary>
    public string Init(EmpireAndRankUI root, Conf.ChallengeConf data, int index, bool canChallenge)
    {
        int townHallLevel = WOECamera.instance.buildSceneManager.townCenter.level;

        mNewData = data;
        mMessageReceiver = root;
        m_ResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(mNewData.reward_type);
        m_ResourceIcon.MakePixelPerfect();
        m_ResourceCount.text = mNewData.reward_num.ToString();

        UIDragPanelContents dragContents = GetComponent<UIDragPanelContents>();
        dragContents.draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();
        
        // Limits come straight from configuration, so a zero limit is always met.
        int townLevelLimit = (int)mNewData.townLimit;
        int levelLimit = (int)mNewData.levelLimit; ;
        var conf = Conf.DungeonConfManager.Instance.GetConfByChallengeId(mNewData.challenge_id);
        HeroData hero = null;
        // TryGetValue leaves hero null when the player does not own conf.unlock_hero, and that
        // case falls into the locked branch.
        PlayerManager.instance.Player.heroDict.TryGetValue(conf.unlock_hero, out hero);
        if (hero == null ||  hero.extra_slot <= 0)
        {
            string name = string.Empty;
            // The mercenary hero is named with the player's nickname. Any other hero's name is
            // looked up by swapping HID_ for HM_ in its id.
            if (conf.unlock_hero == WOEObjectID.HID_Mercenary)
            {
                name = PlayerManager.instance.Player.GetNickName();
            }
            else
            {
                name = Conf.LangMappingKeys.GetString(conf.unlock_hero.ToString().Replace("HID_", "HM_"));
            }
            m_Title.text = "please unlock " + name + " first!";
            Disable();
            // Unlike the other locked cases, this card is also hidden by deactivating its
            // GameObject.
            gameObject.SetActive(false);
            return "C-" + index.ToString();
        }
        else if (townHallLevel < townLevelLimit)
        {
            m_Title.text = string.Format(Conf.LangMappingKeys.IST_LEVELLIMIT, townLevelLimit);
            Disable();
            return "C-" + index.ToString();
        }
        else if (PlayerManager.instance.Player.GuildInfo.Level < levelLimit)
        {
            m_Title.text = string.Format(Conf.LangMappingKeys.IET_LEVELLIMIT, levelLimit);
            Disable();
            return "C-" + index.ToString();
        }
        else if (!canChallenge)
        {
            m_Title.text = Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT;
            Disable();
            return "B-" + index.ToString();
        }

        m_Title.text = Conf.LangMappingKeys.GetString("ECN_" + mNewData.challenge_id);
        Enable();

        return "A-" + (int.MaxValue - index).ToString();
    }
    
    /// <summary>
    /// Response callback for the map request. A non-OK code returns with no message and no battle.
    /// On success the data is cached on mNewData, so a later click skips the request.
    /// </summary>
    void OnSingleMapDataReceived(NSSnsEvent evt)
    {
        if (evt is SinglePlayEvents.GetSingleMapEvents)
        {
            SinglePlayEvents.GetSingleMapEvents request = evt as SinglePlayEvents.GetSingleMapEvents;
            if (request.code != ServerErrorCode.OK)
            {
                return;
            }

            mNewData.Data = request.Data;

            EnterSingleBattle();
        }
    }
    
    /// <summary>
    /// Same battle start as the record-based path, but the configuration is stored in nChallengeCfg
    /// instead of challenge.
    /// </summary>
    void EnterSingleBattle()
    {
        SnsGameManager.instance.nChallengeCfg = mNewData;
        SnsGameManager.instance.battleType = SnsGameManager.BattleType.LocalBattle;
        CloudFadeUI.instance.FadeIn();
        CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;

        mMessageReceiver.SendMessage("OnCloseClick");
    }
}
