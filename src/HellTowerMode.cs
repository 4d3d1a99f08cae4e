public enum HellTowerMode
{
	SingleAttack,	// 单人模式
	MultiAttack,	// 多人模式
}
