/*
 * Manages the PathologicalGames pool named "EffectManager". CreateSpwanPool instantiates the pool
 * prefab once and looks the pool up by name, and CreatePrefabPool registers each effect prefab
 * with its limits. GetEffectInPool and AddInPool then spawn and despawn instances.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnPoolManager: MonoBehaviour{

	public GameObject SpawnPoolPrefab;
    
    GameObject mSpawnPool;

   static SpawnPoolManager mInstance;

    public SpawnPool spawnPool;

	public static SpawnPoolManager Instance{
		get{ 
			return mInstance;
		}
	}

    void Awake()
    {
        // The first instance to wake is kept; later ones leave Instance unchanged.
        if (mInstance == null)
        {
            mInstance = this;
        }
        else
        {

        }
    }

	public void CreateSpwanPool(){
		if (mSpawnPool == null) {
			mSpawnPool = GameObject.Instantiate (SpawnPoolPrefab) as GameObject;
			mSpawnPool.transform.SetParent (this.transform);

            // The name lookup comes after Instantiate, so a pool that the new prefab registers on
            // waking can be found.
            spawnPool = PoolManager.Pools["EffectManager"];
		}else {

		}
	}

	public void DestorySpawnPool(){
		if (mSpawnPool != null) {
            // Pool contents are destroyed first, then the holder object, and the field is cleared
            // so that CreateSpwanPool can build it again.
            spawnPool.ImmediatelyDestroy();

            Destroy(mSpawnPool);

            mSpawnPool = null;
		}else {
		}
	}

    public PrefabPool CreatePrefabPool(BaseParticleControl prefab, int preloadAmout = 2, int limitAmout = 5) {
        // The lazy lookup lets this work even when CreateSpwanPool was not called, as long as the
        // named pool exists.
        if (spawnPool == null) {
            spawnPool = PoolManager.Pools["EffectManager"];
        }

        PrefabPool pp = spawnPool.GetPrefabPool(prefab.transform);
        // An existing prefab pool is returned unchanged, so preload and limit arguments only take
        // effect on the first call for a prefab.
        if (pp == null) {
			pp = new PrefabPool(prefab.transform);
			//初始资源数量
			pp.preloadAmount = preloadAmout;
			//是否限制数量
			pp.limitInstances = true;
			// 是否限制前入先出
			pp.limitFIFO = false;
			// 限制数量
			pp.limitAmount = limitAmout;
			/* culling */
			pp.cullDespawned = true;
			// Despawned instances beyond 10 are destroyed, checked every 5 seconds, at most 5 per
			// check.
			pp.cullAbove = 10;
			pp.cullDelay = 5;
			pp.cullMaxPerPass = 5;
			
            spawnPool.CreatePrefabPool(pp);
		}
		return pp;
	}


	public BaseParticleControl  GetEffectInPool(BaseParticleControl obj, Vector3 pos)
    {
        Transform temp = spawnPool.Spawn(obj.transform, pos, Quaternion.identity);
        // With limitInstances on and FIFO off, Spawn can return null once limitAmount instances
        // are out.
        if (temp == null) {
            return null;
        }
        BaseParticleControl pcon= temp.GetComponent<BaseParticleControl>();
        
        return pcon;
    }


    public void AddInPool(BaseParticleControl obj)
    {
        // Only instances currently spawned by this pool are despawned; any other transform is left
        // as it is.
        if (spawnPool.IsSpawned(obj.transform))
        {
            spawnPool.Despawn(obj.transform);
        }
    }
}
