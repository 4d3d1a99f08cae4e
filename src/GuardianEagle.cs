/*
 * Defence tower with limited ammunition: each loading grants activeTimes attacks, each attack that
 * has a target spends one, and without ammunition the tower does not enter its attack state.
 * Reload refills it for a cost, and ShiftAttackMode toggles between ground-and-air and ground-only
 * targeting, changing range and animation set. Ammunition and mode are mirrored into the building
 * data with the building marked dirty, and Init restores them from that data. A flare object shows
 * whether ammunition remains.
 */
using System;
using UnityEngine;

public class GuardianEagle : RotateDefence, IConsumer {
    public AnimControl animControl;
    protected Conf.GuaridianEagleConf mPredefinedData;
    protected GuardianEagleData mHTData;

    public int reloadCost;
    public int reloadCostNext;
    public int reloadCostMax;

    public Targets attackMode = Targets.TARGETS_GroundAndAir;


    // 一次装填可以攻击的次数
    public CryptoIntVar activeTimesLeft = 0;
    /// <summary>
    /// Full loading size from config; activeTimesLeft holds the attacks remaining out of it.
    /// </summary>
    public CryptoIntVar activeTimes = 0;

    public GameObject Flare;

    // 消耗金币
    public int NeedCost() {

        // Charges reloadCost in proportion to the ammunition spent: with 10 per loading, 4 left
        // and a reload cost of 1000, the fire rate is 0.6 and the result 600.
        int result = 0;
        float RestRate = 0;
        float FireRate = 0;
        RestRate = activeTimesLeft;
        FireRate = 1f - RestRate / activeTimes;
        result = (int)(FireRate * reloadCost);

        return result;
    }

    public int ReloadCost() {
        return reloadCost;
    }
    public int ReloadCostNext() {
        return reloadCostNext;
    }
    public int ReloadCostMax() {
        return reloadCostMax;
    }

    public int ActiveTimesLeft() {
        return activeTimesLeft;
    }

    public int ActiveTimes() {
        return activeTimes;
    }

    // 获取装填资源类型
    public Resource ReloadResType() {
        // Level is clamped into the upgrade table range before the reload resource is read.
        int level = Mathf.Clamp((int)mLevel, 0, mPredefinedData.upgradeData.Count - 1);
        return mPredefinedData.upgradeData[level].reloadType;
    }

    // 装填炮弹
    public void Reload() {
        // Refills to a full loading and copies the count into the building data.
        activeTimesLeft = activeTimes;
        mHTData.activeTimesLeft = activeTimesLeft;
        mDirty = true;
    }

    // 切换攻击方式
    public void ShiftAttackMode() {
        // Ground-and-air becomes ground-only; any other mode becomes ground-and-air.
        attackMode = (attackMode == Targets.TARGETS_GroundAndAir) ? Targets.TARGETS_Ground : Targets.TARGETS_GroundAndAir;
        mHTData.attackMode = (int)attackMode;

        ChangeAttackMode(attackMode);
        mDirty = true;


    }

    protected override void InitWithPredefinedData() {
        base.InitWithPredefinedData();

        Conf.GuaridianEagleConf cnf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(objectID) as Conf.GuaridianEagleConf;
        mPredefinedData = cnf;
        // Config must be guardian eagle config; otherwise setup stops with mPredefinedData left
        // null.
        if (null == cnf) {
            return;
        }
        int level = Mathf.Clamp((int)mLevel, 0, cnf.upgradeData.Count - 1);

        mAttackComponent.favoriteTarget = cnf.favoriteTarget;
        mAttackComponent.AvoidObjects = cnf.CnfAvoidObjects;
        mAttackComponent.targets = attackMode;
        mAttackComponent.damageType = cnf.damageType;
        mAttackComponent.range = cnf.attackRangeGroundAir;
        mAttackComponent.forbidRange = cnf.forbidRange;
        mAttackComponent.areaRange = cnf.areaAttackRange;
        mAttackComponent.interval = cnf.attackInterval;

        mAttackComponent.damage = cnf.upgradeData[level].attackValue;
        int levelmax = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetMaxLevel(objectID);
        // Maximum damage reads the entry at the max level index.
        mAttackComponent.damageMax = cnf.upgradeData[levelmax].attackValue;
        mAttackComponent.additionalEffect = (int)cnf.additionalEffect;
        mAttackComponent.shakeCamera = cnf.shakeCamera > 0 ? true : false;
        mAttackComponent.antiArmor = cnf.antiArmor;

        if (attackRanageBG != null) {
            attackRanageBG.localScale = new Vector3(2 * mAttackComponent.range, 1, 2 * mAttackComponent.range);
        }

        CalculateAttackCoolDownTime();

        (mAnim as TowerAnim).attackActionDelegate = this.AttackDelegate;
        (mAnim as TowerAnim).attackCompleteDelegate = this.AttackCompleteDelegate;


        activeTimes = cnf.activeTimes;

        // Next-level cost falls back to the current level at max: with max level 5, level 5 reads
        // entry 5 for both.
        int levelnext = System.Math.Min(level + 1, levelmax);  // 如果是最大级，那么“升级花费”显示和当前级相同
        reloadCost = (int)cnf.upgradeData[level].reloadCost;
        reloadCostMax = (int)cnf.upgradeData[levelmax].reloadCost;
        reloadCostNext = (int)cnf.upgradeData[levelnext].reloadCost;

    }

