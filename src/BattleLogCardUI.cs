/*
 * Fills one battle-log card from a BattleLogData record: enemy identity and banner, normal or
 * world EP icons, loot, result, stars, elapsed time and up to 14 army cards. Init must run before
 * any click, since the handlers read the stored record and message the EmpireAndRankUI root it was
 * given. Replay and revenge start the battle flow and close the root; click and drag show or hide
 * its popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;


[ExecuteInEditMode]
public class BattleLogCardUI : InboxCardUI
{
    public UILabel m_EnemyLevel;
    public UILabel m_EnemyName;
    public UILabel m_EnemyEmpireName;
    public UISprite m_EnemyEmpireBanner;

    public Transform m_MenuIcon;

    public UILabel m_EnemyEP;
    public UILabel m_EnemyGotGold;
    public UILabel m_EnemyGotFood;
    public UILabel m_BattleResult;
    public UISprite m_BattleResultBackground;
    public UILabel m_BattleTimeAgo;
    public UILabel m_EPDelta;
    public GameObject m_BtnReplay;
    public GameObject m_BtnRevenge;
    public UIGrid m_SoldierCardGrid;

    public SoldierCard_Camp m_SoldierCardPrefab;

    public UISprite m_sprEPIcon;
    public UISprite m_sprEPIconLarge;
    public UISprite m_sprWorldEPIcon;
    public UISprite m_sprWorldEPIconLarge;

    EmpireAndRankUI mMessageReceiver;

    BattleLogData mData;

    public List<UISprite> mBattleStars;

    /// <summary>
    /// Result background tint: full white for a win, dimmed grey for a defeat.
    /// </summary>
    static readonly Color sWinColor = new Color(1f, 1f, 1f, 1f);
    static readonly Color sDefeatColor = new Color(0.8f, 0.8f, 0.8f, 1f);

    public void Init(EmpireAndRankUI root, BattleLogData data)
    {
        mMessageReceiver = root;
        mData = data;

        m_EnemyLevel.text = WOEUtility.PlayerExp2Level(data.EnemyExp).ToString();
        m_EnemyName.text = data.EnemyName;
        if (data.EnemyGuildId == null)
        {
            m_EnemyEmpireName.text = string.Empty;
            m_EnemyEmpireBanner.gameObject.SetActive(false);
        }
        else
        {
            m_EnemyEmpireName.text = data.EnemyGuildName;
            m_EnemyEmpireBanner.gameObject.SetActive(true);
            m_EnemyEmpireBanner.spriteName = "ES" + data.EnemyGuildBannerId;
            m_EnemyEmpireBanner.MakePixelPerfect();
        }

        // IsWorldBattle 0 shows the normal EP icons; any other value shows the world EP icons.
        if (data.IsWorldBattle == 0)
        {
            m_sprEPIcon.gameObject.SetActive(true);
            m_sprEPIconLarge.gameObject.SetActive(true);
            m_sprWorldEPIcon.gameObject.SetActive(false);
            m_sprWorldEPIconLarge.gameObject.SetActive(false);
        }
        else
        {
            m_sprEPIcon.gameObject.SetActive(false);
            m_sprEPIconLarge.gameObject.SetActive(false);
            m_sprWorldEPIcon.gameObject.SetActive(true);
            m_sprWorldEPIconLarge.gameObject.SetActive(true);
        }

        Vector3 menuPos = m_MenuIcon.localPosition;
        Transform t = m_EnemyName.cachedTransform;
        // Places the menu icon 10 units right of the enemy name's rendered right edge, e.g. name
        // at x 50 with scale 20 and relativeSize 4 puts it at 140.
        menuPos.x = t.localPosition.x + t.localScale.x * m_EnemyName.relativeSize.x + 10;
        m_MenuIcon.localPosition = menuPos;

        m_EnemyEP.text = data.EnemyReputationPoint.ToString();
        m_EnemyGotGold.text = data.EnemyGotGold.ToString();
        m_EnemyGotFood.text = data.EnemyGotFood.ToString();

        // This is a defense result: zero or fewer collected stars counts as a win, any star as a
        // defeat.
        m_BattleResult.text = data.collect_star <= 0 ?
            Conf.LangMappingKeys.IET_DEFENSERESULTWIN : Conf.LangMappingKeys.IET_DEFENSERESULTDEFEAT;
        m_BattleResultBackground.color = data.collect_star <= 0 ? sWinColor : sDefeatColor;

        // Colours one star white per collected star, capped by the number of star sprites; other
        // stars keep their existing colour.
        for(int i = 0; i < data.collect_star && i < mBattleStars.Count; ++i)
        {
            mBattleStars[i].color = Color.white;
        }

        // Elapsed time is server time minus the battle timestamp, cast to int before formatting.
        long t2 = System.Convert.ToInt64(DalteRen.instance.GetServerTime());
        m_BattleTimeAgo.text = string.Format(Conf.LangMappingKeys.IET_BATTLETIMEAGO, (WOEUtility.ConvertToString((int)(t2 - data.TimeStamp))));

        m_EPDelta.text = data.ReputationPointDelta.ToString();

        m_BtnReplay.SetActive(data.is_replay_available > 0 ? true : false);
        m_BtnRevenge.SetActive(!data.IsRevenged);

        Transform gridTrans = m_SoldierCardGrid.transform;

        int length = Mathf.Min(14, data.EnemyArmy.Count);

        var avatarMgr = BaseConf<AvatarConfManager>.Instance;

        for (int i = 0; i != length; ++i)
        {
            SoldierCard_Camp card = CocUIUtility.CreateInstance<SoldierCard_Camp>(m_SoldierCardPrefab, gridTrans);
            ArmyData d = data.EnemyArmy[i];
            WOEObjectID avatarID = (WOEObjectID)d.avatar_id;
            // Label text depends on the id: the small castle gets "ES" plus level, ids 601-634
            // drop "HID_" from the enum name, ids 801-898 drop "TMID_" and pass a level of at
            // least 1, others use the avatar config name.
            if (avatarID == WOEObjectID.BID_SmallCastle)
            {
                string text = "ES" + d.level;
                card.Init(null, avatarID, d.num, 0, text);
            }
            else if ((int)avatarID > 600 && (int)avatarID < 635)
            {
                string text = avatarID.ToString().Replace("HID_", string.Empty);
                card.Init(null, avatarID, d.num, 0, text);
            }
            else if ((int)avatarID > 800 && (int)avatarID < 899)
            {
                string text = avatarID.ToString().Replace("TMID_", string.Empty);
                card.Init(null, avatarID, d.num, System.Math.Max(1, d.level), text);
            }
            else
            {
                card.Init(null, avatarID, d.num, d.level, avatarMgr.GetData(avatarID).name);
            }
        }

        // Links drag handling to the UIDraggablePanel on the grandparent so dragging this card
        // scrolls that panel.
        GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();

    }

    void OnReplayClick()
    {
        CloudFadeUI.instance.FadeIn();
        // The replay setup waits for the fade-in to finish through animEndDelegate.
        CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
    }

    private void CloudFadeInEnd()
    {
        // Stores the battle id and enemy name for the replay before building it, then closes the
        // root UI.
        PlayerManager.instance.battleData.BattleID = mData.BattleId;
        PlayerManager.instance.Opponent.SetNickName(mData.EnemyName);

        CocGameManager.instance.BuildToReplay();
        mMessageReceiver.SendMessage("OnCloseClick");
    }

    void OnRevengeClick()
    {
        // Without an army the revenge is refused with a tip and nothing else happens.
        if (!WOECamera.instance.buildSceneManager.HasArmy)
        {
            DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_NOARMY);
            return;
        }

        // Non-zero IsWorldBattle means a world battle; the flag is set on the manager and also
        // passed to the attack call.
        bool isWorldBattle = mData.IsWorldBattle == 0 ? false : true;

        SnsGameManager.instance.isWorldBattle = isWorldBattle;

        SnsGameManager.instance.AttackPlayerWithID(mData.EnemyId, mData.BattleId, isWorldBattle);
        mMessageReceiver.SendMessage("OnCloseClick");
    }

    void OnClick()
    {
        EmpirePopupUI.sClickPosition = transform.position;
        mMessageReceiver.SendMessage("OnShowPopup", mData);
    }

    void OnDrag()
    {
        mMessageReceiver.SendMessage("HidePopup");
    }
}
