/*
 * Runs as a scene-wide singleton that plays pooled visual effects for buildings, units, loot and
 * magic at requested positions. Awake empties every object pool, then pre-fills one pool per
 * inspector-assigned prefab and per entry of attackEffects. Callers then ask for effects by method
 * or by WOEObjectID. Most spawn methods skip an unassigned prefab, set the copy's scale and
 * sometimes play a sound through CocMusicManager. Magic effects are loaded from Resources by id
 * name on first use, cached in dicMagicEffectObj and parented under a MagicCfx child of SceneRoot,
 * which SetEffectRoot finds or creates. Clear empties that cache, unloads the textures
 * LoadMaterialTextures recorded and destroys everything under the magic root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DalsaVan;
public class EffectManager : MonoBehaviour
{
	/// <summary>
	/// Resources folder prefix for magic prefabs, combined as "Magic/" plus the WOEObjectID name.
	/// </summary>
	public const string MagicEffectUrl = "Magic/";
	/// <summary>
	/// Subfolder under MagicEffectUrl where LoadMaterialTextures looks up a texture by material
	/// name.
	/// </summary>
	public const string MagicTextures = "Textures/";
	private const string cSceneRoot = "SceneRoot";
	private const string cMagicCfxRoot = "MagicCfx";
	/// <summary>
	/// Base scale for building effects; spawn methods that take a building size use EffectScale *
	/// scale / 4.
	/// </summary>
	public float EffectScale = 2;
	/// <summary>
	/// Height subtracted from the given position by the put-down and select effects, so they sit
	/// lower than the passed point.
	/// </summary>
	public float EffectYOffset = 1;
	private static EffectManager _instance = null;
    /// <summary>
    /// Returns null until an EffectManager has run Awake; the getter never creates one.
    /// </summary>
    public static EffectManager instance
    {
        get
        {
            if (null == _instance)
            {
            }
            return _instance;
        }
    }
	public GameObject UpdateComplete;
	public GameObject cfxFastBuild;
	public GameObject DestoryFire;
	public GameObject BuildBroke;
	public GameObject PutDown;
	public GameObject SelectGold;
	/// <summary>
	/// Building whose gold effect was last spawned; with SelectGoldFlag it suppresses repeats on
	/// the same building for two seconds.
	/// </summary>
	int SelectGoldBuildID;
	bool SelectGoldFlag = false;
	public GameObject SelectFood;
	int SelectFoodBuildID;
	bool SelectFoodFlag = false;
	
	public GameObject LootGold;
	public GameObject LootFood;
	public GameObject LootHonor;
	public GameObject LootIron;
	public GameObject BombStartEffect;
	public GameObject BombHitEffect;

	public GameObject archerPrefab;
	public GameObject archerTowerPrefab;
	public GameObject ballistaPrefab;
    public GameObject cannonPrefab;
    public GameObject imperialPrefab;
	public GameObject fallBombPrefab;
	public GameObject fireMagicPrefab;
	public GameObject lightMagicPrefab;
	public GameObject antiAitPrefab;
	public GameObject healPrefab;
	public GameObject jakiroPrefab;
	public GameObject athenaShootPrefab;
	public GameObject hellTowerHitPrefab;
	public GameObject GuardianEaglePrefab;
	public GameObject cleopatraShootPrefab;
	public GameObject SlimeTowerPrefab;
	public GameObject dragonPrefab;
	
	public GameObject TrojanExplosion;
	public GameObject HitBuilding;
	public GameObject Dead;
	
	public GameObject lightHit;//闪电命中地面
	public GameObject attackHero03;//野人啪啪啪
	public GameObject hellTowerHit;//地狱塔
	public GameObject fallHitPrefab;//落雷法术

	public GameObject lightingMagicPrefab;
	public GameObject healMagicPregab;
	public GameObject rebornPrefab;

	/// <summary>
	/// Attack effect prefabs looked up by AEffect.type in NewAttackEffect; each is pooled in Awake
	/// with its own cachedNumber.
	/// </summary>
	public List<AEffect> attackEffects=null;
	
	void Awake()
	{
		// A later EffectManager leaves _instance and the pools untouched.
		if (null != _instance)
		{
			return;
		}
		_instance = this;
		// Pools are cleared before the prefill, so pooled objects from an earlier scene are not
		// reused.
		ObjectPoolManager.ClearAll();

		//预设
		ObjectPoolManager.New(BuildBroke,1);
		ObjectPoolManager.New(UpdateComplete,1);
		ObjectPoolManager.New(cfxFastBuild,1);
		ObjectPoolManager.New(DestoryFire,1);//升级时火焰
		ObjectPoolManager.New(PutDown,1);
		ObjectPoolManager.New(SelectGold,2);
		ObjectPoolManager.New(SelectFood,2);
		ObjectPoolManager.New(LootGold,2); 
		ObjectPoolManager.New(LootFood,2);
		ObjectPoolManager.New(LootHonor,2);
		ObjectPoolManager.New(LootIron,2);
		ObjectPoolManager.New(BombStartEffect,1);
		ObjectPoolManager.New(BombHitEffect,1);


		// Pool sizes are only initial counts; ObjectPoolManager.Spawn is called on demand no
		// matter how many are in use.
		ObjectPoolManager.New(archerPrefab,6);
		ObjectPoolManager.New(archerTowerPrefab,2);
		ObjectPoolManager.New(ballistaPrefab,2);
		ObjectPoolManager.New(imperialPrefab,2);
		ObjectPoolManager.New(cannonPrefab,2);
		ObjectPoolManager.New(fallBombPrefab,2);
		ObjectPoolManager.New(fireMagicPrefab,2);
		ObjectPoolManager.New(lightMagicPrefab,2);
		ObjectPoolManager.New(antiAitPrefab,2);
		ObjectPoolManager.New(healPrefab,1);
		ObjectPoolManager.New(hellTowerHitPrefab,2);
		ObjectPoolManager.New(GuardianEaglePrefab,6);
		ObjectPoolManager.New(SlimeTowerPrefab,6);
		
		ObjectPoolManager.New(cleopatraShootPrefab,3);
		ObjectPoolManager.New(dragonPrefab,3);
		ObjectPoolManager.New(TrojanExplosion,1);
		ObjectPoolManager.New(HitBuilding,6);
		ObjectPoolManager.New(Dead,6);

		ObjectPoolManager.New(lightHit,1);
		ObjectPoolManager.New(attackHero03,1);
		ObjectPoolManager.New(hellTowerHit,1);
		
		ObjectPoolManager.New(jakiroPrefab,1);
		ObjectPoolManager.New(athenaShootPrefab,1);
		ObjectPoolManager.New(healMagicPregab,3);
		ObjectPoolManager.New(lightingMagicPrefab,6);
		ObjectPoolManager.New(fallHitPrefab,3);
		ObjectPoolManager.New(rebornPrefab,3);
		foreach (AEffect effect in attackEffects)
		{
			ObjectPoolManager.New(effect.gameObject,effect.cachedNumber);
		}


		// MagicEffect reads this dictionary, so MagicEffect only works after Awake has run.
		dicMagicEffectObj = new Dictionary<WOEObjectID, GameObject>();
	}

	void Start()
	{
		// The magic root must exist before HeroHitEffect or MagicEffect parent objects under it.
		SetEffectRoot();
	}

	void Update()
	{
	  
	}
	
	void Destroy()
	{
		if (dicMagicEffectObj != null)
		{
			dicMagicEffectObj.Clear();
			dicMagicEffectObj = new Dictionary<WOEObjectID, GameObject>();
		}
	}
	//建筑完成升级
	public void EffectCompleteUpgrade(Vector3 position,int scale)
	{
		if(UpdateComplete != null)
		{
			Vector3 footPosition = position;

			GameObject go = ObjectPoolManager.Spawn(UpdateComplete ,footPosition,UpdateComplete.transform.rotation);
			// Worked example: EffectScale 2 and building scale 4 give 2 * 4 / 4 = 2; scale 3 gives
			// 1.5, because the float EffectScale makes the division fractional.
			float sc = EffectScale*scale/4;
			go.transform.localScale = new Vector3(sc,sc,sc);
			// The finish sound plays only when the prefab is assigned.
			CocMusicManager.instance.PlaySE("09-buildingFinish");
		}
	}
	//建筑快速建造特效
	public void EffectFastBuild(Vector3 position,int scale)
	{
		if(cfxFastBuild != null)
		{
			Vector3 footPosition = position;

			GameObject go = ObjectPoolManager.Spawn(cfxFastBuild ,footPosition,cfxFastBuild.transform.rotation);
			float sc = EffectScale*scale/4;
			go.transform.localScale = new Vector3(sc,sc,sc);
		}
	}
	//建筑摧毁
	public void EffectDestory(Vector3 position,int scale)
	{
		if(BuildBroke != null)
		{
			Vector3 footPosition = position;

			GameObject go = ObjectPoolManager.Spawn(BuildBroke ,footPosition,BuildBroke.transform.rotation);
			float sc = EffectScale*scale/4;
			go.transform.localScale = new Vector3(sc,sc,sc);
		}
		// The destroy sound plays even when no BuildBroke prefab is assigned.
		CocMusicManager.instance.PlaySE("23-BuildDestory");
	}
	//建筑放下效果
	public void EffectPutDown(Vector3 position,int scale)
	{
		if(PutDown != null)
		{
			Vector3 footPosition = position;
			footPosition.y -= EffectYOffset;
			GameObject go = ObjectPoolManager.Spawn(PutDown ,footPosition,PutDown.transform.rotation);
			float sc = EffectScale*scale/4;
			go.transform.localScale = new Vector3(sc,sc,sc);
		}
	}
	//选择金钱建筑效果
	public void EffectSelectGold(Vector3 position,int buildID)
	{
		if(SelectGold != null)
		{
			// Spawns when no gold effect is pending or the building differs. Tapping building 5
			// twice within two seconds spawns once; tapping 5 then 7 spawns twice.
			if(!SelectGoldFlag || buildID!= SelectGoldBuildID)
			{
				SelectGoldBuildID = buildID;
				Vector3 footPosition = position;
				footPosition.y -= EffectYOffset;
				
				GameObject go = ObjectPoolManager.Spawn(SelectGold ,footPosition,SelectGold.transform.rotation);
				go.transform.localScale = new Vector3(EffectScale,EffectScale,EffectScale);
				
				SelectGoldFlag = true;
				// Each spawn starts its own coroutine, and whichever coroutine finishes first
				// clears the flag.
				StartCoroutine(WaitAndResetGoldFlag());
                CocMusicManager.instance.PlaySE("19-GainGold");
			}
		}
	}
	IEnumerator WaitAndResetGoldFlag()
	{
		yield return new WaitForSeconds(2);
		SelectGoldFlag = false;
	}
	//选择粮仓建筑效果
	public void EffectSelectFood(Vector3 position,int buildID)
	{
		if(SelectFood != null)
		{
			// Same throttle as EffectSelectGold, kept with separate food flag and id so gold and
			// food effects don't block each other.
			if(!SelectFoodFlag || buildID!= SelectFoodBuildID)
			{
				SelectFoodBuildID = buildID;
				Vector3 footPosition = position;
				footPosition.y -= EffectYOffset;
				
				GameObject go = ObjectPoolManager.Spawn(SelectFood ,footPosition,SelectFood.transform.rotation);
				go.transform.localScale = new Vector3(EffectScale,EffectScale,EffectScale);
				
				SelectFoodFlag = true;
				StartCoroutine(WaitAndResetFoodFlag());
                CocMusicManager.instance.PlaySE("20-GainFood");
			}
		}
	}
	IEnumerator WaitAndResetFoodFlag()
	{
		yield return new WaitForSeconds(2);
		SelectFoodFlag = false;
	}
	
	//炮弹爆炸
	public void EffectTrojanExplosion(Vector3 position)
	{
		if(TrojanExplosion != null)
		{
			Vector3 footPosition = position;

			GameObject go = ObjectPoolManager.Spawn(TrojanExplosion ,footPosition,TrojanExplosion.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
		}
	}
	//炮弹爆炸
	public void EffectHitBuilding(Vector3 position)
	{
		if(HitBuilding != null)
		{
			Vector3 footPosition = position;
			// Raised one unit above the given position.
			footPosition.y++;
			GameObject go = ObjectPoolManager.Spawn(HitBuilding ,footPosition,HitBuilding.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
		}
	}
	//弓箭死神
	public void EffectDead(Vector3 position)
	{
		if(Dead != null)
		{
			Vector3 footPosition = position;
			GameObject go = ObjectPoolManager.Spawn(Dead ,footPosition,Dead.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
		}
	}
	
	//野蛮人炸弹
	public void EffectBombStart(Vector3 position)
	{
		if(BombStartEffect != null)
		{
			Vector3 footPosition = position;
			GameObject go = ObjectPoolManager.Spawn(BombStartEffect ,footPosition,BombStartEffect.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
		}
	}
	//野蛮人炸弹
	public void EffectBombHit(Vector3 position)
	{
		if(BombHitEffect != null)
		{
			Vector3 footPosition = position;
			GameObject go = ObjectPoolManager.Spawn(BombHitEffect ,footPosition,BombHitEffect.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
		}
	}
	
	public void EffectHeal(Vector3 position,float scale)
	{
		if(healPrefab != null)
		{
			GameObject go = ObjectPoolManager.Spawn(healPrefab,position ,healPrefab.transform.rotation);
			// GetComponentsInChildren also returns a ParticleSystem on the root. Every system gets
			// start size 1 * scale, set again on each spawn because pooled copies keep the last
			// value.
			ParticleSystem[] psArray = go.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem ps in psArray)
			{
				ps.startSize = 1f*scale;
			}
		}
	}
	//箭简单特效
	public GameObject NewArrow(Vector3 position ,WOEObjectID objectID)
	{
		return NewArrow(position,objectID,null);
	}
	public GameObject NewArrow(Vector3 position ,WOEObjectID objectID,WOEObject tgt)
	{
		// The shoot sound plays before the lookup, so it also plays for ids that get no
		// projectile.
		CocMusicManager.instance.PlayShootFireSE(objectID);
		// The first matching branch wins; BID_AntiAirTower is matched together with the archer
		// tower and gets archerTowerPrefab. Returns null for any id not listed.
		if(objectID == WOEObjectID.AID_Archer)
		{
			return ObjectPoolManager.Spawn(archerPrefab,position,archerPrefab.transform.rotation);
		}
		else if( (objectID == WOEObjectID.BID_ArcherTower) || (objectID == WOEObjectID.BID_AntiAirTower) )
		{
			return ObjectPoolManager.Spawn(archerTowerPrefab,position,archerTowerPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.HID_Athena)
		{
			return ObjectPoolManager.Spawn(athenaShootPrefab,position,athenaShootPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.HID_Cleopatra)
		{
			return ObjectPoolManager.Spawn(cleopatraShootPrefab,position,cleopatraShootPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_BallistaTower)
		{
			return ObjectPoolManager.Spawn(ballistaPrefab,position,archerPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_FireBombard)
		{
			return ObjectPoolManager.Spawn(cannonPrefab,position,cannonPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.AID_Imperian)
		{
			return ObjectPoolManager.Spawn(imperialPrefab,position,imperialPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.AID_Griffin)
		{
			return ObjectPoolManager.Spawn(fallBombPrefab,position,fallBombPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_VulcanStatue)
		{
			return ObjectPoolManager.Spawn(fireMagicPrefab,position,fireMagicPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_JupiterStatue)
		{
			return ObjectPoolManager.Spawn(lightMagicPrefab,position,lightMagicPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_AntiAirTower)
		{
			return ObjectPoolManager.Spawn(antiAitPrefab,position,antiAitPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.AID_Jakiro)
		{
			return ObjectPoolManager.Spawn(jakiroPrefab,position,antiAitPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_HellTower)
		{
			return ObjectPoolManager.Spawn(hellTowerHitPrefab,position,hellTowerHitPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_GuardianEagle)
		{
			return ObjectPoolManager.Spawn(GuardianEaglePrefab,position,archerTowerPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_SlimeTower)
		{
			return ObjectPoolManager.Spawn(SlimeTowerPrefab,position,archerTowerPrefab.transform.rotation);
		}
		else if(objectID == WOEObjectID.AID_Dragon)//龙
		{
			return ObjectPoolManager.Spawn(dragonPrefab,position,archerTowerPrefab.transform.rotation);
		}
		return null;
	}
    //抢劫相关效果
    public ParticleSystem EffectLootGold(Vector3 position)
    {
		if(LootGold != null)
		{
			Vector3 footPosition = position;
			
			GameObject go = ObjectPoolManager.Spawn(LootGold ,footPosition,LootGold.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
            // The caller gets the root ParticleSystem to track the effect and can return it via
            // UnSpawnLootObject; null when the prefab is unassigned or the root has no
            // ParticleSystem.
            return go.GetComponent<ParticleSystem>();
		}
        return null;

    }
	public ParticleSystem EffectLootHonor(Vector3 position)
    {
		if(LootHonor != null)
		{
			Vector3 footPosition = position;
			
			GameObject go = ObjectPoolManager.Spawn(LootHonor ,footPosition,LootHonor.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
            return go.GetComponent<ParticleSystem>();
		}
        return null;
	}


	public ParticleSystem EffectLootIron(Vector3 position)
    {
		if(LootIron != null)
		{
			Vector3 footPosition = position;
			
			GameObject go = ObjectPoolManager.Spawn(LootIron ,footPosition,LootIron.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
            return go.GetComponent<ParticleSystem>();
		}
        return null;
	}

    public AEffect NewAttackEffect(WOEObject tgt,Transform atkRoot ,AEffect.AtkType type)
    {
		Vector3 position = Vector3.zero;
		GameObject gameObject = null;
		// Takes the first attackEffects entry whose type matches; its pool was pre-filled in
		// Awake.
		foreach (AEffect effect in attackEffects)
		{
			if ( type == effect.type )
			{
				gameObject = effect.gameObject;
				break;
			}
		}
		if(null == gameObject)
		{
			return null;
		}
        GameObject go = ObjectPoolManager.Spawn(gameObject, Vector3.zero, Quaternion.identity);

        // Parented to the attacker's root and zeroed locally, so the effect follows that transform
        // instead of staying at a world position.
        go.transform.SetParent(atkRoot);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Returns the AEffect on the spawned copy for the caller to drive.
        return go.GetComponent<AEffect>();
    }

    /// <summary>
    /// Returns any pooled object, not only loot, to its pool.
    /// </summary>
    public void UnSpawnLootObject(GameObject go)
    {
        ObjectPoolManager.Unspawn(go);
    }

	public ParticleSystem EffectLootFood(Vector3 position)
	{
		if(LootFood != null)
		{
			Vector3 footPosition = position;
			
			GameObject go = ObjectPoolManager.Spawn(LootFood ,footPosition,LootFood.transform.rotation);
			go.transform.localScale = new Vector3(1,1,1);
			return go.GetComponent<ParticleSystem>();
		}
		return null;
	}
	//箭命中目标特效
	public GameObject HitEffect(Vector3 position ,WOEObjectID objectID)
	{
		// BID_JupiterStatue and BID_GuardianEagle share the lightHit prefab; any other id gets
		// null and nothing is spawned.
		if(objectID == WOEObjectID.BID_JupiterStatue)
		{
			return ObjectPoolManager.Spawn(lightHit,position,lightHit.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_HellTower)
		{
			return ObjectPoolManager.Spawn(hellTowerHit,position,hellTowerHit.transform.rotation);
		}
		else if(objectID == WOEObjectID.BID_GuardianEagle)
		{
			return ObjectPoolManager.Spawn(lightHit,position,lightHit.transform.rotation);
		}
		return null;
	}
	//英雄攻击敌人身上的特效
	public void HeroHitEffect(Vector3 position ,WOEObjectID objectID)
	{
		// Only HID_Anthony has a hero hit effect; other ids do nothing.
		if(objectID == WOEObjectID.HID_Anthony)//安东尼的攻击特效
		{
		
			Vector3 footPosition = position;
			footPosition.y ++;
			
			GameObject go = ObjectPoolManager.Spawn(attackHero03 ,footPosition,attackHero03.transform.rotation);
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			// The spawned copy's particles play at three times normal speed.
			ps.playbackSpeed = 3f;
			// Parenting under the magic root means ClearEffectGameObjects destroys this effect
			// when Clear runs.
			go.transform.SetParent(mGoMagicRoot.transform);
			go.transform.localScale = new Vector3(1,1,1);
		}
	}
	
	public GameObject LightingMagicEffect(Vector3 position)
	{

		Vector3 footPosition = position;
		
		GameObject go = ObjectPoolManager.Spawn(lightingMagicPrefab ,footPosition,lightingMagicPrefab.transform.rotation);
		go.transform.localScale = new Vector3(1,1,1);
		return go;
	}

	public GameObject HealMagicEffect(Vector3 position)
	{
		
		Vector3 footPosition = position;
		
		GameObject go = ObjectPoolManager.Spawn(healMagicPregab ,footPosition,healMagicPregab.transform.rotation);
		go.transform.localScale = new Vector3(1,1,1);
		return go;
	}
	
	public GameObject MagicEffect(Vector3 position, WOEObjectID id)
	{
		return MagicEffect(position, id, null);
	}
    Dictionary<WOEObjectID, GameObject> dicMagicEffectObj = null;
    public GameObject MagicEffect(Vector3 position, WOEObjectID id, List<Material> mats)
    {
		// Called on every request because Clear deactivates the magic root; this finds or
		// recreates it and reactivates it.
		SetEffectRoot();
        Vector3 footPosition = position;
        GameObject go = null;
        // Only the first request for an id loads from Resources and applies mats; later requests
        // reuse the cached prefab and ignore mats.
        if (dicMagicEffectObj.ContainsKey(id))
        {
            go = dicMagicEffectObj[id];
        }
        else
        {
			string resUrl = id.ToString();
			// The path is the enum name under Magic/, so an id X loads "Magic/X". The load result
			// is cached as is, so the id is not loaded again until Clear.
			go = Resources.Load(MagicEffectUrl+resUrl, typeof(GameObject)) as GameObject;
			if (null != mats)
			{
				LoadMaterialTextures(mats);
			}
            dicMagicEffectObj.Add(id, go);
        }
		// Every magic effect takes the heal magic prefab's rotation, not its own.
		GameObject goEffect = ObjectPoolManager.Spawn(go, footPosition, healMagicPregab.transform.rotation);
        goEffect.transform.SetParent(mGoMagicRoot.transform);
		goEffect.transform.localScale = new Vector3(1,1,1);
        return goEffect;
    }

	public void FallHitEffect(Vector3 position)
	{
		Vector3 footPosition = position;
		
		GameObject go = ObjectPoolManager.Spawn(fallHitPrefab ,footPosition,fallHitPrefab.transform.rotation);
		go.transform.localScale = new Vector3(1,1,1);
	}

	public void RebornEffect(Vector3 position)
	{
		Vector3 footPosition = position;
		
		GameObject go = ObjectPoolManager.Spawn(rebornPrefab ,footPosition,rebornPrefab.transform.rotation);
		go.transform.localScale = new Vector3(1,1,1);
	}

    /// <summary>
    /// Materials already handled by LoadMaterialTextures; ClearMaterialTextures walks this list to
    /// unload their textures.
    /// </summary>
    List<Material> mMats = null;
    void LoadMaterialTextures(List<Material> mats)
    {
        if (null == mMats)
        {
            mMats = new List<Material>();
        }
        foreach (Material m in mats)
        {
            // A material already in mMats is skipped, so its texture is looked up at most once
            // until ClearMaterialTextures empties the list.
            int i = mMats.IndexOf(m);
            if (-1 != i)
            {
                continue;
            }
            // Only a material without a main texture gets one, loaded from "Magic/Textures/" plus
            // the material name. The material is recorded even when nothing is found, so the
            // lookup is not retried.
            if (null == m.mainTexture)
            {
                Texture tex = Resources.Load<Texture>(MagicEffectUrl+MagicTextures + m.name);
                if (null != tex)
                {
                    m.mainTexture = tex;
                }
            }
            mMats.Add(m);
        }
    }
    
    public void Clear()
    {
        // The order empties the prefab cache, unloads recorded textures, then destroys spawned
        // magic objects. The next MagicEffect reloads prefabs and reactivates the root.
        dicMagicEffectObj.Clear();
        ClearMaterialTextures();
        ClearEffectGameObjects();
    }

    public void ClearMaterialTextures()
    {
        if (null == mMats)
        {
            return;
        }
        // Every recorded material is stripped, including ones that already had a texture when
        // recorded. A null texture makes the next LoadMaterialTextures reload it.
        foreach (Material m in mMats)
        {
            Resources.UnloadAsset(m.mainTexture);
            m.mainTexture = null;
        }
        mMats.Clear();
        // Frees assets that nothing references any more, such as the textures just unloaded.
        Resources.UnloadUnusedAssets();
    }
	void SetEffectRoot ()
	{
		// Needs an object named SceneRoot in the scene; only a direct child named MagicCfx is
		// reused.
		GameObject root = GameObject.Find (cSceneRoot);
		Transform ts = root.transform.FindChild (cMagicCfxRoot);
		if (null == ts) {
			// A new root sits at SceneRoot's origin with unit scale, so local positions of effects
			// under it match SceneRoot's space.
			mGoMagicRoot = new GameObject (cMagicCfxRoot);
			mGoMagicRoot.transform.SetParent (root.transform);
			mGoMagicRoot.transform.localPosition = Vector3.zero;
			mGoMagicRoot.transform.localScale = Vector3.one;
		} else {
			mGoMagicRoot = ts.gameObject;
		}
		mGoMagicRoot.SetActive (true);
	}

	void ClearEffectGameObjects()
    {
		if (null == mGoMagicRoot) {
			return;
		}
		// Deactivating first hides all children at once. Destroy is deferred by Unity to the end
		// of the frame, so iterating the children while destroying them does not skip any.
		mGoMagicRoot.SetActive (false);
        foreach (Transform tsf in mGoMagicRoot.transform)
        {
			Destroy (tsf.gameObject);
        }
    }

	GameObject mGoMagicRoot=null;
}
