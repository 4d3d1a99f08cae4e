/*
 * A repair-all button that shows the total cost from RepairAllCost, tinted by whether the player's
 * gems cover it, and passes the tap to RepairAll.
 */
using UnityEngine;
using Conf;

public class BORepairAll : BuildingOperate
{
    public UILabel lblRepireNum;
    
    private bool mEnoughResource;
    private int mRepairCost = 0;
    
    protected override void OnClick()
    {
        BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (buildSceneManager != null)
        {
            buildSceneManager.RepairAll();
        }
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        
        int cost = WOECamera.instance.buildSceneManager.RepairAllCost();
        lblRepireNum.text = cost.ToString();

        // Affordability is checked against gems only, whatever the building's upgrade resource.
        mEnoughResource = PlayerManager.instance.Player.GetGem() >= cost;
        var color = mEnoughResource ? ShopItemCard.sNormalResourceColor : ShopItemCard.sUnavailableResourceColor;
        color.a = lblRepireNum.color.a;
        lblRepireNum.color = color;
    }

    public override string type
    {
        get
        {
            return "OPERATE_RepairAll";
        }
    }
}
