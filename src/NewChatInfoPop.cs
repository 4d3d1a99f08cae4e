/*
 * Shows a popup for a tapped chat message: the sender's avatar, name, title, guild and rank, plus
 * a grid of action buttons chosen by the message type. init either closes the popup, when the
 * message is excluded or is the one already shown, or fills the player panel and rebuilds the
 * buttons. Each button is a NewChatSelect whose CLICK event returns to onSelectClickHandler. The
 * handler calls the player-to-player proxy with the UID, name, message and guild data stored
 * during the build. Clear destroys the buttons, wipes the stored fields and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class NewChatInfoPop : MonoBehaviour 
{
    public enum SelectType
    {
        None,
        [EnumEx("IET_VIEW")]                VisitGuild,                 // 拜访帝國
        [EnumEx("IET_VISIT")]               VisitPlayer,                // 拜访玩家
        [EnumEx("IET_PROVOKE_PALYER")]      Provoke,                    // 挑釁玩家
        [EnumEx("IET_SHIELD")]              Shield,                     // 屏蔽玩家
        [EnumEx("IET_INVITE")]              Invite,                     // 邀请玩家加入帝國
        [EnumEx("IET_TAB_JOINEMPIRE")]      Join,                       // 加入帝國
        [EnumEx("IET_IMPEACH")]             Jmpeach,                    // 弹劾玩家
        [EnumEx("RP_RedPacket")]            RedPacket,                  // 发红包
    }

    /// <summary>
    /// Template cloned once per action button.
    /// </summary>
    public NewChatSelect    SelectPrefab;       // 小條目
    /// <summary>
    /// Grid that holds the live buttons and lays them out after a rebuild.
    /// </summary>
    public UIGrid           PrefabRoot;         // 箱子
    /// <summary>
    /// Parent that buttons are moved under just before they are destroyed.
    /// </summary>
    public Transform        ClearRoot;          // 容器

    /// <summary>
    /// Live buttons; null when nothing is built, and replaced with a new list by GetDataInfo before
    /// any createPrefab call.
    /// </summary>
    private List<NewChatSelect>     listSelects;
    private string                  PlayerUID;          // 玩家UID
    private string                  Name;               // 玩家Name
    /// <summary>
    /// ID of the message currently shown, compared by checkIsSame to detect a second tap on the
    /// same message.
    /// </summary>
    private string                  MessageID;          // 消息ID
    private string                  Message;            // 消息内容
    /// <summary>
    /// Filled only for world and invite messages; the VisitGuild and Join handlers read it.
    /// </summary>
    private GuildInfoData           guildData;          // 帝國信息

    /// <summary>
    /// Created on first use and reused for every later message.
    /// </summary>
    private PlayerAvatar            playerAvatar;       // 玩家信息
    private Transform               infoArea;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    
    // 初始化UI界面資料
    public void init(protocol.s2c.Scmd30010.NewGeneralMessage data)
    {
        // Reset before the branch so guild data from an earlier message never reaches a handler.
        guildData = null;
        // Tapping the message already shown, or an excluded one, closes the popup instead of
        // rebuilding it.
        if (checkIsSame(data))
        {
            // 退回
            Clear();
        }
        else
        {
            initPlayerInfo(data);
            GetDataInfo(data);
        }
    }

    // 清空資訊
    public void Clear()
    {
        clearList();
        PlayerUID = string.Empty;
        Name = string.Empty;
        MessageID = string.Empty;
        Message = string.Empty;
        gameObject.SetActive(false);
    }

    // 初始化玩家頭像和訊息
    private void initPlayerInfo(protocol.s2c.Scmd30010.NewGeneralMessage data)
    {
        if (data == null)
        {
            return;
        }

        if (playerAvatar == null)
        {
            // The avatar prefab is parented under InfoArea/avatarPanel and reset to unit scale at
            // the local origin, with its own click handling turned off.
            infoArea = transform.Find("InfoArea");
            GameObject loadAvatar = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
            if(loadAvatar != null)
            {
                GameObject tempAvatar = GameObject.Instantiate(loadAvatar) as GameObject;
                playerAvatar = tempAvatar.GetComponent<PlayerAvatar>();
                playerAvatar.transform.parent = infoArea.Find("avatarPanel");
                playerAvatar.transform.localScale = Vector3.one;
                playerAvatar.transform.localPosition = Vector3.zero;
                playerAvatar.EnableClick(false);
            }
        }

        protocol.s2c.Scmd30010.NewMsgPlayerInfo player = data.player_info;
        protocol.s2c.Scmd30010.NewMsgUnionInfo union = data.union_info;

        // 改變個人訊息
        playerAvatar.ChangeAvatar(player.avatar);
        playerAvatar.ChangeAvatarFrame(player.avatar_frame);
        infoArea.Find("lblPlayerName").GetComponent<UILabel>().text = player.nickname;
        infoArea.Find("lblPlayerTitle").GetComponent<UILabel>().text = player.avatar_title;
        infoArea.Find("lblEmpireName").GetComponent<UILabel>().text = union.union_name;
        infoArea.Find("lblJob").GetComponent<UILabel>().text = getPlayerJob(union.job);

        // 個人帝國訊息
        Transform tranIcon = infoArea.Find("guildIcon");
        // No guild ID hides the flag; otherwise the sprite name is ES plus the flag number, so
        // flag 7 shows sprite ES7.
        if (string.IsNullOrEmpty(union.union_id))
        {
            tranIcon.gameObject.SetActive(false);
        }
        else
        {
            tranIcon.gameObject.SetActive(true);
            tranIcon.GetComponent<UISprite>().spriteName = "ES" + union.union_flag.ToString();
        }
    }

    // 拿到資料，根據Type產生對應的小條目
    private void GetDataInfo(protocol.s2c.Scmd30010.NewGeneralMessage data)
    {
        // Old buttons are destroyed first so a rebuild never stacks on the previous set.
        clearList();
        guildData = null;
        listSelects = new List<NewChatSelect>();
        PlayerUID = data.player_info.uid;
        Name = data.player_info.nickname;
        MessageID = data.id;

        // Types 101 and 102 share one builder that branches on the type again; any type not listed
        // here builds nothing.
        switch (data.type)
        {
            case 4:     // 帝國聊天
                setGuildType(data as protocol.s2c.Scmd30010.NewGuildMessage);
                break;
            case 3:     // 帝國公告
                setGuildNotifyType(data as protocol.s2c.Scmd30010.NewGuildNotifyMessage);
                break;
            case 7:     // 世界聊天
                setWorldType(data as protocol.s2c.Scmd30010.NewWorldMessage);
                break;
            case 102:   // 身世邀請加入
                setInviteType(data as protocol.s2c.Scmd30010.NewInviteMessage);
                break;
            case 101:   // 帝國邀請
                setInviteType(data as protocol.s2c.Scmd30010.NewInviteMessage);
                break;
            case 5:     // 紅包
                setRedpackType(data as protocol.s2c.Scmd30010.NewRedPackMessage);
                break;
            case 9:     // 系統聊天
                setUnionSysType(data as protocol.s2c.Scmd30010.NewSystemUnionMessage);
                break;
            // Leaves listSelects null and skips the grid reposition.
            default:
                // 沒有產生東西，退回
                clearList();
                return;
        }
        // Asks the grid to lay out the new buttons.
        PrefabRoot.repositionNow = true;
    }

    // 設置產生種類的菜單列表 - 帝國聊天
    private void setGuildType(protocol.s2c.Scmd30010.NewGuildMessage data)
    {
        // Kept so the impeach action can send the message text.
        Message = data.message_body.message;

        createPrefab(SelectType.VisitPlayer);       // 拜訪對方
        createPrefab(SelectType.Shield);            // 屏蔽
        createPrefab(SelectType.Jmpeach);           // 彈劾對方
        createPrefab(SelectType.RedPacket);        // 發紅包
    }

    // 設置產生種類的菜單列表 - 帝國公告
    private void setGuildNotifyType(protocol.s2c.Scmd30010.NewGuildNotifyMessage data)
    {
        // Notices store no message text.
        Message = string.Empty;

        createPrefab(SelectType.VisitPlayer);       // 拜訪對方
        createPrefab(SelectType.Shield);            // 屏蔽

        // Operation types 11 and 12 get no red packet button.
        if(data.message_body.op_type != 11 && data.message_body.op_type != 12)
        {
            createPrefab(SelectType.RedPacket);     // 發紅包
        }
    }

    // 設置產生種類的菜單列表 - 世界聊天
    private void setWorldType(protocol.s2c.Scmd30010.NewWorldMessage data)
    {
        Message = data.message_body.message;
        // Must run before the guild check below, which reads guildData.
        setGuildData(data);

        if (string.IsNullOrEmpty(guildData.GuildID))
        {
            // 沒有帝國
            if (CocUIUtility.HasPermissionOfInvited)
            {
                createPrefab(SelectType.VisitPlayer);   // 拜訪對方
                createPrefab(SelectType.Invite);        // 邀請玩家加入
            }
            else
            {
                createPrefab(SelectType.VisitPlayer);   // 拜訪對方
            }
        }
        else
        {
            // 有帝國
            createPrefab(SelectType.VisitPlayer);       // 拜訪對方
            // The sender's guild ID is upper-cased and compared ordinally with the local player's
            // guild ID; the guild visit button appears only when they differ.
            string temp = guildData.GuildID.ToUpper();
            if (!string.Equals(temp, PlayerManager.instance.Player.GuildInfo.GuildID))
            {
                createPrefab(SelectType.VisitGuild);    // 拜訪帝國
            }         
        }

        // Shield and impeach are added for every world message, with or without a guild.
        createPrefab(SelectType.Shield);            // 屏蔽
        createPrefab(SelectType.Jmpeach);           // 彈劾對方
    }

    // 設置產生種類的菜單列表 - 帝國邀請
    private void setInviteType(protocol.s2c.Scmd30010.NewInviteMessage data)
    {
        Message = data.message_body.message;
        setGuildData(data);

        // Type 101 offers visits to the player and the guild, and Join only when the local player
        // has no guild and their castle is complete; an incomplete castle shows a red tip for 2
        // seconds instead.
        if (data.type == 101)
        {
            // 帝國邀請
            createPrefab(SelectType.VisitPlayer);       // 拜訪對方
            createPrefab(SelectType.VisitGuild);        // 拜訪帝國
            GuildCastleData castle = WOECamera.instance.buildSceneManager.empireCastle.BuildingData as GuildCastleData;
            if (PlayerManager.instance.Player.GuildInfo.HasGuild == false)
            {
                if (castle.isComplete)
                {
                    createPrefab(SelectType.Join);          // 加入帝國
                }
                else
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_REPIRECASTLE, Color.red, 2f);
                }
            }
        }
        else if (data.type == 102)
        {
            // 世界聊天的邀請
            createPrefab(SelectType.VisitPlayer);       // 拜訪對方
            // Type 102 adds the invite button only with invite permission.
            if (CocUIUtility.HasPermissionOfInvited)
            {
                createPrefab(SelectType.Invite);        // 邀請玩家加入
            }
        }
    }

    // 設置產生種類的菜單列表 - 紅包
    private void setRedpackType(protocol.s2c.Scmd30010.NewRedPackMessage data)
    {
        // Red packet messages get no red packet button of their own.
        Message = data.message_body.message;

        createPrefab(SelectType.VisitPlayer);       // 拜訪對方
        createPrefab(SelectType.Shield);            // 屏蔽
        createPrefab(SelectType.Jmpeach);           // 彈劾對方
    }

    // 設置產生種類的菜單列表 - 系統聊天
    private void setUnionSysType(protocol.s2c.Scmd30010.NewSystemUnionMessage data)
    {
        Message = data.message_body.message;

        createPrefab(SelectType.VisitPlayer);       // 拜訪對方
        createPrefab(SelectType.Shield);            // 屏蔽
        createPrefab(SelectType.Jmpeach);           // 彈劾對方
    }

    // 設置種類種類的菜單列表 - 派出增援
    private void setSendSoliderType(protocol.s2c.Scmd30010.NewSendArmyMessage data)
    {
        // Builds the same four actions as guild chat, with no message text stored.
        Message = string.Empty;

        createPrefab(SelectType.VisitPlayer);       // 拜訪對方
        createPrefab(SelectType.Shield);            // 屏蔽
        createPrefab(SelectType.Jmpeach);           // 彈劾對方
        createPrefab(SelectType.RedPacket);         // 發紅包
    }

    // 取得帝國訊息
    private void setGuildData(protocol.s2c.Scmd30010.NewGeneralMessage data)
    {
        // A new object on each call, so handlers see the guild of the latest message.
        guildData = new GuildInfoData();
        protocol.s2c.Scmd30010.NewMsgUnionInfo union = data.union_info;
        guildData.GuildID = union.union_id;
        guildData.GuildName = union.union_name;
        guildData.BannerId = union.union_flag;
    }

    // 產生一個Prefab
    private void createPrefab(SelectType type)
    {
        // 如果類型等於領紅包，則判斷有沒有領紅包的功能
        if (type == SelectType.RedPacket)
        {
            // RedPacket buttons are dropped silently when the gameplay setting hasPersonalRedpack
            // is 0 or less.
            if (Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("hasPersonalRedpack") <= 0)
            {
                return;
            }
        }

        NewChatSelect select = null;
        select = Object.Instantiate(SelectPrefab) as NewChatSelect;
        // init sets the label from the enum's EnumEx key and stores the type that the click
        // handler reads back.
        select.init(type);
        select.AddEventListener(NewChatSelectEvent.CLICK, onSelectClickHandler);
        select.transform.SetParent(PrefabRoot.transform);
        select.transform.localScale = Vector3.one;
        select.transform.localPosition = Vector3.zero;
        // The list must exist here; GetDataInfo creates it before any builder runs.
        listSelects.Add(select);
    }

    /// <summary>
    /// 創建紅包按鈕
    /// </summary>
    private void CreateRedPacketButton()
    {
        // Adds a red packet button only when the shop config is released and at least one red
        // packet category exists; createPrefab then applies its own config check.
        if (!Conf.BaseConf<Conf.NewShopConfManager>.Instance.IsReleased)
        {
            return;
        }
        List<Inv.Item> cateGories = ItemDataManager.Instance.getCategories<Conf.RedPacket>(0);
        if (cateGories.Count > 0)
        {
            createPrefab(SelectType.RedPacket);
        }
    }

    // 清除列表
    private void clearList()
    {
        if (listSelects != null)
        {
            foreach (NewChatSelect select in listSelects)
            {
                select.Clear();
                select.RemoveEventListener(NewChatSelectEvent.CLICK, onSelectClickHandler);
                // Destroy takes effect at the end of the frame, so the button is moved out of the
                // grid first to keep it out of any layout before then.
                select.transform.SetParent(ClearRoot);
                Destroy(select.gameObject);
            }
            // Null marks that no buttons exist.
            listSelects = null;
        }
    }

    // 判定是否在聊天室中點選自己的內容
    private bool checkIsSame(protocol.s2c.Scmd30010.NewGeneralMessage data)
    {
        string uid = data.player_info.uid;
        string messageId = data.id;
        bool isSame = false;

        // Message types 1 and 8, messages from the local player and the message already shown all
        // count as same, which closes the popup.
        if (data.type == 1)
        {
            isSame = true;
        }

        if (string.Equals(uid, PlayerManager.instance.Player.GUID))
        {
            isSame = true;
        }
        
        // Blanking the stored ID means the next tap on the same message opens it again.
        if (string.Equals(messageId, MessageID))
        {
            MessageID = string.Empty;
            isSame = true;
        }

        if (data.type == 8)
        {
            isSame = true;
        }

        return isSame;
    }

    // 取得玩家的職位
    private string getPlayerJob(int rank)
    {
        string job = string.Empty;
        // Only ranks 1 to 4 and 100 have a job name; any other rank, such as 0, gives an empty
        // label.
        if ((1 <= rank && rank <= 4) || (rank == 100))
        {
            job = CocUIUtility.ConvertJob(rank);
        }
        return job;
    }

    // 點選後淡入淡出完，進入玩家莊園點選事件
    void CloudFadeInEnd(object uid)
    {
        // The argument arrives as object and is cast to a string UID before the visit.
        CocGameManager.instance.BuildToFriend(uid as string);
        Clear();
    }

    // 拜訪好友結束
    private void OnVisitFriendFinished()
    {
        // Passed as the finish callback of the player visit, so the popup closes only after the
        // visit completes.
        Clear();
    }

    // 點選是確認鈕的事件
    private void onSelectClickHandler(NewBaseEvent evt)
    {
        // The clicked button's NewCurrType picks the action; every action except visiting a player
        // and sending a red packet closes the popup at once.
        switch ((evt.target as NewChatSelect).NewCurrType)
        {
            case SelectType.VisitPlayer:        // 拜訪對方                        
                // Closing waits for OnVisitFriendFinished.
                IxleRia.Player2PlayerProxy.Instance.BuildToFriend(PlayerUID, OnVisitFriendFinished);
                NewChatManagerV2.instance.transform.gameObject.SendMessage("OnClickMove");
                break;
            case SelectType.VisitGuild:         // 拜訪帝國
                NewChatManagerV2.instance.transform.gameObject.SendMessage("OnClickMove");
                IxleRia.Player2PlayerProxy.Instance.VisitGuildMembers(guildData);
                Clear();
                break;
            case SelectType.Provoke:            // 挑釁
                IxleRia.Player2PlayerProxy.Instance.ProvokePlayer(Name);
                Clear();
                break;
            case SelectType.Shield:             // 屏蔽
                IxleRia.Player2PlayerProxy.Instance.ShieldPlayer(PlayerUID, Name);
                Clear();
                break;
            case SelectType.Invite:             // 邀請
                IxleRia.Player2PlayerProxy.Instance.InviteFriend(PlayerUID, Name);
                Clear();
                break;
            case SelectType.Join:               // 加入帝國
                IxleRia.Player2PlayerProxy.Instance.JoinGuild(guildData.GuildID);
                Clear();
                break;
            case SelectType.Jmpeach:            // 彈劾
                IxleRia.Player2PlayerProxy.Instance.JmpeachPlayer(PlayerUID, MessageID, Message);
                Clear();
                break;
            case SelectType.RedPacket:          // 發紅包
                // The popup stays open after a red packet request.
                IxleRia.Player2PlayerProxy.Instance.RedPacket2Player(PlayerUID);
                break;
        }
    }

    #region 弹个人紅包
    /// <summary>
    /// onDialog
    /// </summary>
    void OnDialogRedPacketClick(SendUnionRedPacketEvent.RedPacketSendData data)
    {
        // Forwards the dialog's red packet data to the SNS manager as a personal red packet.
        SnsGameManager.instance.SendPersonalRedPacket(data);
    }

    #endregion
}
