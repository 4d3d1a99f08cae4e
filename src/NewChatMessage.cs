/*
 * Renders one chat list entry from a NewGeneralMessage and keeps its layout and hit area in step
 * with the content. SetData runs in a fixed order. revertDefaultChat restores widgets, positions
 * and cached fields to defaults, and updateGeneralInfo copies sender and union data into fields. A
 * switch on msg.type then picks an init method that shows or hides widgets and fills text,
 * updateRect sizes the background and BoxCollider, and UpdateTime fills the time label. Soldier
 * and red pack entries also show a sub-panel and register a Click listener that revertDefaultChat
 * or Clear removes again. Clicks go to NewChatManagerV2 or SnsGameManager with the cached message
 * and player IDs.
 */
using System;
using UnityEngine;
using static protocol.s2c.Scmd30010;
using IxleRia;
using protocol.s2c;
using Conf;

[ExecuteInEditMode]
public class NewChatMessage : MonoBehaviour {
	// message types
	private const int MSG_SOLDIER = 1;
	/// <summary>
	/// Each value is matched against msg.type in SetData; MSG_FIGHT_SHARE and MSG_ACTIVITY reuse
	/// initWorldChat overloads, and both invite types share initInviteChat.
	/// </summary>
	private const int MSG_NOTIFY = 3;
	private const int MSG_NORMAL = 4;
	private const int MSG_REDPACK = 5;
	private const int MSG_WORLD = 7;
	private const int MSG_FIGHT_SHARE = 71;
	private const int MSG_SYSTEM = 8;
	private const int MSG_ACTIVITY = 81;
	private const int MSG_REDPACK_SYSTEM = 9;
	private const int MSG_GLOBAL_INVITE = 101;
	private const int MSG_GUILD_INVITE = 102;

	// notify operation types
	private const int OP_DEMOTED = 1;
	/// <summary>
	/// Values 1 to 4 and 100 double as job ranks: initNotifyChat passes the op type itself to
	/// getPlayerJob, so OP_PROMOTED_TO_PRAETOR (3) shows the job name of rank 3.
	/// </summary>
	private const int OP_PROMOTED_TO_ELDER = 2;
	private const int OP_PROMOTED_TO_PRAETOR = 3;
	private const int OP_PROMOTED_TO_CAESAR = 4;
	private const int OP_JOIN = 10;
	private const int OP_QUIT = 11;
	private const int OP_KICKED = 12;
	private const int OP_DONATE = 20;
	private const int OP_NEW_MASTER = 100;
	private const int OP_RED_PACK = 110;

	/// <summary>
	/// Rank shown for join, quit and kick notifications.
	/// </summary>
	private const int JOB_PUBLIC = 1;

	/// <summary>
	/// These panels replace lblMessage for soldier and red pack messages; their init methods add
	/// the Click listener right after activating them, and revertDefaultChat removes it only while
	/// the panel is active.
	/// </summary>
	public PartSoldierPanel SoldierPanel;
	public PartRedpackPanel RedpackPanel;

	//info
	public UILabel lblPlayerName;
	public UILabel lblPlayerTitle;
	public UILabel lblEmpireName;
	public UILabel lblTime;
	public UILabel lblJob;
	public UILabel lblMessage;
	public UISprite ladderBg;
    public UISprite ladderLv;
	public UISprite empireIcon;
	public GameObject SystemIcon;
	/// <summary>
	/// updateRect writes the background height into its localScale.y, and its y offset from
	/// lblMessage is added to that height.
	/// </summary>
	public Transform msgBG;
    public GameObject SneerClder;
    public Transform AvatarPanel;

    // normal frame
    public Transform NormalFrame;

    //red pack system frame
    public Transform RedpackSysFrame;

    public UISprite SpecialIcon;


	/// <summary>
	/// Created on first use by SetPlayerAvatar and reused for every later message shown in this
	/// entry.
	/// </summary>
	private PlayerAvatar avatar;
	/// <summary>
	/// Total entry height computed by updateRect; it is also written into the collider size and
	/// exposed as Height.
	/// </summary>
	private float height;

