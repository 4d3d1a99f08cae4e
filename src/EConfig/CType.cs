/*
 * The kind of a consumable item.
 */
namespace EConfig
{
    public enum CType
    {
        None
    }
}
