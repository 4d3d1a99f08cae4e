/*
 * Opens the shop UI on its VIP section, first passing in the player's current gem, gold, food and
 * iron totals.
 */
using UnityEngine;
using CocUI;
using Conf;

public class BOVipShop : BuildingOperate
{
    public ShopUI shopUI;

    public BOVipShop() : base() { }
    
    protected override void OnClick()
    {
        PlayerData player = PlayerManager.instance.Player;

		// Without an assigned reference, the shop UI component on the game manager is fetched and
		// cached for later clicks.
		if (null == shopUI)
		{
		 	shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
		}

        shopUI.Init(player.GetGem(), player.GetGold(), player.GetFood(), player.GetIron());
        shopUI.OnVipShopClick();

    }

    #region implemented abstract members of BuildingOperate
    public override string type
    {
        get
        {
            return "OPERATE_VipShop";
        }
    }
    #endregion
}
