/*
 * A finish-now button that shows the gem price of the remaining upgrade time, worked out again
 * every frame. A tap asks the active BuildSceneManager to finish the upgrade.
 */
using UnityEngine;

public class BOFinishNow : BuildingOperate
{
    public UILabel lblGemNum;
    void Update()
    {
        // When no time is left, the label keeps its last value.
        if (mBuilding.upgradeLeftTime > 0)
        {
            lblGemNum.text = WOEUtility.ConvertTimeToGem(mBuilding.upgradeLeftTime).ToString();
        }
    }

    protected override void OnClick()
    {
        BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (buildSceneManager != null)
        {
            buildSceneManager.FinishNow_Upgrade();
        }
    }

    public override string type
    {
        get
        {
            return "OPERATE_FinishNow";
        }
    }
}
