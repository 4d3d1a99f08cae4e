/*
 * One row of the frame list. It shows a localized name and description, a frame-only PlayerAvatar
 * preview and a lock icon. Clicking an unlocked row marks it chosen and dispatches Click, and
 * callers then read FrameId and IsChoosed. InitTitle sets only the name label.
 */
using UnityEngine;

/// <summary>
/// 小窗口
/// </summary>
public class PlayerAvatarFrame : NewEventDispatcher {

    public UILabel          TxtName;        // 该头像框名称
    public UILabel          TxtInfo;        // 该头像框信息
    public Transform        PlayerAvatarPanel;    // 玩家头像显示面板

    public GameObject        LockIcon;            // 该头像框是否可用

    private int             frameID;        // 该个头像框的ID
    public int              Height;         // 自身窗口高度
    private bool            isUnlock;       // 该头像框是否可用
    private bool            isChoosed;      // 该头像框是否被选中

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 玩家头衔
    /// </summary>
    public void InitTitle(string title)
    {
        TxtName.text = title;
    }

    /// <summary>
    /// 玩家头像框
    /// </summary>
    public void InitFrame(int id, string name, string info)
    {
        // name and info are language keys, localized here.
        TxtName.text = Conf.LangMappingKeys.GetString(name);
        TxtInfo.text = Conf.LangMappingKeys.GetString(info);
        frameID = id;
        // Each call creates a new preview under PlayerAvatarPanel, so calling it twice leaves two
        // previews. The preview's avatar is hidden, so only the frame shows.
        GameObject go = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
        if (go != null)
        {
            PlayerAvatar avatar = Instantiate(go).GetComponent<PlayerAvatar>();
            avatar.transform.parent = PlayerAvatarPanel;
            avatar.HideAvatar();
            avatar.ChangeAvatarFrame(id);
            avatar.EnableClick(false);
        }
        isChoosed = false;
    }

    /// <summary>
    /// 设置解锁状态
    /// </summary>
    public void SetUnlock(bool b)
    {
        // The lock icon is shown only while the row is locked. A locked row ignores clicks.
        isUnlock = b;
        if (b)
        {
            LockIcon.SetActive(false);
        }
        else
        {
            LockIcon.SetActive(true);
        }
    }

    #region 事件交互
    /// <summary>
    /// 点击事件处理
    /// </summary>
    void onClick()
    {
        // Same rule as PlayerAvatar: unlocked rows mark themselves chosen and dispatch Click, and
        // other rows are left as they are.
        if (isUnlock)
        {
            isChoosed = true;
            DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.Click));
        }
    }
    #endregion

    #region    get/set
    public int FrameId
    {
        get
        {
            return frameID;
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
