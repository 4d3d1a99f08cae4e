/*
 * Shows an upgrade button with the building's upgrade cost and the icon of the resource it is paid
 * in, tinting the cost by whether the player can afford it. Init computes two flags, affordability
 * and the required town center level, and OnClick passes both to the building info upgrade UI.
 * OnUpgrade later asks the active BuildSceneManager to upgrade. Init has to run before a click so
 * the flags match the current building.
 */
using UnityEngine;
using Conf;
using CocUI;

public class BOUpgrade : BuildingOperate
{
    public UILabel lblUpgradeNum;
    public UISprite goldIcon;
    public UISprite foodIcon;
    public UISprite gemIcon;
    public UISprite warPointsIcon;
    public UISprite ironIcon;
    /// <summary>
    /// Both flags start false and are set only by Init, so a click before Init reports both checks
    /// as failed.
    /// </summary>
    private bool mEnoughResource = false;
    private bool mEnoughTownCenterLevel = false;
    public BOUpgrade()
        : base()
    {

    }
    protected override void OnClick()
    {
        CocGameManager.instance.buildingInfoUI.InitUpgradeUI(mBuilding, mEnoughResource, mEnoughTownCenterLevel, this);
    }
    public void OnUpgrade()
    {
        BuildSceneManager pt = WOECamera.instance.activeSceneManager as BuildSceneManager;
        // Only the town center flag is checked here, and nothing happens when the active scene is
        // not a build scene.
        if (mEnoughTownCenterLevel && pt != null)
            pt.Upgrade();
    }
    #region implemented abstract members of BuildingOperate
    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        lblUpgradeNum.text = building.upgradeCost.ToString();
        // All five icons are hidden first so only the one matching upgradeResource shows; a
        // resource outside these five leaves every icon hidden.
        goldIcon.gameObject.SetActive(false);
        foodIcon.gameObject.SetActive(false);
        gemIcon.gameObject.SetActive(false);
        warPointsIcon.gameObject.SetActive(false);
        ironIcon.gameObject.SetActive(false);
        // show upgrade resource icon
        if (building.upgradeResource == Resource.RESOURCE_Gold)
            goldIcon.gameObject.SetActive(true);
        else if (building.upgradeResource == Resource.RESOURCE_Food)
            foodIcon.gameObject.SetActive(true);
        else if (building.upgradeResource == Resource.RESOURCE_Diamond)
            gemIcon.gameObject.SetActive(true);
        else if (building.upgradeResource == Resource.RESOURCE_WarPoints)
            warPointsIcon.gameObject.SetActive(true);
        else if (building.upgradeResource == Resource.RESOURCE_Iron)
            ironIcon.gameObject.SetActive(true);
        // check if resource is enough
        mEnoughResource = false;
        // Compares the player's current stock with the cost, e.g. 500 gold held against a 600 gold
        // cost gives false; a resource not listed keeps the false set just above.
        switch (building.upgradeResource)
        {
            case Resource.RESOURCE_Food:
                mEnoughResource = PlayerManager.instance.Player.GetFood() >= building.upgradeCost;
                break;

            case Resource.RESOURCE_Gold:
                mEnoughResource = PlayerManager.instance.Player.GetGold() >= building.upgradeCost;
                break;

            case Resource.RESOURCE_Diamond:
                mEnoughResource = PlayerManager.instance.Player.GetGem() >= building.upgradeCost;
                break;

            case Resource.RESOURCE_WarPoints:
                mEnoughResource = PlayerManager.instance.Player.GetWarPoints() >= building.upgradeCost;
                break;
            case Resource.RESOURCE_Iron:
                mEnoughResource = PlayerManager.instance.Player.GetIron() >= building.upgradeCost;
                break;
        }
        Color c = mEnoughResource ? ShopItemCard.sNormalResourceColor : ShopItemCard.sUnavailableResourceColor;
        // Keeps the label's current alpha so swapping the color does not undo the fade that
        // BuildingOperate drives through widget alpha.
        c.a = lblUpgradeNum.color.a;
        lblUpgradeNum.color = c;
        // check if town hall level is enough
        int townCenterLevel = BaseConf<BuildingConfManager>.Instance.GetUpgradeData(building.objectID, building.level).townCenterLevel;
        mEnoughTownCenterLevel = WOECamera.instance.activeSceneManager.townCenter.level >= townCenterLevel;
    }
    #endregion
    #region implemented abstract members of BuildingOperate
    public override string type
    {
        get
        {
            return "OPERATE_Upgrade";
        }
    }
    #endregion

}
