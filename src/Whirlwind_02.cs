/*
 * Same timed area attack as Whirlwind_01, but configured from the Whirlwind_02 table. Trigger
 * starts the phase and SkillStart's effect. FixedUpdate strikes all targets within attackRange
 * each interval until duration has passed since the Time.time recorded at trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class Whirlwind_02 : WOESkill
{
	public WOESkillID type = WOESkillID.Whirlwind_02;	
	protected bool friend = false;
	protected WhirlwindUpgradeConf mSkillVals;
    private float mStartSkillTime;
    private float mElapseTime = 0f;
    private bool mInSkilling = false;

	protected override void InitWithPredefinedData()
	{
        Whirlwind_02Conf whirlwindConf = HeroSkillConfManager.Instance.GetData(type) as Whirlwind_02Conf;

        int level = SkillLevel;
        level = Mathf.Clamp(level, 0, whirlwindConf.upgradeData.Count -1);
        mSkillVals = whirlwindConf.upgradeData[level];

	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
		friend = hero.friend;
	}
	
	public override void TriggerCheck()
	{
        // Truncates the configured chance before the base roll, so 25.7 becomes 25.
        int probability = (int)(float)mSkillVals.probability;
        RunTriggerCheck(probability);
	}
	
	public override void Trigger()
	{
        mInSkilling = true;
        mStartSkillTime = Time.time;
        SkillStart();
	}

	protected override void FixedUpdate()
	{
        if (!mInSkilling)
            return;

        mElapseTime += Time.fixedDeltaTime;
        if (mElapseTime < mSkillVals.interval)
            return;
        // Wall time from Time.time is checked against duration, while ticks use summed fixed
        // steps; the final tick that reaches duration still deals damage before the phase closes.
        float temp = Time.time - mStartSkillTime;
        if (temp >= mSkillVals.duration)
        {
            mInSkilling = false;
        }
        mElapseTime = 0f;

        List<WOEObject> tempAttackTargetList = WOECamera.instance.activeSceneManager.GetAreaAttackTargetList(mHero, this.transform.position, mSkillVals.attackRange);
        foreach (WOEObject woeObject in tempAttackTargetList)
        {
            MessageRouter.instance.SendAttackMessage((int)mSkillVals.attackValue, woeObject.uID, mHero.uID);
        }
	}
}
