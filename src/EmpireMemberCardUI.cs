/*
 * Fills one guild member row with job, rank, points, donations, avatar and ladder icons. It
 * positions the menu and activity icons after the name and highlights the player's own row. A
 * click opens a popup through the root UI, and a drag hides it.
 */
using UnityEngine;

public class EmpireMemberCardUI : EmpireDetailCardUI
{
    public UILabel m_Job;
    public UILabel m_Index;
    public Transform m_MenuIcon;
    public UILabel m_TroopsDonate;
    public UILabel m_StarsDonate;

    GuildMemberDetailData mData;

    public GameObject m_Background;
    public GameObject m_MyBackground;

    public UISprite m_ActivityLevelIron;
    public UILabel m_offLineDays;

    public UILabel m_OriEmpirePoint;

    public UISprite sprLadderBg;
    public UISprite sprLadderLv;

    /// <summary>
    /// remainKnightCount is shared by ref across the rows being built. Each Job 1 member decrements
    /// it, and the knight title shows only while it was above 0: with 2, the first two Job 1 rows
    /// show knight and the third gets the ConvertJob name.
    /// </summary>
    public void Init(EmpireAndRankUI root, GuildMemberDetailData data, int index, ref int remainKnightCount)
    {
        mData = data;
        int level = WOEUtility.PlayerExp2Level(data.Exp);
        Init(data.NickName, null, level, data.ReputationPoint, root);
        if (data.Job == 1)
        {
            if ( remainKnightCount-- > 0)
                m_Job.text = Conf.LangMappingKeys.IET_JOB_KNIGHT;
            else
                m_Job.text = CocUIUtility.ConvertJob(data.Job);
        }
        else
        {
            m_Job.text = CocUIUtility.ConvertJob(data.Job);
        }

        m_Index.text = (index + 1).ToString();

        // Places the menu icon 10 units right of the name's right edge, found as the label's x
        // plus its scale times its relative width. The activity icon goes 25 further, and the days
        // label 27 beyond that and 6 lower.
        Vector3 originPos = m_MenuIcon.localPosition;
        Transform mainNameTrans = m_MainName.cachedTransform;
        m_MenuIcon.localPosition = new Vector3(mainNameTrans.localPosition.x + mainNameTrans.localScale.x * m_MainName.relativeSize.x + 10, originPos.y, originPos.z);

        m_ActivityLevelIron.transform.localPosition = new Vector3(m_MenuIcon.localPosition.x + 25, originPos.y, originPos.z);
        m_offLineDays.transform.localPosition = new Vector3(m_ActivityLevelIron.transform.localPosition.x + 27, originPos.y - 6, originPos.z);
        // Offline days above 30 show as 30+.
        m_offLineDays.text = ((data.OffLineDays > 30 ? "30+" : data.OffLineDays.ToString()) + Conf.LangMappingKeys.IET_Days);
        // Replaces the reputation shown by the base Init with UnionAchievePoint and keeps the
        // reputation in parentheses.
        m_EmpirePoint.text = data.UnionAchievePoint.ToString();
        m_OriEmpirePoint.text = "(" + data.ReputationPoint + ")";
        m_TroopsDonate.text = string.Format(Conf.LangMappingKeys.IET_TROOPS_DONATE, data.TroopsDonated.ToString());
        m_StarsDonate.text = string.Format(Conf.LangMappingKeys.IET_EMPIRECHALL_STARS, data.StarsDonated.ToString());
        if (data.UID == PlayerManager.instance.Player.GUID)
        {
            m_MyBackground.SetActive(true);
            m_Background.SetActive(false);
        }
        else
        {
            m_MyBackground.SetActive(false);
            m_Background.SetActive(true);
        }

        m_ActivityLevelIron.gameObject.SetActive(false);
        m_offLineDays.gameObject.SetActive(false);

        // The activity icons stay hidden unless the member is in the player's own guild and has
        // been offline for at least 3 days.
        if (data.GuildId == PlayerManager.instance.Player.GuildInfo.GuildID && data.OffLineDays >= 3)
        {
            m_ActivityLevelIron.gameObject.SetActive(true);
            m_offLineDays.gameObject.SetActive(true);
        }
        CocUIUtility.SetLadderIcons(sprLadderBg, sprLadderLv, mData.upward_level);
        SetPlayerAvatar(mData.PlayerAvatar, mData.PlayerAvatarFrame);
    }

    public void OnClick()
    {
        // The click position is stored in a static field before the popup message is sent.
        EmpirePopupUI.sClickPosition = transform.position;
        mMessageReceiver.SendMessage("OnShowPopup", mData);
    }

    public void OnDrag()
    {
        mMessageReceiver.SendMessage("HidePopup");
    }
}
