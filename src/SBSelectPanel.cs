using UnityEngine;

/// <summary>
/// Declares the boss-battle selection panel as a PanelCtrl with no members of its own.
/// </summary>
public class SBSelectPanel : PanelCtrl
{
}
