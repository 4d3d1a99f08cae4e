/*
 * Holds one static registry of spawn pools shared across the whole game.
 */
namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
