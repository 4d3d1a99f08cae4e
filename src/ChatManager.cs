/*
 * Builds and keeps the guild chat history panel. Start sizes the background pieces and the clip
 * area to the UI root height. Server messages become prefab instances parented to a grid and
 * tracked in messageList from oldest to newest. Batches are merged and sorted by send time, then
 * each message goes through HandleSingleMessage, which drops everything while the player has no
 * guild and dispatches on the message's concrete type. Each new entry is placed at the centre
 * background's y and every older entry moves down by its height. The manager also drives the visit
 * and send-soldier popups and the unread badge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;

/// <summary>
/// Chat manager.
/// </summary>
public class ChatManager : MonoBehaviour
{

    public GameObject msgGrid;              //聊天记录父节点
    public GameObject pfbChat;              //聊天信息预制体资源
    public GameObject pfbSoldierRequest;    //发送士兵预制体
    public GameObject pfbNotify;            //聊天通知预制体
    public UIInput ipMsg;                   //输入框组件
    public GameObject ChatBGUp;             //聊天界面背景上框
    public GameObject ChatBGUCenter;        //聊天界面背景中间部分
    public GameObject ChatBGUDown;          //聊天界面背景下框
    public GameObject btnArrow;             //聊天打开关闭按钮
    public UIPanel clipArea;            //可拖动显示区域
    public UILabel GuildName;
    public UILabel GuildLevel;
    public GameObject SoldierSelect;
    public GameObject VisitSelect;
    public GameObject ChatTip;
    public UILabel ChatTipNumber;
    public UISprite BannerIcon;
    public GameObject HasGuildObject;
    public GameObject NoGuildObject;
    public UILabelEx NoGuildInfo;
    public UILabel txtActivePlayers;
    bool HasGuild = false;

    private float hight;
    public ScrollView scrollControl;

    public NewMsgBase SelectMessage;
    private string SelectPlayerID;

    float time = 0;

    private UIRoot mUIRoot;
    /*
     * 历史消息集合
    */
    public List<NewMsgBase> messageList = new List<NewMsgBase>();

    /// <summary>
    /// Set by Awake; the getter returns null until some instance has run Awake.
    /// </summary>
    private static ChatManager _instance = null;

    /// <summary>
    /// Instance
    /// </summary>
    public static ChatManager instance
    {
        get
        {
            if (null == _instance)
            {
                // ignore
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (null != _instance)
        {
            //ignore
        }
        // A later ChatManager replaces the earlier one as the shared instance.
        _instance = this;
    }
    /*
     * 初始化
    */
    void Start()
    {

        messageList.Clear();

        // Walks up the parents to the nearest UIRoot; Start needs one, because its activeHeight is
        // read right after.
        if (mUIRoot == null)
        {
            Transform t = this.transform;

            while (t != null && mUIRoot == null)
            {
                mUIRoot = t.GetComponent<UIRoot>();
                t = t.parent;
            }
        }
        //背景高度
        int height = mUIRoot.activeHeight;
        //下框起始y位置
        float startDownBGPos = ChatBGUp.transform.localPosition.y - ChatBGUp.transform.localScale.y;
        // Background pieces use localScale.y as their height in UI units, and the centre piece
        // starts where the upper piece ends.
        float downBGHeight = ChatBGUDown.transform.localScale.y;
        float upBGHeight = ChatBGUp.transform.localScale.y;
        //中间背景
        Vector3 tempVec3 = ChatBGUCenter.transform.localPosition;
        tempVec3.y = startDownBGPos;
        ChatBGUCenter.transform.localPosition = tempVec3;
        Vector3 tempScale = ChatBGUCenter.transform.localScale;
        // The centre fills the rest of the screen height. For example, height 640 with upper and
        // lower pieces of 100 and 60 gives a centre of 480, and the lower piece is then placed 480
        // below the centre's start.
        tempScale.y = height - downBGHeight - upBGHeight;
        ChatBGUCenter.transform.localScale = tempScale;
        startDownBGPos -= tempScale.y;
        tempVec3 = ChatBGUDown.transform.localPosition;
        tempVec3.y = startDownBGPos;
        ChatBGUDown.transform.localPosition = tempVec3;

        //裁剪面板
        Vector4 vec4 = clipArea.clipRange;
        // The centre's y is its top edge, so subtracting half its height gives the middle of the
        // clip range, whose height equals the centre height.
        vec4.y = ChatBGUCenter.transform.localPosition.y - ChatBGUCenter.transform.localScale.y / 2f;
        vec4.w = ChatBGUCenter.transform.localScale.y;
        clipArea.clipRange = vec4;
        //打开关闭按钮
        tempVec3 = btnArrow.transform.localPosition;
        // Puts the arrow button below the bottom edge of the screen, offset by half its own
        // height.
        tempVec3.y = -(height / 2f + btnArrow.transform.localScale.y / 2f);
        btnArrow.transform.localPosition = tempVec3;

        ChatTip.SetActive(false);
        LeftStorage = 0;
    }

    void OnDestroy()
    {

    }

    void Update()
    {
        if (this.scrollControl.isDisplay)
        {
            time = time + Time.deltaTime;
            // Displayed times are refreshed every 15 seconds, and only while the scroll view is
            // shown; the counter does not advance while it is hidden.
            if (time > 15)
            {
                time = 0;
                for (int i = 0; i < messageList.Count; i++)
                {
                    messageList[i].UpdateTime();
                }
            }
        }

    }
    /// <summary>
    /// 获取联盟信息
    /// </summary>
    /// <param name="isOpen">是否已加入联盟</param>
    public void SetGuildStatus(bool isOpen)
    {
        if (isOpen)
        {
            GuildInfoData data = PlayerManager.instance.Player.GuildInfo;
            GuildName.text = data.GuildName;
            GuildLevel.text = data.Level.ToString();
            // The banner sprite name is the prefix "ES" followed by the guild's banner id.
            BannerIcon.spriteName = "ES" + data.BannerId;
            HasGuildObject.SetActive(true);
            NoGuildObject.SetActive(false);
            HasGuild = true;
        }
        else
        {
            HasGuildObject.SetActive(false);
            NoGuildObject.SetActive(true);
            HasGuild = false;
            // Without a guild, the hint depends on whether the empire castle's level is 0.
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

    public void CloseChat()
    {
        SoldierSelect.SetActive(false);
        VisitSelect.SetActive(false);

    }
    /// <summary>
    /// 打开玩家访问界面
    /// </summary>
    /// <param name="name">玩家昵称</param>
    /// <param name="id">玩家id</param>
    /// <param name="pos">点击位置</param>
    public void VisitPlayerOpen(string name, string id, Vector3 pos, string messageID)
    {
        // Clicking your own name only hides the visit popup.
        if (id != PlayerManager.instance.Player.GUID)
        {
            ChatPopupUI ui = VisitSelect.GetComponent<ChatPopupUI>();
            // Clicking the same message again toggles the popup; a different message
            // re-initializes it.
            if (messageID == ui.MessageID)
            {
                if (VisitSelect.activeSelf)
                {
                    VisitSelect.SetActive(false);
                }
                else
                {
                    ui.Init(name, id, pos, messageID, mUIRoot.activeHeight);
                }
            }
            else
            {
                ui.Init(name, id, pos, messageID, mUIRoot.activeHeight);
            }
        }
        else
        {
            VisitSelect.SetActive(false);
        }

    }

    /// <summary>
    /// One value shared by all messages; GetLeftStorage ignores its message id.
    /// </summary>
    private int LeftStorage = 0;
    public void SetLeftStorage(int mLeftStorage)
    {
        LeftStorage = mLeftStorage;
    }

    public int GetLeftStorage(string msgID)
    {
        return LeftStorage;
    }
    /// <summary>
    /// 选择赠送士兵界面
    /// </summary>
    /// <param name="messageID">记录ID</param>
    /// <param name="playerID">玩家ID</param>
    /// <param name="pos">界面位置</param>
    public void SelectSendSoldierPanel(string messageID, string playerID, Vector3 pos, float height, float offsetY)
    {
        // SendSoldier later uses both SelectPlayerID and SelectMessage. If no entry has this
        // messageID, SelectMessage keeps its previous value.
        SelectPlayerID = playerID;
        for (int i = 0; i < messageList.Count; i++)
        {
            if (messageID == messageList[i].MessageID)
            {
                SelectMessage = messageList[i];
                break;
            }
        }
        SoldierSelect.SetActive(true);
        VisitSelect.SetActive(false);
        Vector3 s_pos = SoldierSelect.transform.localPosition;
        // Places the panel half the entry height below the click point, plus the caller's offset.
        s_pos.y = pos.y - height / 2f + offsetY;
        SoldierSelect.transform.localPosition = s_pos;
        SoldierSelect.GetComponent<SendSoldierPanel>().init(messageID, playerID, s_pos);
    }

    /// <summary>
    /// 赠送士兵
    /// </summary>
    /// <param name="SoldierID">赠送的士兵ID</param>
    public void SendSoldier(WOEObjectID SoldierID)
    {
        // Uses the player and message chosen by the last SelectSendSoldierPanel or
        // CloseSendSolider call.
        SnsGameManager.instance.SendSoldier(SelectPlayerID, SoldierID, SelectMessage.MessageID);
    }
    /// <summary>
    /// 点击士兵赠送界面关闭按钮
    /// </summary>
    /// <param name="messageID"></param>
    public void CloseSendSolider(string messageID)
    {
        // Only re-selects the matching entry; the panel itself is not hidden here.
        for (int i = 0; i < messageList.Count; i++)
        {
            if (messageID == messageList[i].MessageID)
            {
                SelectMessage = messageList[i];
                break;
            }
        }
    }


    /// <summary>
    /// 收到赠送的士兵
    /// </summary>
    /// <param name="name">玩家名字</param>
    /// <param name="SoldierID">士兵ID</param>
    /// <param name="level">士兵等级</param>
    public void SCMRecieveSoldier(string name, WOEObjectID SoldierID, int level)
    {
        AvatarConfManager mgr = BaseConf<AvatarConfManager>.Instance;
        string soldier = CocUIUtility.ConvertSoldierName(mgr.GetData(SoldierID).name);

        string tip = LangMappingKeys.SCM_RECIEVEDOLDIER;
        DalteRen.instance.popupTips.PushTip(string.Format(tip, name, soldier, level));
        ArmyData data = new ArmyData();
        // The donation becomes a one-unit army entry of the given soldier type and level, handed
        // to the building scene.
        data.avatar_id = (int)SoldierID;
        data.level = (CryptoIntVar)level;
        data.num = 1;
        WOECamera.instance.buildSceneManager.RecvDonatedArmy(data);
    }
    public void AddMessage(protocol.s2c.GeneralMessage msg)
    {
        // A single message skips the sorting and the soldier-status refresh that the batch path
        // runs.
        HandleSingleMessage(msg);
    }
    /// <summary>
    /// Adds the message.
    /// </summary>
    /// <param name="chatMsg">Chat message.</param>
    /// <param name="notifyMsg">Notify message.</param>
    /// <param name="armyMsg">Army message.</param>
    /// <param name="moneyMsg">Money message.</param>
    public void AddMessage(protocol.s2c.GeneralMessage[] chatMsg, protocol.s2c.GeneralMessage[] notifyMsg, protocol.s2c.GeneralMessage[] armyMsg, protocol.s2c.GeneralMessage[] moneyMsg)
    {
        // The four arrays are concatenated in this order, and the order only matters for send-time
        // ties in the sort that follows.
        List<protocol.s2c.GeneralMessage> allProcMsgs = new List<protocol.s2c.GeneralMessage>();

        foreach (protocol.s2c.GeneralMessage data in chatMsg)
        {
            allProcMsgs.Add(data);
        }
        foreach (protocol.s2c.GeneralMessage data in notifyMsg)
        {
            allProcMsgs.Add(data);
        }
        foreach (protocol.s2c.GeneralMessage data in armyMsg)
        {
            allProcMsgs.Add(data);
        }
        foreach (protocol.s2c.GeneralMessage data in moneyMsg)
        {
            allProcMsgs.Add(data);
        }

        HandleAllMessage(allProcMsgs);
    }
    /// <summary>
    /// 删除单条历史记录
    /// </summary>
    /// <param name="removeMessage">被删除的记录</param>
    public void RemoveMessage(NewMsgBase removeMessage)
    {
        // Walks from newest to oldest. Once the removed entry is reached, height becomes minus its
        // height, so it and every older entry move up by that amount to close the gap. For
        // example, removing a 40-high entry at index 2 of 5 leaves indices 4 and 3 in place and
        // raises 2, 1 and 0 by 40.
        float height = 0;
        for (int i = messageList.Count - 1; i >= 0; i--)
        {
            if (removeMessage == messageList[i])
            {
                height -= removeMessage.height;
            }
            GameObject MsgObject = messageList[i].gameObject;
            Vector3 pos = MsgObject.transform.localPosition;
            pos.y -= height;
            MsgObject.transform.localPosition = pos;
            // Toggling the object off and on makes it refresh after being moved.
            MsgObject.SetActive(false);
            MsgObject.SetActive(true);
        }

        // Removing a soldier request also hides the send-soldier panel.
        if (removeMessage is MsgSendSoldier)
        {
            SoldierSelect.SetActive(false);
        }
        messageList.Remove(removeMessage);
        GameObject.Destroy(removeMessage.gameObject);
    }
    /// <summary>
    /// 清理所有历史记录
    /// </summary>
    public void ClearMessage()
    {
        for (int i = 0; i < messageList.Count; i++)
        {
            GameObject.Destroy(messageList[i].gameObject);
        }
        messageList.Clear();
    }

    private void HandleAllMessage(List<protocol.s2c.GeneralMessage> allMsgs)
    {
        // Insertion sort ascending by b_sendTime. Each message goes before the first placed
        // message with an equal or later time, so for equal times the later arrival ends up first:
        // times 5a, 3, 5b give 3, 5b, 5a.
        List<protocol.s2c.GeneralMessage> orderedMsgs = new List<protocol.s2c.GeneralMessage>();

        foreach (protocol.s2c.GeneralMessage data in allMsgs)
        {
            int isFoundPos = -1;
            for (int i = 0; i < orderedMsgs.Count; ++i)
            {
                protocol.s2c.GeneralMessage dataS = orderedMsgs[i];
                if (data.b_sendTime <= dataS.b_sendTime)
                {
                    isFoundPos = i;
                    break;
                }
            }
            if (isFoundPos == -1)
            {
                orderedMsgs.Add(data);
            }
            else
            {
                orderedMsgs.Insert(isFoundPos, data);
            }
        }

        foreach (protocol.s2c.GeneralMessage msg in orderedMsgs)
        {
            HandleSingleMessage(msg);
        }

        // 只要是在聊天窗口里显示的消息 都要加这个刷新
        for (int i = 0; i < messageList.Count; ++i)
        {
            // Only soldier request entries are refreshed, once after the whole batch.
            if (messageList[i] is MsgSendSoldier)
            {
                ((MsgSendSoldier)messageList[i]).UpdateSoldierCloseStatus();
            }
        }

    }

    /// <summary>
    /// 刷新显示tips
    /// </summary>
    public void UpdateMessageTips()
    {
        // While the chat is shown the badge stays hidden and nothing is counted.
        if (scrollControl.isDisplay)
        {
            ChatTip.SetActive(false);
            return;
        }
        // Entries stamped after the saved chat time stamp count as unread; for example, 120 unread
        // entries show as "99+".
        int currTimeStamp = SaveDataManager.instance.LoadTimeStamp(SaveDataManager.SAVETIMESTAMP.TotalChat);
        int unLookCount = 0;
        for (int i = 0; i < messageList.Count; i++)
        {
            if (messageList[i].TimeStamp > currTimeStamp)
            {
                unLookCount++;
            }
        }
        if (unLookCount > 0)
        {
            ChatTip.SetActive(true);
            if (unLookCount > 99)
            {
                ChatTipNumber.text = "99+";
            }
            else
            {
                ChatTipNumber.text = unLookCount.ToString();
            }
        }
        else
        {
            ChatTip.SetActive(false);
        }
    }

    /*
   * 追加显示消息
   */
    private void HandleSingleMessage(protocol.s2c.GeneralMessage messageData)
    {
        // Without a guild, messages are dropped before the badge is refreshed.
        if (!PlayerManager.instance.Player.GuildInfo.HasGuild)
        {
            return;
        }
        // Dispatch by concrete type; other types add nothing but still refresh the badge.
        if (messageData is protocol.s2c.Scmd11152)
        {
            protocol.s2c.Scmd11152 cmd = messageData as protocol.s2c.Scmd11152;
            addSoildRequest(cmd);
        }
        else if (messageData is protocol.s2c.Scmd11150)
        {
            protocol.s2c.Scmd11150 cmd = messageData as protocol.s2c.Scmd11150;
            addChatMessage(cmd);
        }
        else if (messageData is protocol.s2c.Scmd11151)
        {
            protocol.s2c.Scmd11151 cmd = messageData as protocol.s2c.Scmd11151;
            addNotifyMessage(cmd);
        }
        else if (messageData is protocol.s2c.Scmd11154)
        {
            protocol.s2c.Scmd11154 cmd = messageData as protocol.s2c.Scmd11154;
            addRedpackMessage(cmd);
        }

        UpdateMessageTips();
    }

    private void addChatMessage(protocol.s2c.Scmd11150 data)
    {
        GameObject messageObject = null;
        MsgChat messageLabel = null;

        if (null == pfbChat)
        {
            return;
        }
        messageObject = (GameObject)(GameObject.Instantiate(pfbChat));
        messageObject.transform.parent = msgGrid.transform;
        messageObject.transform.localScale = Vector3.one;
        // New entries start at the centre background's y, with z of -1.
        messageObject.transform.localPosition = new Vector3(0, ChatBGUCenter.transform.localPosition.y, -1);

        messageLabel = messageObject.GetComponent<MsgChat>();
        if (null != messageLabel)
        {
            messageLabel.SetChatMessage(data.e_message, data.c0_player_id, data.c1_player_name, data.d_message_id, data.b_sendTime, data.z_player_exp);
            Debug.Log("c2_player_rank " + data.c2_player_rank);
            messageLabel.SetJob(data.c2_player_rank);
        }

        // Every existing entry moves down by the new entry's height, so the newest holds the top
        // slot. This reads messageLabel.height, so the prefab must carry MsgChat.
        foreach (NewMsgBase item in messageList)
        {
            Vector3 pos = item.gameObject.transform.localPosition;
            pos.y -= messageLabel.height;
            item.gameObject.transform.localPosition = pos;
        }

        messageList.Add(messageLabel);
    }

    private void addNotifyMessage(protocol.s2c.Scmd11151 data)
    {
        GameObject messageObject = null;
        MsgNotify messageLabel = null;

        if (null == pfbChat)
        {
            return;
        }
        messageObject = (GameObject)(GameObject.Instantiate(pfbNotify));
        messageObject.transform.parent = msgGrid.transform;
        messageObject.transform.localScale = Vector3.one;
        messageObject.transform.localPosition = new Vector3(0, ChatBGUCenter.transform.localPosition.y, -1);

        messageLabel = messageObject.GetComponent<MsgNotify>();
        if (null != messageLabel)
        {
            // The notify entry receives the op type, the target's id and name, the message id, the
            // send time, the operator's name and the experience value.
            messageLabel.SetNotifyMessage(data.e_op_type, data.f_target_id, data.g_target_name, data.d_message_id, data.b_sendTime, data.i_op_name, data.z_player_exp);
            messageLabel.SetJob(data.c2_player_rank);
        }

        foreach (NewMsgBase item in messageList)
        {
            Vector3 pos = item.gameObject.transform.localPosition;
            pos.y -= messageLabel.height;
            item.gameObject.transform.localPosition = pos;
        }

        messageList.Add(messageLabel);

        // Op types 11 and 12 also remove the target player's soldier request entries.
        if (data.e_op_type == 11 || data.e_op_type == 12)
        {
            for (int i = 0; i < messageList.Count; i++)
            {
                if (messageList[i] is MsgSendSoldier)
                {
                    if ((messageList[i] as MsgSendSoldier).PlayerID == data.f_target_id)
                    {
                        RemoveMessage(messageList[i]);
                    }
                }
            }
        }
    }

    private void addSoildRequest(protocol.s2c.Scmd11152 data)
    {
        GameObject messageObject = null;
        NewMsgBase messageLabel = null;
        MsgSendSoldier messageLabel2 = null;
        // A request whose message id is already listed only updates its counts and creates
        // nothing.
        for (int i = 0; i < messageList.Count; i++)
        {
            messageLabel = messageList[i];
            if (messageLabel.MessageID == data.d_message_id && messageLabel is MsgSendSoldier)
            {
                (messageLabel as MsgSendSoldier).UpdateSoldierRequest(data.e_current, data.f_max);
                return;
            }
        }
        messageObject = (GameObject)(GameObject.Instantiate(pfbSoldierRequest));
        messageObject.transform.parent = msgGrid.transform;
        messageObject.transform.localScale = Vector3.one;
        messageObject.transform.localPosition = new Vector3(0, ChatBGUCenter.transform.localPosition.y, -1);
        messageLabel2 = messageObject.GetComponent<MsgSendSoldier>();
        if (null != messageLabel2)
        {
            messageLabel2.SetSoldierRequest(data.c0_player_id, data.c1_player_name, data.e_current, data.f_max, data.d_message_id, data.b_sendTime, data.z_player_exp);
            messageLabel2.SetJob(data.c2_player_rank);
        }
        // Starts from the new entry's height and subtracts the height of each older request by the
        // same player, so that entry and every older one move by the net amount. Example: new
        // height 50 and one matching old entry of 40 in the middle: newer entries move down 50,
        // while it and older ones move down 10.
        float sendTotalHeight = messageLabel2.height;
        List<NewMsgBase> deleteList = new List<NewMsgBase>();
        for (int i = messageList.Count - 1; i >= 0; i--)
        {
            messageLabel = messageList[i];
            if (messageLabel.PlayerID == data.c0_player_id && messageLabel is MsgSendSoldier)
            {
                deleteList.Add(messageLabel);
                sendTotalHeight -= messageLabel.height;
            }
            Vector3 pos = messageLabel.gameObject.transform.localPosition;
            pos.y -= sendTotalHeight;
            messageLabel.gameObject.transform.localPosition = pos;
        }
        // The new entry is appended first, then the matched old requests are removed from the list
        // and destroyed.
        messageList.Add(messageLabel2);
        foreach (NewMsgBase item in deleteList)
        {
            messageList.Remove(item);
            GameObject.Destroy(item.gameObject);
        }
    }

    private void addRedpackMessage(protocol.s2c.Scmd11154 data)
    {
        GameObject messageObject = null;
        NewMsgBase messageLabel = null;
        MsgSendSoldier messageLabel2 = null;
        // Same flow as addSoildRequest, using the soldier request prefab and counts. Here,
        // deletion in the second loop matches on message id instead of player id.
        for (int i = 0; i < messageList.Count; i++)
        {
            messageLabel = messageList[i];
            if (messageLabel.MessageID == data.d_message_id && messageLabel is MsgSendSoldier)
            {
                (messageLabel as MsgSendSoldier).UpdateSoldierRequest(data.e_current, data.f_max);
                return;
            }
        }
        messageObject = (GameObject)(GameObject.Instantiate(pfbSoldierRequest));
        messageObject.transform.parent = msgGrid.transform;
        messageObject.transform.localScale = Vector3.one;
        messageObject.transform.localPosition = new Vector3(0, ChatBGUCenter.transform.localPosition.y, -1);
        messageLabel2 = messageObject.GetComponent<MsgSendSoldier>();
        if (null != messageLabel2)
        {
            messageLabel2.SetSoldierRequest(data.c0_player_id, data.c1_player_name, data.e_current, data.f_max, data.d_message_id, data.b_sendTime, data.z_player_exp);
            messageLabel2.SetJob(data.c2_player_rank);
        }
        float sendTotalHeight = messageLabel2.height;
        List<NewMsgBase> deleteList = new List<NewMsgBase>();
        for (int i = messageList.Count - 1; i >= 0; i--)
        {
            messageLabel = messageList[i];
            if (messageLabel.MessageID == data.d_message_id && messageLabel is MsgSendSoldier)
            {
                deleteList.Add(messageLabel);
                sendTotalHeight -= messageLabel.height;
            }
            Vector3 pos = messageLabel.gameObject.transform.localPosition;
            pos.y -= sendTotalHeight;
            messageLabel.gameObject.transform.localPosition = pos;
        }
        messageList.Add(messageLabel2);
        foreach (NewMsgBase item in deleteList)
        {
            messageList.Remove(item);
            GameObject.Destroy(item.gameObject);
        }

    }
    /// <summary>
    /// 显示世界在线玩家
    /// </summary>
    /// <param name="cmd"></param>
    public void updateActivePlayers(protocol.s2c.Scmd11114 cmd)
    {
        // Reveals the label's parent the first time counts arrive.
        if (!txtActivePlayers.transform.parent.gameObject.activeSelf)
        {
            txtActivePlayers.transform.parent.gameObject.SetActive(true);
        }
        string tip = LangMappingKeys.TIT_ACTIVE_PLAYERS;
        txtActivePlayers.text = string.Format(tip, cmd.a_current, cmd.b_total);
    }

    private void infoClick()
    {
        EmpireAndRankUI empireUI = CocGameManager.instance.empireAndRankUI;
        PlayerData playerData = PlayerManager.instance.Player;
        if (playerData.GuildInfo.HasGuild)
        {
            // Selects tab 1 of the second tab group when the challenge count is below the minimum
            // plus the guild's donated count.
            if (playerData.EmpireChallengeCount < LevelSaveData.Instance.m_PlayerChallengeMinCount + playerData.GuildInfo.EmpireChallengeDonateCount)
            {
                empireUI.m_TabGroups[1].m_SelectedTabIndex = 1;
            }
            empireUI.Init(EmpireAndRankUI.TabGroup.Joined);
        }
        else
        {
            empireUI.Init(EmpireAndRankUI.TabGroup.NoEmpire);
        }
    }

    void OnClickSendMessage()
    {
        string message = string.Empty;
        // The input is cleared before the guild and length checks, so text typed without a guild
        // is discarded.
        if (ipMsg)
        {
            message = ipMsg.text;
            // CLUB CLEAR MESSAGE INPUT TEXT
            ipMsg.text = string.Empty;
        }
        else
        {
            return;
        }

        if (!HasGuild)
        {
            return;
        }

        if (0 >= message.Length)
        {
            return;
        }

        protocol.c2s.Ccmd11100 cmd = new protocol.c2s.Ccmd11100();
        //--------检查屏蔽字---------
        cmd.a_message = DalteRen.instance.CheckBanString(message);
        SocketMessageCenter.instance.SendChatMessage(cmd);
    }

    /// <summary>
    /// Sorts the batch like HandleAllMessage, but as a coroutine adds one message every half
    /// second; for four messages the last appears after 2 seconds.
    /// </summary>
    IEnumerator HandleParallelAllMessage(List<protocol.s2c.GeneralMessage> allMsgs)
    {
        List<protocol.s2c.GeneralMessage> allMsgSorted = new List<protocol.s2c.GeneralMessage>();

        foreach (protocol.s2c.GeneralMessage data in allMsgs)
        {
            int isFoundPos = -1;
            for (int i = 0; i < allMsgSorted.Count; ++i)
            {
                protocol.s2c.GeneralMessage dataS = allMsgSorted[i];
                if (data.b_sendTime <= dataS.b_sendTime)
                {
                    isFoundPos = i;
                    break;
                }
            }
            if (isFoundPos == -1)
            {
                allMsgSorted.Add(data);
            }
            else
            {
                allMsgSorted.Insert(isFoundPos, data);
            }
        }

        foreach (protocol.s2c.GeneralMessage data in allMsgSorted)
        {
            // The wait comes before every message, including the first.
            yield return new WaitForSeconds(0.5f);
            HandleSingleMessage(data);
        }

        for (int i = 0; i < messageList.Count; ++i)
        {
            if (messageList[i] is MsgSendSoldier)
            {
                ((MsgSendSoldier)messageList[i]).UpdateSoldierCloseStatus();
            }
        }
    }
}
