/*
 * Handles one owner unit's attacks. Init binds the owner, the attack type and the launch point; it
 * must run first because every attack path reads mOwner. Attack and AttackTarget then either deal
 * melee damage at once through Damage or spawn a projectile and hand it the owner. Damage collects
 * area victims around a position plus the owner's current target, lets a multi-attack HellTower
 * swap in its own targets, scales the base value for each target and sends one attack message per
 * target. The freeze region changes mAttackInterval and blocks attacks while the owner is fully
 * frozen.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackComponent : MonoBehaviour
{
    public class HellTowerMultiConf
    {
        public int FixedHellTowerMultiAttack;
    }

    public enum AttackType
    {
        Fight = 0,
        Shoot = 1
    }
    /// <summary>
    /// When set, the value this returns replaces the damage that Damage has computed for each
    /// target, so the favorite, Flamen and HellTower scaling is discarded for that target.
    /// </summary>
    public delegate int CustomCalculateDamage(Vector3 pos, WOEObject tgt);

    [SerializeField]
    protected FavoriteTarget mFavoriteTarget;

    [SerializeField]
    protected Targets mTargets;

    [SerializeField]
    protected DamageType mDamageType;

    [SerializeField]
    protected float mAttackRange = 0.0f;

    [SerializeField]
    protected float mForbidRange = 0;

    [SerializeField]
    protected float mAreaAttackRange = 0.0f;

    [SerializeField]
    protected float mAttackInterval = 0;

    [SerializeField]
    protected CryptoIntVar mAttackValue = 0;

    [SerializeField]
    protected CryptoIntVar mAttackValueMax = 0;

    /// <summary>
    /// Multiplies base damage against favorite target types. For example, 1 leaves favorite hits
    /// unchanged and 0 makes them deal nothing.
    /// </summary>
    [SerializeField]
    protected int mAdditionalEffect = 0;

    [SerializeField]
    protected bool mShakeCamera = false;

    [SerializeField]
    protected CryptoIntVar mAntiArmor = 0;

    /// <summary>
    /// Damage skips any target whose objectID is in this list. It calls Contains on the list, so
    /// the list must exist, even if empty, before any damage is dealt.
    /// </summary>
    [SerializeField]
    protected List<WOEObjectID> mImmunityID = null;
    protected List<WOEObjectID> mAvoidObjects;

    private WOEObject mOwner;
    private AttackType mAttackType;
    private Transform mAttackTrans;
    /// <summary>
    /// Holds the most recently spawned projectile. Stop removes it, and Hit forgets it.
    /// </summary>
    private GameObject mArrow = null;
    /// <summary>
    /// Keeps the unslowed attack interval while a slow is active; a negative value means nothing is
    /// cached. Because of this, repeated StartFroze calls scale from the original interval instead
    /// of compounding.
    /// </summary>
    private float mCachedInterval = -1f;

    public CustomCalculateDamage dlgCalculateDamage;
    private FrozeSk mFrozeSk = FrozeSk.None;
    public enum FrozeSk
    {
        None = 0,
        Froze = 1,
        ReduceSpeed = 2,
    }
    /// <summary>
    /// Holds a hero-only projectile prefab set by Init. When it is present, Attack instantiates it
    /// instead of a pooled arrow, and Stop destroys the projectile instead of unspawning it.
    /// </summary>
    private GameObject mGoAtkCfx = null;

    public FavoriteTarget favoriteTarget
    {
        get { return mFavoriteTarget; }
        set { mFavoriteTarget = value; }
    }
    
    public List<WOEObjectID> AvoidObjects
    {
        get { return mAvoidObjects; }
        set { mAvoidObjects = value; }
    }

    public DamageType damageType
    {
        get { return mDamageType; }
        set { mDamageType = value; }
    }

    public Targets targets
    {
        get { return mTargets; }
        set { mTargets = value; }
    }

    public float range
    {
        get { return mAttackRange; }
        set { mAttackRange = value; }
    }

    public float forbidRange
    {
        get { return mForbidRange; }
        set { mForbidRange = value; }
    }

    public float areaRange
    {
        get { return mAreaAttackRange; }
        set { mAreaAttackRange = value; }
    }

    public float interval
    {
        get { return mAttackInterval; }
        set { mAttackInterval = value; }
    }

    public CryptoIntVar damage
    {
        get { return mAttackValue; }
        set { mAttackValue = value; }
    }

    public CryptoIntVar damageMax
    {
        get { return mAttackValueMax; }
        set { mAttackValueMax = value; }
    }

    public int additionalEffect
    {
        get { return mAdditionalEffect; }
        set { mAdditionalEffect = value; }
    }

    public bool shakeCamera
    {
        get { return mShakeCamera; }
        set { mShakeCamera = value; }
    }

    public CryptoIntVar antiArmor
    {
        get { return mAntiArmor; }
        set { mAntiArmor = value; }
    }
    
    public int damagePerSec
    {
        // The division happens in float and is then truncated; for example, damage 30 with
        // interval 1.5 gives 20.
        get { return (int)((int)mAttackValue / mAttackInterval); }
    }

    public int damagePerSecMax
    {
        get { return (int)((int)mAttackValueMax / mAttackInterval); }
    }

    public List<WOEObjectID> immunityID
    {
        get { return mImmunityID; }
        set { mImmunityID = value; }
    }

    public void Init(WOEObject owner, AttackType type, Transform attackTrans = null)
    {
        mOwner = owner;
        mAttackType = type;
        mAttackTrans = attackTrans;
        // Only Hero owners supply a custom projectile prefab, so other owners keep mGoAtkCfx null
        // and always use pooled arrows.
        if (mOwner is Hero)
        {
            var hero = mOwner as Hero;
            mGoAtkCfx = hero.GoCfxAtk;
        }
    }

    public void Attack()
    {
        // A full freeze cancels the attack; a slow only lengthens the interval and still lets the
        // attack run.
        if (IsPerfectFroze) return;
        switch (mAttackType)
        {
            case AttackType.Fight:
                Damage(transform.position);
                if (mShakeCamera) WOECamera.instance.Shake();
                break;
            case AttackType.Shoot:
                if (null != mGoAtkCfx) {
                    CocMusicManager.instance.PlayShootFireSE(mOwner.objectID);

                    // The instance is a new object rather than a pooled one, which is why Stop
                    // destroys it when mGoAtkCfx is set.
                    mArrow = Object.Instantiate(mGoAtkCfx, mAttackTrans.position,
                        mGoAtkCfx.transform.rotation) as GameObject;
                } else {
                    mArrow = EffectManager.instance.NewArrow(mAttackTrans.position, mOwner.objectID);
                }

                // Parenting to the owner with identity local rotation aligns the projectile with
                // the owner; mAttackTrans supplies only the start position.
                mArrow.transform.parent = mOwner.transform;
                mArrow.transform.localRotation = Quaternion.identity;

                var arrowCmp = mArrow.GetComponent<WOEShootEffectBase>();
                arrowCmp.Shoot(mOwner);
                if (null != mGoAtkCfx) {
                    arrowCmp.IsArtifactCfx = true;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Works like Attack but aims at an explicit target. Its Shoot branch always uses the pooled
    /// arrow, even for a hero with a custom prefab, and passes the target to both NewArrow and
    /// Shoot.
    /// </summary>
    public void AttackTarget(WOEObject target)
    {
        if (IsPerfectFroze) return;
        switch (mAttackType)
        {
            case AttackType.Fight:
                Damage(transform.position);
                if (mShakeCamera) WOECamera.instance.Shake();
                break;
            case AttackType.Shoot:
                mArrow = EffectManager.instance.NewArrow(mAttackTrans.position, mOwner.objectID, target);
                mArrow.transform.parent = mOwner.transform;
                mArrow.transform.localRotation = Quaternion.identity;

                var arrowCmp = mArrow.GetComponent<WOEShootEffectBase>();
                arrowCmp.Shoot(mOwner, target);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For each non-immune target, damage is computed in a fixed order: base value, favorite
    /// multiplier, owner-specific scaling, then the custom delegate, which overrides all of them.
    /// </summary>
    public void Damage(Vector3 pos)
    {
        List<WOEObject> targets = new List<WOEObject>();
        if (mDamageType == DamageType.DAMAGE_Area)
        {
            targets.AddRange(WOECamera.instance.activeSceneManager.GetAreaAttackTargetList(mOwner, pos, mAreaAttackRange));
        }

        // The owner's current target is always hit. The Contains check keeps it from being hit
        // twice when it already lies inside the area.
        if (mOwner.target != null && !targets.Contains(mOwner.target))
        {
            targets.Add(mOwner.target);
        }

        // This runs after the list is built so that a multi-attack HellTower can throw the list
        // away and use its own targets.
        SetHellTowerMultiTargets(targets);

        foreach (WOEObject tgt in targets)
        {
            //被targetType标记排除的Object不能受到伤害
            if (mImmunityID.Contains(tgt.objectID))
            {
                continue;
            }

            int damageVal = (int)mAttackValue;

            //Favorite效果，加倍
            if (WOEUtility.IsFavoriteType(mFavoriteTarget, tgt.objectID))
            {
                // For example, base 20 against a favorite type with mAdditionalEffect 2 gives 40.
                damageVal *= mAdditionalEffect;
            }

            if (mOwner.objectID == WOEObjectID.AID_Flamen)
            {
                if (tgt is Hero || tgt is Titan)
                {
                    // Integer halving, so 41 becomes 20.
                    damageVal /= 2;
                }
            }
            else if (mOwner.objectID == WOEObjectID.BID_HellTower
                && (mOwner as HellTower).attackMode == HellTowerMode.SingleAttack)
            {
                // Only single-attack mode applies these config rates. For example, 100 with
                // heroDamageRate 0.5 becomes 50.
                var heltTowerConf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(WOEObjectID.BID_HellTower)
                    as Conf.HellTowerConf;
                if (tgt is Hero)
                {
                    damageVal = (int)(damageVal * (float)heltTowerConf.heroDamageRate);
                }
                else if (tgt.objectID == WOEObjectID.AID_Tauren || tgt.objectID == WOEObjectID.AID_Centaur)
                {
                    damageVal = (int)(damageVal * (float)heltTowerConf.ironArmyDamageRate);
                }
            }
            //如果想自定义伤害，根据pos和目标计算
            if (dlgCalculateDamage != null)
            {
                damageVal = dlgCalculateDamage(pos, tgt);
            }

            // Sends one message per target, carrying the damage, the target and source uIDs, 0.0f
            // and antiArmor.
            MessageRouter.instance.SendAttackMessage(damageVal, tgt.uID, mOwner.uID, 0.0f, antiArmor);
        }
    }

    /// <summary>
    /// A hero prefab instance is destroyed, while a pooled arrow goes back to the pool; mArrow
    /// itself is not cleared here.
    /// </summary>
    public void Stop()
    {
        if (mArrow != null)
        {
            if (null != mGoAtkCfx) {
                Destroy(mArrow.gameObject);
            } else {
                ObjectPoolManager.Unspawn(mArrow);
            }
        }
    }

    public void Hit()
    {
        // Once the reference is dropped after impact, a later Stop has nothing to remove.
        if (mArrow != null)
        {
            mArrow = null;
        }
    }

    #region HellTower特殊攻击逻辑

    /// <summary>
    /// 设置炸弹塔多炮台攻击目标
    /// </summary>
    /// <param name="srcTgts"></param>
    private void SetHellTowerMultiTargets(List<WOEObject> srcTgts)
    {
        // The guards run in order: the owner must be a HellTower, the gameplay config must give a
        // positive FixedHellTowerMultiAttack, and the tower must be in MultiAttack mode.
        if (mOwner.objectID != WOEObjectID.BID_HellTower) return;
        var cfgManager = Conf.BaseConf<Conf.GameplayConfManager>.Instance;
        var conf = cfgManager.GetConfig<HellTowerMultiConf>();
        if (conf == null || conf.FixedHellTowerMultiAttack <= 0) return;
        var tower = mOwner as HellTower;
        if (null == tower || tower.attackMode != HellTowerMode.MultiAttack) return;

        var multiTgts = tower.MultiTargets;
        // The caller's list is cleared and refilled in place with the tower's MultiTargets. If
        // MultiTargets is null, the original list stays.
        if (null != multiTgts)
        {
            srcTgts.Clear();
            srcTgts.AddRange(multiTgts);
        }
    }

    #endregion HellTower特殊攻击逻辑

    #region 冰冻效果

    /// <summary>
    /// 是否完全冰冻不能攻击
    /// </summary>
    public bool IsPerfectFroze
    {
        // Only the Froze state blocks attacks; ReduceSpeed does not.
        get { return mFrozeSk == FrozeSk.Froze ? true : false; }
    }

    /// <summary>
    /// 减速效果开始
    /// </summary>
    /// <param name="rate">CD速度降低，rate为攻速百分比* 100</param>
    public void StartFroze(float rate)
    {
        // A negative rate means a full freeze: attacks are blocked and the interval is left
        // unchanged.
        if(rate<0f)
        {
            mFrozeSk = FrozeSk.Froze;
            return;
        }
        mFrozeSk = FrozeSk.ReduceSpeed;
        // Only the first slow caches the interval, so later slows scale from the original value.
        if(mCachedInterval<0.0f)
        {
            mCachedInterval = mAttackInterval;
        }
        // Here rate is attack speed as a percentage. For example, interval 2 at rate 50 becomes 2
        // * 100 / 50 = 4, which halves the attack speed.
        var frozeInterval = mCachedInterval * 100f / rate;
        mAttackInterval = frozeInterval;
    }


    /// <summary>
    /// 减速效果结束，需要返还原始攻速
    /// </summary>
    public void StopFroze()
    {
        // If no interval was cached (the owner was never slowed, or only fully frozen), only the
        // state is reset. Otherwise the original interval is restored and the cache is emptied, so
        // the next slow caches again.
        if(mCachedInterval<0)
        {
            mFrozeSk = FrozeSk.None;
            return;
        }
        mFrozeSk = FrozeSk.None;
        mAttackInterval = mCachedInterval;
        mCachedInterval = -1f;
    }

    #endregion 冰冻效果

    /// <summary>
    /// 获取理论攻击到的目标列表
    /// </summary>
    public List<WOEObject> GetAttackTargets(Vector3 hitPos)
    {
        // Gathers targets the same way Damage does, but without immunity filtering or the
        // HellTower multi-target swap, so the result can differ from who actually gets hit.
        var targets = new List<WOEObject>();
        if (mDamageType == DamageType.DAMAGE_Area)
        {
            targets.AddRange(WOECamera.instance.activeSceneManager
                .GetAreaAttackTargetList(mOwner, hitPos, mAreaAttackRange));
        }

        if (mOwner.target != null && !targets.Contains(mOwner.target))
        {
            targets.Add(mOwner.target);
        }

        return targets;
    }
}
