/*
 * Skill that fires an AuroraBall from its own position along the hero's facing once its
 * ProbTrigger roll succeeds. Its stats come from the aurora config at the clamped skill level
 * during base Init. The ball copies those stats through the public getters, so Init must finish
 * before Trigger runs.
 */
using UnityEngine;
using Conf;

[RequireComponent(typeof(ProbTrigger))]
public class Aurora : WOESkill
{

	public AuroraBall ballPrefab;

	[SerializeField]
	protected int mAttackValue;

	[SerializeField]
	protected float mAttackRange;

	[SerializeField]
	protected float mProbability;

	[SerializeField]
	protected float mSpeed;

	protected Vector3 mDir;
	
	protected ProbTrigger mProbTrigger;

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
		AuroraConf conf = HeroSkillConfManager.Instance.aurora;
		this.mTriggerTime = conf.triggerTime;
		this.mSpeed = conf.speed;

		int level = this.SkillLevel;
		// Clamps the level into the table, so a level of 5 with three entries reads entry 2 and a
		// negative level reads entry 0.
		level = Mathf.Clamp(level, 0, conf.upgradeData.Count -1);
		SkillUpgradeConf upgradeConf = conf.upgradeData[level];

		this.mAttackValue = (int)upgradeConf.attackValue;
		this.mAttackRange = upgradeConf.attackRange;
		this.mProbability = upgradeConf.probability;
	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
		this.mProbTrigger = GetComponent<ProbTrigger>();
		// mProbability is only filled by InitWithPredefinedData inside base.Init, so this copy
		// must come after that call.
		this.mProbTrigger.probablility = this.mProbability;
		this.mProbTrigger.uID = this.mHero.uID;
	}

	public override void TriggerCheck()
	{
		this.mProbTrigger.TriggerCheck();
	}

	public override void Trigger ()
	{
		this.mDir = this.mHero.forward;
		AuroraBall ball = GameObject.Instantiate(this.ballPrefab, this.transform.position, Quaternion.identity) as AuroraBall;
		ball.Init(this.mHero, this);
	}
}
