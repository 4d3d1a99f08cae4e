/*
 * Item quality, from the lowest (white) up; the value is also the item's quality weight rank.
 */
namespace EConfig
{
    public enum QType
    {
        white,
        green,
        blue,
        purple,
        orange
    }
}
