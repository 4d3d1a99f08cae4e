using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;
using IxleRia;
using protocol.s2c;

/// <summary>
/// The chat panel of the new chat: the guild's messages, turned into the chat's message data and
/// shown newest on top, the world's horn and system messages, the online count, and the popups
/// opened from a message (visit, send soldiers, provoke).
/// </summary>
public class NewChatManagerV2 : MonoBehaviour
{
    // message types of Scmd30010
    private const int MSG_SOLDIER = 1;
    private const int MSG_NOTIFY = 3;
    private const int MSG_NORMAL = 4;
    private const int MSG_REDPACK = 5;

    public GameObject msgGrid;              //聊天记录父节点
    public GameObject pfbChat;              //聊天信息预制体资源 (NewChatMessage)
    public GameObject globalGrid;           //世界消息父节点
    public GameObject pfbWorldChat;         //世界喇叭预制体 (NewWorldMsgChat)
    public GameObject pfbSystemChat;        //系统消息预制体 (NewSystemMsgChat)
    public UILabel GuildName;
    public UILabel GuildLevel;
    public UISprite BannerIcon;
    public GameObject HasGuildObject;
    public GameObject NoGuildObject;
    public UILabelEx NoGuildInfo;
    public GameObject SoldierSelect;        //SendSoldierPanel
    public PopNewChatSelect VisitSelect;
    public NewProvokePopupUI ProvokePopup;
    public NewConfirmPopupUI ConfirmPopup;
    public GameObject ChatTip;
    public UILabel ChatTipNumber;
    public UILabel txtActivePlayers;
    public ScrollView scrollControl;

    /*
     * 历史消息集合
    */
    public List<NewChatMessage> messageList = new List<NewChatMessage>();
    public List<NewMsgBase> globalList = new List<NewMsgBase>();

    private Dictionary<string, int> mLeftStorages = new Dictionary<string, int>();
    private bool mHasGuild = false;
    private float mTime = 0;
    private UIRoot mUIRoot;

    private static NewChatManagerV2 _instance = null;

    public static NewChatManagerV2 instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Update()
    {
        if (null != scrollControl && scrollControl.isDisplay)
        {
            mTime = mTime + Time.deltaTime;
            if (mTime > 15)
            {
                mTime = 0;
                UpdateTimes();
            }
        }
    }

    float ScreenHeight
    {
        get
        {
            if (mUIRoot == null)
            {
                Transform t = this.transform;
                while (t != null && mUIRoot == null)
                {
                    mUIRoot = t.GetComponent<UIRoot>();
                    t = t.parent;
                }
            }
            return mUIRoot != null ? mUIRoot.activeHeight : Screen.height;
        }
    }

    #region panel
    public void Open()
    {
        UpdateTimes();
    }

    public void Close()
    {
        SoldierSelect.SetActive(false);
        VisitSelect.gameObject.SetActive(false);
        SaveDataManager.instance.SaveTimeStamp(SaveDataManager.SAVETIMESTAMP.TotalChat, System.Convert.ToInt32(DalteRen.instance.GetServerTime()));
    }

    void UpdateTimes()
    {
        for (int i = 0; i < messageList.Count; i++)
        {
            messageList[i].UpdateTime();
        }
        for (int i = 0; i < globalList.Count; i++)
        {
            globalList[i].UpdateTime();
        }
    }

    /// <summary>
    /// 刷新显示tips: the guild messages sent after the chat was last closed.
    /// </summary>
    public void UpdateMessageTips()
    {
        if (scrollControl.isDisplay)
        {
            ChatTip.SetActive(false);
            return;
        }
        int currTimeStamp = SaveDataManager.instance.LoadTimeStamp(SaveDataManager.SAVETIMESTAMP.TotalChat);
        int unLookCount = 0;
        for (int i = 0; i < mMessages.Count; i++)
        {
            if (mMessages[i].send_ts > currTimeStamp)
            {
                unLookCount++;
            }
        }
        if (unLookCount > 0)
        {
            ChatTip.SetActive(true);
            ChatTipNumber.text = unLookCount > 99 ? "99+" : unLookCount.ToString();
        }
        else
        {
            ChatTip.SetActive(false);
        }
    }

    public void updateActivePlayers(Scmd11114 cmd)
    {
        if (!txtActivePlayers.transform.parent.gameObject.activeSelf)
        {
            txtActivePlayers.transform.parent.gameObject.SetActive(true);
        }
        txtActivePlayers.text = string.Format(LangMappingKeys.TIT_ACTIVE_PLAYERS, cmd.a_current, cmd.b_total);
    }
    #endregion

