/*
 * A ground-only area spell that strikes the same point in repeated pulses and then removes itself.
 * Init takes this cast's index from a shared counter and hands off to the base, which runs
 * InitWithPredefinedData. That step sets up the AttackComponent and installs
 * CalculateEarthquakeDamage as its damage delegate. FixedUpdate then adds up frame time, plays a
 * warning sound once after one second, and strikes every two seconds until mEffectTimes pulses are
 * done. Walls take flat inner or outer damage. Other targets take a configured factor of their
 * current HP, scaled down by how many earthquakes were cast earlier.
 */
using UnityEngine;

public class MagicEarthquake : WOEMagic
{
	/// <summary>
	/// Shared by every instance and cleared by ResetData. Each Init copies the current value and
	/// then increments it, so the first cast after a reset sees 0.
	/// </summary>
	private static int UsedCount = 0;

	public static void ResetData ()
	{
		UsedCount = 0;
	}

	protected float mInnerRange;
	protected float mOuterRange;
	protected int mPerDamage;
	protected Transform attackRanageBG;
	private Vector3 mHitPos = Vector3.zero;

	private int mEffectTimesCount;
	private float mWaitSecond;
	private float mWaitSecondCount;

	private int mUsedCount;

	private bool mHasPlayedLightingPreSE;

	protected override void Awake ()
	{
		base.Awake ();
		// Optional child. If it is missing, the range indicator is not scaled.
		attackRanageBG = transform.FindChild ("AttackRangeRoot");
		mEffectTimesCount = 0;
		// The first pulse comes after 2 seconds. Nothing here changes the wait, so every later
		// pulse is also 2 seconds apart.
		mWaitSecond = 2f;
		mWaitSecondCount = 0f;
		mHasPlayedLightingPreSE = false;
		mAttackComponent = GetComponent<AttackComponent> ();

	}

	protected override void InitWithPredefinedData ()
	{
		base.InitWithPredefinedData ();
		Conf.MagEarthquakeConf cnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData (objectID) as Conf.MagEarthquakeConf;
		mInnerRange = (float)cnf.innerCycle;
		mOuterRange = (float)cnf.outerCycle;
		Conf.MagEarthquakeUpgradeConf upgradeCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetUpgradeData (objectID, (int )mLevel) as Conf.MagEarthquakeUpgradeConf;
		float damage = upgradeCnf.innerDamage;
		mPerDamage = (int)damage;
		mAttackComponent.targets = Targets.TARGETS_Ground;
		mAttackComponent.damageType = DamageType.DAMAGE_Area;
		mAttackComponent.range = cnf.effectRange;
		mAttackComponent.areaRange = cnf.outerCycle;

		mAttackComponent.interval = cnf.effectInterval;

		mAttackComponent.damage = mPerDamage;
		int maxLevel = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetMaxLevel (objectID);
		// upgradeData is zero-based, so the highest level N sits at index N-1. damageMax uses that
		// level's inner wall damage.
		damage = cnf.upgradeData [maxLevel - 1].innerWallDamage;
		mAttackComponent.damageMax = (int)damage;
		mAttackComponent.shakeCamera = true;
		mAttackComponent.immunityID = cnf.immunityID;
		if (attackRanageBG != null) {
			// The indicator is scaled to the diameter. An outer radius of 3 gives a scale of 6 on
			// x and z.
			float scale = mOuterRange * 2;
			attackRanageBG.localScale = new Vector3 (scale, 1, scale);
		}
		// Replaces the component's usual flat damage with the per-target formula below.
		mAttackComponent.dlgCalculateDamage = CalculateEarthquakeDamage;
	}

	public override void Init (ObjectData data)
	{
		// The value is copied before the increment, so CalculateEarthquakeDamage later reduces
		// damage by the number of earlier casts.
		mUsedCount = UsedCount;
		UsedCount++;
		base.Init (data);
		// Runs after base.Init, which has already filled in the component's targets, ranges and
		// damage through InitWithPredefinedData.
		mAttackComponent.Init (this, AttackComponent.AttackType.Fight);
		MapPos mapPos = WOEUtility.OneDimenToTwoDimen (data.leftTopPos, ObjectType.OT_Avatar);
		// Uses the same conversion the base uses for transform.position, and keeps the result as
		// the fixed strike point.
		mHitPos = WOEUtility.MapPosToWorldPos (mapPos, ObjectType.OT_Avatar);

	}

	protected void FixedUpdate ()
	{

		mWaitSecondCount += Time.deltaTime;

		// The warning sound fires once, at one second, which is one second before the first pulse.
		if (!mHasPlayedLightingPreSE && mWaitSecondCount >= 1f) {
			mHasPlayedLightingPreSE = true;
			CocMusicManager.instance.PlayLightingPreSE ();
		}

		if (mWaitSecondCount >= mWaitSecond) {
			// Subtracts instead of resetting, so any overshoot carries forward. For example, 2.02
			// seconds becomes 0.02 and the next pulse is not delayed.
			mWaitSecondCount -= mWaitSecond;
			EarthquakeAttack (mHitPos);
			mEffectTimesCount++;
			// With mEffectTimes of 3, the spell is destroyed right after the third pulse, about 6
			// seconds in.
			if (mEffectTimesCount >= mEffectTimes) {
				// Drops the delegate so the component no longer points to this object's method
				// once the object is destroyed.
				mAttackComponent.dlgCalculateDamage = null;
				SelfDestory ();
			}
		}
	}

	private void EarthquakeAttack (Vector3 hitpos)
	{
		mAttackComponent.Damage (hitpos);
		WOECamera.instance.Shake (9);
		EffectManager.instance.MagicEffect (hitpos, (WOEObjectID)mMagicData.objectID);
		bool isLastTime = false;
		// The counter has not been incremented yet when this runs, so adding 1 checks whether this
		// pulse is the final one.
		if (mEffectTimesCount + 1 >= mEffectTimes) {
			isLastTime = true;
		}
		CocMusicManager.instance.PlayLightingAttack (isLastTime);
	}

	private int CalculateEarthquakeDamage (Vector3 pos, WOEObject tgt)
	{
		float damage = 0;
		int targetHp = tgt.curHP;
		Conf.MagEarthquakeConf earthquakeCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData (objectID) as Conf.MagEarthquakeConf;
		Conf.MagEarthquakeUpgradeConf upgradeCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetUpgradeData (objectID, level) as Conf.MagEarthquakeUpgradeConf;
		// The factor comes from this instance's cast index, so repeated casts in one session can
		// deal less.
		float damgRdByTm = earthquakeCnf.DamageReduceByTime (mUsedCount);

		// Targets within innerCycle of the strike point count as inner. Anything else the
		// component reaches, out to areaRange (the outer cycle), gets the outer values.
		bool isInner = WOEUtility.InAttackRange(pos,tgt.transform.position,earthquakeCnf.innerCycle);
		if (tgt is Wall) {
			if(isInner){
				damage = upgradeCnf.innerWallDamage;
			}else{
				damage = upgradeCnf.outerWallDamage;
			}
		} else {
			if(isInner){
				damage = upgradeCnf.innerDamage;
			}else{
				damage = upgradeCnf.outerDamage;
			}
			// For example, an inner factor of 0.25, 800 current HP and a time factor of 0.5 give
			// 0.25 × 800 × 0.5 = 100.
			damage *= targetHp;
			damage *= damgRdByTm;
		}

		// The cast truncates toward zero, so a result of 99.9 deals 99.
		return (int)damage;
	}
}
