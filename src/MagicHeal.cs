/*
 * A healing spell: the AttackComponent gets a negative damage value, so each pulse heals
 * everything in the area, ground and air. The first pulse comes after one second. It also spawns
 * the heal effect into the base-class fields, which the base removes in OnDestroy. Later pulses
 * follow every mEffectInterval until mEffectTimes pulses are done.
 */
using UnityEngine;

public class MagicHeal : WOEMagic
{
	protected int mPerHeal;

	private int mEffectTimesCount;
	private float mWaitSecond;
	private float mWaitSecondCount;

	protected override void Awake ()
	{
		base.Awake ();
		mEffectTimesCount = 0;
		// Only the first pulse uses this 1-second wait.
		mWaitSecond = 1f;
		mWaitSecondCount = 0f;
		mAttackComponent = GetComponent<AttackComponent> ();
	}

	protected override void InitWithPredefinedData ()
	{
		base.InitWithPredefinedData ();
		Conf.MagHealConf cnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData (objectID) as Conf.MagHealConf;
		Conf.MagHealUpgradeConf upgradeCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetUpgradeData (objectID, (int )mLevel) as Conf.MagHealUpgradeConf;
		mPerHeal = (int)upgradeCnf.perHeal;
		mAttackComponent.targets = Targets.TARGETS_GroundAndAir;
		mAttackComponent.damageType = DamageType.DAMAGE_Area;
		mAttackComponent.range = 100;
		mAttackComponent.areaRange = mEffectRange;
		mAttackComponent.interval = 100;
		// A negative value heals. A perHeal of 30 becomes a damage of -30.
		mAttackComponent.damage = -mPerHeal;
		int maxLevel = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetMaxLevel (objectID);
		// The cap is the negative of the highest level's heal, read at index maxLevel-1.
		mAttackComponent.damageMax = -(int)cnf.upgradeData [maxLevel - 1].perHeal;
	}

	public override void Init (ObjectData data)
	{
		base.Init (data);
		mAttackComponent.Init (this, AttackComponent.AttackType.Fight);
	}

	protected void FixedUpdate ()
	{
		mWaitSecondCount += Time.deltaTime;
		if (mWaitSecondCount >= mWaitSecond) {
			mWaitSecondCount -= mWaitSecond;
			if (mEffectTimesCount == 0) {

				// After the first pulse, the interval switches to config. With an interval of 0.5
				// and 4 pulses, they land at 1, 1.5, 2 and 2.5 seconds.
				mWaitSecond = mEffectInterval;
				mHealEffect = EffectManager.instance.HealMagicEffect (transform.position);
				// Stored in base fields so ClearParticleEffects can pool or destroy the effect
				// when this object is destroyed.
				mHealEffectPS = mHealEffect.GetComponent<ParticleSystem> ();
			}
			healArmy (transform.position);
			mEffectTimesCount++;
			// Destroys itself right after pulse number mEffectTimes.
			if (mEffectTimesCount >= mEffectTimes) {
				SelfDestory ();
			}
		}
	}

	private void healArmy (Vector3 hitpos)
	{
		mAttackComponent.Damage (hitpos);
	}
}
