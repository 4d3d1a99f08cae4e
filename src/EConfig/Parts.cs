/*
 * The body slot of an equipment item; artifacts take the two artifact slots, and all stands for
 * any slot.
 */
namespace EConfig
{
    public enum Parts
    {
        feet,
        chest,
        shield,
        weapon,
        neck,
        head,
        artifact01,
        artifact02,
        all
    }
}
