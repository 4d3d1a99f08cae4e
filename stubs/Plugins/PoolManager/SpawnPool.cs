// Stand-in for PathologicalGames PoolManager: SpawnPool, a named pool that hands out instances of its prefabs and takes them back for reuse, instead of making and destroying them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly List<PrefabPool> mPrefabPools = new List<PrefabPool>();

        /// <summary>The node the pool's instances are put under.</summary>
        internal Transform group { get { return transform; } }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "").Replace("(Clone)", "");
            SpawnPoolsDict.Add(this);
        }

        void OnDestroy() { SpawnPoolsDict.Remove(this); }

        void Update()
        {
            foreach (PrefabPool pp in mPrefabPools) if (pp.cullDespawned) pp.Cull();
        }

        /// <summary>Adds a prefab's pool and makes its preloaded instances; a prefab already pooled is left as it is.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (GetPrefabPool(prefabPool.prefab) != null) return;
            prefabPool.spawnPool = this;
            mPrefabPools.Add(prefabPool);
            prefabPool.PreloadInstances();
        }

        public PrefabPool GetPrefabPool(Transform prefab)
        {
            foreach (PrefabPool pp in mPrefabPools) if (pp.prefab == prefab) return pp;
            return null;
        }

        /// <summary>An active instance of the prefab at the position, a despawned one when there is; null when its pool's limit refuses.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            PrefabPool pp = GetPrefabPool(prefab);
            if (pp == null)
            {
                pp = new PrefabPool(prefab);
                CreatePrefabPool(pp);
            }
            return pp.Spawn(pos, rot);
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool pp in mPrefabPools) if (pp.spawned.Contains(instance)) return true;
            return false;
        }

        /// <summary>Takes the instance back, inactive, for the next Spawn.</summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pp in mPrefabPools) if (pp.Despawn(instance)) return;
            Debug.LogError(string.Format("SpawnPool {0}: {1} hasn't been spawned by this pool.", poolName, instance.name));
        }

        /// <summary>Destroys every instance of every prefab at once and forgets the prefabs.</summary>
        public void ImmediatelyDestroy()
        {
            foreach (PrefabPool pp in mPrefabPools) pp.DestroyAll();
            mPrefabPools.Clear();
        }
    }
}
