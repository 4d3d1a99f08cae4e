/*
 * One row of the title list. It combines the local config entry (background sprite, colour,
 * description key) with the server entry that holds the title text. Locked rows draw a grey
 * background and ignore clicks. An unlocked click marks the row chosen and dispatches Click. The
 * chosen background follows only when SetChoosedBorder is called.
 */
using UnityEngine;

/// <summary>
/// 小窗口
/// </summary>
public class PlayerAvatarTitle : NewEventDispatcher
{

    public UILabel TxtName;        // 该头衔名称
    public UISprite BG;                   // 背景
    public GameObject ChoosedBG;          // 选中状态下的背景

    private Conf.PlayerAvatarTitleData titleData;
    private SendGetTitleListEvent.AvatarTitleData serverData;
    /// <summary>
    /// Built in SetInfo by wrapping title_color in brackets, for example "X" becomes "[X]".
    /// </summary>
    private string color;
    private bool isChoosed;      // 该头像框是否被选中
    private bool isUnlock;       // 该头像框是否可用

    void Start()
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        // Drops both data references when the row is destroyed.
        titleData = null;
        serverData = null;
    }

    /// <summary>
    /// 设置本地信息
    /// </summary>
    public void SetInfo(Conf.PlayerAvatarTitleData data)
    {
        titleData = data;
        color = "[" + data.title_color + "]";
        BG.spriteName = data.image_rec;
        isChoosed = false;
    }

    /// <summary>
    /// 加载服务器信息
    /// </summary>
    public void SetServerInfo(SendGetTitleListEvent.AvatarTitleData serverData)
    {
        this.serverData = serverData;
        string str = serverData.title;
        // The config must already be set by SetInfo. When its id is 0, the label shows the
        // localized desc instead of the server's title. If SetServerInfo runs first, the server
        // title is used.
        if (titleData != null && titleData.id == 0)           // 0: 自定义头衔
        {
            str = Conf.LangMappingKeys.GetString(titleData.desc);
        }
        TxtName.text = str;
    }

    /// <summary>
    /// 设置解锁状态
    /// </summary>
    public void SetUnLock(bool b)
    {
        isUnlock = b;
        if (b)
        {
            this.BG.grayScale = 0;
        }
        else
        {
            this.BG.grayScale = 1;
        }
    }

    /// <summary>
    /// 设置选中边框
    /// </summary>
    public void SetChoosedBorder()
    {
        ChoosedBG.SetActive(isChoosed);
    }

    #region 事件交互
    /// <summary>
    /// 点击事件处理
    /// </summary>
    void onClick()
    {
        if (isUnlock)
        {
            isChoosed = true;
            DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.Click));
        }
    }
    #endregion

    #region    get/set
    public Conf.PlayerAvatarTitleData TitleData
    {
        get
        {
            return titleData;
        }
    }

    public SendGetTitleListEvent.AvatarTitleData ServerData
    {
        get
        {
            return serverData;
        }
    }

    public bool IsChoosed
    {
        get
        {
            return isChoosed;
        }
        set
        {
            isChoosed = value;
        }
    }
    #endregion
}
