/// <summary>
/// Enums shared by the item screens.
/// </summary>
public class UIItemEnums
{
    /// <summary>
    /// The steps of an item screen's Update: nothing, rebuild its data, load its item views one a
    /// frame, rearrange them, wait, done.
    /// </summary>
    public enum EnumSk
    {
        None,
        Init,
        Loading,
        RearrangeItems,
        Ready,
        Done,
    }
}
