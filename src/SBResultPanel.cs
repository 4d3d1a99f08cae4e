using UnityEngine;

/// <summary>
/// Declares the boss-battle result panel, which the fight-end handlers open as PanelSBResult.
/// </summary>
public class SBResultPanel : PanelCtrl
{
    public SBResultPanel()
    {
    }
}
