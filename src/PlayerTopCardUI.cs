/*
 * Fills a leaderboard row for a ranked player: name, level, reputation, guild banner and name,
 * rank medal, rank movement, a separate background for the local player, a page-specific icon, the
 * PvP sub-view and ladder icons. Clicking asks the root UI to show a popup for the row's data;
 * dragging hides it. InitPlayerAvatar reads the data stored by Init, so it must be called after
 * Init.
 */
using UnityEngine;
using Pvp;

public class PlayerTopCardUI : EmpireDetailCardUI
{
    public UILabel m_Rank;

    public GameObject m_RankRiseIcon;

    public UILabel m_RankRiseLabel;

    public GameObject m_RankFallIcon;

    public UILabel m_RankFallLabel;

    public GameObject m_RankKeepIcon;

    public Transform m_MenuIcon;

	public UILabel m_EmpireName;

	public UISprite m_Medal;

    public UISprite m_CaesaresIcon;

	public UISprite m_ExploiteIcon;

	public GameObject m_Background;

	public GameObject m_MyBackground;

	public Pvp.UIOperation pvpUI;

	public UISprite sprLadderBg;
	public UISprite sprLadderLv;

    private PlayerRankData mData;

    public void Init(EmpireAndRankUI root, PlayerRankData data)
    {
        mData = data;

        int level = WOEUtility.PlayerExp2Level(data.Exp);

        // The banner sprite name is built only when the player has a guild; otherwise the base
        // Init gets null.
        Init(data.NickName, null == data.GuildID ? null : "ES" + data.BannerId.ToString(), level, data.ReputationPoint, root);

        m_Rank.text = data.Rank.ToString();

		// Ranks 1 to 3 show a medal sprite named after the rank; any higher rank hides it.
		if (data.Rank <= 3)
		{
			m_Medal.gameObject.SetActive(true);
			m_Medal.spriteName = "IconMedal" + data.Rank.ToString();
		}
		else
		{
			m_Medal.gameObject.SetActive(false);
		}
		
        // A positive difference means the rank number grew, so the row shows the fall arrow. Rank
        // 5 after OldRank 8 gives -3 and shows the rise arrow with 3. An OldRank of -1 is shown as
        // unchanged.
        int xDiff = data.Rank - data.OldRank;
        if (xDiff == 0 || data.OldRank == -1)
        {
            m_RankRiseIcon.SetActive(false);
            m_RankRiseLabel.gameObject.SetActive(false);

            m_RankFallIcon.SetActive(false);
            m_RankFallLabel.gameObject.SetActive(false);

            m_RankKeepIcon.SetActive(true);
        }
        else if (xDiff > 0)
        {
            m_RankRiseIcon.SetActive(false);
            m_RankRiseLabel.gameObject.SetActive(false);

            m_RankFallIcon.SetActive(true);
            m_RankFallLabel.gameObject.SetActive(true);

            m_RankKeepIcon.SetActive(false);

            m_RankFallLabel.text = xDiff.ToString();
        }
        else
        {
            m_RankRiseIcon.SetActive(true);
            m_RankRiseLabel.gameObject.SetActive(true);

            m_RankFallIcon.SetActive(false);
            m_RankFallLabel.gameObject.SetActive(false);

            m_RankKeepIcon.SetActive(false);

            m_RankRiseLabel.text = (-xDiff).ToString();
        }

		m_EmpireName.text = data.GuildID == null? string.Empty : data.GuildName;

		Vector3 oldMenuIconPos = m_MenuIcon.localPosition;
		Transform nameTrans = m_MainName.cachedTransform;
		Transform empireTrans = m_EmpireName.cachedTransform;
		// The menu icon goes 10 units past whichever of the name and empire labels ends further
		// right, so it sits clear of both.
		float newX = Mathf.Max(nameTrans.localPosition.x + nameTrans.localScale.x * m_MainName.relativeSize.x + 10,
			empireTrans.localPosition.x + empireTrans.localScale.x * m_EmpireName.relativeSize.x + 10);

		m_MenuIcon.localPosition = new Vector3(newX, oldMenuIconPos.y, oldMenuIconPos.z);

		// The local player's own row swaps to the separate background.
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

        // The TopWorld page shows m_ExploiteIcon; every other page shows m_CaesaresIcon.
        if(mMessageReceiver.CurrentPage == EmpireAndRankUI.Page.TopWorld)
        {
            m_ExploiteIcon.gameObject.SetActive(true);
            m_CaesaresIcon.gameObject.SetActive(false);
        }
        else
        {
            m_ExploiteIcon.gameObject.SetActive(false);
            m_CaesaresIcon.gameObject.SetActive(true);
        }

		pvpUI.Init(mMessageReceiver,  mData);

		CocUIUtility.SetLadderIcons(sprLadderBg, sprLadderLv, mData.upward_level);
    }

    public void InitPlayerAvatar()
    {
        SetPlayerAvatar(mData.PlayerAvatar, mData.PlayerAvatarFrame);
    }

    void OnClick()
    {
        EmpirePopupUI.sClickPosition = transform.position;
        mMessageReceiver.SendMessage("OnShowPopup", mData);
	}

    public void OnDrag()
    {
        mMessageReceiver.SendMessage("HidePopup");
    }
}
