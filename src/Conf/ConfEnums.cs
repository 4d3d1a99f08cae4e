/*
 * Small category enums for configuration data, most with an explicit None of 0; CategorySk,
 * NaturalSk and RobSk instead start at a real value.
 */
namespace Conf
{
	public enum AccessorySK
	{
		None = 0,
		Fast = 1,
		Recruit = 2,
		Empire = 3,
		Hero = 4,
	}

	public enum AcvSk
	{
		None = 0,
		Achievement = 1,
		RecAchievement = 2,
		Guide = 3,
	}

	public enum CategorySk
	{
		Vip = 0,
		Iron = 1,
		Period = 2,
		VipHero = 3,
	}

	public enum DungeonSK
	{
		None = 0,
		Single = 1,
		Empire = 2,
	}

	public enum EnhanceType
	{
		normal = 0,
		artifact = 1,
	}

	public enum FormulaSk
	{
		None = 0,
		Time = 1,
		Res = 2,
		Iron = 3,
	}

	public enum NaturalSk
	{
		Natural = 0,
		Respawn = 1,
	}

	public enum PrivilegeType
	{
		None = 0,
		Dungeons = 1,
		EmpireOfRaids = 2,
		Alchemy = 3,
		ChallengeCount = 4,
		GetIron = 5,
		/// <summary>
		/// 603 is the same value as WOEObjectID.HID_Anthony, unlike the small sequential values
		/// before it.
		/// </summary>
		HeroAnthony = 603,
	}

	/// <summary>
	/// Each member carries a Ratio attribute: None and Normal both carry 1, then Duplation 2,
	/// Quatary 4 and Octuple 8, doubling per step.
	/// </summary>
	public enum ProType
	{
		[Ratio(1)]
		None = 0,
		[Ratio(1)]
		Normal = 1,
		[Ratio(2)]
		Duplation = 2,
		[Ratio(4)]
		Quatary = 3,
		[Ratio(8)]
		Octuple = 4,
		PT_None = None,
	}

	public enum RobSk
	{
		Percent = 0,
		WorldBattle = 1,
		Normal = 2,
	}

	public enum ShopCategorySk
	{
		None = 0,
		RedPacket = 1,
		Fight = 2,
		Hero = 3,
		Building = 4,
		Consumer = 5,
		Artifact = 6,
	}

	public enum ShopItemSk
	{
		None = 0,
		Defense = 1,
		Army = 2,
		Resource = 3,
		Decoration = 4,
		Avatar = 5,
		Magic = 6,
		ExchangeRate = 7,
		Treasure = 8,
		TreasurePer = 9,
		Shield = 10,
		BugleRef = 11,
		Bugle = 12,
		Gift = 13,
		Attachment = 14,
		VipItem = 15,
		Hero = 16,
	}
}
