/*
 * A remove button that shows upgradeCost with a gold or food icon and on tap calls Upgrade on the
 * active BuildSceneManager.
 */
using UnityEngine;
using Conf;

public class BORemove : BuildingOperate
{
    public UILabel lblRemoveNum;
    public UISprite goldIcon;
    public UISprite foodIcon;
    
    protected override void OnClick()
    {
        BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (buildSceneManager != null)
        {
            buildSceneManager.Upgrade();
        }
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        lblRemoveNum.text = building.upgradeCost.ToString();
        
        // Any resource other than gold shows the food icon.
        if(building.upgradeResource == Resource.RESOURCE_Gold)
        {
            goldIcon.gameObject.SetActive(true);
            foodIcon.gameObject.SetActive(false);
        }
        else
        {
            goldIcon.gameObject.SetActive(false);
            foodIcon.gameObject.SetActive(true);
        }
    }

    public override string type
    {
        get
        {
            return "OPERATE_Remove";
        }
    }
}
