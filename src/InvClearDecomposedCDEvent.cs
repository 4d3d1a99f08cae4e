using System;
using System.Collections;

/// <summary>
/// Pays gems to end the cool-down of decomposing items.
/// </summary>
public class InvClearDecomposedCDEvent : NSSnsEvent
{
    private const string api_name = "item.clearDecomposeCD";

    public InvClearDecomposedCDEvent()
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

    public void setUseGem(int gem)
    {
        addJsonData("use_gem", gem);
    }

    /// <summary>
    /// Takes the gems the server counts after paying.
    /// </summary>
    public void reinitGem()
    {
        if (RecvData.ContainsKey("gem"))
        {
            PlayerManager.instance.Player.InitGem(jsToInt(RecvData["gem"]));
        }
    }
}
