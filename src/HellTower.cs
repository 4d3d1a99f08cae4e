/*
 * Runs a tower defence that holds a pool of shots, which attacks drain and a reload refills, and
 * that switches between hitting one target and hitting several at once. InitWithPredefinedData
 * reads the config, fills the per-level values and builds one AttackComponent per multi-target
 * slot. Init then restores the saved shots and mode, and ChangeAttackMode applies that mode's
 * damage and interval to the primary component. FindTarget chooses targets, AttackDelegate fires
 * and spends shots, and AttackCompleteDelegate decides when multi mode must seek again. Changed
 * target sets are recorded for replays, and SetReplayTargets feeds recorded sets back in through
 * StateSeek and FindTarget.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

//地火
public class HellTower : Defence, IConsumer
{
    /// <summary>
    /// Head models for the two modes; ChangeAttackMode shows the one that matches the mode, while
    /// destroy, replay destroy and a level-0 upgrade hide both.
    /// </summary>
    public GameObject mBuildingHeadSingle = null;
    public GameObject mBuildingHeadMulti = null;
    /// <summary>
    /// Fire effect on top; CheckFireEnable shows it only while shots remain and the tower is not
    /// building, upgrading or destroyed.
    /// </summary>
    public GameObject mTopFireEffect = null;

    protected HellTowerConf mPredefinedData;
    /// <summary>
    /// Saved state of this tower; the shot count and mode are copied into it on every change, so
    /// the saved data follows the live values.
    /// </summary>
    protected HellTowerData mHTData;
    public HellTowerMode attackMode;


    /// <summary>
    /// Copied from the config in InitWithPredefinedData; the three single-mode values are the
    /// damage steps FixedUpdate picks by how long the tower has kept firing at one target.
    /// </summary>
    public int multiAttackNum;
    public int singleAttackValue0;
    public int singleAttackValue2;
    public int singleAttackValue5;
    public int multiAttackValue;

    //attackMode specific properities
    public CryptoIntVar activeTimesLeft = 0;
    /// <summary>
    /// Shots left and the full load: activeTimesLeft drops by the mode's consume speed on each
    /// attack, and Reload refills it to activeTimes.
    /// </summary>
    public CryptoIntVar activeTimes = 0;
    /// <summary>
    /// Reload price at the current level, at the highest level and at the next level (capped at the
    /// highest), all set in InitWithPredefinedData.
    /// </summary>
    public CryptoIntVar reloadCost = 0;
    public CryptoIntVar reloadCostNext = 0;
    public CryptoIntVar reloadCostMax = 0;

    /// <summary>
    /// Targets of the current attack; single mode holds at most one here, and in multi mode entry i
    /// is hit by entry i of mAttackComponentList.
    /// </summary>
    protected List<WOEObject> multiTargets = null;
    /// <summary>
    /// Seconds spent firing at the current target in single mode; it is reset when the target
    /// changes or when single mode is entered.
    /// </summary>
    private float singleModeSecondsCount = 0f;

    /// <summary>
    /// The primary mAttackComponent comes first, followed by the extra components added for multi
    /// mode.
    /// </summary>
    protected List<AttackComponent> mAttackComponentList = null;
    /// <summary>
    /// Outside replay mode this is the last target set that was recorded; in replay mode it is the
    /// recorded set waiting for FindTarget to apply it.
    /// </summary>
    private List<WOEObject> replayTargets = null;

    public List<WOEObject> MultiTargets
    {
        get { return multiTargets; }
    }

    public int ActiveTimesLeft()
    {
        return (int)activeTimesLeft;
    }

    public int ActiveTimes()
    {
        return (int)activeTimes;
    }

    public int NeedCost()
    {
        int needGem = 0;
        float currentAttackTime = 0f;
        float perCent = 0f;

        // Prices a partial reload by the share of shots already used, truncated: with activeTimes
        // 10, 4 left and reloadCost 50, perCent is 1 - 4/10 = 0.6 and the cost is 30; a full load
        // costs 0.
        currentAttackTime = (int)activeTimesLeft;
        perCent = 1f - currentAttackTime / ((int)activeTimes);
        needGem = (int)(perCent * (int)reloadCost);
        
        return needGem;
    }

    public int ReloadCost()
    {
        return (int)reloadCost;
    }

    public int ReloadCostNext()
    {
        return (int)reloadCostNext;
    }

    public int ReloadCostMax()
    {
        return (int)reloadCostMax;
    }

    public Resource ReloadResType()
    {
        // Clamped so that levels past the table use the last entry and negative levels use the
        // first.
        int level = Mathf.Clamp(mLevel, 0, mPredefinedData.upgradeData.Count - 1);

        return mPredefinedData.upgradeData[level].reloadType;
    }
    public void Reload()
    {
        // Refills to the full load and copies the count into the saved data; mDirty flags the
        // change.
        activeTimesLeft = activeTimes;
        mHTData.activeTimesLeft = activeTimesLeft;
        mDirty = true;
    }

    public void ShiftAttackMode()
    {
        // Toggles the mode and stores it in the saved data, then applies the new stats and head
        // model.
        attackMode = (attackMode == HellTowerMode.SingleAttack) ? HellTowerMode.MultiAttack : HellTowerMode.SingleAttack;
        mHTData.attackMode = (int)attackMode;
        ChangeAttackMode(attackMode);
        mDirty = true;
    }

    public void CheckFireEnable()
    {
        // These states override the shot count: the fire stays hidden whatever is left.
        if(mCurState == WOEStateID.STATE_Upgrade || mCurState == WOEStateID.STATE_Build 
            || mCurState == WOEStateID.STATE_Destroy || mCurState == WOEStateID.STATE_ReplayDestroy)
        {
            mTopFireEffect.SetActive(false);
            return;
        }
        
        if ( (int)activeTimesLeft > 0)
        {
            mTopFireEffect.SetActive(true);
        }
        else
        {
            mTopFireEffect.SetActive(false);
        }
    }

    public override void StateDestory(int senderID)
    {
        base.StateDestory(senderID);
        mTopFireEffect.SetActive(false);

        // Hides both mode heads as well as the fire.
        mBuildingHeadSingle.SetActive(false);
        mBuildingHeadMulti.SetActive(false);
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();
        // A missing or wrongly typed config leaves mPredefinedData null and stops here;
        // ChangeAttackMode and ReloadResType read it.
        var cnf = BuildingConfManager.Instance.GetData(objectID) as HellTowerConf;
        mPredefinedData = cnf;
        if (cnf == null)
            return;


        // Clamped so the level can index the upgrade table.
        var level = Mathf.Clamp(mLevel, 0, cnf.upgradeData.Count - 1);
        mAttackComponent.favoriteTarget = cnf.favoriteTarget;
        mAttackComponent.AvoidObjects = cnf.CnfAvoidObjects;
        mAttackComponent.targets = cnf.targets;
        mAttackComponent.damageType = cnf.damageType;
        mAttackComponent.range = cnf.attackRange;
        mAttackComponent.forbidRange = cnf.forbidRange;
        mAttackComponent.areaRange = cnf.areaAttackRange;
        // The primary component starts with the single-mode interval but multi-mode damage;
        // ChangeAttackMode later overwrites its damage, damageMax and interval for the chosen
        // mode.
        mAttackComponent.interval = cnf.attackIntervalSingleMode;
        mAttackComponent.damage = cnf.upgradeData[level].multiAttackValue;
        var maxLevel = BuildingConfManager.Instance.GetMaxLevel(objectID);
        mAttackComponent.damageMax = cnf.upgradeData[maxLevel].multiAttackValue;
        mAttackComponent.additionalEffect = (int)cnf.additionalEffect;
        mAttackComponent.shakeCamera = cnf.shakeCamera > 0 ? true : false;
        mAttackComponent.antiArmor = cnf.antiArmor;

        // One component per multi-mode target: the primary one plus multiAttackNum - 1 added to
        // this GameObject, so multiAttackNum 3 gives a list of 3, and a value of 1 or less adds
        // none.
        mAttackComponentList = new List<AttackComponent>();
        mAttackComponentList.Add(mAttackComponent);
        for (int i = 0; i < cnf.multiAttackNum - 1; i++)
        {
            AttackComponent ac = gameObject.AddComponent<AttackComponent>();
            ac.Init(this, AttackComponent.AttackType.Shoot, AttackPoint);
            ac.favoriteTarget = cnf.favoriteTarget;
            ac.AvoidObjects = cnf.CnfAvoidObjects;
            ac.targets = cnf.targets;
            ac.damageType = cnf.damageType;
            ac.range = cnf.attackRange;
            ac.forbidRange = cnf.forbidRange;
            ac.areaRange = cnf.areaAttackRange;
            // The extra components take the multi-mode interval and damage here, and
            // ChangeAttackMode changes only the primary one.
            ac.interval = cnf.attackIntervalMultMode;
            ac.damage = cnf.upgradeData[level].multiAttackValue;
            ac.damageMax = cnf.upgradeData[maxLevel].multiAttackValue;
            ac.additionalEffect = (int)cnf.additionalEffect;
            ac.shakeCamera = cnf.shakeCamera > 0 ? true : false;
            ac.antiArmor = cnf.antiArmor;

            mAttackComponentList.Add(ac);
        }


        // Scales the range marker to the attack diameter, twice the range on x and z.
        if(attackRanageBG != null)
            attackRanageBG.localScale = new Vector3(2 * mAttackComponent.range, 1, 2 * mAttackComponent.range);

        CalculateAttackCoolDownTime();

        (mAnim as TowerAnim).attackActionDelegate = AttackDelegate;
        (mAnim as TowerAnim).attackCompleteDelegate = AttackCompleteDelegate;

        // Per-level values are copied out for FixedUpdate and the public getters.
        multiAttackNum = cnf.multiAttackNum;
        activeTimes = cnf.activeTimes;
        singleAttackValue0 = cnf.upgradeData[level].singleAttackValue_0;
        singleAttackValue2 = cnf.upgradeData[level].singleAttackValue_2;
        singleAttackValue5 = cnf.upgradeData[level].singleAttackValue_5;
        multiAttackValue = cnf.upgradeData[level].multiAttackValue;

        // Next level is capped at maxLevel, so at maxLevel the next-level cost is the same as the
        // current one.
        int nextLevel = System.Math.Min(level + 1,maxLevel);
        reloadCost = cnf.upgradeData[level].reloadCost;
        reloadCostMax = cnf.upgradeData[maxLevel].reloadCost;
        reloadCostNext = cnf.upgradeData[nextLevel].reloadCost;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        // Restores the saved shots and mode; ChangeAttackMode reads mPredefinedData, so the config
        // has to be loaded by this point.
        mHTData = data as HellTowerData;
        multiTargets = new List<WOEObject>();
        activeTimesLeft = mHTData.activeTimesLeft;
        ChangeAttackMode((HellTowerMode)mHTData.attackMode);

    }

    public override void Select()
    {
        // After the base selection handling, this reapplies the current mode to refresh the head
        // and attack stats, except while building, destroyed or upgrading.
        base.Select();

        //刷新攻击动画
        if (mCurState != WOEStateID.STATE_Build && 
            mCurState != WOEStateID.STATE_Destroy && 
            mCurState != WOEStateID.STATE_Upgrade)
            ChangeAttackMode(attackMode);
    }

    public override void StateUpgrade()
    {
        base.StateUpgrade();

        // Only at level 0; at higher levels the head stays visible during the upgrade.
        if (mLevel == 0)
        {
            mBuildingHeadSingle.SetActive(false);
            mBuildingHeadMulti.SetActive(false);
        }
    }

    protected override void CompleteUpgrade()
    {
        // 维修建筑存在问题，暂时这么解决
        if (mLevel == 0)
        {
            // Brings back the head that StateUpgrade hid at level 0 and reapplies the mode's stats
            // before the base completion runs.
            ChangeAttackMode(attackMode);
        }
        base.CompleteUpgrade();
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        // Rebinds the saved-data reference to the data the base holds after confirming the build.
        mHTData = mBuildingData as HellTowerData;

    }

    protected void ChangeAttackMode(HellTowerMode attackMode)
    {
        var level = Mathf.Clamp(mLevel, 0, mPredefinedData.upgradeData.Count - 1);
        var maxLevel = BuildingConfManager.Instance.GetMaxLevel(objectID);
        this.attackMode = attackMode;
        if (attackMode == HellTowerMode.SingleAttack)
        {
            // Restarts the FixedUpdate damage ramp, so a switch into single mode begins again at
            // singleAttackValue_0.
            singleModeSecondsCount = 0f;

            mBuildingHeadSingle.SetActive(true);
            mBuildingHeadMulti.SetActive(false);
            mAttackComponent.damage = mPredefinedData.upgradeData[level].singleAttackValue_0;
            mAttackComponent.damageMax = mPredefinedData.upgradeData[maxLevel].singleAttackValue_0;
            mAttackComponent.interval = mPredefinedData.attackIntervalSingleMode;
        }
        else
        {
            mBuildingHeadSingle.SetActive(false);
            mBuildingHeadMulti.SetActive(true);
            mAttackComponent.damage = mPredefinedData.upgradeData[level].multiAttackValue;
            mAttackComponent.damageMax = mPredefinedData.upgradeData[maxLevel].multiAttackValue;
            mAttackComponent.interval = mPredefinedData.attackIntervalMultMode;

        }

        CalculateAttackCoolDownTime();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        //在挑战模式中，单体攻击模式下地火的攻击力会随着攻击时间而发生变化
        if (WOECamera.instance.activeSceneManager is HighLimitSceneManger && attackMode == HellTowerMode.SingleAttack)
        {
            // The damage steps up with time on one target: under 2 s it is singleAttackValue0,
            // from 2 s to under 5 s singleAttackValue2, and after that singleAttackValue5; after
            // 3.1 s, for example, it uses singleAttackValue2.
            singleModeSecondsCount = singleModeSecondsCount + Time.deltaTime;
            if (singleModeSecondsCount < 2.0f)
            {
                mAttackComponent.damage = singleAttackValue0;
            }
            else if (singleModeSecondsCount >= 2.0f && singleModeSecondsCount < 5.0f)
            {
                mAttackComponent.damage = singleAttackValue2;
            }
            else
            {
                mAttackComponent.damage = singleAttackValue5;
            }

        }

        //检查火焰特效是否可用,在回放开始时状态为STATE_Seek会导致HellTower的FireEffect显示出
        CheckFireEnable();
    }

    public override WOEObject target
    {
        get
        {
            return base.target;
        }
        set
        {
            // Only a real change of target restarts the single-mode ramp; assigning the same
            // target again keeps it running.
            if (this.target != value)
            {
                singleModeSecondsCount = 0f;
            }
            base.target = value;
        }
    }

    public override void StateAttack()
    {
        //弹药为空时不进入攻击状态
        if (activeTimesLeft <= 0)
            return;

        base.StateAttack();
    }

    protected override void FindTarget()
    {
        // In replay mode targets come only from replayTargets filled by SetReplayTargets: they are
        // appended, the first becomes target and the queue is emptied; with nothing queued,
        // nothing changes.
        if (InRecordEventMode)
        {
            if (replayTargets != null && replayTargets.Count > 0)
            {
                foreach (WOEObject o in replayTargets)
                {
                    multiTargets.Add(o);
                }
                target = replayTargets[0];
                replayTargets.Clear();
            }
            return;
        }

        if (attackMode == HellTowerMode.SingleAttack)
        {
            // Single mode rebuilds the list around the one target the scene manager returns, and
            // registers this tower as an attacker of it.
            multiTargets.Clear();
            target = WOECamera.instance.activeSceneManager.GetTarget(this);
            if (target != null)
            {
                multiTargets.Add(target);
            }
            
            foreach (WOEObject o in multiTargets)
            {
                o.AddAttacker(this);
            }
        }
        else
        {
            // Multi mode asks the scene manager for multiAttackNum targets and makes the first one
            // the target; if the list comes back empty, target is left as it was.
            multiTargets = WOECamera.instance.activeSceneManager.GetTargets(this, multiAttackNum);
            if (multiTargets.Count > 0)
            {
                target = multiTargets[0];
            }
        }

        // A change event is recorded only when the set differs from the last recorded one, and a
        // copy is kept so that later edits to multiTargets do not alter it.
        if (!IsListEquals(replayTargets, multiTargets))
        {
            replayTargets = new List<WOEObject>();
            replayTargets.AddRange(multiTargets);
            RecordReplayChangeTargetEvent(multiTargets);
        }
    }

    /// <summary>
    /// Order-insensitive comparison: null or differing counts give false; otherwise each pair of
    /// equal entries is counted, so [A,B] against [B,A] gives 2 matches of 2 and is true.
    /// </summary>
    private bool IsListEquals(List<WOEObject> list1, List<WOEObject> list2)
    {
        bool isEquals = false;
        if(list1 == null || list2 == null || list1.Count != list2.Count)
        {
            isEquals = false;
        }
        else
        {
            int equalNum = 0;
            foreach(WOEObject o1 in list1)
            {
                foreach(WOEObject o2 in list2)
                {
                    if(o1 == o2)
                    {
                        equalNum++;
                    }
                }
            }
            if(equalNum == list1.Count)
            {
                isEquals = true;
            }
        }
        return isEquals;
    }

    public override void AttackDelegate()
    {
        bool calConsume = false;
        // A perfectly frozen tower neither attacks nor spends shots.
        if (mAttackComponent.IsPerfectFroze)
        {
            return ;
        }
        if (attackMode == HellTowerMode.SingleAttack)
        {
            // Single mode fires the primary component at mTarget.
            if (mTarget != null)
            {
                mAttackComponent.Attack();
                calConsume = true;
            }
        }
        else
        {
            if (multiTargets != null && multiTargets.Count > 0)
            {
                // Entry i is hit by component i, so this needs no more targets than there are
                // components.
                for (int i = 0; i < multiTargets.Count; i++)
                {
                    WOEObject target = multiTargets[i];
                    AttackComponent ac = mAttackComponentList[i];
                    ac.AttackTarget(target);
                }
                calConsume = true;
            }
        }
        // Shots are spent once per attack, not once per target, at the mode's rate and never below
        // 0: 5 left with a cost of 3 leaves 2, and the next attack leaves 0.
        if (calConsume)
        {
            int consume = mPredefinedData.consumeSpeedSingle;
            if (attackMode == HellTowerMode.MultiAttack)
            {
                consume = mPredefinedData.consumeSpeedMulti;
            }
            activeTimesLeft = (Mathf.Max((int)activeTimesLeft - consume, 0));
            mHTData.activeTimesLeft = activeTimesLeft;
            Dirty = true;
        }

        WOEFileLog.instance.Log(uID + " AttackDelegate  objectID " + objectID);
    }

    protected override bool AttackCompleteDelegate()
    {
        // In replay mode it returns false and never reseeks, because SetReplayTargets drives
        // seeking there.
        if (InRecordEventMode)
            return false;

        //weapon other than MultiAttack share the same code as the AttackCompleteDelegate of WOEBuilding
        if (attackMode == HellTowerMode.SingleAttack)
            return base.AttackCompleteDelegate();

        //The following codes is for MultiAttack mode.
        bool needRepeat = this.mNeedReseek;
        // A pending reseek request, or fewer targets than multiAttackNum, sends this tower back to
        // Seek with a cleared target set and makes the call return true; otherwise it returns
        // false and the tower keeps its targets.
        if (mNeedReseek)
        {
            target = null;
            multiTargets.Clear();
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.uID, this.uID, 0);
            mNeedReseek = false;
        }
        else if (multiTargets.Count < multiAttackNum)
        {
            //couldn't attack more than multiAttackNum targets in seek process, needReseek.
            target = null;
            multiTargets.Clear();
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.uID, this.uID, 0);
            needRepeat = true;
        }

        return needRepeat;
    }

    /// <summary>
    /// Overridden to do nothing, so the base handling of this message does not run for this tower.
    /// </summary>
    protected override void SetReplayTarget(ReplayChangedTargetMsg msg)
    {
    }

    public override void StateSeek()
    {
        base.StateSeek();
        //非单体攻击模式下必须所有改变目标事件都被处理后再寻敌
        if (InRecordEventMode)
        {
            // FindTarget applies the queued set as soon as Seek starts.
            FindTarget();
        }
    }

    /// <summary>
    /// Rebuilds replayTargets from the event's object IDs, dropping any that no longer resolve or
    /// that name a destroyed object, then clears the current targets and sends the tower to Seek,
    /// where StateSeek and FindTarget apply the set.
    /// </summary>
    public void SetReplayTargets(ChangeMultiTargetsEvent ctEvt)
    {
        WOEObject target = null;
        SceneManager manager = null;

        if(replayTargets == null)
        {
            replayTargets = new List<WOEObject>();
        }
        else
        {
            replayTargets.Clear();
        }

        manager = WOECamera.instance.activeSceneManager;
        foreach (int id in ctEvt.rovers)
        {
            target = manager.GetObjectFromID(id, false);
            if (null != target && target.State != WOEStateID.STATE_Destroy && target.State != WOEStateID.STATE_ReplayDestroy)
                replayTargets.Add(target);
        }
        this.target = null;
        multiTargets.Clear();
        mInReplayFindTarget = true;
        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0);
    }

    /// <summary>
    /// Builds a bit mask of allowed operations: the base flags first. When BuildMgr is set it adds
    /// upgrade, adds blessing from level 1 if the blessing feature is open and has one for this
    /// object, and adds reload and mode shift except during an upgrade.
    /// </summary>
    public override int OperateCode
    {
        get
        {
            int type = 0;
            type = base.OperateCode;
            if (null == BuildMgr)
                return type;

            type |= UpgradeCode;
            if (level >= 1 && BlessingItemManager.Instance.IsOpen && BlessingItemManager.Instance.HasBlessing(objectID))
                type |= BuildingOperate.Type.OPERATE_BLESSING;

            if (State != WOEStateID.STATE_Upgrade)
            {
                type |= BuildingOperate.Type.OPERATE_Reload;
                type |= BuildingOperate.Type.OPERATE_Shifter;
            }
            return type;
        }
    }

    public override void StateReplayDestroy(WOEMessage msg)
    {
        base.StateReplayDestroy(msg);
        
        // Hides the fire and both heads, as StateDestory does.
        mTopFireEffect.SetActive(false);

        mBuildingHeadSingle.SetActive(false);
        mBuildingHeadMulti.SetActive(false);
    }
}
