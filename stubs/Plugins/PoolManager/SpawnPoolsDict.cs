// Stand-in for PathologicalGames PoolManager: SpawnPoolsDict, the registry of spawn pools by name behind PoolManager.Pools (the game's PathologicalGames/PoolManager.cs). A SpawnPool enters it when it wakes and leaves it when destroyed; as the game has the one registry, every SpawnPoolsDict shows the same pools.
using System.Collections.Generic;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        static readonly Dictionary<string, SpawnPool> sPools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (sPools.TryGetValue(key, out pool)) return pool;
                throw new KeyNotFoundException("A SpawnPool with the name '" + key + "' not found.");
            }
        }

        internal static void Add(SpawnPool pool)
        {
            if (sPools.ContainsKey(pool.poolName))
            {
                UnityEngine.Debug.LogError("A pool with the name '" + pool.poolName + "' already exists.");
                return;
            }
            sPools.Add(pool.poolName, pool);
        }

        internal static void Remove(SpawnPool pool)
        {
            SpawnPool held;
            if (sPools.TryGetValue(pool.poolName, out held) && held == pool) sPools.Remove(pool.poolName);
        }
    }
}
