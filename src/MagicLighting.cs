/*
 * An area spell that strikes several points offset from its center, one strike per pulse, using a
 * pattern chosen by how many casts came before. Init takes a 1-based cast number before the base
 * runs InitWithPredefinedData, which uses that number to pick one of the configured LightingPoses.
 * FixedUpdate plays a warning sound at one second. It strikes first at two seconds and then every
 * mEffectInterval, damaging the area around each offset point, until mEffectTimes strikes are
 * done.
 */
using UnityEngine;

public class MagicLighting : WOEMagic
{
	private static int UsedCount = 0;

	public static void ResetData ()
	{
		UsedCount = 0;
	}

	protected float mEffectRandomRange;
	protected int mPerDamage;
	protected Conf.LightingPos mLightingPos;
	protected Transform attackRanageBG;

	private int mEffectTimesCount;
	private float mWaitSecond;
	private float mWaitSecondCount;

	private int mUsedCount;

	private bool mHasPlayedLightingPreSE;

	protected override void Awake ()
	{
		base.Awake ();
		attackRanageBG = transform.FindChild ("AttackRangeRoot");
		mEffectTimesCount = 0;
		mWaitSecond = 2f;
		mWaitSecondCount = 0f;
		mHasPlayedLightingPreSE = false;
		mAttackComponent = GetComponent<AttackComponent> ();
	}

	protected override void InitWithPredefinedData ()
	{
		base.InitWithPredefinedData ();
		Conf.MagLightingConf cnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData (objectID) as Conf.MagLightingConf;
		mEffectRandomRange = cnf.effectRandomRange;
		// Maps the 1-based cast number onto 1..Count. With 3 patterns, casts 1, 2, 3 and 4 map to
		// 1, 2, 3 and 3 % 3 = 0, which becomes 3 again.
		mUsedCount = mUsedCount % cnf.LightingPoses.Count;
		if (mUsedCount == 0) {
			mUsedCount = cnf.LightingPoses.Count;
		}
		// The pattern is read at a zero-based index, so the mapped values 1..Count cover every
		// pattern.
		mLightingPos = cnf.LightingPoses [mUsedCount - 1];
		Conf.MagLightingUpgradeConf upgradeCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetUpgradeData (objectID, (int )mLevel) as Conf.MagLightingUpgradeConf;
		mPerDamage = (int)upgradeCnf.perDamage;
		mAttackComponent.targets = Targets.TARGETS_GroundAndAir;
		mAttackComponent.damageType = DamageType.DAMAGE_Area;
		mAttackComponent.range = 100;
		mAttackComponent.areaRange = mEffectRange;
		mAttackComponent.interval = 100;
		mAttackComponent.damage = mPerDamage;
		int maxLevel = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetMaxLevel (objectID);
		mAttackComponent.damageMax = cnf.upgradeData [maxLevel - 1].perDamage;
		mAttackComponent.shakeCamera = true;
		if (attackRanageBG != null) {
			// The indicator shows the spread of the strikes, not the size of a single strike.
			float scale = mEffectRandomRange * 2;
			attackRanageBG.localScale = new Vector3 (scale, 1, scale);
		}
	}

	public override void Init (ObjectData data)
	{
		// Must run before base.Init, because InitWithPredefinedData (called from there) picks the
		// pattern from this value. The first cast after ResetData gets 1.
		mUsedCount = (++UsedCount);
		base.Init (data);
		mAttackComponent.Init (this, AttackComponent.AttackType.Fight);
	}

	protected void FixedUpdate ()
	{
		mWaitSecondCount += Time.deltaTime;

		if (!mHasPlayedLightingPreSE && mWaitSecondCount >= 1f) {
			mHasPlayedLightingPreSE = true;
			CocMusicManager.instance.PlayLightingPreSE ();
		}

		if (mWaitSecondCount >= mWaitSecond) {
			mWaitSecondCount -= mWaitSecond;
			float x = 0;
			float z = 0;
			// Both branches read offsets at mEffectTimesCount, which is 0 on the first pulse. The
			// pattern needs at least mEffectTimes entries. The first branch also switches the wait
			// to the configured interval.
			if (mEffectTimesCount == 0) {
				mWaitSecond = mEffectInterval;
				x = mLightingPos.offPositions [0].offX;
				z = mLightingPos.offPositions [0].offY;
			} else {
				x = mLightingPos.offPositions [mEffectTimesCount].offX;
				z = mLightingPos.offPositions [mEffectTimesCount].offY;

			}
			// The offset's Y value moves the point along world z, so strikes spread across the
			// ground plane at the spell's height.
			lightingAttack (new Vector3 (transform.position.x + x, transform.position.y, transform.position.z + z));
			mEffectTimesCount++;
			if (mEffectTimesCount >= mEffectTimes) {
				SelfDestory ();
			}
		}
	}

	private void lightingAttack (Vector3 hitpos)
	{
		mAttackComponent.Damage (hitpos);
		WOECamera.instance.Shake ();
		EffectManager.instance.LightingMagicEffect (hitpos);
		bool isLastTime = false;
		if (mEffectTimesCount + 1 >= mEffectTimes) {
			isLastTime = true;
		}
		CocMusicManager.instance.PlayLightingAttack (isLastTime);
	}
}