    #region guild
    /// <summary>
    /// 获取联盟信息
    /// </summary>
    /// <param name="isOpen">是否已加入联盟</param>
    public void SetGuildStatus(bool isOpen)
    {
        mHasGuild = isOpen;
        if (isOpen)
        {
            GuildInfoData data = PlayerManager.instance.Player.GuildInfo;
            GuildName.text = data.GuildName;
            GuildLevel.text = data.Level.ToString();
            BannerIcon.spriteName = "ES" + data.BannerId;
            HasGuildObject.SetActive(true);
            NoGuildObject.SetActive(false);
        }
        else
        {
            HasGuildObject.SetActive(false);
            NoGuildObject.SetActive(true);
            int castleLevel = WOECamera.instance.buildSceneManager.empireCastle.level;
            if (castleLevel == 0)
            {
                NoGuildInfo.text = LangMappingKeys.HM_REBUILDGUILDTIP;
            }
            else
            {
                NoGuildInfo.text = LangMappingKeys.HM_JOINGUILDTIP;
            }
        }
    }

    public void ExitGuild()
    {
        ClearMessage();
        SetGuildStatus(false);
    }

    /// <summary>
    /// Joins the guild's chat channel; the server answers with the recent guild messages.
    /// </summary>
    public void GetNewGuildMsgRecord()
    {
        SocketMessageCenter.instance.SendJoinGuild();
    }

    /// <summary>
    /// After a red packet went out, fetches the guild's messages again so that it shows.
    /// </summary>
    public void CheckRedPacketSystem()
    {
        GetNewGuildMsgRecord();
    }

