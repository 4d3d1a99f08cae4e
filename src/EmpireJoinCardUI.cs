/*
 * Fills a guild search card from GuildJoinData and, on click, asks the root UI to show that
 * guild's details.
 */
using UnityEngine;

public class EmpireJoinCardUI : EmpireDetailCardUI
{
    public UILabel m_Requirement;
    public UILabel m_Members;

    GuildJoinData mData;

    public void Init(EmpireAndRankUI root, GuildJoinData data)
    {
        mData = data;

        // The banner sprite name is ES plus the banner id, so id 3 gives ES3.
        Init(data.GuildName, "ES" + data.BannerId.ToString(),
            data.Level, data.ReputationPoint, root);

        int requirement = CocUIUtility.ConvertJoinEmpireRequirementInv(data.RequirementId);
        
        m_Requirement.text = EmpireAndRankUI.GetRequirementString( requirement );
        m_Members.text = string.Format(Conf.LangMappingKeys.IET_MEMBERS, data.MemberCount.ToString(), data.MaxCount.ToString());
    }

    void OnClick()
    {
        mMessageReceiver.SendMessage("OnViewEmpireDetail", mData);
    }
}
