/*
 * Fills one stat row: a label, an icon forced to 53 by 53 after pixel-perfect sizing, and two fill
 * bars showing the current and next values as fractions of the maximum.
 */
using UnityEngine;

public class ResearchInfoMessage : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Text;
    public UIFilledSprite m_Progress;
    public UIFilledSprite m_ImproveProgress;

    public void Init(string iconName, string info, float currValue, float nextValue, float maxValue)
    {
        m_Text.text = info;
        // For example 30, 45 and 60 give fills of 0.5 and 0.75; a maxValue of 0 makes the float
        // division give infinity or NaN.
        m_Progress.fillAmount = currValue / maxValue;
        m_ImproveProgress.fillAmount = nextValue / maxValue;
        m_Icon.spriteName = iconName;
        m_Icon.MakePixelPerfect();
        m_Icon.transform.localScale = new Vector3(53f, 53f, 1f);
    }
}