	private string playerID = string.Empty;
	private string nickName = string.Empty;
	private string guildID = string.Empty;
	private string guildName = string.Empty;
	private string job = string.Empty;
    private string avatarTitle = string.Empty;

	/// <summary>
	/// Held for the click handlers OnInfoClick, OnClick and OnSneerClick; null between
	/// revertDefaultChat and the assignment in SetData.
	/// </summary>
	private NewGeneralMessage msgData;

	private int msgType;
	private string messageID;
	private int guildFlag;
	private int avatarID;
	private int avatarFrameID;
	/// <summary>
	/// Send time from the message, compared with server time in UpdateTime; -1 after
	/// revertDefaultChat.
	/// </summary>
	private int timeStamp;
	/// <summary>
	/// Ladder level passed to SetLadderIcons.
	/// </summary>
	private int upward;

	/// <summary>
	/// Set only by the index overloads of SetData, so a plain SetData call keeps the previous
	/// index.
	/// </summary>
	private int dataIndex;

	private UIWidget[] allWidget;
	private float currentAlpha;
	private bool needFadeIn;
	private bool needFadeOut;

    private bool openSneerClder;
    /// <summary>
    /// Makes IsOpenSneerClder read the Lua config once per instance.
    /// </summary>
    private bool isLoadedConf;

    /// <summary>
    /// Makes loadSpecialIcon swap the atlas once per instance.
    /// </summary>
    private bool isLoadSpecialIcon;

	void Awake ()
    {
        openSneerClder = true;
        isLoadedConf = false;
        isLoadSpecialIcon = false;
	}

