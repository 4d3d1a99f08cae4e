/*
 * The attribute an equipment or consumable benefit raises.
 */
namespace EConfig
{
    public enum Attrs
    {
        hp,
        hit,
        defense,
        speed,
        skill,
        exp,
        HitPoints
    }
}
