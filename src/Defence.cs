using UnityEngine;

// 防御建筑：战斗中寻找攻击范围内的敌军并攻击。
// 攻击的节奏由塔的动画（TowerAnim）驱动：每次攻击动作回调 AttackDelegate，
// 每个攻击周期结束回调 AttackCompleteDelegate，返回 true 时本轮攻击结束
public class Defence : WOEBuilding
{
    // 发射点（预设中指定，没有时从建筑中心发射）
    public Transform AttackPoint;

    // 回放时目标已由事件设定，等待在寻敌状态中进入攻击
    protected bool mInReplayFindTarget = false;

    public Defence()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        attackRanageBG = transform.FindChild("AttackRangeRoot");

        if (AttackPoint == null)
        {
            AttackPoint = transform;
        }
        mAttackComponent = GetComponent<AttackComponent>();
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, AttackPoint);
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.DefenceConf conf = mBldConf as Conf.DefenceConf;
        if (conf == null)
        {
            return;
        }

        int maxLevel = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetMaxLevel(objectID);
        Conf.DefenceUpgradeConf confUp = mBldUpConf as Conf.DefenceUpgradeConf;
        Conf.DefenceUpgradeConf confMax = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetUpgradeData(objectID, maxLevel) as Conf.DefenceUpgradeConf;

        mAttackComponent.favoriteTarget = conf.favoriteTarget;
        mAttackComponent.AvoidObjects = conf.CnfAvoidObjects;
        mAttackComponent.targets = conf.targets;
        mAttackComponent.damageType = conf.damageType;
        mAttackComponent.range = conf.attackRange;
        mAttackComponent.forbidRange = conf.forbidRange;
        mAttackComponent.areaRange = conf.areaAttackRange;
        mAttackComponent.interval = conf.attackInterval;
        mAttackComponent.damage = confUp.attackValue;
        mAttackComponent.damageMax = confMax.attackValue;
        mAttackComponent.additionalEffect = (int)conf.additionalEffect;
        mAttackComponent.shakeCamera = conf.shakeCamera > 0 ? true : false;
        mAttackComponent.antiArmor = conf.antiArmor;

        if (attackRanageBG != null)
        {
            attackRanageBG.localScale = new Vector3(2 * mAttackComponent.range, 1, 2 * mAttackComponent.range);
        }

        CalculateAttackCoolDownTime();

        TowerAnim towerAnim = mAnim as TowerAnim;
        if (towerAnim != null)
        {
            towerAnim.attackActionDelegate = AttackDelegate;
            towerAnim.attackCompleteDelegate = AttackCompleteDelegate;
        }
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        if (attackRanageBG != null)
        {
            attackRanageBG.gameObject.SetActive(false);
        }
    }

    public override void Reset()
    {
        base.Reset();
        if (attackRanageBG != null)
        {
            attackRanageBG.gameObject.SetActive(false);
        }
    }

    public override void Build(MapPos leftTopPos)
    {
        base.Build(leftTopPos);
        if (attackRanageBG != null)
        {
            attackRanageBG.gameObject.SetActive(true);
        }
    }

    // 选中时显示攻击范围
    public override void Select()
    {
        base.Select();
        if (attackRanageBG != null)
        {
            attackRanageBG.gameObject.SetActive(true);
            attackRanageBG.GetChild(0).GetComponent<Animation>().Play("AttackRangeAppear");
        }
    }

    public override void UnSelect()
    {
        base.UnSelect();
        if (attackRanageBG != null)
        {
            attackRanageBG.gameObject.SetActive(true);
            attackRanageBG.GetChild(0).GetComponent<Animation>().Play("AttackRangeDisappear");
        }
    }

    public override int OperateCode
    {
        get
        {
            int code = base.OperateCode;
            if (null == BuildMgr)
                return code;

            code |= UpgradeCode;
            return code;
        }
    }

    // 战斗中，寻敌状态每帧重新寻找目标
    protected virtual void FixedUpdate()
    {
        if (mCurState == WOEStateID.STATE_Seek && WOECamera.instance.activeSceneManager is HighLimitSceneManger)
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0f);
        }
    }

    // 攻击间隔即塔的攻击动画周期
    public void CalculateAttackCoolDownTime()
    {
        TowerAnim towerAnim = mAnim as TowerAnim;
        if (towerAnim != null)
        {
            towerAnim.AttackCoolDownTime = mAttackComponent.interval;
        }
    }

    protected override void FindTarget()
    {
        WOEObject obj = WOECamera.instance.activeSceneManager.GetTarget(this);
        if (obj != null && obj != mTarget)
        {
            target = obj;
            RecordReplayChangeTargetEvent(obj);
        }
    }

    // 找到目标后转入攻击状态
    public override void StateSeek()
    {
        base.StateSeek();

        if (InRecordEventMode)
        {
            if (!mInReplayFindTarget)
            {
                return;
            }
            mInReplayFindTarget = false;
        }

        if (IsTargetAlive())
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0f);
        }
    }

    protected override void SetReplayTarget(ReplayChangedTargetMsg msg)
    {
        base.SetReplayTarget(msg);
        mInReplayFindTarget = true;
    }

    public virtual void StateAttack()
    {
        mCurState = WOEStateID.STATE_Attack;

        TowerAnim towerAnim = mAnim as TowerAnim;
        if (towerAnim != null)
        {
            towerAnim.SetAttack();
        }
    }

    // 攻击动作：向目标发射
    public virtual void AttackDelegate()
    {
        if (mTarget == null || mAttackComponent.IsPerfectFroze)
        {
            return;
        }
        mAttackComponent.Attack();
    }

    // 一个攻击周期结束：目标已被摧毁或离开攻击范围时停止攻击，重新寻敌
    protected virtual bool AttackCompleteDelegate()
    {
        if (InRecordEventMode && !mNeedReseek && mTarget != null)
        {
            return false;
        }

        if (!mNeedReseek && IsTargetAlive()
            && WOEUtility.InAttackRange(transform.position, mTarget.transform.position, mAttackComponent.range, mAttackComponent.forbidRange))
        {
            return false;
        }

        mNeedReseek = false;
        target = null;
        if (mAnim != null)
        {
            mAnim.SetIdle();
        }
        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0f);
        return true;
    }

    protected bool IsTargetAlive()
    {
        return mTarget != null
            && mTarget.State != WOEStateID.STATE_Destroy
            && mTarget.State != WOEStateID.STATE_ReplayDestroy;
    }
}
