/*
 * A hero class an equipment item may require (EquipmentConf.occupation_requirements).
 */
namespace EConfig
{
    public enum HeroClass
    {
        None
    }
}
