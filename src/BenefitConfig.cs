/*
 * A benefit as an item config table lists it (attribute, value, value added per level): the
 * fields of Inv.Item.Benefit, which an item's own benefits are computed into.
 */
public class BenefitConfig : Inv.Item.Benefit
{
}
