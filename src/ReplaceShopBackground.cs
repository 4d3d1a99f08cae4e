/*
 * Lays out a full-screen shop frame under an NGUI UIRoot. It derives the visible width from the
 * root's active height and the screen's aspect ratio. It then places and stretches the border,
 * corner, separator, bottom background, button, grid and clip-panel objects to fit that size.
 * Because the component also runs in edit mode, setting m_ReplaceNow makes the next Update call
 * Replace once and then clear the flag. Replace finds and caches the UIRoot on its first call, and
 * does nothing while no ancestor carries one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReplaceShopBackground : MonoBehaviour
{
    /// <summary>
    /// One-shot trigger: Update runs Replace when this is true and then resets it to false.
    /// </summary>
    public bool m_ReplaceNow = false;

    public Transform m_BorderTop;
    public Transform m_BorderBottom;
    public Transform m_BorderLeft;
    public Transform m_BorderRight;
    public Transform m_Background;
    public Transform m_Seperator;
    public Transform m_BottomBG;
    public Transform m_BtnClose;
    public Transform m_BtnClose1;
    public Transform m_BtnReturn;
    public Transform m_BtnReturn1;
    public Transform m_ItemsGrid;
    public Transform m_Resource;
    public Transform m_TopLeft;
    public Transform m_TopRight;
    public Transform m_BottomLeft;
    public Transform m_BottomRight;
    public Transform m_SuspendBG;

    public UIPanel	m_ItemsClipPanel;

    /// <summary>
    /// Not serialized, so the cached root is not saved with the scene and is looked up again by
    /// Replace whenever it is null.
    /// </summary>
    [System.NonSerialized]
    public UIRoot mUIRoot = null;

    public void Update()
    {
        if (!m_ReplaceNow)
        {
            return;
        }

        Replace();

        m_ReplaceNow = false;
    }

    public void Replace()
    {
        if (mUIRoot == null)
        {
            // Walks up from this object through each parent and stops at the first transform that
            // carries a UIRoot, or at the top of the hierarchy.
            for (Transform t = transform; t != null && mUIRoot == null; t = t.parent)
            {
                mUIRoot = t.GetComponent<UIRoot>();
            }
        }

        if (mUIRoot != null)
        {
            float height = mUIRoot.activeHeight;
            // Width keeps the screen's aspect ratio at the root's active height; for example an
            // active height of 640 on a 1136x640 screen gives 640 / 640 * 1136 = 1136.
            float width = height / Screen.height * Screen.width;

            // The fields used here without a null check must be assigned: the background, the four
            // borders, the four corners and m_BtnClose. The others are optional.
            m_Background.localScale = new Vector3(width, height, 1);

            // Borders sit at the midpoints of the four edges and corners at the edge ends; with
            // the 1136 by 640 example the top border is at y 320 and the left border at x -568.
            m_BorderTop.localPosition = new Vector3(0, height / 2, 0);
            m_BorderBottom.localPosition = new Vector3(0, -height / 2, 0);
            m_BorderLeft.localPosition = new Vector3(-width / 2, 0, 0);
            m_BorderRight.localPosition = new Vector3(width / 2, 0, 0);

            m_TopLeft.localPosition = new Vector3(-width / 2, height / 2, 0);
            m_TopRight.localPosition = new Vector3(width / 2, height / 2, 0);
            m_BottomLeft.localPosition = new Vector3(-width / 2, -height / 2, 0);
            m_BottomRight.localPosition = new Vector3(width / 2, -height / 2, 0);
            
            if (m_SuspendBG != null)
            {
                m_SuspendBG.localPosition = new Vector3(0, height / 2, 0);
            }

            Vector3 tmp_scale = m_BorderTop.localScale;
            // Each border is stretched only along its own edge. A fixed amount is taken off the
            // width or height and the rest is divided by a fixed number, while the other scale
            // axis is kept.
            m_BorderTop.localScale = new Vector3((width - 68f) / 663.3f, tmp_scale.y, 1);

            tmp_scale = m_BorderBottom.localScale;
            m_BorderBottom.localScale = new Vector3((width - 108f) / 624.17f, tmp_scale.y, 1);

            tmp_scale = m_BorderLeft.localScale;
            m_BorderLeft.localScale = new Vector3(tmp_scale.x, (height - 63f) / 500.37f, 1);

            tmp_scale = m_BorderRight.localScale;
            m_BorderRight.localScale = new Vector3(tmp_scale.x, (height - 63f) / 500.77f, 1);

            if (m_Seperator != null)
            {
                // The separator sits 100 units above the bottom edge and spans the width less 20.
                m_Seperator.localPosition = new Vector3(0, -height / 2 + 100, 0);
                tmp_scale = m_Seperator.localScale;
                m_Seperator.localScale = new Vector3(width - 20, tmp_scale.y, 1);
            }

            if (m_BottomBG != null && m_Seperator != null)
            {
                // This reads positions set earlier in this call, so it must stay after them. With
                // the separator 100 above the bottom border, this distance is always 100. That
                // gives a y scale of (100 - 10) / 118.75 and a position 54 above the bottom edge.
                float bottom_height = Mathf.Abs(m_BorderBottom.localPosition.y - m_Seperator.localPosition.y);
                m_BottomBG.localScale = new Vector3((width - 20f) / 964f, (bottom_height - 10f) / 118.75f, 1);
                m_BottomBG.localPosition = new Vector3(0, m_Seperator.localPosition.y - bottom_height / 2 + 4, 0);
            }

            if (m_Resource != null)
            {
                m_Resource.localPosition = new Vector3(0, -height / 2 + 55, 0);
            }

            // The close button's localScale is read as its size. The close buttons are inset 20
            // units plus half that size from the top-right corner, and the return buttons mirror
            // them at the top-left, all using this one size.
            Vector2 colse_btn_size = m_BtnClose.localScale;
            m_BtnClose.localPosition = new Vector3(width / 2 - 20 - colse_btn_size.x / 2, height / 2 - 20 - colse_btn_size.y / 2, 0);
            if (m_BtnReturn != null)
            {
                m_BtnReturn.localPosition = new Vector3(-width / 2 + 20 + colse_btn_size.x / 2, height / 2 - 20 - colse_btn_size.y / 2, 0);
            }

            if (m_BtnClose1 != null)
            {
                // Same spot as m_BtnClose, but with z set to -20.
                m_BtnClose1.localPosition = new Vector3(width / 2 - 20 - colse_btn_size.x / 2, height / 2 - 20 - colse_btn_size.y / 2, -20);
            }
            if (m_BtnReturn1 != null)
            {
                m_BtnReturn1.localPosition = new Vector3(-width / 2 + 20 + colse_btn_size.x / 2, height / 2 - 20 - colse_btn_size.y / 2, -20);
            }

            if (m_ItemsGrid != null)
            {
                Vector3 pos = m_ItemsGrid.localPosition;
                // Only x changes: the grid is pinned 45 units in from the left edge and keeps its
                // y and z.
                m_ItemsGrid.localPosition = new Vector3(-width / 2 + 45, pos.y, pos.z);
            }

            if (m_ItemsClipPanel != null)
            {
                Vector4 v4 = m_ItemsClipPanel.clipRange;
                // Only the third component of the clip range is set, to the width less 50; the
                // other three are kept.
                m_ItemsClipPanel.clipRange = new Vector4(v4.x, v4.y, width - 50, v4.w);
            }
        }
    }
}
