/*
 * Summon skill driven by a small state machine. CallRandomArmy starts the effect and moves to
 * Skill, and the next physics step moves to Summon. After two seconds of fixed steps, one army row
 * is picked by weighted random choice and summoned at the skill's position. hasCalled limits this
 * to once per Init.
 */
using UnityEngine;

using Conf;

public class Summon_01 : WOESkill
{

	public WOESkillID type = WOESkillID.Summon_01;
	private const float MaxDelaySummonTime = 2f;
	
	protected SkillValConf mSummon_01Vars;
	protected bool hasCalled = false;
	protected bool friend = false;

	private float mDelayCallArmyTime = 0f;
	private SummonSk mState = SummonSk.None;
	private enum SummonSk{
		None,
		Skill,
		Summon,
		Done,
	}


	protected override void InitWithPredefinedData()
	{
		Summon_01Conf summon_01Conf = HeroSkillConfManager.Instance.GetData(type) as Summon_01Conf;
		int level = this.SkillLevel;
		level = Mathf.Clamp(level, 0, summon_01Conf.upgradeData.Count -1);
		// Rows come from the skill value table for the clamped level; their probability fields act
		// as weights in RealGenarateArmy.
		mSummon_01Vars = HeroSkillConfManager.Instance.GetSkillValConf(level, type);
	}
	
	public override void Init (Hero hero)
	{
		base.Init (hero);
		this.friend = hero.friend;
		this.hasCalled = false;
	}
	
	public override void Trigger ()
	{

	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		switch (mState) {
			case SummonSk.Skill:{
				mState = SummonSk.Summon;
			}break;
			case SummonSk.Summon:{
				mDelayCallArmyTime += Time.fixedDeltaTime;
				if (mDelayCallArmyTime >= MaxDelaySummonTime)
				{
					mDelayCallArmyTime = 0f;
					RealGenarateArmy();
					mState = SummonSk.Done;
				}
			}break;
			default:
				break;
		}
	}

	public void CallRandomArmy()
	{
		if (this.hasCalled)
		{
			return;
		}
		
		this.hasCalled = true;
		this.mDelayCallArmyTime = 0f;
        SkillStart();
		mState = SummonSk.Skill;
	}

	private void RealGenarateArmy()
	{
		int tempValue = 0;
		
		foreach (SkillValUpgradeConf subData in this.mSummon_01Vars.upgradeData)
		{
			tempValue += (int)subData.probability;
		}
		
		// Scales the roll by the weight total over 100, then picks the first row whose running sum
		// reaches it. With weights 30 and 70 and a roll of 45, 30 falls short and 100 selects the
		// second row.
		int rand = RandomManager.instance.Get(0).Rand() * tempValue / 100;
		int tempCompareValue = 0;
		
		foreach (SkillValUpgradeConf subData in this.mSummon_01Vars.upgradeData)
		{
			tempCompareValue += (int)subData.probability;
			if (tempCompareValue >= rand)
			{
				this.genarateArmy(subData);
				break;
			}
		}
	}

	private void genarateArmy(SkillValUpgradeConf subData)
	{
		Vector3 tempPos = this.transform.position;
		WOECamera.instance.activeSceneManager.OnSupportCall(subData.objectID, (int)subData.army_level, (int)subData.count, tempPos, friend);
	}

}
