using System.Collections.Generic;
using UnityEngine;

// The widgets of the boss-battle step panel and the two helpers its handlers call.
public partial class SBExploringStepPanel
{
    public GameObject m_btnAutoFight;
    public UILabel m_SkillName;
    public UILabel m_SkillDescription;

    private bool m_AutoFight;

    private static readonly Color sSkillUsableColor = Color.white;
    private static readonly Color sSkillDisabledColor = Color.gray;

    // The magic skill can be used only on the player's turn; its name and description are grey
    // otherwise.
    private void SetMegicSkillState(bool usable, UILabel skillName, UILabel skillDescription)
    {
        Color color = usable ? sSkillUsableColor : sSkillDisabledColor;
        skillName.color = color;
        skillDescription.color = color;
    }

    // Empties every filled line sprite of each line group.
    private void ReSetLineFill(List<List<Transform>> lineGroups)
    {
        foreach (List<Transform> lines in lineGroups)
        {
            foreach (Transform line in lines)
            {
                UIFilledSprite fill = line.GetComponent<UIFilledSprite>();
                if (fill != null)
                    fill.fillAmount = 0f;
            }
        }
    }
}
