/*
 * Drives an empire-war card that shows exactly one of four root panels (loading, no empire, has
 * empire, war started), tracked in mStatus. OnEnable asks the server for the base status at most
 * once per 30 seconds, or sooner when the shared EWarEvent data is dirty; this card is passed to
 * that request, and the public OnResponse methods each switch panels and fill labels from the
 * player's guild info and EWarEvent.Data.sInstance. In the has-empire state, Update refreshes the
 * shield countdown every 5 seconds. Clicks act according to mStatus.
 */
using UnityEngine;
using System;
using CustomAttributes;

public class EmpireWarChoiceCardUI : MonoBehaviour
{
    const float kRequestInterval = 30;
    const float kUpdateInterval = 5;

    [Serializable]
    public class HasEmpireParams : EmpireWarUI.EmpireShowParams
    {
        public UILabel m_Tip;
    }

    [Serializable]
    public class WarStartedParams : EmpireWarUI.EmpireShowParams
    {
        public UILabel m_Star;
    }

    public HasEmpireParams m_HasEmpireParams;
    public WarStartedParams[] m_WarStartedParams;

    public GameObject m_RootLoading;
    public GameObject m_RootNoEmpire;
    public GameObject m_RootHasEmpire;
    public GameObject m_RootWarStarted;
    public EmpireWarUI m_EmpireWarUI;

    /// <summary>
    /// Starting at minus the interval makes the first OnEnable always request: at time 0, 0 - (-30)
    /// = 30, which meets the 30-second threshold.
    /// </summary>
    float mLastRequestTime = -kRequestInterval;
    float mLastUpdateTime;
    State mStatus;

    public enum State
    {
        Loading,
        NoEmpire,
        HasEmpire,
        WarStarted,
    }

    void Awake()
    {
        if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.EmpireWar)
        {
            gameObject.SetActive(false);
            return;
        }

        // Creates the shared data that OnDestroy clears. When the feature is off, no instance is
        // made and the object is deactivated.
        EWarEvent.Data.sInstance = new EWarEvent.Data();
    }

    void OnEnable()
    {
        if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.EmpireWar)
        {
            return;
        }

        var curTime = Time.realtimeSinceStartup;
        // Uses unscaled real time, so pausing or slowing the game does not delay the request
        // throttle.
        if (curTime - mLastRequestTime >= kRequestInterval || EWarEvent.Data.sInstance.IsDirty)
        {
            mLastRequestTime = curTime;

            // ... then ask to server
            mStatus = State.Loading;
            m_RootLoading.SetActive(true);
            m_RootNoEmpire.SetActive(false);
            m_RootHasEmpire.SetActive(false);
            m_RootWarStarted.SetActive(false);

            new EWarEvent.RequestBaseStatus(this);
        }
    }

    void OnDestroy()
    {
        if (EWarEvent.Data.sInstance != null)
        {
            EWarEvent.Data.sInstance = null;
        }
    }

    void Update()
    {
        if (mStatus != State.HasEmpire)
            return;

        // Scaled game time; it matches the Time.time stamp set in OnResponseNotStart, so both
        // measure on the same clock.
        var curTime = Time.time;
        if (curTime - mLastUpdateTime >= kUpdateInterval)
        {
            mLastUpdateTime = curTime;
            SetShieldCountdown();
        }
    }

    public void OnResponseWarStarted()
    {
        mStatus = State.WarStarted;
        m_RootLoading.SetActive(false);
        m_RootNoEmpire.SetActive(false);
        m_RootHasEmpire.SetActive(false);
        m_RootWarStarted.SetActive(true);

        PlayerData player = PlayerManager.instance.Player;

        // Slot 0 is our side and slot 1 the opponent, so the array needs at least two entries.
        // Banner sprites are named "ES" plus the banner id.
        m_WarStartedParams[0].m_EmpireBanner.spriteName = "ES" + player.GuildInfo.BannerId;
        m_WarStartedParams[0].m_EmpireBanner.MakePixelPerfect();
        m_WarStartedParams[0].m_EmpireName.text = player.GuildInfo.GuildName;
        m_WarStartedParams[0].m_Star.text = EWarEvent.Data.sInstance.mOurStar.ToString();

        m_WarStartedParams[1].m_EmpireBanner.spriteName = "ES" + EWarEvent.Data.sInstance.mTheirBanner;
        m_WarStartedParams[1].m_EmpireBanner.MakePixelPerfect();
        m_WarStartedParams[1].m_EmpireName.text = EWarEvent.Data.sInstance.mTheirName;
        m_WarStartedParams[1].m_Star.text = EWarEvent.Data.sInstance.mTheirStar.ToString();
    }

    public void OnResponseNotStart()
    {
        mStatus = State.HasEmpire;
        m_RootLoading.SetActive(false);
        m_RootNoEmpire.SetActive(false);
        m_RootHasEmpire.SetActive(true);
        m_RootWarStarted.SetActive(false);

        PlayerData player = PlayerManager.instance.Player;

        m_HasEmpireParams.m_EmpireBanner.spriteName = "ES" + player.GuildInfo.BannerId;
        m_HasEmpireParams.m_EmpireBanner.MakePixelPerfect();
        m_HasEmpireParams.m_EmpireName.text = player.GuildInfo.GuildName;

        int nextDay = EWarEvent.Data.sInstance.mShieldTime;
        // The shield counts as over only when server time is strictly past mShieldTime. With a
        // shield of 1000, server time 1001 shows the start-war tip, while 1000 shows a countdown
        // of 0.
        if ((int)DalteRen.instance.GetServerTime() - nextDay > 0)
        {
            m_HasEmpireParams.m_Tip.text = Conf.LangMappingKeys.EWAR_BC_STARTWAR_TIP;
        }
        else
        {
            SetShieldCountdown();
            // Restarts the 5-second timer so Update's next refresh comes 5 seconds after this one.
            mLastUpdateTime = Time.time;
        }
    }

    public void OnResponseNoEmpire()
    {
        mStatus = State.NoEmpire;
        m_RootLoading.SetActive(false);
        m_RootNoEmpire.SetActive(true);
        m_RootHasEmpire.SetActive(false);
        m_RootWarStarted.SetActive(false);
    }

    void SetShieldCountdown()
    {
        int seconds = EWarEvent.Data.sInstance.mShieldTime - (int)DalteRen.instance.GetServerTime();
        // When the shield has run out, this re-enters OnResponseNotStart. That call takes the
        // start-war tip branch, so it does not come back here.
        if (seconds < 0)
        {
            OnResponseNotStart();
            return;
        }
        m_HasEmpireParams.m_Tip.text = string.Format(Conf.LangMappingKeys.EWAR_BC_SHIELD_CD
                                                   , WOEUtility.ConvertToStringShort(seconds));
    }

    void OnClickEmpireWar(BattleChooseUI battleChooseUI)
    {
        switch (mStatus)
        {
            case State.HasEmpire:
                var job = PlayerManager.instance.Player.GuildInfo.Job;
                // Only guild job values 3 and 4 may open the start-war page; any other value gets
                // a warning tip.
                if (job != 4 && job != 3)
                {
                    DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.EWAR_BC_WARN_BE_CAESER);
                }
                else
                {
                    m_EmpireWarUI.Init(EmpireWarUI.Page.StartWar);
                }
                break;

            case State.NoEmpire:
                DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.EWAR_BC_WARN_NO_EMPIRE);
                break;

            case State.WarStarted:
                m_EmpireWarUI.Init(EmpireWarUI.Page.Statistics);
                break;

            // Clicks while in Loading do nothing.
            default:
                break;
        }
    }
}
