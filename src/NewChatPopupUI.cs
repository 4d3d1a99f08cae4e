/*
 * Shows a popup of action buttons for a clicked chat message and passes each button click to the
 * chat manager or the player-to-player proxy. Init reads the sender id, name and message id from
 * one of three server message types and closes the popup in three cases: the message is the
 * player's own, it is a repeat of the message already open, or it is a recruit post from the
 * player's own guild. Otherwise it stores those values for the click handlers and resets the
 * background height. Guild-channel messages are then laid out by setGuildPanel, and world
 * broadcasts by setWorldPanel after the sender's guild banner, id and name are stored.
 * AdjustPosition last moves the root to the click height.
 */
using UnityEngine;
using IxleRia;
using Conf;
using protocol.s2c;

/// <summary>
/// Holds one world-tip setting that starts at -1 until it is assigned.
/// </summary>
public class OpenWTipCnf
{
	public int open_world_tip = System.Convert.ToInt32 (-1);
}

/// <summary>
/// Same shape as OpenWTipCnf, for the recruit tip, also starting at -1.
/// </summary>
public class OpenRTipCnf
{
	public int open_recruit_tip = System.Convert.ToInt32 (-1);
}
public class NewChatPopupUI : MonoBehaviour
{
	const float cBtnSideSpace = 52;
	const float cBtnHeight = 56;
	public Transform m_TsfRoot;
	public Transform m_BackgroundRoot;
	public Transform m_BackgroundSprite;
	public GameObject m_BtnVisit;
	public GameObject m_BtnSheidl;
	public GameObject m_BtnInvite;
	public GameObject m_BtnVisitGuild;
	public GameObject m_BtnProvoke;
	public GameObject m_BtnJoin;
	public UISprite m_BtnBG;
	public UILabel l_delayTime;


	/// <summary>
	/// Sender id and name of the message last shown; set only when Init opens the popup, and read
	/// later by the click handlers.
	/// </summary>
	string PlayerUID;
	string Name;
	/// <summary>
	/// Compared with the incoming message id so that a second Init on the same message, while the
	/// popup is open, closes it instead of reopening it.
	/// </summary>
	public string MessageID;
	#region Family Card 3e0d81a488f04f589fc7d645ed350ccc Lang:cs
	/// <summary>
	/// Sender guild's banner, id and name, filled only for world-broadcast messages and passed on
	/// by OnVisitGuildClick; setWorldPanel reads a banner of -1 as the sender having no guild.
	/// </summary>
	int BannerId;
	string GuildID;
	string GuildName;
	#endregion Family Card 3e0d81a488f04f589fc7d645ed350ccc
	


	/// <summary>
	/// The click position.
	/// </summary>
	public static Vector3 sClickPosition;

	/// <summary>
	/// Screen height given to Init, kept and forwarded to AdjustPosition.
	/// </summary>
	float cHalfUIHeight;
		
	/// <summary>
	/// Background y scale captured the first time Init runs, while this is still 0; every later
	/// Init restores it before shrinking, so reductions from earlier popups do not pile up.
	/// </summary>
	float defaultHeight;

	/// <summary>
	/// True for world recruit invites or asks; Init resets it first so the previous message's value
	/// does not carry over.
	/// </summary>
	bool isRecruit;



	void Start ()
	{
		l_delayTime.gameObject.SetActive(false);
	}
	void Update ()
	{
	}

