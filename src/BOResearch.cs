/*
 * A research button that opens researchUI for the building as a Laboratory; other buildings do
 * nothing.
 */
using UnityEngine;

public class BOResearch : BuildingOperate
{
    public ResearchUI researchUI;

    protected override void OnClick()
    {
        Laboratory lab = mBuilding as Laboratory;
        if (lab == null)
            return;

        researchUI.gameObject.SetActive(true);
        researchUI.Init(lab);
    }

    public override string type
    {
        get
        {
            return "OPERATE_Research";
        }
    }
}
