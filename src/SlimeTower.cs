/*
 * A defensive tower that attacks several targets at once while a limited charge of shots lasts,
 * and that a paid reload refills. InitWithPredefinedData reads the per-level configuration, adds
 * one extra attack component per additional attack slot and hooks the tower animation's attack
 * callbacks. AttackDelegate then fires each component at its matching target and spends charge.
 * FindTarget either asks the scene for live targets and records any change of target set, or, in
 * record-event mode, applies the set delivered through SetReplayTargets and picked up in
 * StateSeek. Charge changes are copied into the saved SlimeTowerData, and the fire effects follow
 * the charge and building state on every physics step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Conf;
using Gof;

public class SlimeTower : Defence, IConsumer
{
    public GameObject mFullEffect;
    public GameObject mTopFireEffect;
    /// <summary>
    /// Shots remaining. Attacking stops at zero, and Reload sets it back to activeTimes.
    /// </summary>
    public CryptoIntVar activeTimesLeft = 0;
    /// <summary>
    /// Full charge capacity, taken from the tower configuration.
    /// </summary>
    public CryptoIntVar activeTimes = 0;
    
    protected SlimeTowerConf mPredefinedData;
    protected SlimeTowerData mSTData;
    public int multiAttackNum;
    public int singleAttackValue0;
    public int singleAttackValue2;
    public int singleAttackValue5;
    public int multiAttackValue;

    public int reloadCost;
    public int reloadCostNext;
    public int reloadCostMax;

    /// <summary>
    /// Reset to zero whenever the target property changes to a different object.
    /// </summary>
    private float singleModeSecondsCount = 0;

    /// <summary>
    /// Index-aligned with mAttackComponentList, so target i is hit by component i.
    /// </summary>
    protected List<WOEObject> multiTargets;
    protected List<AttackComponent> mAttackComponentList;
    /// <summary>
    /// In live play, holds the last recorded target set so unchanged sets are not recorded again.
    /// In record-event mode, holds the set waiting for FindTarget to apply.
    /// </summary>
    private List<WOEObject> replayTargets;

    private const string cShowAnim = "JupiterShow";

    public List<WOEObject> MultiTargets
    {
        get { return multiTargets; }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        mBldSk = BuildingSk.Normal;

        SetVisible(true);
        
        // In HighLimitSceneManger an idle tower is sent into seeking with no delay, so it looks
        // for targets as soon as it starts.
        if (WOECamera.instance.activeSceneManager is HighLimitSceneManger
            && mCurState == WOEStateID.STATE_Idle)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.uID, this.uID, 0f);
        }
    }

    private void SetVisible(bool bShow)
    {
        this.buildingRoot.gameObject.SetActive(bShow);
        this.buildingBG.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Prices a partial reload as the spent fraction of the charge times the full reload cost,
    /// truncated toward zero. With activeTimes 10, activeTimesLeft 4 and reloadCost 500, 1 - 4/10 =
    /// 0.6 gives 300. A full charge costs 0 and an empty one costs 500.
    /// </summary>
    public int NeedCost()
    {
        int cost = 0;
        float lftRate = 0, leftTime = 0;
        leftTime = (int)activeTimesLeft;
        // leftTime is a float, so this is floating-point division; integer division would give 0
        // for every partial charge.
        lftRate = 1-leftTime/(int)activeTimes;
        cost = (int)(lftRate * reloadCost);
        return cost;
    }

    public int ReloadCost()
    {
        return reloadCost;
    }

    public int ReloadCostNext()
    {
        return reloadCostNext;
    }
    public int ReloadCostMax()
    {
        return reloadCostMax;
    }

    public int ActiveTimesLeft() { return activeTimesLeft; }
    public int ActiveTimes() { return activeTimes; }

    public Resource ReloadResType()
    {
        // Clamping lets an out-of-range level read the nearest configured upgrade entry.
        int clampLevel = Mathf.Clamp((int)mLevel, 0, mPredefinedData.upgradeData.Count - 1);
        return mPredefinedData.upgradeData[clampLevel].reloadType;
    }

    /// <summary>
    /// Refills the charge and copies it into the saved data, then flags the object as changed.
    /// </summary>
    public void Reload()
    {
        activeTimesLeft = activeTimes;
        mSTData.activeTimesLeft = activeTimesLeft;
        mDirty = true;
    }

    public void ShiftAttackMode()
    {
        mDirty = true;
    }

    /// <summary>
    /// Effects show only in normal mode with charge left. The upgrade, build, destroy and
    /// replay-destroy states force them off. This runs every FixedUpdate, so the effects track
    /// changes within one physics step.
    /// </summary>
    public void CheckFireEnable()
    {
        bool bIsOpen = false;
        if (mBldSk == BuildingSk.Normal && activeTimesLeft > 0)
        {
            bIsOpen = true;
        }
        if (mCurState == WOEStateID.STATE_Upgrade
            || mCurState == WOEStateID.STATE_Build
            || mCurState == WOEStateID.STATE_Destroy
            || mCurState == WOEStateID.STATE_ReplayDestroy)
        {
            bIsOpen = false;
        }
        mFullEffect.SetActive(bIsOpen);
        mTopFireEffect.SetActive(bIsOpen);
    }

    public override void StateDestory(int senderID)
    {
        base.StateDestory(senderID);
        // The effects are switched off at once on destruction rather than waiting for the next
        // CheckFireEnable.
        mFullEffect.SetActive(false);
        mTopFireEffect.SetActive(false);
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        mBldConf = BaseConf<BuildingConfManager>.Instance.GetData(objectID);
        
        mPredefinedData = mBldConf as SlimeTowerConf;

        if (mPredefinedData == null)
        {
            // If the configuration is not a SlimeTowerConf, the method stops here. Attack values,
            // extra components, animation delegates and reload costs then stay unset.
            return;
        }
        SlimeTowerConf confData = mPredefinedData;

        int clampLevel = Mathf.Clamp((int)mLevel, 0, confData.upgradeData.Count - 1);
        mBldUpConf = confData.upgradeData[clampLevel];

        SlimeTowerUpgradeConf curData = confData.upgradeData[clampLevel];
        int maxLevel = BaseConf<BuildingConfManager>.Instance.GetMaxLevel(objectID);
        // The next level never passes the maximum. At level 3 with max 5 it is 4; at level 5 it
        // stays 5, so reloadCostNext then equals reloadCostMax.
        int nextLevel = Math.Min(clampLevel + 1, maxLevel);
        SlimeTowerUpgradeConf maxData = confData.upgradeData[maxLevel];
        SlimeTowerUpgradeConf nextData = confData.upgradeData[nextLevel];
        mAttackComponent.favoriteTarget = confData.favoriteTarget;
        mAttackComponent.AvoidObjects = confData.CnfAvoidObjects;
        mAttackComponent.targets = confData.targets;
        mAttackComponent.damageType = confData.damageType;
        mAttackComponent.range = (float)confData.attackRange;
        mAttackComponent.forbidRange = (float)confData.forbidRange;
        mAttackComponent.areaRange = (float)confData.areaAttackRange;
        mAttackComponent.interval = (float)confData.attackInterval;
        mAttackComponent.damage = curData.attackValue;
        // damageMax always comes from the top upgrade entry, whatever the current level.
        mAttackComponent.damageMax = confData.upgradeData[maxLevel].attackValue;
        mAttackComponent.additionalEffect = (int)confData.additionalEffect;
        mAttackComponent.shakeCamera = confData.shakeCamera > 0 ? true : false;
        mAttackComponent.antiArmor = confData.antiArmor;

        mAttackComponentList = new List<AttackComponent>();
        mAttackComponentList.Add(mAttackComponent);
        // The base component covers the first attack slot, so multiAttackNum - 1 copies with
        // identical settings are added. A multiAttackNum of 1 or less adds none.
        for (int i = 0; i < confData.multiAttackNum - 1; i++)
        {
            AttackComponent ac = gameObject.AddComponent<AttackComponent>();
            ac.Init(this, AttackComponent.AttackType.Shoot, AttackPoint);
            ac.favoriteTarget = confData.favoriteTarget;
            ac.AvoidObjects = confData.CnfAvoidObjects;
            ac.targets = confData.targets;
            ac.damageType = confData.damageType;
            ac.range = (float)confData.attackRange;
            ac.forbidRange = (float)confData.forbidRange;
            ac.areaRange = (float)confData.areaAttackRange;
            ac.interval = (float)confData.attackInterval;
            ac.damage = curData.attackValue;
            ac.damageMax = maxData.attackValue;
            ac.additionalEffect = (int)confData.additionalEffect;
            ac.shakeCamera = confData.shakeCamera > 0 ? true : false;
            ac.antiArmor = confData.antiArmor;
            mAttackComponentList.Add(ac);
        }

        if (attackRanageBG != null)
        {
            // The range indicator is scaled on X and Z to the diameter, which is twice the attack
            // range.
            attackRanageBG.localScale = new Vector3(
                2 * mAttackComponent.range, 1, 2 * mAttackComponent.range);
        }

        CalculateAttackCoolDownTime();

        ((TowerAnim)mAnim).attackActionDelegate = new TowerAnim.AttackActionDelegate(AttackDelegate);
        ((TowerAnim)mAnim).attackCompleteDelegate = new TowerAnim.AttackCompleteDelegate(AttackCompleteDelegate);

        multiAttackNum = confData.multiAttackNum;
        activeTimes = confData.activeTimes;
        reloadCost = curData.reloadCost;

        // Reload prices at the maximum and next levels, read from the same entries as maxData and
        // nextData.
        Conf.SlimeTowerUpgradeConf reload2Val = confData.upgradeData[maxLevel];
        Conf.SlimeTowerUpgradeConf reload5Val = confData.upgradeData[nextLevel];
        reloadCostMax = reload2Val.reloadCost;
        reloadCostNext = reload5Val.reloadCost;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mSTData = data as SlimeTowerData;
        multiTargets = new List<WOEObject>();
        // Restoring the saved charge keeps the remaining shots across loads.
        activeTimesLeft = mSTData.activeTimesLeft;
    }

    public override void Select()
    {
        base.Select();
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        // After construction mSTData is rebound to the building's data, so later charge updates
        // are written there.
        mSTData = mBuildingData as SlimeTowerData;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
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
            // Only a switch to a different object resets the counter; assigning the same target
            // again keeps it.
            if (base.target != value)
            {
                singleModeSecondsCount = 0f;
            }
            base.target = value;
        }
    }

    /// <summary>
    /// Checks for ground units within the ground sense range first, and checks the air range only
    /// when none are found. A hit in either range makes the tower visible, plays the show animation
    /// and switches it to normal mode.
    /// </summary>
    private void ScanOpponents()
    {
        SlimeTowerConf confData = mPredefinedData;
        List<WOEObject> localTargets = WOECamera.instance.activeSceneManager.GetAreaTargetsV2(this, this.transform.position, (float)confData.senseGroundRange, ArmyType.AT_Ground);
        if (localTargets.Count > 0)
        {
            SetVisible(true);
            PlayBuildAnim(cShowAnim);
            mBldSk = BuildingSk.Normal;
        }
        else
        {
            localTargets = WOECamera.instance.activeSceneManager.GetAreaTargetsV2(this, this.transform.position, (float)confData.senseAirRange, ArmyType.AT_Air);
            if (localTargets.Count > 0)
            {
                SetVisible(true);
                PlayBuildAnim(cShowAnim);
                mBldSk = BuildingSk.Normal;
            }
        }
    }
    public override void StateAttack()
    {
        // With no charge left, the base attack state is skipped entirely.
        if (activeTimesLeft > 0)
        {
            base.StateAttack();
        }
    }
    private enum BuildingSk
    {
        None,
        Invisible,
        Normal,
    }
    /// <summary>
    /// Set to Normal in Start and ScanOpponents. While it is Invisible, StateAttacked ignores hits.
    /// </summary>
    private BuildingSk mBldSk;

    
    protected override void FindTarget()
    {
        // In record-event mode targets come only from replayTargets. The list is cleared after
        // use, so later seeks do nothing until SetReplayTargets supplies a new set.
        if (InRecordEventMode)
        {
            if (replayTargets != null
            && replayTargets.Count > 0)
            {
                foreach (WOEObject wo in replayTargets)
                {
                    multiTargets.Add(wo);
                }
                target = replayTargets[0];

                replayTargets.Clear();
            }
            return;
        }


        // Requests multiAttackNum targets from the scene. The first becomes the primary target,
        // and each is told this tower attacks it.
        multiTargets = WOECamera.instance.activeSceneManager.GetTargets(this, multiAttackNum);
        if (multiTargets.Count > 0)
        {
            target = multiTargets[0];
        }

        foreach (WOEObject wooj in multiTargets)
        {
            wooj.AddAttacker(this);
        }

        // A change event is recorded only when the set differs from the last recorded one. A fresh
        // copy is kept for the next comparison.
        if (!IsListEquals(replayTargets, multiTargets))
        {
            replayTargets = new List<WOEObject>();
            replayTargets.AddRange(multiTargets);
            RecordReplayChangeTargetEvent(multiTargets);
        }
    }
    /// <summary>
    /// Compares without regard to order, and requires equal counts. [A,B] against [B,A] gives
    /// sameNum 2, equal to the count, so true. A null list always gives false.
    /// </summary>
    private bool IsListEquals(List<WOEObject> list1, List<WOEObject> list2)
    {
        bool res = false;
        if(list1 == null || list2 == null || list1.Count != list2.Count)
        {
            res = false;
        }
        else
        {
            int sameNum = 0;
            foreach(WOEObject woo1 in list1)
            {
                foreach(WOEObject woo2 in list2)
                {
                    if(woo1 == woo2)
                    {
                        sameNum++;
                    }
                }
            }
            if(sameNum == list1.Count)
            {
                res = true;
            }
        }

        return res;
    }

    public override void AttackDelegate()
    {
        bool bTakeAffect = false;
        // A frozen attack component ends the volley before any target is hit or charge is spent.
        if (mAttackComponent.IsPerfectFroze)
            return;

        if (multiTargets != null && multiTargets.Count > 0)
        {
            // Pairs target i with component i. InitWithPredefinedData built one component per
            // configured attack slot.
            for (int i = 0; i < multiTargets.Count; ++i)
            {
                WOEObject target = multiTargets[i];
                AttackComponent ac = mAttackComponentList[i];
                ac.AttackTarget(target);
            }
            bTakeAffect = true;
        }

        
        if (bTakeAffect)
        {
            // One volley costs consumeSpeedSingle, however many targets were hit, and the charge
            // is floored at zero. With 3 left and a cost of 5, the charge becomes 0.
            int consumeNum = mPredefinedData.consumeSpeedSingle;
            activeTimesLeft = System.Math.Max(0, activeTimesLeft - consumeNum);
            mSTData.activeTimesLeft = activeTimesLeft;
            Dirty = true;
        }

        WOEFileLog.instance.Log(uID + " AttackDelegate  objectID " + objectID);
    }
    /// <summary>
    /// Returns whether the tower went back to seeking. In record-event mode it never re-seeks here,
    /// because targets come from replay events. Otherwise a pending reseek request, or having fewer
    /// targets than attack slots, clears the targets and sends a seek. A tower short of targets
    /// therefore rescans after every attack.
    /// </summary>
    protected override bool AttackCompleteDelegate()
    {
        if (InRecordEventMode)
            return false;

        bool bGotoSeek = mNeedReseek;
        if (mNeedReseek)
        {
            target = null;
            multiTargets.Clear();
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID);
            mNeedReseek = false;
        }
        else if (multiTargets.Count < multiAttackNum)
        {
            target = null;
            multiTargets.Clear();
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID);
            bGotoSeek = true;
        }

        return bGotoSeek;
    }

    public override int OperateCode
    {
        get
        {
            var ops = base.OperateCode;
            if (null == BuildMgr) { return ops; }

            // Reload is offered in every state but upgrade. Blessing needs level 1 or more and an
            // open blessing manager that has a blessing for this building type.
            ops |= UpgradeCode;

            if (level >= 1)
            {
                var bsi = BlessingItemManager.Instance;
                if (bsi.IsOpen && bsi.HasBlessing(objectID))
                {
                    ops |= BuildingOperate.Type.OPERATE_BLESSING;
                }
            }

            if (State != WOEStateID.STATE_Upgrade)
            {
                ops |= BuildingOperate.Type.OPERATE_Reload;
            }

            return ops;
        }
    }

    /// <summary>
    /// Intentionally a no-op. Replay targets for this tower arrive through SetReplayTargets
    /// instead.
    /// </summary>
    protected override void SetReplayTarget(ReplayChangedTargetMsg msg){ return; }

    public override void StateSeek()
    {
        base.StateSeek();
        // In record-event mode FindTarget runs right after the base seek, so a pending replay set
        // is applied at once.
        if (InRecordEventMode)
        {
            FindTarget();
        }
    }

    /// <summary>
    /// Resolves the recorded unit ids to scene objects and skips ones that are missing or
    /// destroyed. It then clears the current targets, marks a replay target search and sends a
    /// seek, so FindTarget applies the new set.
    /// </summary>
    public void SetReplayTargets(ChangeMultiTargetsEvent ctEvt)
    {
        WOEObject woeObject = null;
        SceneManager sr = null;
        if (replayTargets == null)
        {
            replayTargets = new List<WOEObject>();
        }
        else
        {
            replayTargets.Clear();
        }

        sr = WOECamera.instance.activeSceneManager;
        foreach (int uid in ctEvt.rovers)
        {
            woeObject = sr.GetObjectFromID(uid);
            if (null != woeObject && woeObject.State != WOEStateID.STATE_Destroy 
                && woeObject.State != WOEStateID.STATE_ReplayDestroy)
            {
                replayTargets.Add(woeObject);
            }
        }

        target = null;
        multiTargets.Clear();
        mInReplayFindTarget = true;
        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.uID, this.uID);
    }

    public override void StateReplayDestroy(WOEMessage msg)
    {
        base.StateReplayDestroy(msg);
        mFullEffect.SetActive(false);
        mTopFireEffect.SetActive(false);
    }
    public override void StateAttacked(AttackMsg msg)
    {
        // Attack messages are ignored while the tower is hidden.
        if (mBldSk == BuildingSk.Invisible)
            return;
        base.StateAttacked(msg);
    }
}