	/// <summary>
	/// Init the popup for the specified chat message.
	/// </summary>
	/// <param name="data">Chat message.</param>
	/// <param name="pos">Position.</param>
	/// <param name="screenHeight">Screen height.</param>
	#region Family
	public void Init (NSMessage data, Vector3 pos, float screenHeight)
	{
		//setting btns
        m_BtnVisit.SetActive(true);
        m_BtnSheidl.SetActive(true);
        m_BtnInvite.SetActive(true);
        m_BtnVisitGuild.SetActive(true);
        m_BtnProvoke.SetActive(true);
        // Every Init starts from the same baseline, with all buttons on except Join; the panel
        // setup below switches buttons from there.
        m_BtnJoin.SetActive(false);
        isRecruit = false;


		string pID;
		string pName;
		string MID;
		// Each supported type stores the sender under different field names, and for Scmd11151 the
		// target fields are used rather than the operator. Any other type hides the popup.
		if (data is Scmd11150) {
			pID = (data as Scmd11150).c0_player_id;
			pName = (data as Scmd11150).c1_player_name;
			MID = (data as Scmd11150).d_message_id;
		} else if (data is Scmd31001) {
			pID = (data as Scmd31001).d_uid;
			pName = (data as Scmd31001).e_name;
			MID = (data as Scmd31001).k_message_id;

			// Recruit invites and asks share this message type and are told apart by comparing
			// a_type with the two HornType values.
			if((data as Scmd31001).a_type == System.Convert.ToInt32( SendHornEvent.HornType.RecruitInvite) 
			   || (data as Scmd31001).a_type == System.Convert.ToInt32( SendHornEvent.HornType.RecruitAsk)){
				isRecruit = true;
			}
		} else if(data is Scmd11151) {
			pID = (data as Scmd11151).f_target_id;
			pName = (data as Scmd11151).g_target_name;
			MID = (data as Scmd11151).d_message_id;
		}
		else
		{
			gameObject.SetActive(false);
			return;
		}
        // The player's own messages always close the popup. For other players, the same message id
        // while the popup is active works as a toggle and closes it, and so does a recruit post
        // carrying the player's own guild id.
        if (pID != PlayerManager.instance.Player.GUID)
        {
            if (MID == MessageID && gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                return;
            }
            else if (isRecruit && (data as Scmd31001).g_guild_id == PlayerManager.instance.Player.GuildInfo.GuildID) {
                gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        PlayerUID = pID;
		Name = pName;
		MessageID = MID;

        // Keeps the popup's own x and takes only the click's y and z; AdjustPosition then uses
        // only y.
        sClickPosition = new Vector3(transform.position.x,pos.y,pos.z);
        cHalfUIHeight = screenHeight;

        //calculate scale
        if(defaultHeight == 0)
            defaultHeight = m_BackgroundSprite.transform.localScale.y;
        // Restores the default height before any branch below shrinks it.
        Vector3 backgroundSpriteScale = m_BackgroundSprite.transform.localScale;
        backgroundSpriteScale.y = defaultHeight;
        m_BackgroundSprite.transform.localScale = backgroundSpriteScale;
        //setting bg
        if (!isRecruit && BaseConf<GameSettingsConfManager>.Instance.HideHorn)
        {
            // With horns hidden on a non-recruit message, Invite and VisitGuild move into
            // Provoke's slot and the background becomes three button heights plus 80; for example,
            // a button y scale of 56 gives 56*3+80 = 248.
            m_BtnInvite.transform.position = m_BtnProvoke.transform.position;
            m_BtnVisitGuild.transform.position = m_BtnProvoke.transform.position;
            m_BtnProvoke.SetActive(false);

            backgroundSpriteScale = m_BackgroundSprite.transform.localScale;
            backgroundSpriteScale.y = m_BtnBG.transform.localScale.y * 3 + 80;
            m_BackgroundSprite.transform.localScale = backgroundSpriteScale;
        }
        // Only Scmd31001 can reach the else branch, because the type check above already closed
        // the popup for every other type.
        if (data is Scmd11150 || data is Scmd11151)
        {
            setGuildPanel(backgroundSpriteScale);
        }
        else
        {
            BannerId = (data as Scmd31001).i0_guild_flag;
            GuildID = (data as Scmd31001).g_guild_id;
            GuildName = (data as Scmd31001).h_guild_name;
            setWorldPanel(backgroundSpriteScale);
        }

        AdjustPosition(sClickPosition, m_TsfRoot, m_BackgroundRoot, m_BackgroundSprite, cHalfUIHeight);
    }
	/// <summary>
	/// Guild-channel messages keep only Visit and Shield. The background, starting from the scale
	/// Init passed in, loses the y size of Invite's box collider and then Provoke's, so both
	/// buttons must carry a BoxCollider for these casts.
	/// </summary>
	void setGuildPanel(Vector3 scale)
	{
		m_BtnInvite.SetActive (false);
		m_BtnVisitGuild.SetActive (false);
		m_BtnProvoke.SetActive (false);
        scale.y -= ((BoxCollider)m_BtnInvite.GetComponent<Collider>()).size.y;
        m_BackgroundSprite.transform.localScale = scale;

        scale.y -= ((BoxCollider)m_BtnProvoke.GetComponent<Collider>()).size.y;
        m_BackgroundSprite.transform.localScale = scale;

	}
	/// <summary>
	/// Recruit messages show only VisitGuild and Join on a background of two button heights plus
	/// 80. Other messages bring Provoke back unless horns are hidden, and their guild buttons
	/// depend on the sender's banner.
	/// </summary>
	void setWorldPanel(Vector3 scale)
	{
		if (isRecruit) {
			m_BtnVisit.SetActive (false);
			m_BtnSheidl.SetActive (false);
			m_BtnInvite.SetActive (false);
			m_BtnVisitGuild.SetActive (true);
			m_BtnProvoke.SetActive (false);
			m_BtnJoin.SetActive (true);

			// The scale argument is replaced here by one rebuilt from the sprite's current scale.
			scale = m_BackgroundSprite.transform.localScale;
			scale.y = m_BtnBG.transform.localScale.y * 2 + 80;
			m_BackgroundSprite.transform.localScale = scale;
		}else {
            
            if (!BaseConf<GameSettingsConfManager>.Instance.HideHorn)
            {
                m_BtnProvoke.SetActive(true);
            }
			#region Family 26c975df25e9456f906d7c0c7f094a69 Lang:cs

			// A banner of -1 means the sender has no guild. VisitGuild is hidden, and Invite is
			// offered only when the local player's guild Job is 2 or more; for example, Job 1
			// hides Invite and takes its collider height off the background.
			if (BannerId == -1) {
				m_BtnVisitGuild.SetActive(false);
				#region Family abecec52d1174c86abdc53a98f4515d2 Lang:cs
				if (PlayerManager.instance.Player.GuildInfo.Job < 2) {
                    m_BtnInvite.SetActive(false);
                    scale.y -= ((BoxCollider)m_BtnInvite.GetComponent<Collider>()).size.y;
					m_BackgroundSprite.transform.localScale = scale;
				} else {
                    m_BtnInvite.SetActive(true);
				}
				#endregion Family abecec52d1174c86abdc53a98f4515d2
			} else {
			    #region Family 99311e063fd04858aa434caeb19b7b0a Lang:cs
			    // A sender who has a guild can be visited but not invited.
			    m_BtnInvite.SetActive(false);
				m_BtnVisitGuild.SetActive(true);
				#endregion Family 99311e063fd04858aa434caeb19b7b0a
			}
			#endregion Family 26c975df25e9456f906d7c0c7f094a69
		}
	}
	#endregion Family

	#region On button click
	/// <summary>
	/// Each click handler hides the popup first and then acts on the fields Init stored.
	/// </summary>
	void OnVisitClick () {
		gameObject.SetActive (false);
        // Calls OnClickMove by name on the chat manager's GameObject through Unity's SendMessage.
        NewChatManagerV2.instance.transform.SendMessage("OnClickMove");
		Player2PlayerProxy.Instance.BuildToFriend (PlayerUID, null);
	}
	void OnVisitGuildClick () {
		gameObject.SetActive (false);
        NewChatManagerV2.instance.transform.SendMessage("OnClickMove");

		// VisitGuild is shown only by setWorldPanel, and that runs after the banner, id and name
		// were stored, so these fields belong to the message on screen.
		GuildInfoData gConf = new GuildInfoData ();
		gConf.BannerId = BannerId;
		gConf.GuildID = GuildID;
		gConf.GuildName = GuildName;
		Player2PlayerProxy.Instance.VisitGuildMembers (gConf);
	}
	/// <summary>
	/// Asks the chat manager to confirm the block, then records the sender in a string array saved
	/// under "ShieldUID" plus the local player's GUID. Each entry is uid+60, and the part before
	/// '+' is matched against PlayerUID.
	/// </summary>
	void OnShieldClick ()
	{
		gameObject.SetActive (false);
        NewChatManagerV2.instance.ConfirmShield(Name);
		bool isSame = false;
		
		string[] bb = PlayerPrefsX.GetStringArray ("ShieldUID" + PlayerManager.instance.Player.GUID);
		for (int i = 0; i < bb.Length; i++) {
			string str = bb[i];

			string [] tempArr = str.Split(new char[]{'+'});
			if (PlayerUID == tempArr[0]) {
				isSame = true;
				// A uid already in the list has its entry rewritten in place, so no duplicate is
				// added.
				bb [i] = PlayerUID + "+" + 60;
				break;
			}
		}
		if (!isSame) {
			// A new uid gets a copy one slot longer with its entry last; for example,
			// ["a+60","b+60"] plus c gives ["a+60","b+60","c+60"].
			string [] bbb = new string[bb.Length + 1];
			for (int i = 0; i < bbb.Length; i++) {
			
				if (i == bb.Length) {
					bbb [i] = PlayerUID + "+" + 60;
				} else {
					bbb [i] = bb [i];
				}
			}
			bb = bbb;
		}




		// Writes the whole array back, replacing the stored one.
		PlayerPrefsX.SetStringArray ("ShieldUID" + PlayerManager.instance.Player.GUID, bb);
		bb = null;
	}
	void OnInviteClick ()
	{
		gameObject.SetActive (false);
		Player2PlayerProxy.Instance.InviteFriend (PlayerUID, Name);
	}
	void OnProvokeClick ()
	{
		gameObject.SetActive (false);
		Player2PlayerProxy.Instance.ProvokePlayer (Name);
	}
	void OnJoinClick ()
	{
		Debug.Log ("jionjoinjoinjoin+++++++++++++++++++++++++");
	}
	void CloudFadeInEnd ()
	{
		CocGameManager.instance.BuildToFriend (PlayerUID);
	}
    /// <summary>
    /// Converts the click point into the root's parent space and sets the root's local y to 60
    /// above it, leaving x and z unchanged; for example, a converted y of 100 places the root at
    /// 160.
    /// </summary>
    void AdjustPosition(Vector3 eventPosition, Transform root, Transform backgroundRoot, Transform backgroundSprite, float halfScreenHeight)
	{
		float y = root.parent.InverseTransformPoint(eventPosition).y;
		Vector3 tempPos = root.localPosition;
		tempPos.y = y + 60;
		root.localPosition = tempPos;
	}
	#endregion On button click
}