    public override void Init(ObjectData data) {
        base.Init(data);
        mHTData = data as GuardianEagleData;
        // Ammunition and attack mode are restored from saved data; ChangeAttackMode also sets
        // range and animations.
        activeTimesLeft = mHTData.activeTimesLeft;

        ChangeAttackMode((Targets)mHTData.attackMode);
    }

    protected override void ConfirmBuild() {
        base.ConfirmBuild();
        mHTData = mBuildingData as GuardianEagleData;
    }

    protected void ChangeAttackMode(Targets targets) {
        attackMode = targets;
        // Ground-and-air uses attackRangeGroundAir and the _up animations, ground-only uses
        // attackRangeGround and _down; the ring is then rescaled to the new range.
        if (attackMode == Targets.TARGETS_GroundAndAir) {
            mAttackComponent.targets = attackMode;
            mAttackComponent.range = mPredefinedData.attackRangeGroundAir;
            animControl.SetactNamePlus("_up");
        } else {
            mAttackComponent.targets = attackMode;
            mAttackComponent.range = mPredefinedData.attackRangeGround;
            animControl.SetactNamePlus("_down");
        }
        animControl.ActionChange(AnimationType.Idle, true);
        if (attackRanageBG != null) {
            attackRanageBG.localScale = new Vector3(2 * mAttackComponent.range, 1, 2 * mAttackComponent.range);
        }
    }

    protected override void FixedUpdate() {
        base.FixedUpdate();
        CheckFireEnable();
    }

    public void CheckFireEnable() {
        // Flare is off while upgrading, building or destroyed, otherwise on exactly when
        // ammunition remains; checked every physics tick.
        if (mCurState == WOEStateID.STATE_Upgrade
            || mCurState == WOEStateID.STATE_Build
            || mCurState == WOEStateID.STATE_Destroy
            || mCurState == WOEStateID.STATE_ReplayDestroy) {
            Flare.SetActive(false);
            return;
        }

        if (activeTimesLeft > 0) {
            Flare.SetActive(true);
        } else {
            Flare.SetActive(false);
        }
    }


    #region override houtai
    public override void StateDestory(int senderID) {
        base.StateDestory(senderID);
        Flare.SetActive(false);
    }

    #endregion

    public override void StateAttack() {
        // Attack state is entered only while ammunition remains.
        if (activeTimesLeft > 0) {
            base.StateAttack();
        }
    }

    #region override houtai
    public override void AttackDelegate() {
        base.AttackDelegate();

        // One round is spent per attack that has a target, floored at zero, and the count is
        // mirrored into the data.
        if (mTarget != null) {
            activeTimesLeft = System.Math.Max(0, activeTimesLeft - 1);
            mHTData.activeTimesLeft = activeTimesLeft;
            Dirty = true;
        }

        WOEFileLog.instance.Log(uID + " AttackDelegate  objectID " + objectID);

    }
    #endregion

    public override int OperateCode {
        get {
            int result = 0;

            result = base.OperateCode;
            if (null == BuildMgr) {
                return result;
            }
            result |= UpgradeCode;

            // Blessing needs level 1 or above, an open blessing system and a blessing for this
            // object; reload and mode switch are offered except during upgrade.
            if ((level >= 1) && BlessingItemManager.Instance.IsOpen && BlessingItemManager.Instance.HasBlessing(objectID)) {
                result |= BuildingOperate.Type.OPERATE_BLESSING;
            }
            if (this.State != WOEStateID.STATE_Upgrade) {
                result |= BuildingOperate.Type.OPERATE_Reload;
                result |= BuildingOperate.Type.OPERATE_Shifter;
            }
            return result;
        }
    }

    /// <summary>
    /// 建筑描述
    /// </summary>
    /// <value>The intro.</value>
    public override string Intro {
        get {
            // Description text is formatted with the number of attacks per loading.
            string result = Conf.LangMappingKeys.GetString("INTRO_" + objectID);
            // 神盾描述： 前{0}次
            result = string.Format(result, (int)activeTimes);
            return result;
        }
    }
}
