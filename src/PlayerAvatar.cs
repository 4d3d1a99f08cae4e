/*
 * Draws one avatar sprite plus one frame chosen from the children of "Border". When clicked while
 * unlocked, it dispatches a Click event. Callers set the ids, the lock state (a grey icon when
 * locked) and the selection. A click sets IsChoosed, but the border follows only when
 * SetChoosedBorder is called. If GameplayConfManager has the avatar or frame feature turned off,
 * the icon or the frames are hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 小窗口
/// </summary>
public class PlayerAvatar : NewEventDispatcher {

    public UISprite         Icon;           // 玩家头像
    public GameObject       ClickBorder;    // 点击状态样式

    /// <summary>
    /// Filled once from the children of "Border". ChangeAvatarFrame shows only the child whose name
    /// matches the frame's image_rec.
    /// </summary>
    private List<GameObject>  ListFrame;       // 两个框显示，【第一个框，第二个框】

    private int             avatarID;       // 该头像ID
    private int             frameID;        // 该个头像框的ID
    private bool            isChoosed;      // 该头像框是否被选中
    private bool            isUnlock;       // 该头像框是否可用
    

    /// <summary>
    /// Awake runs when the object is instantiated, so ListFrame is ready before a caller's
    /// ChangeAvatarFrame right after Instantiate. The ids start at -1, and the item starts locked
    /// and unchosen.
    /// </summary>
    void Awake()
    {
        ClickBorder.SetActive(false);
        avatarID = -1;
        frameID = -1;
        isChoosed = false;
        isUnlock = false;
        if (ListFrame == null)
        {
            initListFrame();
        }
    }
    // Use this for initialization
    void Start ()
    {
        // Setting transform.parent keeps the world transform, so Start resets the item to the
        // parent's origin at unit scale. It also copies the parent's layer so the same camera
        // draws it.
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        if (transform.parent != null)
        {
            NGUITools.SetLayer(gameObject, transform.parent.gameObject.layer);
        }        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 是否可点击
    /// </summary>
    public void EnableClick(bool isEnable = true)
    {
        if (isEnable)
        {
            GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// 替换头像
    /// </summary>
    public void ChangeAvatar(int id)
    {
        avatarID = id;
        Conf.PlayerAvatarData data = Conf.BaseConf<Conf.CnfPlayerAvatarManager>.Instance.GetAvatarData(id);
        if (data == null)
        {
            data = new Conf.PlayerAvatarData();
            // An id with no config falls back to the sprite "Head_1".
            data.image_rec = "Head_1";
        }
        Icon.name = data.image_rec;
        Icon.spriteName = data.image_rec;
        Conf.GameplayConfManager.NormalConfig gameConfig = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<Conf.GameplayConfManager.NormalConfig>();
        if(!gameConfig.IsOpenPlayerAvatar)
        {
            HideAvatar();
        }
    }

    /// <summary>
    /// 替换头像框
    /// </summary>
    public void ChangeAvatarFrame(int id)
    {
        frameID = id;
        Conf.PlayerAvatarFrameData data = Conf.BaseConf<Conf.CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(id);
        if (data == null)
        {
            data = new Conf.PlayerAvatarFrameData();
            data.id = id;
            // An id with no config builds the name "frame_" + id, for example 3 gives "frame_3".
            // If no child under Border has that name, every frame is hidden.
            data.image_rec = "frame_" + id;
        }
        foreach (GameObject item in ListFrame)
        {
            if (item.name.Equals(data.image_rec))
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }
        Conf.GameplayConfManager.NormalConfig gameConfig = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<Conf.GameplayConfManager.NormalConfig>();
        if (!gameConfig.IsOpenPlayerAvatarFrame)
        {
            // Runs after the frame was chosen, so turning off the feature hides even the matching
            // frame.
            HideFrame();
        }
    }

    /// <summary>
    /// 隐藏头像
    /// </summary>
    public void HideAvatar()
    {
        Icon.gameObject.SetActive(false);
    }
    /// <summary>
    /// 隐藏头像框
    /// </summary>
    public void HideFrame()
    {
        foreach (GameObject item in ListFrame)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// 设置解锁状态
    /// </summary>
    public void SetUnLock(bool b)
    {
        // Unlocked items draw at grayScale 0 and locked ones at 1. Clicks only act while the item
        // is unlocked.
        isUnlock = b;
        if (b)
        {
            this.Icon.grayScale = 0;
        }
        else
        {
            this.Icon.grayScale = 1;
        }
    }

    /// <summary>
    /// 设置选中边框
    /// </summary>
    public void SetChoosedBorder()
    {
        ClickBorder.SetActive(isChoosed);
    }

    /// <summary>
    /// 头像框
    /// </summary>
    private void initListFrame()
    {
        ListFrame = new List<GameObject>();
        Transform frames = transform.FindChild("Border");
        foreach (Transform item in frames)
        {
            ListFrame.Add(item.gameObject);
        }
    }

    #region 事件交互
    /// <summary>
    /// 点击事件处理
    /// </summary>
    void onClick()
    {
        // A locked item ignores the click. An unlocked one marks itself chosen and dispatches
        // Click. It does not unmark other items or redraw its border.
        if (isUnlock)
        {
            Debug.Log("OnClick");
            isChoosed = true;
            DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.Click));
        }
    }
    #endregion

    #region    get/set
    public int AvatarId
    {
        get
        {
            return avatarID;
        }
    }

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
