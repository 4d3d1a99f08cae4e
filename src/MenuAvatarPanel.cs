/*
 * Shows the player's profile card (nickname, level, VIP level, title, avatar with frame) and runs
 * the four editors for avatar, frame, title and nickname. Button clicks either open an editor
 * directly or queue a list request on NSSnsProxy. The replies come back through snsReceived, which
 * fills and shows the matching editor. When an editor raises its change event, the matching
 * handler queues a set request. snsReceived then writes a success (code 0) into PlayerManager's
 * player and this panel's labels, or shows a red tip for the error codes it knows. Start registers
 * every listener and Close removes them; OnDestroy calls Close.
 */
using UnityEngine;
using Conf;

/// <summary>
/// 头像设置面板
/// </summary>
public class MenuAvatarPanel : NewBaseUI {

    public ChangeAvatarPanel    ChangeAvatarPanel;      // 修改头像
    public ChangeFramePanel     ChangeFramePanel;       // 修改头像框
    public ChangeTitlePanel     ChangeTitlePanel;       // 修改头衔
    public ChangeNamePanel      ChangeNamePanel;        // 修改昵称
    public UIGrid               BtnGrid;
    public UIGrid               TextGrid;
    public Transform            PlayerAvatarPanel;      // 玩家头像，框
    public UILabel              TxtName;                // 玩家姓名
    public UILabel              TxtPlayerTitle;         // 玩家头衔
    public UILabel              TxtLevel;               // 玩家等级
    public UILabel              TxtVipLevel;            // 玩家Vip等级

    /// <summary>
    /// Created in Start under PlayerAvatarPanel. The avatar and frame branches of snsReceived
    /// redraw it after a successful set.
    /// </summary>
    private PlayerAvatar        avatar;
    /// <summary>
    /// Found lazily by InitWonderSetting at the path BtnArea/btnGotoWonder and cached after that.
    /// </summary>
    private GameObject          btnGotoWonder;
	// Use this for initialization
	void Start () {
        // 监听来自服务器的响应事件
        NSSnsProxy.SnsReceived snseveh = snsReceived;
        // From here on, every reply that NSSnsProxy delivers reaches snsReceived, not just the
        // ones this panel requested.
        NSSnsProxy.Instance.addListener(snseveh, false);

        // 显示玩家昵称
        TxtName.text = PlayerManager.instance.Player.GetNickName();
        string playerLevel = PlayerManager.instance.Player.GetLevel().ToString();
        TxtLevel.text = Conf.LangMappingKeys.GetString("PA_LABEL_PLAYER_LEVEL") + playerLevel;                  // 用户等级
        // The VIP level is not stored on the player. It is looked up from the accumulated vip.cost
        // through VipConfManager, the same way initConfig does it.
        playerLevel = BaseConf<VipConfManager>.Instance.GetVipLevel(PlayerManager.instance.Player.vip.cost).ToString();
        TxtVipLevel.text = Conf.LangMappingKeys.GetString("PA_LABEL_PLAYER_VIP") + playerLevel;                 // 用户Vip等级

        changePlayerTitle();

        // 实例化玩家头像
        GameObject go = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
        // If the prefab does not load, no avatar is created and the avatar field stays null.
        if (go != null)
        {
            avatar = Instantiate(go).GetComponent<PlayerAvatar>();
            avatar.transform.parent = PlayerAvatarPanel;
            avatar.ChangeAvatar(PlayerManager.instance.Player.avatar);
            avatar.ChangeAvatarFrame(PlayerManager.instance.Player.avatar_frame);
            // Turns off the collider, so this profile avatar takes no clicks and raises no Click
            // events.
            avatar.EnableClick(false);
        }

        // 设置改变头像事件监听
        ChangeAvatarPanel.AddEventListener(PlayerAvatarEvent.ChangeAvatar, onChangeAvatarHandler);
        // Each editor starts hidden. A click handler or a list reply in snsReceived shows it
        // later.
        ChangeAvatarPanel.gameObject.SetActive(false);

        // 设置改变头像框事件监听
        ChangeFramePanel.AddEventListener(PlayerAvatarEvent.ChangeFrame, onChangeFrameHandler);
        ChangeFramePanel.gameObject.SetActive(false);

        // 设置改变头衔事件监听
        ChangeTitlePanel.AddEventListener(PlayerAvatarEvent.ChangeTitle, onChangeTitleHandler);
        ChangeTitlePanel.gameObject.SetActive(false);

        // 设置改变昵称事件监听
        ChangeNamePanel.AddEventListener(PlayerAvatarEvent.ChangeName, onChangeNameHandler);
        ChangeNamePanel.gameObject.SetActive(false);

        // Both must run after the labels are filled. initConfig hides buttons and the title label
        // by configuration and then re-lays out both grids.
        initConfig();

        InitWonderSetting();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        // 取消改变头像事件监听
        Close();
    }

