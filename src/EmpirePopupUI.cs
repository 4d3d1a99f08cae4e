/*
 * Shows a popup of action buttons for a player picked from a guild list, ranking, battle log, mail
 * or invite list. Each public Init overload starts with a toggle: picking the same player again
 * while the popup is visible hides it. Otherwise the overload stores the target id in mPlayerUID
 * and builds a PopupButton flag set from the viewer's guild, job and server. It then hands that
 * set to the private Init, which shows the matching buttons, sizes the background and places it
 * near sClickPosition. Click handlers act on mPlayerUID, mPromoteJob, mEmpireInfo or mSelData, and
 * use SendMessage to tell m_MessageReceiver or the rank UI to close or hide.
 */
using UnityEngine;
using System;
using IxleRia;
using Conf;

public class EmpirePopupUI : MonoBehaviour {
    public Transform m_TsfRoot;
    public Transform m_BackgroundRoot;
    public Transform m_BackgroundSprite;
    public UILabel m_MainName;
    public UIGrid m_Grid;
    public GameObject m_BtnVisit;
    public GameObject m_BtnKick;
    public GameObject m_BtnView;
    public GameObject m_BtnPromote;
    public UILabel m_PromoteText;
    public GameObject m_BtnPromoteGoddess;
    public UILabel m_PromoteGoddessText;
    public GameObject m_BtnDemote;
    public GameObject m_BtnInvite;
    public GameObject m_BtnProvoke;
    public GameObject m_BtnRedPacket;
    public EmpireAndRankUI m_MessageReceiver;
    public GameObject m_BtnFight;
	public GameObject m_BtnWonder;

    /// <summary>
    /// Guild opened by the View button, or the viewer's own guild in the invite branches. One
    /// instance is reused across picks: only branches that add View or pass the invite checks
    /// overwrite it, and fields they don't touch keep their earlier values.
    /// </summary>
    GuildInfoData mEmpireInfo = new GuildInfoData();

    /// <summary>
    /// Id of the player the popup is showing, and null while it is hidden. The public Init
    /// overloads compare against it to toggle. The private Init compares it with the local player's
    /// GUID to decide Fight and Wonder, so it must be assigned before that call.
    /// </summary>
    string mPlayerUID;
    /// <summary>
    /// Job code that OnPromoteClick applies. It is written only together with the Promote flag and
    /// its office title: 2 when a member is promoted, 3 when an elder is.
    /// </summary>
    int mPromoteJob = 0;
    /// <summary>
    /// Layout values in UI units. Padding plus one button height give the background height for the
    /// first button, and 320 is the half-height that AdjustPosition keeps the popup within.
    /// </summary>
    const float cBtnSideSpace = 52f;
    const float cBtnHeight = 56f;

    const float cHalfUIHeight = 320f;
    /// <summary>
    /// Set by the clicked card before it asks for the popup (the inbox invite card writes its world
    /// position here); the private Init reads it to place the popup.
    /// </summary>
    public static Vector3 sClickPosition;

    /// <summary>
    /// Gameplay config key: the RedPacket button appears only when this field is above zero.
    /// </summary>
    public const string cKeyHasPersonalRedpack = "hasPersonalRedpack";
    /// <summary>
    /// Avatar data of the picked player, filled by InitOppoFightData or directly by some overloads.
    /// OnFightClick and OnWonderClick read it and then clear it.
    /// </summary>
    IxleRia.AvatarData mSelData = null;