	// Use this for initialization
	void Start () {
		// Widgets are gathered once; children added later are not reached by UpdateUvs, which
		// needs Start to have run.
		allWidget = gameObject.GetComponentsInChildren<UIWidget> ();
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Detaches panel listeners, removing a listener only from a panel that is still active, in the
	/// same way revertDefaultChat does.
	/// </summary>
	public void Clear()
	{
		if (SoldierPanel != null && SoldierPanel.gameObject.activeSelf) {
			SoldierPanel.RemoveEventListener (NewChatOperateEvent.Click, onClickSoldierHandler);
		}
		if (RedpackPanel != null && RedpackPanel.gameObject.activeSelf) {
			RedpackPanel.RemoveEventListener(NewChatOperateEvent.Click, onClickRedpackHandler);
            RedpackPanel.gameObject.SetActive(false);
		}
	}

	public void UpdateTime()
	{
		if (null == lblTime) {
			return;
		}

		// span is server time minus send time: server time 1000 and timeStamp 997 give 3, under
		// the threshold of 5, so the right-now text shows; timeStamp 940 gives 60, which
		// WOEUtility.ConvertToString formats. Abs also treats send times up to 4 ahead of the
		// server as right now.
		int span = System.Convert.ToInt32 ( DalteRen.instance.GetServerTime() ) - timeStamp;
		if (Mathf.Abs(span) < 5) {
			lblTime.text = LangMappingKeys.CT_RIGHTNOW;
		}else {
			lblTime.text = WOEUtility.ConvertToString(span);
		}
	}

    public void SetData(NewGeneralMessage msg, int index)
    {
        this.dataIndex = index;
        this.SetData(msg);
    }

	public void SetData(NewGeneralMessage msg)
	{
		// The proxy gets the raw message and this GameObject before any reset.
		Player2PlayerProxy.Instance.OnChatMessageReceived(gameObject, msg);

		// Has to run first: otherwise widgets hidden or moved for an earlier message type, and
		// fields such as job or avatarTitle, would carry over.
		revertDefaultChat ();

        this.msgData = msg;
		
		// Fills the fields the init methods read (nickName, avatarID, job, upward and so on), so
		// it must precede the switch.
		updateGeneralInfo(msg);

		// A type with no case skips the init step, keeping the default layout and whatever text
		// lblMessage already held.
		switch (msg.type) 
		{
		case MSG_SOLDIER:
			initSoldierChat(msg as NewSendArmyMessage);
			break;

		case MSG_NOTIFY:
			initNotifyChat(msg as NewGuildNotifyMessage);
			break;

		case MSG_NORMAL:
			initNormalChat(msg as NewGuildMessage);
			break;

        case MSG_REDPACK:
			initRedpackChat(msg as NewRedPackMessage);
			break;

		case MSG_GUILD_INVITE:
			initInviteChat(msg as NewInviteMessage);
			break;

		case MSG_GLOBAL_INVITE:
			initInviteChat(msg as NewInviteMessage);
			break;

		case MSG_WORLD:
			initWorldChat(msg as NewWorldMessage);
			break;

		case MSG_FIGHT_SHARE:
			initWorldChat(msg as FightDataMessage);
			break;

		case MSG_SYSTEM:
			initSystemChat(msg as NewSystemMessage);
			break;

		case MSG_ACTIVITY:
			initWorldChat(msg as SystemFightMessage);
			break;

		case MSG_REDPACK_SYSTEM:
			initRedpackSysChat(msg as NewSystemUnionMessage);
			break;
		}

		// Must follow the init step because it measures the text and positions that step set.
		updateRect ();

		UpdateTime ();
	}

	void initNormalChat(NewGuildMessage data)
	{
		initGuildSameInfo (data);

		setMessageText (data.message_body.message);
	}

	void initNotifyChat(NewGuildNotifyMessage data)
	{
		initGuildSameInfo (data);

		int op_type = data.message_body.op_type;

		// Promotions, demotion and new master use the op type as the rank, join, quit and kick use
		// JOB_PUBLIC, and any other type leaves 0, which getPlayerJob turns into an empty job.
		int jobType = 0;
		job = string.Empty;
        if (op_type == OP_NEW_MASTER || op_type == OP_DEMOTED || op_type == OP_PROMOTED_TO_ELDER || op_type == OP_PROMOTED_TO_PRAETOR || op_type == OP_PROMOTED_TO_CAESAR)
        {
            jobType = op_type;
        }
		else if (op_type == OP_JOIN || op_type == OP_QUIT || op_type == OP_KICKED)
        {
            jobType = JOB_PUBLIC;
        }
        // Overwrites the union job from updateGeneralInfo, so lblJob shows the rank tied to the
        // operation, not the sender's own rank.
        job = getPlayerJob(jobType);
        lblJob.text = job;

		string key = getNotifyInfo (op_type);
		string str = LangMappingKeys.GetString (key);

        // Only these types get placeholders filled: op name and job here, op and target names for
        // red packs below; the others show the localized text unformatted.
        if (op_type == OP_DEMOTED
            || op_type == OP_PROMOTED_TO_ELDER
            || op_type == OP_PROMOTED_TO_PRAETOR
            || op_type == OP_KICKED
            || op_type == OP_NEW_MASTER)
        {
            // op_name, job
            str = string.Format(str, data.message_body.op_name, job);
        }
        else if (op_type == OP_RED_PACK)
        {
            // op_name, target_name
            str = string.Format(str, data.message_body.op_name, data.message_body.target_name);
        }
		
		setMessageText (str);
	}

	void initSoldierChat(NewSendArmyMessage data)
	{
		initGuildSameInfo (data);
		// The label is cleared and hidden; updateRect then counts it as a fixed 40 units of height
		// to leave room for the panel.
		setMessageText (string.Empty);
		lblMessage.gameObject.SetActive (false);
		SoldierPanel.gameObject.SetActive (true);
		// playerID and messageID were filled by updateGeneralInfo.
		SoldierPanel.SetData (playerID, messageID, data.message_body.current, data.message_body.max);
		// Added on each activation; revertDefaultChat removes it when the next message is set.
		SoldierPanel.AddEventListener(NewChatOperateEvent.Click, onClickSoldierHandler);
	}

    void initRedpackChat(NewRedPackMessage data)
    {
        initGuildSameInfo(data);
        setMessageText(string.Empty);
        lblMessage.gameObject.SetActive(false);
        RedpackPanel.gameObject.SetActive(true);
        RedpackPanel.SetData(playerID, messageID, data.message_body.message);
        RedpackPanel.AddEventListener(NewChatOperateEvent.Click, onClickRedpackHandler);
    }

	void initWorldChat(NewWorldMessage data)
	{
		initWorldSameInfo (data.message_body.message);
	}

	void initWorldChat(FightDataMessage data)
	{
		initWorldSameInfo (data.message_body.message);
	}

	void initWorldChat(SystemFightMessage data)
	{
		// Hides the whole sender header and avatar so only the message text remains.
		lblPlayerName.gameObject.SetActive (false);
		lblPlayerTitle.gameObject.SetActive (false);
		lblEmpireName.gameObject.SetActive (false);
		lblJob.gameObject.SetActive (false);
		ladderBg.gameObject.SetActive (false);
		ladderLv.gameObject.SetActive (false);
		lblTime.gameObject.SetActive (false);
        AvatarPanel.gameObject.SetActive (false);
		empireIcon.gameObject.SetActive (false);
		// In NGUI a maxLineCount of 0 lifts the line limit, so long text wraps freely and
		// updateRect grows the entry to fit.
		lblMessage.maxLineCount = 0;
		SystemIcon.SetActive (false);

		setMessageText (data.message_body.message);

		// Must follow setMessageText, which resets the label to y -54 and the background to -40;
		// these lines move them to -10 and 0, so the text starts near the top of the entry.
		Vector3 pos = lblMessage.transform.localPosition;
		pos.y = -10;
		lblMessage.transform.localPosition = pos;

		pos = msgBG.localPosition;
		pos.y = 0;
		msgBG.localPosition = pos;
	}

	void initInviteChat(NewInviteMessage data)
	{
		initWorldSameInfo (data.message_body.message);
	}

	void initSystemChat(NewSystemMessage data)
	{
		// Same header-less layout as the SystemFightMessage overload of initWorldChat.
		lblPlayerName.gameObject.SetActive (false);
		lblPlayerTitle.gameObject.SetActive (false);
		lblEmpireName.gameObject.SetActive (false);
		lblJob.gameObject.SetActive (false);
		ladderBg.gameObject.SetActive (false);
		ladderLv.gameObject.SetActive (false);
		lblTime.gameObject.SetActive (false);
        AvatarPanel.gameObject.SetActive (false);
		empireIcon.gameObject.SetActive (false);
		lblMessage.maxLineCount = 0;
		SystemIcon.SetActive (false);
		
		setMessageText (data.message_body.message);
		
		Vector3 pos = lblMessage.transform.localPosition;
		pos.y = -10;
		lblMessage.transform.localPosition = pos;
		
		pos = msgBG.localPosition;
		pos.y = 0;
		msgBG.localPosition = pos;
	}

    /// <summary>
    /// Hides the header, moves the message frame into RedpackSysFrame and hides the sneer control;
    /// updateRect also shortens this type.
    /// </summary>
    void initRedpackSysChat(NewSystemUnionMessage data)
    {
        lblPlayerName.gameObject.SetActive(false);
        lblPlayerTitle.gameObject.SetActive(false);
        lblEmpireName.gameObject.SetActive(false);
        lblJob.gameObject.SetActive(false);
        ladderBg.gameObject.SetActive(false);
        ladderLv.gameObject.SetActive(false);
        lblTime.gameObject.SetActive(false);
        empireIcon.gameObject.SetActive(false);
        AvatarPanel.gameObject.SetActive(false);

        setMessageText(data.message_body.message);

        // revertDefaultChat moves NormalFrame back under this transform, so the move lasts only
        // for this message.
        this.NormalFrame.SetParent(RedpackSysFrame);
        this.NormalFrame.localPosition = Vector3.zero;

        this.SneerClder.SetActive(false);
    }

	void initWorldSameInfo(string message)
	{
		// World, fight share and invite messages allow three lines, one more than the default set
		// in revertDefaultChat, and keep the union name and icon visible.
		lblMessage.maxLineCount = 3;

		lblPlayerName.text = nickName;
		lblPlayerTitle.text = avatarTitle;
		lblEmpireName.text = guildName;
		lblJob.text = job;

		setMessageText (message);
		SetPlayerAvatar (avatarID, avatarFrameID);
		SetLadderIcons (ladderBg, ladderLv, upward);
	}

	void initGuildSameInfo(NewGeneralMessage data)
	{
		// Guild layout hides the empire name, icon and ladder sprites, then replaces guildID and
		// guildName with the local player's guild from PlayerManager instead of the message's
		// union info.
		lblEmpireName.gameObject.SetActive (false);
		empireIcon.gameObject.SetActive (false);
		ladderBg.gameObject.SetActive (false);
		ladderLv.gameObject.SetActive (false);

        this.guildID = PlayerManager.instance.Player.GuildInfo.GuildID;
        this.guildName = PlayerManager.instance.Player.GuildInfo.GuildName;

		lblPlayerName.text = nickName;
		lblPlayerTitle.text = avatarTitle;
		lblJob.text = job;

		SetPlayerAvatar (avatarID, avatarFrameID);
		SetLadderIcons (ladderBg, ladderLv, upward);
        // Title moves right to x 254; revertDefaultChat puts it back at x 176.
        lblPlayerTitle.transform.localPosition = new Vector3(254f, -19f, -1);
	}

	void updateGeneralInfo(NewGeneralMessage data)
	{
		this.msgType = data.type;
		this.timeStamp = data.send_ts;
		this.messageID = data.id;

		NewMsgPlayerInfo player_info = data.player_info;

		this.playerID = player_info.uid;
		this.nickName = player_info.nickname;
		this.avatarID = player_info.avatar;
		this.avatarFrameID = player_info.avatar_frame;
        if (!String.IsNullOrEmpty(player_info.avatar_title))
        {
            this.avatarTitle =  player_info.avatar_title;
        }
        else
        {
            this.avatarTitle = player_info.avatar_title;
        }
		this.upward = player_info.curr_upward_level;

		NewMsgUnionInfo union_info = data.union_info;
		
		this.guildID = union_info.union_id;
		this.guildName = union_info.union_name;
		// Turned into a job name only for ranks 1 to 4 and 100; any other rank gives an empty job.
		this.job = getPlayerJob (union_info.job);
		this.guildFlag = union_info.union_flag;

		// An empty union_id hides the flag icon; otherwise the sprite name is "ES" followed by the
		// flag number, for example ES3 for flag 3.
		if (String.IsNullOrEmpty (guildID)) {
			empireIcon.gameObject.SetActive(false);
		}
		else {
			empireIcon.spriteName = "ES" + guildFlag.ToString();
		}

        // Swaps the icon's atlas once, before the sprite name is set below.
        this.loadSpecialIcon();

        if (String.IsNullOrEmpty(player_info.special_icon))
        {
            this.SpecialIcon.gameObject.SetActive(false);
        }
        else
        {
            this.SpecialIcon.gameObject.SetActive(true);
            this.SpecialIcon.spriteName = player_info.special_icon;
        }
    }

	public void SetData(NSMessage msg)
	{		
	}

	/// <summary>
	/// Stores the index, then passes the message to the NSMessage overload.
	/// </summary>
	public void SetData(NSMessage msg, int index)
	{
        this.dataIndex = index;
		SetData (msg);
	}

	/// <summary>
	/// Each call resets the label to y -54 and the background to y -40, a 14-unit gap that
	/// updateRect adds to the background height; callers that need other positions must set them
	/// after this call.
	/// </summary>
	void setMessageText(String msg)
	{
		lblMessage.text = msg;

		Vector3 pos = lblMessage.transform.localPosition;
		pos.y = -54;
		lblMessage.transform.localPosition = pos;

		pos = msgBG.localPosition;
		pos.y = -40;
		msgBG.localPosition = pos;
	}

	void revertDefaultChat()
	{
		msgData = null;
		timeStamp = -1;
		playerID = string.Empty;
		messageID = string.Empty;
		nickName = string.Empty;
		guildID = string.Empty;
		guildName = string.Empty;
		job = string.Empty;
		avatarID = -1;
		avatarFrameID = -1;
        avatarTitle = string.Empty;

		// Default of two lines; world-style messages raise it to three and system ones lift the
		// limit.
		lblMessage.maxLineCount = 2;
		lblMessage.gameObject.SetActive (true);
		lblPlayerName.gameObject.SetActive (true);
		lblPlayerTitle.gameObject.SetActive (true);
		lblEmpireName.gameObject.SetActive (true);
		lblJob.gameObject.SetActive (true);
		lblTime.gameObject.SetActive (true);
		ladderBg.gameObject.SetActive (true);
		ladderLv.gameObject.SetActive (true);
		empireIcon.gameObject.SetActive (true);
		msgBG.gameObject.SetActive (true);
		AvatarPanel.gameObject.SetActive (true);
		SystemIcon.SetActive (false);
		// Listeners are removed only from active panels, because the init methods attach them
		// right after activating the panel.
		if (SoldierPanel.gameObject.activeSelf) {
			SoldierPanel.RemoveEventListener (NewChatOperateEvent.Click, onClickSoldierHandler);
			SoldierPanel.gameObject.SetActive (false);
		}
        if (RedpackPanel.gameObject.activeSelf)
        {
            RedpackPanel.RemoveEventListener(NewChatOperateEvent.Click, onClickRedpackHandler);
            RedpackPanel.gameObject.SetActive(false);
        }
        lblPlayerTitle.transform.localPosition = new Vector3(176, -19, -1);

        this.NormalFrame.SetParent(transform);
        this.NormalFrame.localPosition = Vector3.zero;

        // The Lua config is read on the first access and cached afterwards.
        if (this.IsOpenSneerClder)
        {
            this.SneerClder.SetActive(true);
        }
        else
        {
            this.SneerClder.SetActive(false);
        }

        // Default positions; setMessageText and updateRect move these again for each message.
        lblMessage.transform.localPosition = new Vector3(-168, -44, -1);
        lblTime.transform.localPosition = new Vector3(248, -92, -1);
	}

	/// <summary>
	/// Only ranks 1 to 4 and 100 have a job name; anything else, such as 0 or 20, returns an empty
	/// string.
	/// </summary>
	string getPlayerJob(int rank)
	{
        string job = string.Empty;
        if ((1 <= rank && rank <= 4) || rank == 100)
        {
            job = CocUIUtility.ConvertJob(rank);
        }
        return job;
	}

	/// <summary>
	/// Maps a notify op type to a language key for LangMappingKeys.GetString; OP_NEW_MASTER shares
	/// the elder key, and an unlisted type returns string.Empty.
	/// </summary>
	string getNotifyInfo(int type)
	{
		string str = string.Empty;
		
		switch (type) 
		{
		case OP_DEMOTED:
			str = "NT_DEMOTE";
			break;
			
		case OP_PROMOTED_TO_ELDER:
			str = "NT_PRMOTEELDER";
			break;
			
		case OP_PROMOTED_TO_PRAETOR:
			str = "NT_PRMOTEPRAETOR";
			break;
			
		case OP_PROMOTED_TO_CAESAR:
			str = "NT_PRMOTECAESAR";
			break;
			
		case OP_JOIN:
			str = "NT_JOIN";
			break;
			
		case OP_QUIT:
			str = "NT_LEFT";
			break;
			
		case OP_KICKED:
			str = "NT_KICK";
			break;

		case OP_DONATE:
			str = "IET_EMPIRECHALL_DONATEREP";
			break;

        case OP_NEW_MASTER:
            str = "NT_PRMOTEELDER";
            break;

        case OP_RED_PACK:
            str = "IET_REDPACK_COLLECT";
            break;
		
		}
		
		return str;
	}

	void SetPlayerAvatar(int avatarID, int frameID)
	{
		// The avatar prefab is instantiated once under AvatarPanel with clicks disabled; later
		// calls only change the avatar and frame IDs.
		if (avatar == null) {
			GameObject go = LoadPrefabManager.instance.LoadPrefab (LoadPrefabManager.PlayerAvatarName);
			if (go != null) {
				avatar = (Instantiate (go) as GameObject).GetComponent<PlayerAvatar>();
				avatar.transform.parent = AvatarPanel;
				avatar.transform.localScale = Vector3.one;
				avatar.transform.localPosition = Vector3.zero;
				avatar.EnableClick (false);
			}
		}
		
		avatar.ChangeAvatar (avatarID);
		avatar.ChangeAvatarFrame (frameID);
	}
	
	/// <summary>
	/// Shrinks both sprites to 90% of the scale that CocUIUtility.SetLadderIcons leaves, so 1.0
	/// becomes 0.9.
	/// </summary>
	void SetLadderIcons(UISprite sprBg, UISprite sprLv, int upwardsLv)
	{
		CocUIUtility.SetLadderIcons (sprBg, sprLv, upwardsLv);
		
		Vector3 scale = sprBg.transform.localScale;
		scale.x *= 0.9f;
		scale.y *= 0.9f;
		sprBg.transform.localScale = scale;
		
		scale = sprLv.transform.localScale;
		scale.x *= 0.9f;
		scale.y *= 0.9f;
		sprLv.transform.localScale = scale;
	}

	/// <summary>
	/// Places the time label under the message and sizes the background and collider. With the
	/// label at y -54, the background at -40, a 40-unit message and a 20-unit time label, the time
	/// goes to y -94, the background height is 40 + 20 + 5 + 14 = 79, and height is 40 + 79 + 20 =
	/// 139.
	/// </summary>
	void updateRect()
	{
		// Scale times relativeSize gives the label's drawn height; a hidden label counts as 40 so
		// soldier and red pack panels still get room.
		float lblMsgHeight = Mathf.Abs(lblMessage.transform.localScale.y) * lblMessage.relativeSize.y;
		if (!lblMessage.isActiveAndEnabled) {
			lblMsgHeight = 40;
		}

		Vector3 pos = lblTime.transform.localPosition;
		pos.y = lblMessage.transform.localPosition.y - lblMsgHeight;
		lblTime.transform.localPosition = pos;

		float lblTimeHeight = Mathf.Abs(lblTime.transform.localScale.y) * lblTime.relativeSize.y;
		// A hidden time label, as in system layouts, adds no height.
		if(!lblTime.isActiveAndEnabled) {
			lblTimeHeight = 0;
		}
		
		lblMsgHeight = lblMsgHeight + lblTimeHeight + 5 + (msgBG.localPosition.y - lblMessage.transform.localPosition.y);
		Vector3 size = msgBG.localScale;
		size.y = lblMsgHeight;
		msgBG.localScale = size;
		
		height = Mathf.Abs(msgBG.localPosition.y)
			+ lblMsgHeight
				+ 20
				;

        // System red pack entries are shortened by the distance of the label from the top.
        if (this.msgType == MSG_REDPACK_SYSTEM)
        {
            height = height - Mathf.Abs(this.lblMessage.transform.localPosition.y);
        }

		// Expects a BoxCollider on this object; its center at -height/2 makes it run from the
		// entry's origin down by height.
		BoxCollider collider = GetComponent<Collider>() as BoxCollider;
		size = collider.size;
		size.y = height;
		collider.size = size;
		Vector3 center = collider.center;
		center.y = - height / 2;
		collider.center = center;
	}
	
	void onClickSoldierHandler(NewBaseEvent evt)
	{
		// Ignored unless the shown message is a soldier request; the manager gets this entry's
		// local position, collider height and parent y to place its panel.
		if (msgType != MSG_SOLDIER) {
		    return;
		}


        Vector3 pos = gameObject.transform.localPosition;
        float height = (GetComponent<Collider>() as BoxCollider).size.y;
        float stride = gameObject.transform.parent.localPosition.y;
        NewChatManagerV2.instance.SelectSendSoldierPanel(messageID, playerID, pos, height, stride);
	}

    void onClickRedpackHandler(NewBaseEvent evt)
    {
        // Ignored for other types; asks for the red packet state of this message ID.
        if (msgType != MSG_REDPACK)
        {
            return;
        }

		SnsGameManager.instance.SendGetUnionRedPacketState (messageID);
    }

    public void OnInfoClick()
    {
        // Only world messages open the sneer action.
        if (msgData.type != MSG_WORLD)
        {
            return;
        }

        OnSneerClick();
    }
    
	public void OnClick()
	{
		// Opens the player view for the shown message, anchored 0.1 world units below this entry.
		Vector3 pos = gameObject.transform.position;
		pos.y -= 0.1f;
		NewChatManagerV2.instance.VisitPlayerOpen (msgData, pos);
	}

    private void loadSpecialIcon()
    {
        if (!isLoadSpecialIcon)
        {
            this.isLoadSpecialIcon = true;

            this.SpecialIcon.GetComponent<BuiltInAtlasHelper>().ReplaceBuiltAtlas();
        }
    }

	void SetUIAlpha(float alpha)
	{
		for (int i = 0; i < allWidget.Length; i++) {
			allWidget[i].alpha = alpha;
		}
	}

	public string MessageId
	{
		get{return this.messageID;}
	}

	public string PlayerId
	{
		get{return this.playerID;}
	}

	public float Height
	{
		get{return this.height;}
	}

	public int DataIndex
    {
        get{ return this.dataIndex;}
	}

    public bool IsOpenSneerClder
    {
        get
        {
            // Reads the Lua config key Sneer on first access, where 1 enables it; the result is
            // cached, so later config changes do not reach this instance.
            if (!this.isLoadedConf)
            {
                this.isLoadedConf = true;
                
                this.openSneerClder = (WoeLuaProxy.Instance.GetLuaConf("Sneer") == 1) ? true : false;
            }

            return this.openSneerClder;
        }
    }

    public void UpdateUvs()
    {
        foreach (UIWidget widget in this.allWidget)
        {
            // Only sprites and labels are marked changed, so NGUI rebuilds their geometry; other
            // widget types are skipped.
            if ((widget as UISprite) == null && (widget as  UILabel) == null)
            {
                continue;
            }
            widget.MarkAsChanged();
        }
    }

    private void OnSneerClick()
    {
        // Builds opponent data from the sender of the shown message; the icon and frame images are
        // set only when the avatar config has entries for those IDs.
        SneerClderData sneerData = new SneerClderData();

        sneerData.Opponent.uid = this.msgData.player_info.uid;
        sneerData.Opponent.nickName = this.msgData.player_info.nickname;

        PlayerAvatarData avaData = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarData(this.msgData.player_info.avatar);
        if (avaData != null)
        {
            sneerData.Opponent.icon = avaData.image_rec;
        }
        PlayerAvatarFrameData avaFrameData = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(this.msgData.player_info.avatar_frame);
        if (avaFrameData != null)
        {
            sneerData.Opponent.frame = avaFrameData.image_rec;
        }

        NewChatManagerV2.instance.OnSneerClick(sneerData);
    }
}

/// <summary>
/// Event whose Click name keys listener registration on the chat sub-panels.
/// </summary>
public class NewChatOperateEvent : NewBaseEvent {

	public NewChatOperateEvent(string type)
		:base (type)
	{
	}

	static public string Click = "Click";
}
