/*
 * An area spell that deals no damage and instead freezes whatever it catches for a set time, then
 * undoes every change and removes itself. Init places the strike point and moves the state machine
 * from None to Falling. FixedUpdate waits effectInterval, plays a sound and freezes the targets,
 * then stays in Blast for lastSeconds. It then restores the targets and destroys itself. Each
 * frozen target gets a FrozeAtkCnf record holding exactly what was changed, so StopFrozeEffects
 * can put it back.
 */
using UnityEngine;
using System.Collections.Generic;


public class MagicFroze : WOEMagic
{
	/// <summary>
	/// Loaded from gameplay config by the first Awake, then shared by all instances.
	/// </summary>
	static FrozeSettings sFrozeSetting;

	private static int UsedCount = 0;

	public static void ResetData ()
	{
		UsedCount = 0;
	
	}

	public class FrozeSettings
	{
		/// <summary>
		/// When greater than 0, frozen units also stop moving. Otherwise only their attack
		/// components are frozen.
		/// </summary>
		public int IsArmyFroze;
	}

	/// <summary>
	/// One record per frozen target. A field stays null or 0 when that part of the target was not
	/// changed.
	/// </summary>
	private class FrozeAtkCnf
	{
		public List<AttackComponent> atks;
		public WOEAvatar avatar;
		public Defence bldDf;
		/// <summary>
		/// The unit's speed before freezing, written back when the freeze ends.
		/// </summary>
		public float moveSpeed;
		public float interval;
	}

	private List<FrozeAtkCnf> mAtkTargets;

	/// <summary>
	/// Moves in one direction only: None until Init, then Falling, Blast and Done.
	/// </summary>
	private enum FrozeSk
	{
		None,
		Falling,
		Blast,
		Done,
	}

	private FrozeSk mState = FrozeSk.None;
	private float mLastSeconds = 0f;
	private Conf.MagFrozeConf mFrozeCnf;
	private Conf.MagFrozeUpgradeConf mFrozeUpCnf;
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

	/// <summary>
	/// Time spent in Blast, compared against mLastSeconds.
	/// </summary>
	private float mStartHitTime = 0f;

	private GameObject mGoCfx = null;

	//材质
	public List<Material> materials;

	protected override void Awake ()
	{
		base.Awake ();
		attackRanageBG = transform.FindChild ("AttackRangeRoot");
		mEffectTimesCount = 0;
		mWaitSecond = 2f;
		mWaitSecondCount = 0f;
		mHasPlayedLightingPreSE = false;
		mAttackComponent = GetComponent<AttackComponent> ();
		if (sFrozeSetting == null) {
			sFrozeSetting = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<FrozeSettings> ();
		}
	}

	protected override void InitWithPredefinedData ()
	{
		base.InitWithPredefinedData ();
		mFrozeCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData (objectID) as Conf.MagFrozeConf;
		mFrozeUpCnf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetUpgradeData (objectID, (int )mLevel) as Conf.MagFrozeUpgradeConf;

		// Damage is zero because this spell only freezes.
		mPerDamage = 0;

		mAttackComponent.targets = Targets.TARGETS_Ground;
		mAttackComponent.damageType = DamageType.DAMAGE_Area;
		mAttackComponent.range = mFrozeCnf.effectRange;
		mAttackComponent.interval = mFrozeCnf.effectInterval;
		mAttackComponent.damage = mPerDamage;
		// The base effect range sets both the area size and the indicator radius.
		mAttackComponent.areaRange = mEffectRange;
		// How long targets stay frozen at this level.
		mLastSeconds = mFrozeUpCnf.lastSeconds;
		int maxLevel = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetMaxLevel (objectID);
		mAttackComponent.damageMax = 0;
		mOuterRange = mEffectRange;
		if (attackRanageBG != null) {
			float scale = mOuterRange * 2;
			attackRanageBG.localScale = new Vector3 (scale, 1, scale);
		}
	}

	public override void Init (ObjectData data)
	{
		mUsedCount = UsedCount;
		UsedCount++;
		base.Init (data);
		mAttackComponent.Init (this, AttackComponent.AttackType.Fight);
		MapPos mapPos = WOEUtility.OneDimenToTwoDimen (data.leftTopPos, ObjectType.OT_Avatar);
		mHitPos = WOEUtility.MapPosToWorldPos (mapPos, ObjectType.OT_Avatar);

		// Until this runs, the state is None and FixedUpdate does nothing.
		mState = FrozeSk.Falling;
	}

