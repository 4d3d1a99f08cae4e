/*
 * Fits an attack-screen frame to the current screen aspect. It stretches the background, puts the
 * four borders at the edge midpoints and the four corners at the corners, rescales the border
 * pieces and pins the close button near the top-right. It runs in edit mode when m_ReplaceNow is
 * ticked, or whenever Replace is called.
 */
using UnityEngine;

[@ExecuteInEditMode]
public class ReplaceAttackBackground : MonoBehaviour
{   
    public bool m_ReplaceNow = false;

    public Transform m_BorderTop;
    public Transform m_BorderBottom;
    public Transform m_BorderLeft;
    public Transform m_BorderRight;
    public Transform m_Background;
    public Transform m_BtnClose;

    public Transform m_TopLeft;
    public Transform m_TopRight;
    public Transform m_BottomLeft;
    public Transform m_BottomRight;

    public UIRoot mUIRoot;

    public void Update()
    {
        if (m_ReplaceNow == false)
            return;

        Replace();
        // Reset so the layout runs once per tick of the flag.
        m_ReplaceNow = false;
    }
	
	public void Replace()
    {
        if(mUIRoot == null)
        {
            // Walks up the parents until a UIRoot is found; with none, Replace does nothing.
            for (Transform father = transform; father != null && mUIRoot == null; father = father.parent)
            {
                mUIRoot = father.GetComponent<UIRoot>();
            }
        }

        if(mUIRoot != null)
        {
            float uiHeight = mUIRoot.activeHeight;
		    // Width in UI units at the screen's aspect. Example: activeHeight 640 on a 1136x640
		    // screen gives 1136.
		    float uiWidth =  uiHeight / (float)Screen.height * (float)Screen.width;

            // Only the background may be unassigned; the borders, corners and close button are
            // used without checks.
            if(m_Background != null)
                m_Background.localScale = new Vector3(uiWidth, uiHeight, 1);

		    m_BorderTop.localPosition = new Vector3(0, uiHeight / 2, 0);
            m_BorderBottom.localPosition = new Vector3(0, -uiHeight / 2, 0);
            m_BorderLeft.localPosition = new Vector3(-uiWidth / 2, 0, 0);
            m_BorderRight.localPosition = new Vector3(uiWidth / 2, 0, 0);
            
            m_TopLeft.localPosition = new Vector3(-uiWidth/2, uiHeight/2, 0);
            m_TopRight.localPosition = new Vector3(uiWidth/2, uiHeight/2, 0);
            m_BottomLeft.localPosition = new Vector3(-uiWidth/2, -uiHeight/2, 0);
            m_BottomRight.localPosition = new Vector3(uiWidth/2, -uiHeight/2, 0);

            Vector3 scale = m_BorderTop.localScale;

            // Border pieces are stretched along their length; for a width of 1136 the top border's
            // x scale is (1136-68)/663.3, about 1.61.
            m_BorderTop.localScale = new Vector3((uiWidth - 68) / 663.3f, scale.y, 1);
            scale = m_BorderBottom.localScale;
            m_BorderBottom.localScale = new Vector3((uiWidth - 108) / 624.17f, scale.y, 1);
            scale = m_BorderLeft.localScale;
            m_BorderLeft.localScale = new Vector3(scale.x, (uiHeight - 63) / 500.37f, 1);
            scale = m_BorderRight.localScale;
            m_BorderRight.localScale = new Vector3(scale.x, (uiHeight - 63) / 500.77f, 1); 
                  

            // The button's localScale is used as its size. Example: a 60x60 button on a 1136x640
            // layout lands at (518, 270).
            Vector2 size = (Vector2)m_BtnClose.localScale;          
            m_BtnClose.localPosition = new Vector3(uiWidth / 2 - 20 - size.x / 2, uiHeight / 2 - 20 - size.y / 2, 0);
        }

    }

                

}
