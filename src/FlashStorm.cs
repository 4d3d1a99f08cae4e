/*
 * Lightning skill: after a ProbTrigger roll, Trigger strikes the hero's target at once and queues
 * attackTimes - 1 extra hit points scattered around it. FixedUpdate then strikes those points one
 * per config interval. Each strike plays the effect, shakes the camera and damages everything
 * within attackRange using the base config's attackValue. If the hero has no target, the next
 * TriggerCheck calls Trigger directly without a new roll.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

[RequireComponent(typeof(ProbTrigger))]
public class FlashStorm : WOESkill {

	public WOESkillID type = WOESkillID.FlashStorm;
	protected ProbTrigger mProbTrigger;
	private bool mNextTrigger = false;

	private FlashStormConf mCnf;
	protected FlashStormUpgradeConf mSkillVals;
	private float mElapseTime = 0f;
	private List<Vector3> mHitPoses = null;
	
	protected override void InitWithPredefinedData()
	{
		mCnf = HeroSkillConfManager.Instance.GetData(type) as FlashStormConf;

		int level = SkillLevel;
		level = Mathf.Clamp(level, 0, mCnf.upgradeData.Count -1);
		mSkillVals = mCnf.upgradeData[level];

		this.mTriggerTime = mCnf.triggerTime;;
	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
		this.mProbTrigger = GetComponent<ProbTrigger>();
		this.mProbTrigger.probablility = mSkillVals.probability;
		this.mProbTrigger.uID = this.mHero.uID;
	}

	public override void TriggerCheck()
	{
		// Trigger sets this when no target exists; it is cleared before the retry, and Trigger
		// sets it again if there is still no target.
		if (mNextTrigger)
		{
			mNextTrigger = false;
			Trigger();
		}
		else
		{
			this.mProbTrigger.TriggerCheck();
		}
	}

	protected override void FixedUpdate()
	{
		if (null == mHitPoses)
			return;

		// The queue is nulled one step after its last point is used, so FixedUpdate goes back to
		// returning early.
		if (mHitPoses.Count <= 0)
		{
			mHitPoses = null;
			return;
		}

		mElapseTime += Time.deltaTime;
		if (mElapseTime < mCnf.interval)
			return;
		// Subtracting keeps the leftover time, so strikes stay spaced by the interval on average.
		mElapseTime -= mCnf.interval;
		Vector3 hitpos = mHitPoses[0];
		mHitPoses.RemoveAt(0);

		EffectManager.instance.LightingMagicEffect(hitpos);
		CocMusicManager.instance.PlayLightingAttack(false);
		CalculateDamage(hitpos);
		WOECamera.instance.Shake();
	}

	public override void Trigger ()
	{
		if (null != mHero.target)
		{
			FlashAttack(mHero.target.transform.position);
		}
		else
		{
			mNextTrigger = true;
		}
	}

	private void FlashAttack(Vector3 hitpos)
	{
		EffectManager.instance.LightingMagicEffect(hitpos);
		CalculateDamage(hitpos);
		WOECamera.instance.Shake();

		mHitPoses = new  List<Vector3>();
		for (int i = 0; i < mSkillVals.attackTimes -1; ++i)
		{
			Vector3 tempPos = hitpos;

			Vector3 tempOffset = Vector3.zero;
			int rndBase = 100;	
			int rndVal = RandomManager.instance.Get(mHero.uID).Rand(rndBase);
			// Shifts the roll down by half: a draw of 75 becomes 25, which gives an offset on this
			// axis of attackRange plus a quarter of (rndRadius - attackRange).
			rndVal -= rndBase/2;
			tempOffset.x = mCnf.attackRange + (mSkillVals.rndRadius - mCnf.attackRange) * rndVal/rndBase;
			rndVal = RandomManager.instance.Get(mHero.uID).Rand(rndBase);
			rndVal -= rndBase/2;
			tempOffset.z = mCnf.attackRange + (mSkillVals.rndRadius - mCnf.attackRange) * rndVal/rndBase;
			tempPos += tempOffset;
			mHitPoses.Add(tempPos);
		}
	}

	public void CalculateDamage(Vector3 pos)
	{
		List<WOEObject> tempAttackTargetList = new List<WOEObject>();
		tempAttackTargetList.AddRange(WOECamera.instance.activeSceneManager.GetAreaAttackTargetList(pos, mCnf.attackRange));
		int tempAttackValue = (int)mCnf.attackValue;
		
		foreach (WOEObject woeObject in tempAttackTargetList)
		{
			MessageRouter.instance.SendAttackMessage(tempAttackValue, woeObject.uID, mHero.uID);
		}
	}
}
