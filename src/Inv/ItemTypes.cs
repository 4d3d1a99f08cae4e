/*
 * Declares subclasses that add no members. Most derive from Item, and five derive from Consumable,
 * which gives them its Type property. Artifact derives from Equipment, so it inherits the slot,
 * the attribute and the level-requirement validity.
 */
using Inv ;

namespace Inv
{
	public class ResExchange : Item
	{
	}

	public class Compound : Item
	{
	}

	public class Decomposition : Item
	{
	}

	public class Gift : Item
	{
	}

	public class Coin : Item
	{
	}

	public class Lottery : Item
	{
	}

	public class Alchemy : Consumable
	{
	}

	public class Energy : Consumable
	{
	}

	public class ResShield : Consumable
	{
	}

	public class NoviceShield : Consumable
	{
	}

	public class Horn : Consumable
	{
	}

	public class FightItem : Item
	{
	}

	public class RedEnvelope : Item
	{
	}

	public class HeroParts : Item
	{
	}

	public class BuildAccTime : Item
	{
	}

	public class Recruit : Item
	{
	}

	public class Empire : Item
	{
	}

	public class HeroMedication : Item
	{
	}

	public class Artifact : Equipment
	{
	}
}
