/*
 * Unit behaviour settings: target-choice priorities listed as pairs of opposites, and four move
 * speeds starting at Stay.
 */
namespace Legion.Data
{
    public enum AttackPriority
    {
        Near = 0,
        Far = 1,
        Range = 2,
        Melee = 3,
        Weak = 4,
        Strong = 5,
        Fast = 6,
        Slow = 7,
    }

    public enum MoveMode
    {
        Stay = 0,
        Slow = 1,
        Normal = 2,
        Fast = 3,
    }
}
