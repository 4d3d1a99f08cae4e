/*
 * Fills one row of the guild ranking on top of the base detail card. It shows the banner sprite
 * ("ES" plus banner id), the rank with a medal for ranks up to 3, the rank change, and the member
 * count. The viewer's own guild gets a highlighted background, and a click passes the row data to
 * the receiver held by the base class.
 */
using UnityEngine;
using System;

public class EmpireTopCardUI : EmpireDetailCardUI {
    public UILabel m_Rank;
    public GameObject m_RankRiseIcon;
    public UILabel m_RankRiseLabel;
    public GameObject m_RankFallIcon;
    public UILabel m_RankFallLabel;
    public GameObject m_RankKeepIcon;
    public UILabel m_Members;
    public UISprite m_Medal;
    public GameObject m_Background;
    public GameObject m_MyBackground;

    GuildRankData mData;

    public void Init(EmpireAndRankUI root, GuildRankData data) {
        mData = data;
        Init(data.GuildName, "ES" + data.BannerId, data.Level, data.ReputationPoint, root);
        m_Rank.text = data.Rank.ToString();
        // Ranks up to 3 use sprite names IconMedal plus the rank number, such as IconMedal1.
        if(data.Rank <= 3) {
            m_Medal.gameObject.SetActive(true);
            m_Medal.spriteName = "IconMedal" + data.Rank;
        }
        else {
            m_Medal.gameObject.SetActive(false);
        }

        // A larger rank number means a lower position. Old 5 and new 8 give 3, shown with the fall
        // icon; old 8 and new 5 give -3, shown as 3 with the rise icon. OldRank -1 shows the keep
        // icon.
        int rankChange = data.Rank - data.OldRank;
        if(rankChange == 0 || data.OldRank == -1) {
            m_RankRiseIcon.SetActive(false);
            m_RankRiseLabel.gameObject.SetActive(false);
            m_RankFallIcon.SetActive(false);
            m_RankFallLabel.gameObject.SetActive(false);
            m_RankKeepIcon.SetActive(true);
        }
        else if(rankChange > 0) {
            m_RankRiseIcon.SetActive(false);
            m_RankRiseLabel.gameObject.SetActive(false);
            m_RankFallIcon.SetActive(true);
            m_RankFallLabel.gameObject.SetActive(true);
            m_RankKeepIcon.SetActive(false);
            m_RankFallLabel.text = rankChange.ToString();
        }
        else {
            m_RankRiseIcon.SetActive(true);
            m_RankRiseLabel.gameObject.SetActive(true);
            m_RankFallIcon.SetActive(false);
            m_RankFallLabel.gameObject.SetActive(false);
            m_RankKeepIcon.SetActive(false);
            m_RankRiseLabel.text = (-rankChange).ToString();
        }

        m_Members.text = String.Format(Conf.LangMappingKeys.IET_MEMBERS, data.MemberCount, data.MaxCount);

        if(data.GuildID == PlayerManager.instance.Player.GuildInfo.GuildID) {
            m_MyBackground.SetActive(true);
            m_Background.SetActive(false);
        }
        else {
            m_MyBackground.SetActive(false);
            m_Background.SetActive(true);
        }
    }

    public void OnClick() {
        mMessageReceiver.SendMessage("OnViewEmpireDetail", mData);
    }
}
