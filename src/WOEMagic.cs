/*
 * A base for spells placed on the map. Init stores the object data, moves the object to its map
 * cell, and runs InitWithPredefinedData, which subclasses extend after reading the shared config.
 * It then starts the child range animations. SelfDestory reports the spell to the battle scene
 * manager, if one is active, and destroys the object. OnDestroy clears any heal effect a subclass
 * has stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class WOEMagic : WOEObject
{
	protected int mTrainingTime;
	protected int mNeedAlchemyLevel;
	protected float mEffectRange;
	protected float mEffectInterval;
	protected float mEffectTimes;

	protected ObjectData mMagicData;
	private List<Animation> rangeAnims;

	protected GameObject mHealEffect;
	protected ParticleSystem mHealEffectPS;


	protected override void Awake ()
	{
		base.Awake ();
		// Collects child animations and turns off autoplay so they only start when Init calls
		// playRangeAnima.
		rangeAnims = new List<Animation> (gameObject.GetComponentsInChildren<Animation> ());
		foreach (Animation anim in rangeAnims) {
			anim.playAutomatically = false;
		}

	}

	protected override void InitWithPredefinedData ()
	{
		Conf.MagicBaseConf cnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData (objectID);
		mName = cnf.name;
		mTrainingTime = cnf.trainingTime;
		mNeedAlchemyLevel = cnf.alchemyLevel;
		mEffectRange = cnf.effectRange;
		mEffectInterval = cnf.effectInterval;
		mEffectTimes = cnf.effectTimes;
	}

	public override void Init (ObjectData data)
	{
		mMagicData = data;
		uID = data.uniqueID;
		mLevel = data.level;
		MapPos mapPos = WOEUtility.OneDimenToTwoDimen (data.leftTopPos, ObjectType.OT_Avatar);
		transform.position = WOEUtility.MapPosToWorldPos (mapPos, ObjectType.OT_Avatar);
		// Runs after position and level are set, so subclass setup can read mLevel.
		InitWithPredefinedData ();
		playRangeAnima ();
	}

	public override Vector3 GetAttackPosition (WOEObject obj, MapPos startPos)
	{
		// Always returns the zero vector.
		return new Vector3 ();
	}

	public void SelfDestory ()
	{
		BattleSceneManager mgr = WOECamera.instance.activeSceneManager as BattleSceneManager;
		if (mgr != null) {
			// Only reported when the active scene manager is a BattleSceneManager.
			mgr.SoldierDead ((int)objectID);
		}
		Object.Destroy (gameObject);
	}


	protected void playRangeAnima ()
	{
		foreach (Animation anim in rangeAnims) {
			anim.Play ();
		}
	}

	protected void ClearParticleEffects ()
	{
		// If a particle system exists and is still alive, the effect is handed back through
		// UnSpawnLootObject. If it exists but has finished, nothing is done. Otherwise mHealEffect
		// is passed to Destroy.
		if (mHealEffectPS) {
			if (mHealEffectPS && mHealEffectPS.IsAlive (true)) {
				EffectManager.instance.UnSpawnLootObject (mHealEffect);
			}
		} else {
			Object.Destroy (mHealEffect);
		}
	}

	protected void OnDestroy ()
	{
		ClearParticleEffects ();
	}
}
