/*
 * Base for widgets that follow a world object on screen. Each one takes a widget from a pool, and
 * Update projects the object's world position into UI root coordinates every frame and scales the
 * widget by the camera ratio. Setting mActiveNextFrame makes the next Update show the widget.
 * Clear hides it and marks it unused for the pool, and a static list holds the hints that
 * subclasses register.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WOEObjectUI : MonoBehaviour
{
    protected ObjectUI mObjectUI;
    protected float mYOffset = 2.5f;
    protected bool mActiveNextFrame = false;
    protected Vector3 mPos;
    /// <summary>
    /// The first Awake finds this once through the InGameUI object, and its active height then
    /// replaces the 640 default.
    /// </summary>
    protected static UIRoot mRoot;

    protected static int mUICameraHeight = 640;

    protected static List<WOEObjectUI> sUIHintList = new List<WOEObjectUI>();

    public bool active
    {
        get
        {
            if (null == mObjectUI)
            {
                return false;
            }

            return mObjectUI.ui.activeSelf;
        }
    }

    public ObjectUI objectUI
    {
        get
        {
            return mObjectUI;
        }
    }

    public static List<WOEObjectUI> uiHintList
    {
        get
        {
            return sUIHintList;
        }
    }

    public bool inHintList
    {
        get
        {
            return sUIHintList.Contains(this);
        }
    }

    private void Awake()
    {
        if (null == mRoot)
        {
            GameObject hudRootObj = GameObject.Find("InGameUI");
            if (hudRootObj != null)
            {
                mRoot = hudRootObj.GetComponent<UIRoot>();
                if (mRoot != null)
                {
                    mUICameraHeight = mRoot.activeHeight;
                }
            }
        }
    }

    protected void InitObjectUI(ObjectUIType type)
    {
        mObjectUI = ObjectUIPoolManager.instance.GetUI(type);
        // The used flag marks the widget as taken until Clear resets it.
        mObjectUI.used = true;
    }

    protected virtual void UpdateWorldPos()
    {
        mPos = transform.position;
        mPos.y += mYOffset;
    }

    protected virtual void Update()
    {
        if (mObjectUI == null)
        {
            return;
        }

        if (mActiveNextFrame)
        {
            Show();
        }

        UpdateWorldPos();

        // Screen coordinates are shifted so the screen centre maps to zero, then rescaled to the
        // UI root height and the matching width. Example: on a 1920x1080 screen with height 640, w
        // is 1137, and a point at (1440, 810) becomes (480, 270) and then about (284, 160).
        Vector3 uiPos = WOECamera.instance.camera.WorldToScreenPoint(mPos);
        uiPos.x -= Screen.width * 0.5f;
        uiPos.y -= Screen.height * 0.5f;
        uiPos.z = 0;

        int h = mUICameraHeight;
        int w = (Screen.width * h) / Screen.height;
        uiPos.x = w * uiPos.x / Screen.width;
        uiPos.y = h * uiPos.y / Screen.height;

        mObjectUI.ui.transform.localPosition = uiPos;

        Vector3 scale = WOECamera.instance.GetOrthographicSizeRatio() * mObjectUI.orginalScale;

        mObjectUI.ui.transform.localScale = scale;
    }

    public virtual void Clear()
    {
        if (mObjectUI == null)
        {
            return;
        }

        Hide();

        mObjectUI.used = false;
        mObjectUI = null;
    }

    public void Show()
    {
        if (mObjectUI == null)
            return;

        mObjectUI.ui.SetActive(true);

        mActiveNextFrame = false;
    }

    public void Hide()
    {
        if (mObjectUI == null)
        {
            return;
        }

        if (mObjectUI.ui != null)
        {
            mObjectUI.ui.SetActive(false);
        }

        mActiveNextFrame = false;
    }
}
