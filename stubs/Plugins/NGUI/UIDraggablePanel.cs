// Stand-in for NGUI (the project's changed 2.x copy): UIDraggablePanel, a clipped panel whose contents scroll: it moves them by drag amounts (0 to 1 across the contents) and keeps them inside the clip.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>Which axes the contents move along: 1 to move, 0 to stay.</summary>
    public Vector3 scale = Vector3.one;

    /// <summary>The drag amounts the contents go back to on ResetPosition.</summary>
    public Vector2 relativePositionOnReset = Vector2.zero;

    /// <summary>Set to reset the contents' position in the next LateUpdate, once they are laid out.</summary>
    public bool repositionClipping;

    UIPanel mPanel;

    UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>The contents' bounds in the panel's space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    /// <summary>The changed copy's reading of the horizontal drag amount the contents stand at.</summary>
    public float CurrentOff
    {
        get
        {
            UIPanel p = panel;
            if (p == null) return 0f;
            Bounds b = bounds;
            float left = b.min.x + p.clipRange.z * 0.5f;
            float right = b.max.x - p.clipRange.z * 0.5f;
            return Mathf.Abs(right - left) < 1e-4f ? 0f : (p.clipRange.x - left) / (right - left);
        }
    }

    void LateUpdate()
    {
        if (repositionClipping)
        {
            repositionClipping = false;
            ResetPosition();
        }
    }

    public void ResetPosition() { SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false); }

    /// <summary>Moves the contents so that the clip shows them at the drag amounts: 0 the left (top) end, 1 the right (bottom) end.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        Vector4 clip = p.clipRange;
        if (b.size.x == 0f && b.size.y == 0f) return;
        float left = b.min.x + clip.z * 0.5f;
        float right = b.max.x - clip.z * 0.5f;
        float top = b.max.y - clip.w * 0.5f;
        float bottom = b.min.y + clip.w * 0.5f;
        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);
        MoveRelative(new Vector3(scale.x != 0f ? clip.x - ox : 0f, scale.y != 0f ? clip.y - oy : 0f, 0f));
    }

    /// <summary>Moves the contents by the offset while the clip stays where it is on screen.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p == null) return;
        Vector4 clip = p.clipRange;
        clip.x -= relative.x;
        clip.y -= relative.y;
        p.clipRange = clip;
    }

    /// <summary>Brings contents that were dragged past their ends back into the clip; true when they moved.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null) return false;
        Bounds b = bounds;
        Vector4 clip = p.clipRange;
        float dx = scale.x != 0f ? Constrain(b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, true) : 0f;
        float dy = scale.y != 0f ? Constrain(b.min.y, b.max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, false) : 0f;
        if (dx == 0f && dy == 0f) return false;
        MoveRelative(new Vector3(-dx, -dy, 0f));
        return true;
    }

    /// <summary>How far the window [wMin, wMax] must move to lie within the contents [cMin, cMax]; contents smaller than the window go to its start (left, or top).</summary>
    static float Constrain(float cMin, float cMax, float wMin, float wMax, bool startAtMin)
    {
        if (cMax - cMin < wMax - wMin) return startAtMin ? cMin - wMin : cMax - wMax;
        if (wMin < cMin) return cMin - wMin;
        if (wMax > cMax) return cMax - wMax;
        return 0f;
    }
}
