/// <summary>
/// Lists the hero inventory pages: items, skills and bag.
/// </summary>
public enum HeroPackType
{
    HeroPackItem,
    HeroPackSkill,
    HeroPackBag
}
