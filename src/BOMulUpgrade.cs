/*
 * A multi-upgrade button that shows the building's upgradeCost with the icon of its upgrade
 * resource and colours the number by whether the player can afford it. Init hides all four icons,
 * shows the one that matches upgradeResource, and compares the player's stock of that resource
 * with the cost. A tap passes the stored cost to the gem prompt for confirmation.
 */
using UnityEngine;
using Conf;

public class BOMulUpgrade : BuildingOperate
{
    public UILabel lblUpgradeNum;
    public UISprite goldIcon;
    public UISprite foodIcon;
    public UISprite diamondIcon;
    public UISprite ironIcon;
    
    private bool mEnoughResource;
    private int mUpgradeCost = 0;
    
    protected override void OnClick()
    {
        CocGameManager.instance.gemPrompUI.ConfirmMultiUpgrade(mUpgradeCost);
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        
        mUpgradeCost = building.upgradeCost;
        lblUpgradeNum.text = mUpgradeCost.ToString();
        
        // All icons start hidden, so a resource outside the four shows none.
        goldIcon.gameObject.SetActive(false);
        foodIcon.gameObject.SetActive(false);
        diamondIcon.gameObject.SetActive(false);
        ironIcon.gameObject.SetActive(false);
        if (building.upgradeResource == Resource.RESOURCE_Gold)
        {
            goldIcon.gameObject.SetActive(true);
        }
        else if (building.upgradeResource == Resource.RESOURCE_Food)
        {
            foodIcon.gameObject.SetActive(true);
        }
        else if (building.upgradeResource == Resource.RESOURCE_Diamond)
        {
            diamondIcon.gameObject.SetActive(true);
        }
        else if (building.upgradeResource == Resource.RESOURCE_Iron)
        {
            ironIcon.gameObject.SetActive(true);
        }

        // Any other resource type counts as not affordable.
        mEnoughResource = false;
        switch(building.upgradeResource)
        {
        case Resource.RESOURCE_Food:
            mEnoughResource = PlayerManager.instance.Player.GetFood() >= mUpgradeCost;
            break;
        case Resource.RESOURCE_Gold:
            mEnoughResource = PlayerManager.instance.Player.GetGold() >= mUpgradeCost;
            break;
        case Resource.RESOURCE_Diamond:
            mEnoughResource = PlayerManager.instance.Player.GetGem() >= mUpgradeCost;
            break;
        case Resource.RESOURCE_Iron:
            mEnoughResource = PlayerManager.instance.Player.GetIron() >= mUpgradeCost;
            break;
        }
        
        var color = mEnoughResource ? ShopItemCard.sNormalResourceColor: ShopItemCard.sUnavailableResourceColor;
        // Keeps the label's current alpha, so only the hue changes.
        color.a = lblUpgradeNum.color.a;
        lblUpgradeNum.color = color;
    }

    public override string type
    {
        get
        {
            return "OPERATE_MulUpgrade";
        }
    }
}
