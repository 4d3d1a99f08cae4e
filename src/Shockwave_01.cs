/*
 * Skill that fires a ShockwaveBall from its position along the hero's facing. Unlike Aurora, it
 * rolls through the base RunTriggerCheck instead of a ProbTrigger component, and that check only
 * confirms the trigger on the hero. Stats are read from the Shockwave_01 config at the clamped
 * level during base Init.
 */
using UnityEngine;
using Conf;

public class Shockwave_01 : WOESkill {

	public WOESkillID type = WOESkillID.Shockwave_01;
	public ShockwaveBall ballPrefab;

	[SerializeField]
	protected int mAttackValue;

	[SerializeField]
	protected float mAttackRange;

	[SerializeField]
	protected float mProbability;

	[SerializeField]
	protected float mSpeed;

	protected Vector3 mDir;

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

	public float speed
	{
		get{return this.mSpeed;}
	}

	public Vector3 dir
	{
		get{return this.mDir;}
	}

	protected override void InitWithPredefinedData()
	{
		Shockwave_01Conf shockwave_01Conf = HeroSkillConfManager.Instance.GetData(type) as Shockwave_01Conf;
		this.mTriggerTime = (float)shockwave_01Conf.triggerTime;
		this.mSpeed = (float)shockwave_01Conf.speed;

		int level = this.SkillLevel;
		level = Mathf.Clamp(level, 0, shockwave_01Conf.upgradeData.Count -1);
		SkillUpgradeConf upgradeConf = shockwave_01Conf.upgradeData[level];

		this.mAttackValue = (int)upgradeConf.attackValue;
		this.mAttackRange = (float)upgradeConf.attackRange;
		this.mProbability = (float)upgradeConf.probability;
	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
	}

	public override void TriggerCheck()
	{
		// Truncates the configured probability, so 12.9 is compared as 12 against the roll.
		int probability = (int)mProbability;
		RunTriggerCheck(probability);
	}

	public override void Trigger ()
	{
		// The direction is captured at firing time and copied by the ball during Init, so the hero
		// turning later does not steer the ball.
		this.mDir = this.mHero.forward;
		ShockwaveBall ball = GameObject.Instantiate(this.ballPrefab, this.transform.position, Quaternion.identity) as ShockwaveBall;
		ball.Init(this.mHero, this);
	}
}
