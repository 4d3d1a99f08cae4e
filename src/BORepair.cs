/*
 * A repair button that prices a repair at half the upgrade cost and colours the price by whether
 * the player holds enough of the upgrade resource. Init hides all four icons and shows only the
 * one that matches. A tap passes the repair to the active BuildSceneManager.
 */
using UnityEngine;
using Conf;

public class BORepair : BuildingOperate
{
    public UILabel lblRepireNum;
    public UISprite goldIcon;
    public UISprite foodIcon;
    public UISprite gemIcon;
    public UISprite ironIcon;
    
    private bool mEnoughResource;
    private int mRepairCost = 0;
    
    protected override void OnClick()
    {
        BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (buildSceneManager != null)
        {
            buildSceneManager.Repair();
        }
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        
        // Integer division rounds down, so an upgrade cost of 1501 gives a repair cost of 750.
        mRepairCost = building.upgradeCost / 2;
        lblRepireNum.text = mRepairCost.ToString();
        
        goldIcon.gameObject.SetActive(false);
        foodIcon.gameObject.SetActive(false);
        gemIcon.gameObject.SetActive(false);
        ironIcon.gameObject.SetActive(false);

        // Any other resource type shows no icon and counts as not affordable.
        mEnoughResource = false;
        switch(building.upgradeResource)
        {
        case Resource.RESOURCE_Gold:
            goldIcon.gameObject.SetActive(true);
            mEnoughResource = PlayerManager.instance.Player.GetGold() >= mRepairCost;
            break;
        case Resource.RESOURCE_Food:
            foodIcon.gameObject.SetActive(true);
            mEnoughResource = PlayerManager.instance.Player.GetFood() >= mRepairCost;
            break;
        case Resource.RESOURCE_Diamond:
            gemIcon.gameObject.SetActive(true);
            mEnoughResource = PlayerManager.instance.Player.GetGem() >= mRepairCost;
            break;
        case Resource.RESOURCE_Iron:
            ironIcon.gameObject.SetActive(true);
            mEnoughResource = PlayerManager.instance.Player.GetIron() >= mRepairCost;
            break;
        }

        var color = mEnoughResource ? ShopItemCard.sNormalResourceColor : ShopItemCard.sUnavailableResourceColor;
        // Keeps the label's alpha, so only the hue shows whether the player can afford it.
        color.a = lblRepireNum.color.a;
        lblRepireNum.color = color;
    }

    public override string type
    {
        get
        {
            return "OPERATE_Repair";
        }
    }
}
