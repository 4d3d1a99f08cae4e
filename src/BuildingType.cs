/*---------------------战斗相关-----------------*/
public enum DamageType
{
	DAMAGE_Single,
	DAMAGE_Area,
	/// <summary>
	/// DamageType_Single has the same value as DAMAGE_Single, so the two compare equal.
	/// </summary>
	DamageType_Single = DAMAGE_Single,
}


public enum Direct
{
	None,
	Up,
	Down,
	Left,
	Right,
	/// <summary>
	/// DIRECT_None has the same value as None, the zero default.
	/// </summary>
	DIRECT_None = None,
}




public enum FavoriteTarget
{
	FTT_Any,
	FTT_Resource,
	FTT_Defense,
	FTT_Wall,
	FTT_Footman,
	FTT_Archer,
	FTT_Thief,
	FTT_Cavalry,
	FTT_BombTrojans,
	FTT_Griffin,
	FTT_Imperian,
	FTT_Flamen,
	FTT_Jakiro,
	FTT_Titan,
	FTT_Tauren,
	FTT_Centaur,
	/// <summary>
	/// FTT_None and FAVORITE_NULL both equal FTT_Any (0), so an unset target compares equal to all
	/// three names.
	/// </summary>
	FTT_None = FTT_Any,
	FAVORITE_NULL = FTT_Any,
}
