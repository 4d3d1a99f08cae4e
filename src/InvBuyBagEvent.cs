using System;
using System.Collections;

/// <summary>
/// Buys more bag room with gems.
/// </summary>
public class InvBuyBagEvent : NSSnsEvent
{
    private const string api_name = "item.buyBag";

    public InvBuyBagEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// The bag's room the server counts after the purchase.
    /// </summary>
    public int Capacity
    {
        get { return jsToInt(RecvData["capacity"]); }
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