    /// <summary>
    /// Unregisters the four handlers and clears each editor. It removes the proxy listener only
    /// when IsCreated reports that the singleton already exists, so Instance is never touched
    /// otherwise.
    /// </summary>
    public override void Close()
    {
        base.Close();

        ChangeAvatarPanel.RemoveEventListener(PlayerAvatarEvent.ChangeAvatar, onChangeAvatarHandler);
        ChangeFramePanel.RemoveEventListener(PlayerAvatarEvent.ChangeFrame, onChangeFrameHandler);
        ChangeTitlePanel.RemoveEventListener(PlayerAvatarEvent.ChangeTitle, onChangeTitleHandler);
        ChangeNamePanel.RemoveEventListener(PlayerAvatarEvent.ChangeName, onChangeNameHandler);
        ChangeAvatarPanel.Clear();
        ChangeFramePanel.Clear();
        ChangeTitlePanel.Clear();
        ChangeNamePanel.Clear();

        if (NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
    }

    #region 网络请求
    //收登录平台返回的事件
    public bool snsReceived(object evt)
    {
        // Matches the reply by its runtime type. Each branch reads Data once into a local, because
        // Data parses RecvData again on every read. Codes other than 0 and the listed errors
        // change nothing except closing the editor where that branch does so.
        SendSetAvatarEvent setavtae = null;
        SendSetFrameEvent setframee = null;
        SendSetTitleEvent settitlee = null;
        SendChangeNameEvent chanamee = null;
        SendGetAvatarListEvent getavatae = null;
        SendGetFrameListEvent getframee = null;
        SendGetTitleListEvent gettitlee = null;

        if (evt is SendSetAvatarEvent)
        {
            setavtae = evt as SendSetAvatarEvent;
            SendSetAvatarEvent.SetAvatarData d = setavtae.Data;
            // Code 0 copies the server's id into the player model and sets the update flag for the
            // icon.
            if (d.code == 0)
            {
                PlayerManager.instance.Player.avatar = d.avatar;
                PlayerManager.instance.Player.NeedUpdatePlayerAvatarIcon = true;
                // The avatar field is a CryptoIntVar, so it is cast to int for PlayerAvatar.
                avatar.ChangeAvatar((int)d.avatar);

            }
            else if (d.code == -39001)
            {
                // 头像未解锁
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_CAN_NOT_SET_AVATAR"), Color.red, 2);
            }
        }
        else if (evt is SendSetFrameEvent)
        {
            setframee= evt as SendSetFrameEvent;
            SendSetFrameEvent.SetAvatarFrameData d = setframee.Data;
            if (d.code == 0)
            {
                PlayerManager.instance.Player.avatar_frame = d.avatar_frame;
                PlayerManager.instance.Player.NeedUpdatePlayerAvatarFrame = true;
                avatar.ChangeAvatarFrame((int)d.avatar_frame);
            }
            else if (d.code == -39002)
            {
                // 头像框未解锁
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_CAN_NOT_SET_FRAME"), Color.red, 2);
            }

            // The frame editor is cleared and hidden whatever the code was. The avatar branch, by
            // contrast, leaves ChangeAvatarPanel open.
            ChangeFramePanel.Clear();
            ChangeFramePanel.gameObject.SetActive(false);

        }
        else if (evt is SendSetTitleEvent)
        {
            settitlee = evt as SendSetTitleEvent;
            SendSetTitleEvent.SetAvatarTitleData d = settitlee.Data;
            if (d.code == 0)
            {
                PlayerManager.instance.Player.avatar_title = d.avatar_title;
                PlayerManager.instance.Player.str_avatar_title = d.title;
                PlayerManager.instance.Player.NeedUpdatePlayerAvataTitle = true;
                // Redraws the title label from the str_avatar_title value that was just stored.
                changePlayerTitle();

            }
            else if (d.code == -39003)
            {
                // 头衔未解锁
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_CAN_NOT_SET_TITLE"), Color.red, 2);
            }

            ChangeTitlePanel.Clear();
            ChangeTitlePanel.gameObject.SetActive(false);
        }
        else if (evt is SendChangeNameEvent)
        {
            chanamee = evt as SendChangeNameEvent;
            SendChangeNameEvent.ChangeNameData d = chanamee.Data;
            if (d.code == 0)
            {
                // A successful rename reply carries the new gold, gem and iron totals, and these
                // replace the player's totals.
                PlayerManager.instance.Player.InitGold(d.res.gold);
                PlayerManager.instance.Player.InitGem(d.res.gem);
                PlayerManager.instance.Player.InitIron(d.res.iron);
                // The new nickname is read back from ChangeNamePanel.ChangedName, not from the
                // reply. That is why Clear must run only after this line, at the end of the
                // branch.
                PlayerManager.instance.Player.InitNickName(ChangeNamePanel.ChangedName);
                TxtName.text = ChangeNamePanel.ChangedName;
            }
            else if (d.code == -39004)
            {
                // 昵称重复
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_CHANG_NAME_REPEAT"), Color.red, 2);
            }
            else if (d.code == -39101)
            {
                // 钻石不足
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_CHANGE_NAME_NO_RES"), Color.red, 2);
            }

            ChangeNamePanel.Clear();
            ChangeNamePanel.gameObject.SetActive(false);
        }
        else if (evt is SendGetAvatarListEvent)
        {
            getavatae= evt as SendGetAvatarListEvent;
            SendGetAvatarListEvent.GetAvatarData d = getavatae.Data;
            if (d.code == 0)
            {
                // The avatar editor is first shown only here, once the list request succeeds. On a
                // failed code it stays hidden.
                ChangeAvatarPanel.gameObject.SetActive(true);
                ChangeAvatarPanel.SetAvatar(d.avatar_list);
            }
        }
        else if (evt is SendGetFrameListEvent)
        {
            getframee = evt as SendGetFrameListEvent;
            SendGetFrameListEvent.GetAvatarFrameData d = getframee.Data;
            if (d.code == 0)
            {
                // OnClickChangeFrame has already shown and reset the frame editor, so this only
                // fills in the list.
                ChangeFramePanel.UpdateFrameList(d.avatar_frame_list);
            }
        }
        else if (evt is SendGetTitleListEvent)
        {
            gettitlee = evt as SendGetTitleListEvent;
            SendGetTitleListEvent.GetAvatarTitleData d = gettitlee.Data;
            if (d.code == 0)
            {
                // Like the avatar editor, the title editor appears only on a successful list
                // reply.
                ChangeTitlePanel.gameObject.SetActive(true);
                ChangeTitlePanel.SetTitle(d.avatar_title_list);
            }
        }

        // Returns true for every event, including ones this panel ignores.
        return true;
    }
    #endregion

    /// <summary>
    /// 读取配置
    /// </summary>
    private void initConfig()
    {
        // The VIP level is derived from cost here, as in Start.
        int vipCost = PlayerManager.instance.Player.vip.cost;
        int vip = BaseConf<VipConfManager>.Instance.GetVipLevel(vipCost);

        GameplayConfManager.NormalConfig gameConfig = BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.NormalConfig>();

        // open_change_name holds two integers joined by ":". The first is an on/off flag and the
        // second is the lowest VIP level allowed to rename. For example, "1:3" hides the button at
        // VIP 2 (3 > 2) and shows it at VIP 3. A non-number makes int.Parse throw, and a value
        // with no ":" throws on index 1.
        string[] strTempChangeName = gameConfig.open_change_name.Split(':');
        if (int.Parse(strTempChangeName[0]) != 1 || int.Parse(strTempChangeName[1]) > vip)
        {
            // The rename button lives under BtnArea, not in BtnGrid, so hiding it does not change
            // BtnGrid's layout.
            transform.FindChild("BtnArea").FindChild("Btn_ChangeName").gameObject.SetActive(false);
        }

        Transform trSetting = BtnGrid.transform.Find("Btn_ChangeAvatar");
        if (gameConfig.IsOpenPlayerAvatar)
        {
            trSetting.gameObject.SetActive(true);
        }
        else
        {
            trSetting.gameObject.SetActive(false);
        }

        trSetting = BtnGrid.transform.Find("Btn_ChangeFrame");
        if (gameConfig.IsOpenPlayerAvatarFrame)
        {
            trSetting.gameObject.SetActive(true);
        }
        else
        {
            trSetting.gameObject.SetActive(false);
        }
        trSetting = BtnGrid.transform.Find("Btn_ChangeTitle");
        if (gameConfig.IsOpenPlayerTitle)
        {
            trSetting.gameObject.SetActive(true);
        }
        else
        {
            trSetting.gameObject.SetActive(false);
        }
        // Asks NGUI's UIGrid to lay out its children again after the visibility changes above.
        BtnGrid.repositionNow = true;

        if (gameConfig.IsOpenPlayerTitle)
        {
            TxtPlayerTitle.gameObject.SetActive(true);
        }
        else
        {
            TxtPlayerTitle.gameObject.SetActive(false);
        }
        // TextGrid is laid out again because the title label may have just been hidden.
        TextGrid.repositionNow = true;
    }

    private void changePlayerTitle()
    {
        // 改变头衔
        string strTitle = PlayerManager.instance.Player.str_avatar_title;
        string str = string.Empty;
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\[(\w*)\]");
        // Replaces every bracketed word tag, including "[]", with the fixed tag "[CAA74D]". \w
        // does not match "-", so "[ff0000]Hero[-]" becomes "[CAA74D]Hero[-]". A null title makes
        // Regex.Replace throw ArgumentNullException.
        str = System.Text.RegularExpressions.Regex.Replace(strTitle, @"\[(\w*)\]", @"[CAA74D]");

        TxtPlayerTitle.text = Conf.LangMappingKeys.GetString("PA_LABEL_PLAYER_TITLE") + str;
    }

    // 改变头像点击事件处理
    private void onChangeAvatarHandler(NewBaseEvent evt)
    {
        Debug.Log("ChoosedID::" + ChangeAvatarPanel.ChoosedId);
        // A ChoosedId of -1 means nothing is picked. Picking the avatar already in use also sends
        // nothing.
        if (ChangeAvatarPanel.ChoosedId == -1 || ChangeAvatarPanel.ChoosedId == PlayerManager.instance.Player.avatar)
        {
            return;
        }
        SendSetAvatarEvent sendSetAvatarEvent = new SendSetAvatarEvent();
        sendSetAvatarEvent.SetRequestData(ChangeAvatarPanel.ChoosedId);
        NSSnsProxy.Instance.addToSendQueue(sendSetAvatarEvent);

    }

    // 改变头像框点击事件处理
    private void onChangeFrameHandler(NewBaseEvent evt)
    {
        Debug.Log("ChoosedFrameID::" + ChangeFramePanel.FrameId);
        // Same rule as for the avatar: nothing picked (-1), or the current frame, sends no
        // request.
        if (ChangeFramePanel.FrameId == -1 || ChangeFramePanel.FrameId == PlayerManager.instance.Player.avatar_frame)
        {
            return;
        }
        SendSetFrameEvent sendSetFrameEvent = new SendSetFrameEvent();
        sendSetFrameEvent.SetRequestData(ChangeFramePanel.FrameId);
        NSSnsProxy.Instance.addToSendQueue(sendSetFrameEvent);

    }

    // 改变头衔点击事件处理
    private void onChangeTitleHandler(NewBaseEvent evt)
    {
        Debug.Log("ChoosedTitleID::" + ChangeTitlePanel.ChoosedId);
        // Only the "nothing picked" case is filtered here. Re-picking the current title still
        // sends a request.
        if (ChangeTitlePanel.ChoosedId == -1)
        {
            return;
        }

        SendSetTitleEvent sendSetTitleEvent = new SendSetTitleEvent();
        sendSetTitleEvent.SetRequestData(ChangeTitlePanel.ChoosedId);
        NSSnsProxy.Instance.addToSendQueue(sendSetTitleEvent);

    }

    // 修改昵称点击事件处理
    private void onChangeNameHandler(NewBaseEvent evt)
    {
        string nickname = ChangeNamePanel.ChangedName;

        Debug.Log("ChangedName:" + nickname);

        // Compared with the current nickname by ordinal equality. Only an unchanged name is
        // skipped, and an empty one is still sent.
        if (string.Equals(PlayerManager.instance.Player.GetNickName(), nickname))
        {
            return;
        }

        SendChangeNameEvent sendChangeNameEvent = new SendChangeNameEvent();
        sendChangeNameEvent.SetRequestData(nickname);
        NSSnsProxy.Instance.addToSendQueue(sendChangeNameEvent);
    }

    /// <summary>
    /// 点击修改昵称
    /// </summary>
    private void OnClickChangeName()
    {
        // Renaming needs no list from the server, so the editor opens at once.
        ChangeNamePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击修改头像
    /// </summary>
    private void OnClickChangeAvatar()
    {
        // 请求获得玩家头像信息
        SendGetAvatarListEvent sendGetAvatarListEvent = new SendGetAvatarListEvent();
        // The avatar editor is not shown here. The list reply in snsReceived shows it.
        NSSnsProxy.Instance.addToSendQueue(sendGetAvatarListEvent);
    }

    /// <summary>
    /// 点击修改头像框
    /// </summary>
    private void OnClickChangeFrame()
    {
        // 请求获得玩家头像框信息
        ChangeFramePanel.gameObject.SetActive(true);
        // The frame editor is shown and reset before the request goes out. The reply later fills
        // it through UpdateFrameList.
        ChangeFramePanel.SetFrame();
        SendGetFrameListEvent sendGetFrameListEvent = new SendGetFrameListEvent();
        NSSnsProxy.Instance.addToSendQueue(sendGetFrameListEvent);
    }

    /// <summary>
    /// 点击修改头衔
    /// </summary>
    private void OnClickChangeTitle()
    {
        SendGetTitleListEvent sendGetTitleListEvent = new SendGetTitleListEvent();
        NSSnsProxy.Instance.addToSendQueue(sendGetTitleListEvent);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickClose()
    {
        NewUIManager.Instance.ClearUI();
    }

    /// <summary>
    /// 点击前往奇迹
    /// </summary>
    private void OnClickWonder()
    {
        // BuildToWonder runs with the player's GUID before the UI is cleared.
        CocGameManager.instance.BuildToWonder(PlayerManager.instance.Player.GUID);
        NewUIManager.Instance.ClearUI();
    }

    /// <summary>
    /// Caches the button on the first call. The button is shown only when it exists and
    /// GameSettingsConfManager reports HasWonder. If the child is missing, nothing changes.
    /// </summary>
    private void InitWonderSetting()
    {
        if (null == btnGotoWonder)
        {
            Transform tChild = this.transform.Find("BtnArea/btnGotoWonder");
            if (null != tChild)
            {
                btnGotoWonder = tChild.gameObject;
            }
        }
        if (null != btnGotoWonder && BaseConf<GameSettingsConfManager>.Instance.HasWonder)
        {
            btnGotoWonder.SetActive(true);
        }
        else if (null != btnGotoWonder)
        {
            btnGotoWonder.SetActive(false);
        }
    }
}