    /// <summary>
    /// Applies a PopupButton set to the UI; None hides the popup and clears mPlayerUID. Otherwise
    /// each button is shown or hidden by its flag and counted. Promote also needs a non-null office
    /// name, RedPacket also needs the config field, and Fight and Wonder ignore the flags and
    /// depend only on game settings and the target not being the local player.
    /// </summary>
    void Init(string name, string promoteOffice, EmpireAndRankUI.PopupButton btns) {
        if(btns == EmpireAndRankUI.PopupButton.None) {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        m_MainName.text = name;
        int btnCount = 0;
        bool visible = false;

        visible = ((btns & EmpireAndRankUI.PopupButton.Visit) == EmpireAndRankUI.PopupButton.Visit);
        m_BtnVisit.SetActive(visible);
        if(visible) {
            ++btnCount;
        }

        visible = ((btns & EmpireAndRankUI.PopupButton.Kick) == EmpireAndRankUI.PopupButton.Kick);
        m_BtnKick.SetActive(visible);
        if(visible) {
            ++btnCount;
        }

        visible = ((btns & EmpireAndRankUI.PopupButton.View) == EmpireAndRankUI.PopupButton.View);
        m_BtnView.SetActive(visible);
        if(visible) {
            ++btnCount;
        }

        // The callers supply an office title only when they also set mPromoteJob, so the caption
        // always matches the job that will be sent.
        visible = ((null != promoteOffice) && ((btns & EmpireAndRankUI.PopupButton.Promote) == EmpireAndRankUI.PopupButton.Promote));
        m_BtnPromote.SetActive(visible);
        if(visible) {
            ++btnCount;
            m_PromoteText.text = String.Format(LangMappingKeys.IET_PROMOTE, promoteOffice);
        }

        visible = ((btns & EmpireAndRankUI.PopupButton.PromoteGoddess) == EmpireAndRankUI.PopupButton.PromoteGoddess);
        m_BtnPromoteGoddess.SetActive(visible);
        if(visible)
        {
            ++btnCount;
            // The goddess caption uses job code 100, the same code OnPromoteGoddessClick writes.
            m_PromoteGoddessText.text = String.Format(LangMappingKeys.IET_PROMOTE, CocUIUtility.ConvertJob(100));
        }

        visible = ((btns & EmpireAndRankUI.PopupButton.Demote) == EmpireAndRankUI.PopupButton.Demote);
        m_BtnDemote.SetActive(visible);
        if(visible) {
            ++btnCount;
        }

        visible = ((btns & EmpireAndRankUI.PopupButton.Invite) == EmpireAndRankUI.PopupButton.Invite);
        m_BtnInvite.SetActive(visible);
        if(visible) {
            ++btnCount;
        }

        visible = ((btns & EmpireAndRankUI.PopupButton.Provoke) == EmpireAndRankUI.PopupButton.Provoke);
        m_BtnProvoke.SetActive(visible);
        if(visible)
            ++btnCount;

        visible = ((btns & EmpireAndRankUI.PopupButton.RedPacket) == EmpireAndRankUI.PopupButton.RedPacket);
        if (BaseConf<GameplayConfManager>.Instance.GetConfField(cKeyHasPersonalRedpack) <= 0)
        {
            visible = false;
        }
        m_BtnRedPacket.SetActive(visible);
        if (visible)
            ++btnCount;

        visible = false;
        // Not driven by btns: shown for anyone other than the local player whenever fights are
        // enabled, which relies on mPlayerUID already holding the target id.
        if (BaseConf<GameSettingsConfManager>.Instance.HasFight && mPlayerUID != PlayerManager.instance.Player.GUID)
            visible = true;
        m_BtnFight.SetActive(visible);
        if (visible)
            ++btnCount;

        visible = false;
        if (BaseConf<GameSettingsConfManager>.Instance.HasWonder && mPlayerUID != PlayerManager.instance.Player.GUID)
            visible = true;
        m_BtnWonder.SetActive(visible);
        if (visible)
            ++btnCount;

        // The grid must reposition after visibility changes, so hidden buttons leave no gaps
        // before the background is sized.
        m_Grid.Reposition();

        Vector3 backgroundSpriteSize = m_BackgroundSprite.localScale;
        // Height grows by one grid cell for each button after the first. For example, 3 buttons
        // with a cellHeight of 60 give 52 + 56 + 60 * 2 = 228.
        backgroundSpriteSize.y = cBtnSideSpace + cBtnHeight + m_Grid.cellHeight * ((float)btnCount - 1);
        m_BackgroundSprite.localScale = backgroundSpriteSize;

        // Placement needs the final background height computed just above.
        AdjustPosition(sClickPosition, m_TsfRoot, m_BackgroundRoot, m_BackgroundSprite, cHalfUIHeight);
    }

    /// <summary>
    /// Popup for a row in a guild member list. When the viewer is in the same guild, the buttons
    /// follow the viewer's job code; members of other guilds only get Visit and Provoke.
    /// </summary>
    public void Init(GuildMemberDetailData gdData, GuildInfoData giData) {

        // Avatar data is rebuilt before the toggle check, so it refers to this member even when
        // the call only closes the popup.
        InitOppoFightData(gdData);

        // Picking the same player while the popup is open closes it instead of rebuilding it.
        if (mPlayerUID == gdData.UID && gameObject.activeSelf) {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        GuildInfoData myGuildInfo = PlayerManager.instance.Player.GuildInfo;
        EmpireAndRankUI.PopupButton btns = EmpireAndRankUI.PopupButton.None;

        mPlayerUID = gdData.UID;

        if(myGuildInfo.GuildID == giData.GuildID) {
            if(PlayerManager.instance.Player.GUID != gdData.UID) {
                btns = EmpireAndRankUI.PopupButton.Visit;
            }
            string promoteOffice = null;
            // Job codes, as the inline comments name them: 1 member, 2 elder, 3 justicar, 4
            // patriarch, and 100 is the job the goddess promotion writes. Any other viewer job
            // adds nothing here, leaving at most Visit and RedPacket.
            switch(myGuildInfo.Job) {
                // A viewer with job 100 may only kick jobs 0 and 1.
                case 100: {
                    if((gdData.Job == 0) || gdData.Job == 1) {
                        btns |= EmpireAndRankUI.PopupButton.Kick;
                    }
                    break;
                }
                case 3: { // justicar
                    // A justicar can kick jobs 0 to 2, promote members to elder while fewer than 7
                    // elders exist, and demote elders.
                    if((gdData.Job == 0) || (gdData.Job == 1) || (gdData.Job == 2)) {
                        btns |= EmpireAndRankUI.PopupButton.Kick;
                    }
                    if(gdData.Job == 1) { // member
                        if(PlayerManager.instance.guildDetail.ElderCount < 7) { // promote limit 7
                            btns |= EmpireAndRankUI.PopupButton.Promote;
                            mPromoteJob = 2;
                            promoteOffice = CocUIUtility.ConvertJob(2);
                        }
                    }
                    else if(gdData.Job == 2) { // elder
                        btns |= EmpireAndRankUI.PopupButton.Demote;
                    }
                    break;
                }
                case 4: { // patriarch
                    // A patriarch can act on anyone except a job-4 member, which excludes their
                    // own row. The goddess promotion is offered while no goddess exists and the
                    // target isn't one already.
                    if(gdData.Job != 4) { // self
                        btns |= EmpireAndRankUI.PopupButton.Kick;

                        if (gdData.Job != 100 && PlayerManager.instance.guildDetail.GoddessCount < 1)
                        {
                            btns |= EmpireAndRankUI.PopupButton.PromoteGoddess;
                        }
                    }
                    if(gdData.Job == 1) { // member
                        if(PlayerManager.instance.guildDetail.ElderCount < 7) { // promote limit 7
                            btns |= EmpireAndRankUI.PopupButton.Promote;
                            mPromoteJob = 2;
                            promoteOffice = CocUIUtility.ConvertJob(2);
                        }
                    }
                    else if(gdData.Job == 2) { // elder
                        // Elders move up to job 3 only while fewer than 2 job-3 members exist.
                        if(PlayerManager.instance.guildDetail.PraetorCount < 2) { // promote limit 2
                            btns |= EmpireAndRankUI.PopupButton.Promote;
                            mPromoteJob = 3;
                            promoteOffice = CocUIUtility.ConvertJob(3);
                        }
                    }
                    // Demote applies to jobs 2, 3 and 100; OnDemoteClick always sets job 1.
                    if(gdData.Job != 1 && gdData.Job != 0 && gdData.Job != 4) {
                        btns |= EmpireAndRankUI.PopupButton.Demote;
                    }
                    break;
                }
            }

            // RedPacket needs the new shop released, a target other than the local player (ids
            // compared case-insensitively), and at least one red packet item category entry.
            if (Conf.BaseConf<Conf.NewShopConfManager>.Instance.IsReleased)
            {
                string selfId = PlayerManager.instance.Player.GUID;
                if (!selfId.ToLower().Equals(gdData.UID.ToLower()))
                {
                    var list = ItemDataManager.Instance.getCategories<Conf.RedPacket>(0);
                    if (list.Count > 0)
                    {
                        btns |= EmpireAndRankUI.PopupButton.RedPacket;
                    }
                }
            }

            // promoteOffice stays null when no promotion was allowed, which also keeps Promote
            // hidden.
            Init(gdData.NickName, promoteOffice, btns);
        }
        else {
            btns = EmpireAndRankUI.PopupButton.Visit;
            btns |= EmpireAndRankUI.PopupButton.Provoke;
            Init(gdData.NickName, null, btns);
        }
    }

    /// <summary>
    /// Popup for a player ranking row.
    /// </summary>
    public void Init(PlayerRankData data) {
        InitOppoFightData(data);
        if (mPlayerUID == data.UID && gameObject.activeSelf) {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        EmpireAndRankUI.PopupButton btns = EmpireAndRankUI.PopupButton.None;

        mPlayerUID = data.UID;

        // View needs the target to be in a guild on the local player's server; mEmpireInfo then
        // describes that guild.
        if(null != data.GuildID && PlayerManager.instance.Player.SERVER_ID == data.Server_ID) {
            btns |= EmpireAndRankUI.PopupButton.View;
            mEmpireInfo.BannerId = data.BannerId;
            mEmpireInfo.GuildName = data.GuildName;
            mEmpireInfo.GuildID = data.GuildID;
        }
        // On the local player's own row everything below is skipped, leaving at most View.
        if(PlayerManager.instance.Player.GUID != data.UID) {
            btns |= EmpireAndRankUI.PopupButton.Visit;
            GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
            // Invite requires the viewer in a guild with job 1 or higher, a guildless target, a
            // non-zero join requirement, and target reputation above the computed threshold.
            // Invite itself also needs the same server, but mEmpireInfo switches to the viewer's
            // guild whenever the other conditions hold.
            if(guildInfo.HasGuild && (null == data.GuildID) && (guildInfo.Job >= 1)) {
                if(0 != guildInfo.RequirementId
                    && CocUIUtility.CalculateJoinEmpireRequirement(guildInfo.RequirementId) < data.ReputationPoint) {
                    if(PlayerManager.instance.Player.SERVER_ID == data.Server_ID) {
                        btns |= EmpireAndRankUI.PopupButton.Invite;
                    }

                    mEmpireInfo.BannerId = guildInfo.BannerId;
                    mEmpireInfo.GuildName = guildInfo.GuildName;
                    mEmpireInfo.GuildID = guildInfo.GuildID;
                }
            }
            // Provoke goes to a player on the same server whose guild id differs from the
            // viewer's.
            if(PlayerManager.instance.Player.SERVER_ID == data.Server_ID && data.GuildID != PlayerManager.instance.Player.GuildInfo.GuildID) {
                btns |= EmpireAndRankUI.PopupButton.Provoke;
            }
        }

        Init(data.NickName, null, btns);
    }

    /// <summary>
    /// Popup for an enemy from the battle log. Visit is always on. View needs the enemy's guild on
    /// the same server as the log's player; otherwise the viewer's guild may qualify for Invite by
    /// the ranking rules, minus the guildless-target check. Provoke needs both sides on one server.
    /// </summary>
    public void Init(BattleLogData data) {
        // mSelData gets only an id and nickname here, so its icon and frame stay unset for this
        // source.
        mSelData = new IxleRia.AvatarData();
        mSelData.uid = data.EnemyId;
        mSelData.nickName = data.EnemyName;
        if (mPlayerUID == data.EnemyId && gameObject.activeSelf) {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        EmpireAndRankUI.PopupButton btns = EmpireAndRankUI.PopupButton.Visit;

        mPlayerUID = data.EnemyId;

        if(null != data.EnemyGuildId && data.Player_Server_ID == data.Opponent_server_ID) {
            btns |= EmpireAndRankUI.PopupButton.View;
            mEmpireInfo.BannerId = data.EnemyGuildBannerId;
            mEmpireInfo.GuildName = data.EnemyGuildName;
            mEmpireInfo.GuildID = data.EnemyGuildId;
        }
        else {
            GuildInfoData guildInfo = PlayerManager.instance.Player.GuildInfo;
            if(guildInfo.HasGuild) {
                if(guildInfo.Job >= 1) {
                    if(guildInfo.RequirementId != 0
                        && CocUIUtility.CalculateJoinEmpireRequirement(guildInfo.RequirementId) < data.EnemyReputationPoint) {

                        if(data.Player_Server_ID == data.Opponent_server_ID) {
                            btns |= EmpireAndRankUI.PopupButton.Invite;
                        }

                        mEmpireInfo.BannerId = guildInfo.BannerId;
                        mEmpireInfo.GuildName = guildInfo.GuildName;
                        mEmpireInfo.GuildID = guildInfo.GuildID;
                    }
                }
            }
        }

        if(data.Player_Server_ID == data.Opponent_server_ID) {
            btns |= EmpireAndRankUI.PopupButton.Provoke;
        }

        Init(data.EnemyName, null, btns);
    }

    /// <summary>
    /// Popup for an invite mail. Its title is the inviter's guild name, and View opens that guild
    /// when the mail carries one.
    /// </summary>
    public void Init(WOEMailData.Invite data) {
        mSelData = new IxleRia.AvatarData();
        mSelData.uid = data.InviterId;
        mSelData.nickName = data.InviterName;
        if (mPlayerUID == data.InviterId && gameObject.activeSelf) {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        EmpireAndRankUI.PopupButton btns = EmpireAndRankUI.PopupButton.Visit;

        mPlayerUID = data.InviterId;

        if(null != data.InviterGuildId) {
            btns |= EmpireAndRankUI.PopupButton.View;
            mEmpireInfo.BannerId = data.InviterGuildBannerId;
            mEmpireInfo.GuildName = data.InviterGuildName;
            mEmpireInfo.GuildID = data.InviterGuildId;
        }

        Init(data.InviterGuildName, null, btns);
    }

    /// <summary>
    /// Popup for an invite-list entry: Visit, plus Invite when the viewer is in a guild with job 2
    /// or higher and a non-zero join requirement.
    /// </summary>
    public void Init(InvitePlayerData data) {
        mSelData = new IxleRia.AvatarData();
        mSelData.uid = data.UID;
        mSelData.nickName = data.NickName;
        if (mPlayerUID == data.UID && gameObject.activeSelf) {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        EmpireAndRankUI.PopupButton btns = EmpireAndRankUI.PopupButton.Visit;

        mPlayerUID = data.UID;

        GuildInfoData adminGuildInfo = PlayerManager.instance.Player.GuildInfo;
        if(adminGuildInfo.HasGuild && adminGuildInfo.Job >= 2 && adminGuildInfo.RequirementId != 0) {
            btns |= EmpireAndRankUI.PopupButton.Invite;
        }

        Init(data.NickName, null, btns);
    }

    /// <summary>
    /// Travels to the player's base. The popup hides at once, and the receiver closes the whole
    /// list only when the visit callback fires.
    /// </summary>
    void OnVisitClick() {
        Player2PlayerProxy.Instance.BuildToFriend(mPlayerUID, OnVisitFriendFinished);
        gameObject.SetActive(false);
    }

    void OnVisitFriendFinished() {
        m_MessageReceiver.SendMessage("OnCloseClick");
    }

    /// <summary>
    /// Looks up the display name in the cached guild member list for the confirmation text, leaving
    /// it empty if the member isn't found. Kicks only on a yes, then drops the cached guild detail
    /// so it is fetched again.
    /// </summary>
    void OnKickClick() {
        string name = string.Empty;
        foreach(GuildMemberDetailData detailData in PlayerManager.instance.guildDetail.guildMemberDetail) {
            if(detailData.UID == mPlayerUID) {
                name = detailData.NickName;
                break;
            }
        }
        m_MessageReceiver.SendMessage("HidePopup");
        DalteRen.instance.dialogUI.InitComplex(delegate (bool result) {
            if(result) {
                m_MessageReceiver.SendMessage("OnCloseClick");
                GuildManager.instance.KickMember(mPlayerUID);
                EmpireDataCache.RemoveGuildDetailData(PlayerManager.instance.Player.GuildInfo.GuildID);
            }
        },
        String.Format(LangMappingKeys.IET_CONFIRM_KICK, name),
        LangMappingKeys.SBM_WARNING,
        Conf.LangMappingKeys.DC_YES,
        Conf.LangMappingKeys.DC_NO,
        false
        );
    }

    /// <summary>
    /// Hands the stored guild to the receiver's OnViewEmpireDetail by Unity's SendMessage.
    /// </summary>
    void OnViewClick() {
        m_MessageReceiver.SendMessage("OnViewEmpireDetail", mEmpireInfo);
    }

    /// <summary>
    /// Sends the mPromoteJob chosen by the guild member Init, closes the list and drops the cached
    /// guild detail so job counts refresh.
    /// </summary>
    void OnPromoteClick() {
        GuildManager.instance.UpdateMemberJob(mPlayerUID, mPromoteJob);
        m_MessageReceiver.SendMessage("OnCloseClick");
        EmpireDataCache.RemoveGuildDetailData(PlayerManager.instance.Player.GuildInfo.GuildID);
    }

    void OnPromoteGoddessClick()
    {
        GuildManager.instance.UpdateMemberJob(mPlayerUID, 100);
        m_MessageReceiver.SendMessage("OnCloseClick");
        EmpireDataCache.RemoveGuildDetailData(PlayerManager.instance.Player.GuildInfo.GuildID);
    }

    /// <summary>
    /// Demotion always returns the target to job 1.
    /// </summary>
    void OnDemoteClick() {
        GuildManager.instance.UpdateMemberJob(mPlayerUID, 1);
        m_MessageReceiver.SendMessage("OnCloseClick");
        EmpireDataCache.RemoveGuildDetailData(PlayerManager.instance.Player.GuildInfo.GuildID);
    }

    void OnInviteClick() {
        Player2PlayerProxy.Instance.InviteFriend(mPlayerUID);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The target is identified by the text shown in m_MainName, not by mPlayerUID.
    /// </summary>
    void OnProvokeClick() {
        gameObject.SetActive(false);
        Player2PlayerProxy.Instance.ProvokePlayer(m_MainName.text);
        CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick");
    }

    void OnRedPacketClick() {
        gameObject.SetActive(false);
        Player2PlayerProxy.Instance.SendPersonalRedPacket(mPlayerUID);
    }


    /// <summary>
    /// These three overloads copy id, nickname, avatar icon and frame from a row into a new
    /// mSelData. Icon or frame stays unset when the avatar config has no entry for the row's value.
    /// </summary>
    void InitOppoFightData(LadderRankData dt)
    {
        mSelData = new IxleRia.AvatarData();
        mSelData.uid = dt.uid;
        mSelData.nickName = dt.nickname;
        PlayerAvatarData info = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarData(dt.avatar);
        if (info != null)
        {
            mSelData.icon = info.image_rec;
        }
        PlayerAvatarFrameData frame = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(dt.avatar_frame);
        if (frame != null)
        {
            mSelData.frame = frame.image_rec;
        }
    }

    void InitOppoFightData(PlayerRankData dt)
    {
        mSelData = new IxleRia.AvatarData();
        mSelData.uid = dt.UID;
        mSelData.nickName = dt.NickName;
        PlayerAvatarData info = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarData(dt.PlayerAvatar);
        if (info != null)
        {
            mSelData.icon = info.image_rec;
        }
        PlayerAvatarFrameData frame = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(dt.PlayerAvatarFrame);
        if (frame != null)
        {
            mSelData.frame = frame.image_rec;
        }
    }

    void InitOppoFightData(GuildMemberDetailData dt)
    {
        mSelData = new IxleRia.AvatarData();
        mSelData.uid = dt.UID;
        mSelData.nickName = dt.NickName;
        PlayerAvatarData info = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarData(dt.PlayerAvatar);
        if (info != null)
        {
            mSelData.icon = info.image_rec;
        }
        PlayerAvatarFrameData frame = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(dt.PlayerAvatarFrame);
        if (frame != null)
        {
            mSelData.frame = frame.image_rec;
        }
    }

    /// <summary>
    /// Opponent fields are copied only when mSelData exists, but the fight panel opens either way.
    /// Then the popup and rank UI close, and mSelData is cleared, so a later click needs a new
    /// Init.
    /// </summary>
    public void OnFightClick()
	{
        SneerClderData info = new SneerClderData();
        if (mSelData != null)
        {
            info.Opponent.uid = mSelData.uid;
            info.Opponent.nickName = mSelData.nickName;
            info.Opponent.icon = mSelData.icon;
            info.Opponent.frame = mSelData.frame;
        }
        Player2PlayerProxy.Instance.OpenFightPanel(info);

        gameObject.SetActive(false);
        CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick");
        mSelData = null;
    }


    /// <summary>
    /// Does nothing without a selected player; otherwise travels to that player's wonder by uid and
    /// clears the selection.
    /// </summary>
    public void OnWonderClick()
    {
        if (mSelData == null)
        {
            return;
        }
        string uid = mSelData.uid;
        CocGameManager.instance.BuildToWonder(uid);
        gameObject.SetActive(false);
        CocGameManager.instance.empireAndRankUI.SendMessage("OnCloseClick");
        mSelData = null;
    }



    /// <summary>
    /// Moves root to the click's height, then offsets backgroundRoot by half the background height
    /// plus a shift that keeps the popup inside plus or minus halfScreenHeight. Example with half
    /// height 110 and limit 320: a click at 250 gives 360 &gt; 320, shift 320 - 250 - 110 = -40,
    /// position 70. A click at -250 gives -360 &lt; -320, shift 110 + 250 - 320 = 40, position 150.
    /// </summary>
    void AdjustPosition(Vector3 eventPosition, Transform root, Transform backgroundRoot, Transform backgroundSprite, float halfScreenHeight) {

        // Only the click's y, converted into the parent's local space, is used; root keeps its x
        // and z.
        float pointInLocal = root.parent.InverseTransformPoint(eventPosition).y;
        Vector3 pos = root.localPosition;
        pos.y = pointInLocal;
        root.localPosition = pos;

        float halfHeight = backgroundSprite.localScale.y / 2;
        float adjustShift = 0;
        if(pointInLocal + halfHeight > halfScreenHeight) {
            adjustShift += halfScreenHeight - pointInLocal - halfHeight;
        }
        else if(pointInLocal - halfHeight < -halfScreenHeight) {
            adjustShift += halfHeight - pointInLocal - halfScreenHeight;
        }

        backgroundRoot.localPosition = new Vector3(0, halfHeight + adjustShift, 0);
    }

    /// <summary>
    /// Popup for a ladder row: Visit always, View when the row has a union id, otherwise Invite
    /// when the viewer has invite permission.
    /// </summary>
    public void Init(LadderRankData data)
    {
        InitOppoFightData(data);
        if (mPlayerUID == data.uid && gameObject.activeSelf)
        {
            mPlayerUID = null;
            gameObject.SetActive(false);
            return;
        }

        EmpireAndRankUI.PopupButton btns = EmpireAndRankUI.PopupButton.Visit;

        mPlayerUID = data.uid;

        if (!string.IsNullOrEmpty(data.union_id))
        {
            btns |= EmpireAndRankUI.PopupButton.View;
            mEmpireInfo.BannerId = data.flag;
            mEmpireInfo.GuildName = data.name;
            mEmpireInfo.GuildID = data.union_id;
        }
        else if (CocUIUtility.HasPermissionOfInvited)
        {
            btns |= EmpireAndRankUI.PopupButton.Invite;
        }

        Init(data.nickname, null, btns);
    }

    /// <summary>
    /// Forwards the red packet data it receives to the game manager's SendPersonalRedPacket.
    /// </summary>
    private void OnDialogRedPacketClick(SendUnionRedPacketEvent.RedPacketSendData data)
    {
        SnsGameManager.instance.SendPersonalRedPacket(data);
    }
}
