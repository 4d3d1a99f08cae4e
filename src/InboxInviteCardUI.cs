/*
 * Inbox card for a guild invite mail: shows the inviter and their guild, and lets the player
 * accept, reject or open the player popup.
 */
using UnityEngine;

public class InboxInviteCardUI : InboxCardUI {
    public UILabel m_InviterLevel;
    public UILabel m_InviterName;
    public UILabel m_InviterEmpireName;
    public UISprite m_InviterEmpireBanner;
    public Transform m_MenuIcon;
    public UILabel m_Message;
    public Transform BgSp;
    EmpireAndRankUI mMessageReceiver;

    /// <summary>
    /// Places the menu icon 10 units past the name's rendered width, hooks dragging to the panel
    /// two levels up, and takes the card height from the background sprite.
    /// </summary>
    public void Init(EmpireAndRankUI root, WOEMailData.Invite data) {
        mMessageReceiver = root;
        mMailData = data;
        m_InviterLevel.text = WOEUtility.PlayerExp2Level(data.InviterExp).ToString();
        m_InviterName.text = data.InviterName;
        m_InviterEmpireName.text = data.InviterGuildName;
        m_InviterEmpireBanner.gameObject.SetActive(true);
        m_InviterEmpireBanner.spriteName = "ES" + data.InviterGuildBannerId;
        m_InviterEmpireBanner.MakePixelPerfect();
        Vector3 menuIconPosition = m_MenuIcon.localPosition;
        Transform nameTransform = m_InviterName.cachedTransform;
        menuIconPosition.x = nameTransform.localPosition.x
            + nameTransform.localScale.x * m_InviterName.relativeSize.x
            + 10f;
        m_MenuIcon.localPosition = menuIconPosition;
        GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();
        height = BgSp.localScale.y;
    }

    /// <summary>
    /// Joining is refused with a tip while the castle is at level 0 or the player already has a
    /// guild.
    /// </summary>
    void OnAcceptClick() {
        if(WOECamera.instance.buildSceneManager.empireCastle.level == 0) {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_REPIRECASTLE);
        }
        else if(PlayerManager.instance.Player.GuildInfo.HasGuild) {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_ALREADYCASTLE);
        }
        else {
            GuildManager.instance.JoinGuild((mMailData as WOEMailData.Invite).InviterGuildId);
        }
    }

    void OnRejectClick() {
        GuildManager.instance.RemoveSingleMail(mMailData.MailId);
    }

    /// <summary>
    /// The card's position is stored before OnShowPopup so the popup opens beside it.
    /// </summary>
    void OnClick() {
        EmpirePopupUI.sClickPosition = transform.position;
        mMessageReceiver.SendMessage("OnShowPopup", mMailData);
    }

    /// <summary>
    /// Dragging the list hides any open popup.
    /// </summary>
    void OnDrag() {
        mMessageReceiver.SendMessage("HidePopup");
    }
}