    public bool IsPlayerSendSolider()
    {
        string guid = PlayerManager.instance.Player.GUID;
        foreach (Scmd30010.NewGeneralMessage msg in mMessages)
        {
            if (msg.type == MSG_SOLDIER && msg.player_info.uid == guid && GetLeftStorage(msg.id) > 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region messages
    public void AddMessage(GeneralMessage msg)
    {
        HandleSingleMessage(msg);
    }

    /// <summary>
    /// A message of the new chat's own (Scmd30010): a guild's invitation, a player's application or a world message.
    /// </summary>
    public void AddMessage(Scmd30010.NewGeneralMessage msg)
    {
        if (null == msg)
        {
            return;
        }
        ShowMessage(msg);
        UpdateMessageTips();
    }

    public void AddMessage(GeneralMessage[] chatMsg, GeneralMessage[] notifyMsg, GeneralMessage[] armyMsg, GeneralMessage[] moneyMsg, GeneralMessage[] redpackMsg)
    {
        List<GeneralMessage> allMsgs = new List<GeneralMessage>();
        AddRange(allMsgs, chatMsg);
        AddRange(allMsgs, notifyMsg);
        AddRange(allMsgs, armyMsg);
        AddRange(allMsgs, moneyMsg);
        AddRange(allMsgs, redpackMsg);

        // oldest first, so that the newest ends on top
        List<GeneralMessage> orderedMsgs = new List<GeneralMessage>();
        foreach (GeneralMessage data in allMsgs)
        {
            int isFoundPos = -1;
            for (int i = 0; i < orderedMsgs.Count; ++i)
            {
                if (data.b_sendTime <= orderedMsgs[i].b_sendTime)
                {
                    isFoundPos = i;
                    break;
                }
            }
            if (isFoundPos == -1)
                orderedMsgs.Add(data);
            else
                orderedMsgs.Insert(isFoundPos, data);
        }

        foreach (GeneralMessage msg in orderedMsgs)
        {
            HandleSingleMessage(msg);
        }
    }

    static void AddRange(List<GeneralMessage> dst, GeneralMessage[] src)
    {
        if (null == src)
            return;
        dst.AddRange(src);
    }

    private List<Scmd30010.NewGeneralMessage> mMessages = new List<Scmd30010.NewGeneralMessage>();

    private void HandleSingleMessage(GeneralMessage messageData)
    {
        if (!PlayerManager.instance.Player.GuildInfo.HasGuild)
        {
            return;
        }

        Scmd30010.NewGeneralMessage msg = ToNewMessage(messageData);
        if (null == msg)
        {
            return;
        }

        if (msg.type == MSG_SOLDIER || msg.type == MSG_REDPACK)
        {
            int current = (msg.type == MSG_SOLDIER) ? (msg as Scmd30010.NewSendArmyMessage).message_body.current : (msg as Scmd30010.NewRedPackMessage).message_body.current;
            int max = (msg.type == MSG_SOLDIER) ? (msg as Scmd30010.NewSendArmyMessage).message_body.max : (msg as Scmd30010.NewRedPackMessage).message_body.max;
            if (msg.type == MSG_SOLDIER)
            {
                mLeftStorages[msg.id] = max - current;
            }

            // a request already shown is updated in place; a full one goes away
            NewChatMessage shown = FindMessage(msg.id);
            if (null != shown)
            {
                RemoveMessage(shown);
            }
            if (current >= max)
            {
                UpdateMessageTips();
                return;
            }

            // a player keeps one open soldier request
            if (msg.type == MSG_SOLDIER)
            {
                for (int i = messageList.Count - 1; i >= 0; i--)
                {
                    Scmd30010.NewGeneralMessage old = mMessages[i];
                    if (old.type == MSG_SOLDIER && old.player_info.uid == msg.player_info.uid)
                    {
                        RemoveMessage(messageList[i]);
                    }
                }
            }
        }

        ShowMessage(msg);

        if (msg.type == MSG_NOTIFY)
        {
            Scmd30010.NewGuildNotifyMessage notify = msg as Scmd30010.NewGuildNotifyMessage;
            // a player who left or was kicked takes his soldier request along
            if (notify.message_body.op_type == 11 || notify.message_body.op_type == 12)
            {
                for (int i = messageList.Count - 1; i >= 0; i--)
                {
                    Scmd30010.NewGeneralMessage old = mMessages[i];
                    if (old.type == MSG_SOLDIER && old.player_info.uid == notify.message_body.target_id)
                    {
                        RemoveMessage(messageList[i]);
                    }
                }
            }
        }

        UpdateMessageTips();
    }

    /// <summary>
    /// The guild message of the socket as the chat's message data.
    /// </summary>
    public static Scmd30010.NewGeneralMessage ToNewMessage(GeneralMessage data)
    {
        Scmd30010.NewGeneralMessage msg = null;
        if (data is Scmd11150)
        {
            Scmd30010.NewGuildMessage chat = new Scmd30010.NewGuildMessage();
            chat.type = MSG_NORMAL;
            chat.message_body = new Scmd30010.NewMsgChatBody();
            chat.message_body.message = (data as Scmd11150).e_message;
            msg = chat;
        }
        else if (data is Scmd11151)
        {
            Scmd11151 cmd = data as Scmd11151;
            Scmd30010.NewGuildNotifyMessage notify = new Scmd30010.NewGuildNotifyMessage();
            notify.type = MSG_NOTIFY;
            notify.message_body = new Scmd30010.NewMsgNotifyBody();
            notify.message_body.op_type = cmd.e_op_type;
            notify.message_body.op_id = cmd.h_op_id;
            notify.message_body.op_name = cmd.i_op_name;
            notify.message_body.target_id = cmd.f_target_id;
            notify.message_body.target_name = cmd.g_target_name;
            msg = notify;
        }
        else if (data is Scmd11152)
        {
            Scmd11152 cmd = data as Scmd11152;
            Scmd30010.NewSendArmyMessage army = new Scmd30010.NewSendArmyMessage();
            army.type = MSG_SOLDIER;
            army.message_body = new Scmd30010.NewMsgArmyBody();
            army.message_body.current = cmd.e_current;
            army.message_body.max = cmd.f_max;
            msg = army;
        }
        else if (data is Scmd11154)
        {
            Scmd11154 cmd = data as Scmd11154;
            Scmd30010.NewRedPackMessage pack = new Scmd30010.NewRedPackMessage();
            pack.type = MSG_REDPACK;
            pack.message_body = new Scmd30010.NewMsgRedpackBody();
            pack.message_body.message = cmd.g_desc;
            pack.message_body.current = cmd.e_current;
            pack.message_body.max = cmd.f_max;
            msg = pack;
        }
        if (null == msg)
        {
            return null;
        }

        msg.id = data.d_message_id;
        msg.send_ts = data.b_sendTime;
        msg.player_info = new Scmd30010.NewMsgPlayerInfo();
        msg.player_info.uid = data.c0_player_id;
        msg.player_info.nickname = data.c1_player_name;
        msg.player_info.avatar = data.z1_player_avatar;
        msg.player_info.avatar_frame = data.z2_player_frame;
        msg.union_info = new Scmd30010.NewMsgUnionInfo();
        GuildInfoData guild = PlayerManager.instance.Player.GuildInfo;
        msg.union_info.union_id = guild.GuildID;
        msg.union_info.union_name = guild.GuildName;
        msg.union_info.union_flag = guild.BannerId;
        msg.union_info.job = data.c2_player_rank;
        return msg;
    }

    private void ShowMessage(Scmd30010.NewGeneralMessage msg)
    {
        if (null == pfbChat)
        {
            return;
        }
        GameObject messageObject = (GameObject)(GameObject.Instantiate(pfbChat));
        messageObject.transform.parent = msgGrid.transform;
        messageObject.transform.localScale = Vector3.one;
        messageObject.transform.localPosition = new Vector3(0, 0, -1);

        NewChatMessage messageLabel = messageObject.GetComponent<NewChatMessage>();
        messageLabel.SetData(msg, messageList.Count);

        foreach (NewChatMessage item in messageList)
        {
            Vector3 pos = item.transform.localPosition;
            pos.y -= messageLabel.Height;
            item.transform.localPosition = pos;
        }

        messageList.Add(messageLabel);
        mMessages.Add(msg);
    }

    private NewChatMessage FindMessage(string messageID)
    {
        for (int i = 0; i < messageList.Count; i++)
        {
            if (messageList[i].MessageId == messageID)
            {
                return messageList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 删除单条历史记录: the older messages below it move up by its height.
    /// </summary>
    private void RemoveMessage(NewChatMessage removeMessage)
    {
        int index = messageList.IndexOf(removeMessage);
        for (int i = 0; i < index; i++)
        {
            Vector3 pos = messageList[i].transform.localPosition;
            pos.y += removeMessage.Height;
            messageList[i].transform.localPosition = pos;
        }
        removeMessage.Clear();
        messageList.RemoveAt(index);
        mMessages.RemoveAt(index);
        GameObject.Destroy(removeMessage.gameObject);
    }

    /// <summary>
    /// 清理所有历史记录
    /// </summary>
    private void ClearMessage()
    {
        for (int i = 0; i < messageList.Count; i++)
        {
            messageList[i].Clear();
            GameObject.Destroy(messageList[i].gameObject);
        }
        messageList.Clear();
        mMessages.Clear();
        mLeftStorages.Clear();
    }
    #endregion

    #region global messages
    public void AddGlobalMessage(Scmd31001 data)
    {
        NewWorldMsgChat msg = CreateGlobal<NewWorldMsgChat>(pfbWorldChat);
        if (null != msg)
        {
            msg.SetChatMessage(data);
            PlaceGlobal(msg);
        }
    }

    public void AddGlobalMessage(Scmd31001[] datas)
    {
        if (null == datas)
            return;
        foreach (Scmd31001 data in datas)
        {
            AddGlobalMessage(data);
        }
    }

    public void AddSystemMessage(Scmd31005 data)
    {
        NewSystemMsgChat msg = CreateGlobal<NewSystemMsgChat>(pfbSystemChat);
        if (null != msg)
        {
            msg.SetChatMessage(data);
            PlaceGlobal(msg);
        }
    }

    public void AddMessage(Scmd31007 data)
    {
        NewSystemMsgChat msg = CreateGlobal<NewSystemMsgChat>(pfbSystemChat);
        if (null != msg)
        {
            msg.SetChatMessage(data);
            PlaceGlobal(msg);
        }
    }

    /// <summary>
    /// The answer to a horn sent from the world chat: on success it holds the free horns left; a
    /// refused one was sent too often.
    /// </summary>
    public void SendGlobalMsgSuccess(Scmd30001 args)
    {
        if (args.b1_code == 0)
        {
            PlayerManager.instance.Player.FreeHorn = args.b0_remain;
        }
        else
        {
            ConfirmPopup.showProhibit();
        }
    }

    private T CreateGlobal<T>(GameObject prefab) where T : NewMsgBase
    {
        if (null == prefab)
        {
            return null;
        }
        GameObject messageObject = (GameObject)(GameObject.Instantiate(prefab));
        messageObject.transform.parent = globalGrid.transform;
        messageObject.transform.localScale = Vector3.one;
        messageObject.transform.localPosition = new Vector3(0, 0, -1);
        return messageObject.GetComponent<T>();
    }

    private void PlaceGlobal(NewMsgBase msg)
    {
        foreach (NewMsgBase item in globalList)
        {
            Vector3 pos = item.transform.localPosition;
            pos.y -= msg.height;
            item.transform.localPosition = pos;
        }
        globalList.Add(msg);
    }
    #endregion

    #region popups
    /// <summary>
    /// 打开玩家访问界面: none for the player's own messages.
    /// </summary>
    public void VisitPlayerOpen(Scmd30010.NewGeneralMessage msgData, Vector3 pos)
    {
        if (msgData.player_info.uid != PlayerManager.instance.Player.GUID)
        {
            VisitSelect.init(msgData, pos, ScreenHeight);
        }
        else
        {
            VisitSelect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 选择赠送士兵界面
    /// </summary>
    public void SelectSendSoldierPanel(string messageID, string playerID, Vector3 pos, float height, float offsetY)
    {
        SoldierSelect.SetActive(true);
        VisitSelect.gameObject.SetActive(false);
        Vector3 s_pos = SoldierSelect.transform.localPosition;
        s_pos.y = pos.y - height / 2f + offsetY;
        SoldierSelect.transform.localPosition = s_pos;
        SoldierSelect.GetComponent<SendSoldierPanel>().init(messageID, playerID, s_pos);
    }

    /// <summary>
    /// 赠送士兵
    /// </summary>
    public void SendSoldier(WOEObjectID soldierID, string playerID, string messageID)
    {
        SnsGameManager.instance.SendSoldier(playerID, soldierID, messageID);
    }

    /// <summary>
    /// Room left in the castle of the player whose request messageID is.
    /// </summary>
    public int GetLeftStorage(string msgID)
    {
        int left = 0;
        mLeftStorages.TryGetValue(msgID, out left);
        return left;
    }

    /// <summary>
    /// Counts one more soldier sent to the request messageID.
    /// </summary>
    public void UpdateSendSoldierNumber(string messageID)
    {
        SaveDataManager.instance.SaveSendSoldierDataTemp(messageID);
        SoldierSelect.GetComponent<SendSoldierPanel>().SetSentNumbers(SaveDataManager.instance.GetSendSoldierNumber(messageID), messageID);
    }

    /// <summary>
    /// 收到赠送的士兵
    /// </summary>
    public void SCMRecieveSoldier(string name, WOEObjectID SoldierID, int level)
    {
        AvatarConfManager mgr = BaseConf<AvatarConfManager>.Instance;
        string soldier = CocUIUtility.ConvertSoldierName(mgr.GetData(SoldierID).name);

        string tip = LangMappingKeys.SCM_RECIEVEDOLDIER;
        DalteRen.instance.popupTips.PushTip(string.Format(tip, name, soldier, level));
        ArmyData data = new ArmyData();
        data.avatar_id = (int)SoldierID;
        data.level = (CryptoIntVar)level;
        data.num = 1;
        WOECamera.instance.buildSceneManager.RecvDonatedArmy(data);
    }

    public void ProvokePerson(string name)
    {
        ProvokePopup.Init(name, true);
    }

    public void ProvokeGuild(string name)
    {
        ProvokePopup.Init(name, false);
    }

    public void ConfirmSendProvokePerson(string name)
    {
        string key = "IET_PROVOKE_PERSON_" + Random.Range(1, 4);
        SendHornManager.instance.SendHorn(SendHornManager.HornType.provokeHorn, string.Format(LangMappingKeys.GetString(key), name));
    }

    public void ConfirmSendProvokeGuild(string name)
    {
        string key = "IET_PROVOKE_GUILD_" + Random.Range(1, 4);
        SendHornManager.instance.SendHorn(SendHornManager.HornType.provokeHorn, string.Format(LangMappingKeys.GetString(key), name));
    }

    /// <summary>
    /// Opens the shop where horns are sold.
    /// </summary>
    public void goShopUI()
    {
        ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
        shopUI.Init();
        shopUI.OnHeroAndEquipmentClick();
    }

    public void ConfirmInvitation(string nickName)
    {
        ConfirmPopup.showInvitation(nickName);
    }

    public void ConfirmShield(string nickName)
    {
        ConfirmPopup.showSheild(nickName);
    }

    public void OnSneerClick(SneerClderData sneerData)
    {
        WoeLuaProxy.Instance.OnSneerClick(sneerData);
    }
    #endregion
}
