/// <summary>
/// What opened a window (PanelCtrl.OpenWindow); the boss-battle panels open theirs from events.
/// </summary>
public enum WindowOpenedFrom
{
    FromEvent
}
