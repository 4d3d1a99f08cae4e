using System;
using System.Collections;
using System.Collections.Generic;
using Inv;

/// <summary>
/// Buys the item of a shop entry with gems; the reply carries the items bought and the gems left.
/// </summary>
public class BuyItemEvent : NSSnsEvent
{
    private const string api_name = "shop.buyItem";

    public int shop_code;

    public BuyItemEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
        addJsonData("shop_code", shop_code);
    }

    public override void decode()
    {
        base.decode();
        ProcessingMask.Hide();
    }

    public List<Item> Items
    {
        get
        {
            return ItemDataManager.Instance.deserializeItems(RecvData["items"]);
        }
    }

    /// <summary>
    /// Takes the gems the server counts after the purchase.
    /// </summary>
    public void reinitGem()
    {
        if (RecvData.ContainsKey("gem"))
        {
            PlayerManager.instance.Player.InitGem(jsToInt(RecvData["gem"]));
        }
    }
}
