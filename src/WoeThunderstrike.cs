/*
 * Multi-hit skill on the hero's current target. A ProbTrigger roll, made only while the target is
 * alive, switches the state to Attacking. FixedUpdate then sends attackTimes hits spaced by the
 * config interval before returning to Idle. Losing the target resets the sequence.
 */
using UnityEngine;
using Conf;

public class WoeThunderstrike : WOESkill {

	public WOESkillID type = WOESkillID.Thunderstrike;
	private ThunderstrikeConf mSkCfg;
	private SkillUpgradeConf mUpCfg;
	protected ProbTrigger mProbTrigger;

	private SkillSK mState = SkillSK.Idle;
	private enum SkillSK
	{
		Idle,
		Attacking,
		Done,
	}

	private CryptoIntVar mAtkTimes = 0;
	private float mElapseTime = 0f;
	
	protected override void InitWithPredefinedData()
	{
		mSkCfg = HeroSkillConfManager.Instance.thump;
		int level = this.SkillLevel;
		level = Mathf.Clamp(level, 0, mSkCfg.upgradeData.Count -1);
		mUpCfg = mSkCfg.upgradeData[level];
	}
	
	public override void Init (Hero hero)
	{
		base.Init (hero);
		mProbTrigger = GetComponent<ProbTrigger>();
		mProbTrigger.probablility = mUpCfg.probability;
		// Leaves the state Idle with counters cleared until the first Trigger.
		StopAttack();
	}
	
	public override void TriggerCheck()
	{
		if (null == mHero.target || mHero.target.State == WOEStateID.STATE_Destroy)
			return;
		mProbTrigger.TriggerCheck();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		// The target is reread every step, so a changed target takes the remaining hits.
		WOEObject target = mHero.target;
		if (null == target)
		{
			StopAttack();
			return;
		}
		if (mState == SkillSK.Attacking)
		{
			mElapseTime += Time.deltaTime;
			if (mElapseTime < mSkCfg.interval)
				return;
			mElapseTime -= mSkCfg.interval;
			mAtkTimes = mAtkTimes + 1;
			// Integer division splits the damage: an attackValue of 100 over 3 hits gives 33 each,
			// 99 in total.
			int dmg = (int)mUpCfg.attackValue/(int)mSkCfg.attackTimes;
			MessageRouter.instance.SendAttackMessage(dmg, target.uID, mHero.uID);
			if (mAtkTimes >= mSkCfg.attackTimes)
				StopAttack();
		}
	}

	public override void Trigger ()
	{
		mAtkTimes = 0;
		mElapseTime = 0f;
		mState = SkillSK.Attacking;
	}

	private void StopAttack()
	{
		mAtkTimes = 0;
		mElapseTime = 0f;
		mState = SkillSK.Idle;
	}
}