	protected void FixedUpdate ()
	{
		switch (mState) {
		default:
		case FrozeSk.None:
			break;
		case FrozeSk.Falling:
			{
				mWaitSecondCount += Time.deltaTime;
				// The strike happens after effectInterval, not a fixed delay. The flag makes this
				// branch run only once.
				if (!mHasPlayedLightingPreSE && mWaitSecondCount >= mFrozeCnf.effectInterval) {
					mHasPlayedLightingPreSE = true;
					CocMusicManager.instance.PlayLightingPreSE ();
					// Targets are collected once, at the strike. Anything entering the area later
					// is not frozen.
					CalculateFrozeTagets (mHitPos);
					mStartHitTime = 0f;
					mState = FrozeSk.Blast;
				}
			}
			break;
		case FrozeSk.Blast:
			{
				mStartHitTime += Time.deltaTime;
				// The test is strictly greater, so the freeze lasts just over lastSeconds.
				if (mStartHitTime > mLastSeconds) {
					mStartHitTime = 0f;
					mState = FrozeSk.Done;
					// Restore comes before self-destruction because nothing else here unfreezes
					// the targets.
					StopFrozeEffects ();
					SelfDestory ();
				}

			}
			break;
		case FrozeSk.Done:
			break;
		}
	}

	private void FrozeAttack (Vector3 hitpos)
	{
		mAttackComponent.Damage (hitpos);
		EffectManager.instance.MagicEffect (hitpos, (WOEObjectID)mMagicData.objectID);
		bool isLastTime = false;
		if (mEffectTimesCount + 1 >= mEffectTimes) {
			isLastTime = true;
		}
		CocMusicManager.instance.PlayLightingAttack (isLastTime);
	}

	private void StopFrozeEffects ()
	{
		// Only reached from Blast, which always comes after CalculateFrozeTagets has built the
		// list.
		for (int i = 0; i < mAtkTargets.Count; ++i) {
			FrozeAtkCnf atkCnf = mAtkTargets [i];
			if (null != atkCnf.avatar) {
				atkCnf.avatar.MoveSpeed = atkCnf.moveSpeed;
				// Puts back the saved speed and returns the unit to seeking.
				atkCnf.avatar.StateSeek ();
			}
			if (atkCnf.atks != null) {
				foreach (AttackComponent atkCom in atkCnf.atks) {
					atkCom.StopFroze ();
				}
			}
			if (null != atkCnf.bldDf) {
				atkCnf.bldDf.StopFrozeAnim ();
				Defence dfEtn = atkCnf.bldDf;
				if (null != dfEtn) {
					// Recomputed after the attack components leave the froze state, mirroring the
					// call made when freezing.
					dfEtn.CalculateAttackCoolDownTime ();
				}
			}
		}
		mAtkTargets.Clear ();
		Object.Destroy (mGoCfx);
		mGoCfx = null;
	}

	private void CalculateFrozeTagets (Vector3 hitPos)
	{
		List<WOEObject> atkTargets = attackComponent.GetAttackTargets (hitPos);
		mAtkTargets = new List<FrozeAtkCnf> ();

		foreach (WOEObject wobj in atkTargets) {
			AttackComponent[] atks = wobj.GetComponents<AttackComponent> ();
			// Objects with no AttackComponent are skipped entirely, so such units are neither
			// slowed nor recorded.
			if (atks == null || atks.Length <= 0) {
				continue;
			}
			FrozeAtkCnf cnf = new FrozeAtkCnf ();
			cnf.atks = new List<AttackComponent> ();
			cnf.atks.AddRange (atks);
			WOEAvatar avat = wobj as WOEAvatar;
			int isSpdFroze = sFrozeSetting.IsArmyFroze;
			// Movement is frozen only for avatars, and only when the shared setting allows it. The
			// original speed is saved first.
			if (isSpdFroze > 0 && null != avat) {
				cnf.avatar = avat;
				cnf.moveSpeed = avat.MoveSpeed;
				avat.MoveSpeed = 0;
				avat.StateFroze ();
			}

			foreach (AttackComponent atk in cnf.atks) {
				// Every attack component on the target enters the froze state with this level's
				// speedPlus value.
				atk.StartFroze (mFrozeUpCnf.speedPlus);
			}

			Defence def = wobj as Defence;
			if (null != def) {
				cnf.bldDf = def;
				cnf.bldDf.SetFrozeAnim ();
				// Called after SetFrozeAnim and StartFroze so the cooldown is worked out under the
				// frozen state.
				def.CalculateAttackCoolDownTime ();
			}
			mAtkTargets.Add (cnf);
		}

		mStartHitTime = 0f;
		// The effect object is kept so StopFrozeEffects can destroy it.
		mGoCfx = EffectManager.instance.MagicEffect (hitPos, (WOEObjectID)mMagicData.objectID,materials);
	}
}
