/*
 * Diamond prices and maximum purchase counts for buying attacks and opponent changes, for self and
 * Caeser; as const values they compile into every caller.
 */
namespace EWarEvent
{
    public static class Settings
    {
        public const int kBuyAttackCountDiamondsSelf = 20;
        public const int kBuyAttackCountDiamondsCaeser = 50;
        public const int kBuyChangeOpponentDiamond = 50;
        public const int kBuyAttackMaxCountSelf = 1;
        public const int kBuyAttackMaxCountCaeser = 2;
        public const int kDefaultAttackCount = 2;
    };
};
