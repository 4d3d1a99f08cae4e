/*
 * Area skill: when its ProbTrigger roll succeeds, Trigger sends one attack of the configured value
 * to every target within range of the skill's position. It plays the hero's hit sound if anything
 * was hit. Stats come from the whirlwind config at the clamped level during base Init.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;
 

[RequireComponent(typeof(ProbTrigger))]
public class Whirlwind : WOESkill {

	[SerializeField]
	protected int mAttackValue;

	[SerializeField]
	protected float mAttackRange;

	[SerializeField]
	protected float mProbability;

	public int attackValue
	{
		get{return this.mAttackValue;}
	}

	public float attackRange
	{
		get{return this.mAttackRange;}
	}

	public float probability
	{
		get{return this.mProbability;}
	}

	protected ProbTrigger mProbTrigger;

	protected override void InitWithPredefinedData()
	{
		WhirlwindConf whirlwindConf = HeroSkillConfManager.Instance.whirlwind;
		mTriggerTime = whirlwindConf.triggerTime;
		
		int level = this.SkillLevel;
		level = Mathf.Clamp(level, 0, whirlwindConf.upgradeData.Count -1);
		WhirlwindUpgradeConf upgradeConf = whirlwindConf.upgradeData[level];
		
		mAttackValue = (int)upgradeConf.attackValue;
		mAttackRange = upgradeConf.attackRange;
		mProbability = upgradeConf.probability;
	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
		this.mProbTrigger = GetComponent<ProbTrigger>();
		// Must follow base.Init, since mProbability is only loaded there.
		this.mProbTrigger.probablility = this.mProbability;
	}

	public override void TriggerCheck()
	{
		this.mProbTrigger.TriggerCheck();
	}

	public override void Trigger ()
	{
		// Targets are gathered once, so each one receives exactly one attack per trigger.
		List<WOEObject> tempAttackTargetList = WOECamera.instance.activeSceneManager.GetAreaAttackTargetList(this.mHero, this.transform.position, this.mAttackRange);

		foreach (WOEObject woeObject in tempAttackTargetList)
		{
			MessageRouter.instance.SendAttackMessage(this.mAttackValue, woeObject.uID, this.mHero.uID);
		}
		
		// Whirlwind skill Music
		if (tempAttackTargetList.Count != 0)
		{
			// Plays the sound keyed by the hero's objectID once, however many targets were hit.
			CocMusicManager.instance.PlayFightHitSE(this.mHero.objectID);
		}
	}
}
