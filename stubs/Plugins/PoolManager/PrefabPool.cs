// Stand-in for PathologicalGames PoolManager: PrefabPool, the instances of one prefab in a spawn pool, with its preload, limit and culling settings.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;

        /// <summary>Instances made, despawned, when the pool is created.</summary>
        public int preloadAmount = 1;

        /// <summary>Whether no more than limitAmount instances are out at once.</summary>
        public bool limitInstances;
        public int limitAmount = 100;

        /// <summary>With a limit reached: true takes back the oldest instance out, false refuses the spawn.</summary>
        public bool limitFIFO;

        /// <summary>Whether despawned instances above cullAbove are destroyed, cullMaxPerPass every cullDelay seconds.</summary>
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;

        internal SpawnPool spawnPool;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        internal float nextCull;

        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        internal int totalCount { get { return spawned.Count + despawned.Count; } }

        internal Transform MakeInstance()
        {
            Transform inst = (Transform)Object.Instantiate(prefab);
            inst.name = prefab.name + (totalCount + 1).ToString("000");
            inst.SetParent(spawnPool.group, false);
            return inst;
        }

        internal void PreloadInstances()
        {
            while (totalCount < preloadAmount)
            {
                Transform inst = MakeInstance();
                inst.gameObject.SetActive(false);
                despawned.Add(inst);
            }
        }

        /// <summary>A despawned instance, a new one, or with the limit reached the oldest one out (FIFO) or null.</summary>
        internal Transform Spawn(Vector3 pos, Quaternion rot)
        {
            Transform inst;
            if (despawned.Count > 0)
            {
                inst = despawned[0];
                despawned.RemoveAt(0);
            }
            else if (limitInstances && totalCount >= limitAmount)
            {
                if (!limitFIFO || spawned.Count == 0) return null;
                inst = spawned[0];
                spawned.RemoveAt(0);
                inst.gameObject.SetActive(false);
            }
            else
            {
                inst = MakeInstance();
            }
            spawned.Add(inst);
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        internal bool Despawn(Transform inst)
        {
            if (!spawned.Remove(inst)) return false;
            despawned.Add(inst);
            inst.gameObject.SetActive(false);
            if (cullDespawned && despawned.Count > cullAbove && nextCull <= 0f) nextCull = Time.time + cullDelay;
            return true;
        }

        /// <summary>Destroys up to cullMaxPerPass despawned instances above cullAbove once the cull delay has run.</summary>
        internal void Cull()
        {
            if (nextCull <= 0f || Time.time < nextCull) return;
            for (int i = 0; i < cullMaxPerPass && despawned.Count > cullAbove; ++i)
            {
                Transform inst = despawned[0];
                despawned.RemoveAt(0);
                Object.Destroy(inst.gameObject);
            }
            nextCull = despawned.Count > cullAbove ? Time.time + cullDelay : 0f;
        }

        internal void DestroyAll()
        {
            foreach (Transform t in spawned) if (t != null) Object.Destroy(t.gameObject);
            foreach (Transform t in despawned) if (t != null) Object.Destroy(t.gameObject);
            spawned.Clear();
            despawned.Clear();
        }
    }
}
