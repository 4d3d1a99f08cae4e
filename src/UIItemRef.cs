using System;
using UnityEngine;

/// <summary>
/// The view of one item in a bag, on a hero or in a reward: its icon, stack and level, placed on its
/// cell. It can be clicked, selected, marked with a hammer, and dragged onto another item or cell;
/// a drag lifts it into the drag parent and puts it back on its cell when let go.
/// </summary>
public class UIItemRef : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel txtStack;
    public UILabel txtLevel;
    public GameObject goSelected;

    public Inv.Item itRef;

    /// <summary>The cell it stands on; refresh moves it there.</summary>
    public UICell cell;

    public bool useDrag = true;
    public bool useScale = true;
    public Vector3 pressedScale = new Vector3(1.1f, 1.1f, 1f);

    public Action<UIItemRef> evtOnBagRefClick;

    /// <summary>Told (this, the item dropped on it).</summary>
    public Action<UIItemRef, UIItemRef> evtOnBagRefDrop;

    private Transform mParent;
    private Transform mDragParent;
    private Transform mHammer;
    private bool mIsSelected;
    private bool mDragging;
    private Vector3 mScale = Vector3.one;

    public static UIItemRef Create(string item_code, int level, int stack)
    {
        UIItemRef uiRef = null;
        uiRef = UnityEngine.Object.Instantiate(PrefabAssets.Instance.prefabUIItemRef);
        uiRef.itRef = ItemDataManager.Instance.newDefaultItem(item_code, level);
        uiRef.itRef.stack = stack;
        uiRef.refresh();
        return uiRef;
    }

    public bool IsSelected
    {
        get { return mIsSelected; }
        set
        {
            mIsSelected = value;
            if (null != goSelected)
                goSelected.SetActive(mIsSelected);
        }
    }

    public void setParent(GameObject parent, bool resetTransform)
    {
        mParent = parent.transform;
        transform.parent = mParent;
        if (resetTransform)
        {
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
        }
        mScale = transform.localScale;
    }

    public void setDragParent(GameObject dragParent)
    {
        mDragParent = null == dragParent ? null : dragParent.transform;
        useDrag = null != mDragParent;
    }

    /// <summary>
    /// Shows a hammer made from prefab over the item, or takes it away.
    /// </summary>
    public void setHammer(Transform prefab, bool show)
    {
        if (null != mHammer)
        {
            GameObject.Destroy(mHammer.gameObject);
            mHammer = null;
        }
        if (show && null != prefab)
        {
            mHammer = UnityEngine.Object.Instantiate(prefab) as Transform;
            mHammer.parent = transform;
            mHammer.localPosition = Vector3.zero;
            mHammer.localScale = Vector3.one;
        }
    }

    public void refresh()
    {
        if (null == itRef)
            return;

        if (null != sprIcon)
            sprIcon.spriteName = itRef.ItCf.sprite;
        if (null != txtStack)
            txtStack.text = itRef.stack > 1 ? ((int)itRef.stack).ToString() : string.Empty;
        if (null != txtLevel)
            txtLevel.text = itRef.level > 0 ? "+" + (int)itRef.level : string.Empty;
        if (null != goSelected)
            goSelected.SetActive(mIsSelected);

        if (null != cell && !mDragging)
        {
            transform.position = cell.transform.position;
        }
    }

    /// <summary>
    /// refresh, placing the item at depth z below its parent.
    /// </summary>
    public void refresh(int z)
    {
        refresh();
        Vector3 pos = transform.localPosition;
        pos.z = -z;
        transform.localPosition = pos;
    }

    void OnClick()
    {
        if (null != evtOnBagRefClick)
            evtOnBagRefClick(this);
    }

    void OnPress(bool isPressed)
    {
        if (useScale)
            transform.localScale = isPressed ? Vector3.Scale(mScale, pressedScale) : mScale;

        if (!isPressed && mDragging)
        {
            mDragging = false;
            transform.parent = mParent;
            Collider col = GetComponent<Collider>();
            if (null != col)
                col.enabled = true;
            refresh();
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!useDrag || null == mDragParent)
            return;

        if (!mDragging)
        {
            mDragging = true;
            transform.parent = mDragParent;
            // let the item under the pointer take the drop
            Collider col = GetComponent<Collider>();
            if (null != col)
                col.enabled = false;
        }
        Vector3 pos = transform.localPosition;
        pos.x += delta.x;
        pos.y += delta.y;
        transform.localPosition = pos;
    }

    void OnDrop(GameObject goDrag)
    {
        UIItemRef dragRef = goDrag.GetComponent<UIItemRef>();
        if (null == dragRef || dragRef == this)
            return;

        if (null != evtOnBagRefDrop)
            evtOnBagRefDrop(this, dragRef);
    }
}
