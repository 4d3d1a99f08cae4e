/*
 * A scene singleton that spawns hero skill effects from the pool and takes them back. Awake
 * publishes whichever instance woke last, and Start creates the inactive holder object that parks
 * returned effects.
 */
using UnityEngine;

public class SkillEffectManager : MonoBehaviour {
	
	GameObject PoolTransform;

	private static SkillEffectManager sInstance=null;

	public static SkillEffectManager Instance{
		get{ 
			return sInstance;
		}
	}

	void Awake()
	{
		sInstance = this;
	}

	// Use this for initialization
	void Start () {
		PoolTransform = new GameObject ();
		// Pooled effects parented here become inactive in the hierarchy, so their FixedUpdate
		// stops running while they wait in the pool.
		PoolTransform.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public BaseParticleControl  CreateSkillEffect(WOEObjectID attacker,Transform root){
		SkillEffectConf conf = HeroSkillAssets.Instance.GetSkillConf (attacker);
		BaseParticleControl particle=conf.SkillEffect;
		// The spawn position is overwritten straight away: InitAndStart re-parents the effect and
		// sets its position itself. When the pool returns null, no start happens and null is
		// passed back.
		BaseParticleControl bp = SpawnPoolManager.Instance.GetEffectInPool (particle, root.localPosition);
		if (bp != null) {
			bp.InitAndStart (root);
		}
		return bp;
	}

	public void AddToPool(BaseParticleControl particle){
		// The parent check makes a second return of the same effect, for example EndParticle after
		// the timed end, do nothing.
		if (particle.transform.parent != this.PoolTransform.transform) {
			particle.transform.SetParent (PoolTransform.transform);
			SpawnPoolManager.Instance.AddInPool (particle);
		}
	}
}
