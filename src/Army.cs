/*
 * Base behaviour for soldier avatars in both friendly and enemy armies. It configures the required
 * AttackComponent from avatar config, applies blessing bonuses, and handles the seek, move,
 * attack, idle, attacked and destroy states. Targets come from the scene manager, and paths from
 * AStarPath. In replay (record-event) mode, targets arrive through SetReplayTarget rather than
 * live searching. The handlers share target, mNeedReseek, mSearchPos, mPathList and
 * mReplayCounter, and usually hand off to each other by sending delayed state messages through
 * MessageRouter. A slime-tower slow debuff temporarily scales move speed and attack interval, and
 * it is undone in FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake looks up the AttackComponent with GetComponent, so this attribute guarantees that lookup
/// finds one.
/// </summary>
[RequireComponent(typeof(AttackComponent))]
public abstract class Army : WOEAvatar
{
    /// <summary>
    /// Shadow sprite under the soldier. LevelChange swaps it to the "NPCShine" sprite and halves
    /// its scale, and Update or FixedUpdate then spins it while isNPCShine is set.
    /// </summary>
    public tk2dSprite SP_shadow;

    /// <summary>
    /// Serialized so it can be set in the inspector, but the friend property setter is what builds
    /// the health bar and wall-passing flag, so assign through the property at runtime.
    /// </summary>
    [SerializeField]
    protected bool mFriend;

    /// <summary>
    /// 區分兵營和今日焦點
    /// </summary>
    protected int mCampID = 0;


    /// <summary>
    /// Stays true until StateMove first reaches a visible building target in a HighLimitSceneManger
    /// scene and calls Aimed() on it, so that call happens once per soldier.
    /// </summary>
    protected bool mFirstTimeSeek = true;
    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so with 1 and 5 the idle delay in
    /// StateIdle is 1 to 4.
    /// </summary>
    protected int mIdleTimeMin = 1;
    protected int mIdleTimeMax = 5;
    /// <summary>
    /// Set only by LevelChange when a soldier is at its top upgrade level; Awake resets it.
    /// </summary>
    private bool isNPCShine = false;
    
    /// <summary>
    /// -1 marks "no speed cached". SetSlow stores the unslowed speed here only when the value is
    /// not positive, so repeated slows while already slowed keep the original speed instead of
    /// compounding.
    /// </summary>
    private float mCachedMovement = -1f;
    /// <summary>
    /// Same sentinel scheme as mCachedMovement, for the unslowed attack interval.
    /// </summary>
    private float mCachedInterval = -1f;
    /// <summary>
    /// Seconds since the last SetSlow call, advanced in UpdateSlow.
    /// </summary>
    private float mSlowElapseTime;
    /// <summary>
    /// Length of the current slow in seconds. Zero means no slow is active, and UpdateSlow does
    /// nothing.
    /// </summary>
    private float mSlowDuration;

    /// <summary>
    /// Overwritten from AvatarData in Init before base.Init runs.
    /// </summary>
    private Resource mTrainRes = Resource.RESOURCE_Food;//訓練該士兵需要的資源
    /// <summary>
    /// Looping debuff visual, created once and replayed on later slows. Both UpdateSlow and
    /// StateDestory stop it.
    /// </summary>
    AEffect mDebuffEft = null;
    /// <summary>
    /// Set from AvatarData.isSuccor in Init and exposed through IsSuccor.
    /// </summary>
    private bool mIsSuccor = false;

    /// <summary>
    /// In build mode FindTarget passes this value to GetObjectFromID, so it must be a valid object
    /// ID there.
    /// </summary>
    public int campID { get { return mCampID; } set { mCampID = value; } }

    public bool friend
    {
        get
        {
            return mFriend;
        }
        set
        {
            mFriend = value;

            // The health bar is created only for enemies, and never inside the virtual scene
            // simulator.
            bool enableHealthBar = true;
            if (DalsaVan.VirtualSceneSimulator.Instance.IsInVirtualScene)
            {
                enableHealthBar = false;
            }

            if (enableHealthBar && !mFriend)
            {
                if (null == mHealthBar)
                    mHealthBar = gameObject.AddComponent<HealthBar>();

                // When current HP exceeds total HP (for example 120 against 100), the surplus of
                // 20 goes into mExtraHp, so the bar's maximum becomes 120 and starts full.
                if (mCurHP > mTotalHP)
                {
                    mExtraHp = (int)(mCurHP - mTotalHP);
                }

                mHealthBar.Init(this, mUIYOffset, mTotalHP + mExtraHp, mFriend, false);
                mHealthBar.UpdateHP(mCurHP, 0);
                // Every enemy that gets a health bar ignores walls when pathing, whatever its
                // config said.
                mThroughWall = true;
            }
            else
            {
                // Friends, and enemies in the virtual scene, only pass walls in a
                // LowLimitSceneManager scene. Otherwise mThroughWall keeps the config value set in
                // InitWithPredefinedData.
                if (WOECamera.instance.activeSceneManager is LowLimitSceneManager)
                {
                    mThroughWall = true;
                }
            }
        }
    }

    public override bool needReseek
    {
        set
        {
            mNeedReseek = value;
            // A reseek takes effect at once except during Attack or Skill. In those states the
            // flag stays true, and AttackCompleteDelegate sends the seek after the swing finishes.
            if (mNeedReseek && mCurState != WOEStateID.STATE_Attack && mCurState != WOEStateID.STATE_Skill)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0);
                mNeedReseek = false;
            }
        }
        get
        {
            return mNeedReseek;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mAttackComponent = GetComponent<AttackComponent>();
        // The placement sound only plays in HighLimitSceneManger scenes.
        if (WOECamera.instance.activeSceneManager is HighLimitSceneManger)
        {
            CocMusicManager.instance.PlayPutSE(objectID);
        }
        isNPCShine = false;
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();
        Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
        // The level is clamped into the upgrade table. Level 0 reads entry 0, and level 5 with
        // three entries reads entry 2.
        int upgradeIndex = Mathf.Clamp((int)mLevel - 1, 0, conf.upgradeData.Count - 1);
        mAttackComponent.favoriteTarget = conf.favoriteTarget;
        mAttackComponent.targets = conf.targets;
        mAttackComponent.damageType = conf.damageType;
        mAttackComponent.range = conf.attackRange;
        mAttackComponent.areaRange = conf.areaAttackRange;
        mAttackComponent.interval = conf.attackInterval;
        mAttackComponent.damage = conf.upgradeData[upgradeIndex].attackValue;
        int maxLevel = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetMaxLevel(objectID);
        // damageMax is read from the entry at the config's max level, independent of this
        // soldier's own level.
        mAttackComponent.damageMax = conf.upgradeData[maxLevel].attackValue;
        mAttackComponent.additionalEffect = (int)conf.additionalEffect;
        mAttackComponent.shakeCamera = (conf.shakeCamera > 0) ? true : false;
        mArmorValue = conf.upgradeData[upgradeIndex].armorValue;
        
        // Config value for wall passing. The friend setter, which runs later in Init, can still
        // force this to true.
        mThroughWall = (conf.throughWall > 0) ? true : false;
    }
    public override void Init(ObjectData data)
    {
        // IsAttacker, succor flag and train resource are set before base.Init. friend is assigned
        // after it because its setter reads mCurHP and mTotalHP to build the health bar.
        IsAttacker = (data as AvatarData).friend;
        mIsSuccor = (data as AvatarData).isSuccor;
        mTrainRes = (data as AvatarData).trainRes;
        base.Init(data);
        friend = (data as AvatarData).friend;
        
        // LevelChange runs after base.Init, so it sees the final mLevel and can apply the
        // top-level shine.
        LevelChange(mLevel);
        // Blessing bonuses come from ReplayManager when replaying and from BlessingItemManager in
        // a live battle. Any other scene gets none. Both current and total HP are boosted so the
        // health ratio is kept.
        if (InRecordEventMode)
        {
            mAttackComponent.damage = ReplayManager.instance.AddBlessingAttack(this, mAttackComponent.damage);
            mAttackComponent.damageMax = ReplayManager.instance.AddBlessingAttack(this, mAttackComponent.damageMax);
            mCurHP = ReplayManager.instance.AddBlessingHP(this, mCurHP);
            mTotalHP = ReplayManager.instance.AddBlessingHP(this, mTotalHP);
        }
        else if (WOECamera.instance.activeSceneManager is BattleSceneManager)
        {
            mAttackComponent.damage = BlessingItemManager.Instance.AddBlessingAttack(this, mAttackComponent.damage);
            mAttackComponent.damageMax = BlessingItemManager.Instance.AddBlessingAttack(this, mAttackComponent.damageMax);
            mCurHP = BlessingItemManager.Instance.AddBlessingHP(this, mCurHP);
            mTotalHP = BlessingItemManager.Instance.AddBlessingHP(this, mTotalHP);
        }
        WOEFileLog.instance.Log(uID + " birth");
    }

    protected override void Update()
    {
        base.Update();
        // mNeedFixedUpdate decides which loop spins the shine shadow, so it turns in exactly one
        // of Update or FixedUpdate, at 50 degrees per second around the vertical axis.
        if (mNeedFixedUpdate)
        {
            return;
        }
        if (isNPCShine && SP_shadow != null)
        {
            SP_shadow.transform.RotateAround(SP_shadow.transform.position, Vector3.up, 50 * Time.deltaTime);
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // The slow timer advances every physics step, whether or not the shadow spins here.
        UpdateSlow();
        if (!mNeedFixedUpdate)
            return;
        if (isNPCShine && SP_shadow != null)
        {
            SP_shadow.transform.RotateAround(SP_shadow.transform.position, Vector3.up, 50 * Time.deltaTime);
        }
    }

    public override void StateSeek()
    {
        // In replay mode nothing is searched. A live target is re-applied only while
        // mReplayCounter is positive, which SetReplayTarget(msg) raises. A destroyed target only
        // drops the animation to Idle.
        if (InRecordEventMode)
        {
            mPathList = null;
            if (null != target && mReplayCounter > 0 && target.State != WOEStateID.STATE_Destroy && target.State != WOEStateID.STATE_ReplayDestroy)
            {
                SetReplayTarget(mTarget);
            }
            else if (null != target)
            {
                if (target.State == WOEStateID.STATE_Destroy || target.State == WOEStateID.STATE_ReplayDestroy)
                {
                    if (null != mAnim)
                    {
                        mAnim.ActionChange(AnimationType.Idle, false);
                    }
                }
            }
            // Each replay seek consumes one pending retarget, so a recorded target change is
            // re-applied only a bounded number of times.
            if (mReplayCounter > 0) mReplayCounter--;
            return;
        }
        base.StateSeek();
        WOEFileLog.instance.Log(uID + " StateSeek");
    }



    public virtual void StateAttack()
    {
        // Entering an attack cancels any pending replay retargets.
        if (mReplayCounter > 0)
        {
            mReplayCounter = 0;
        }
        mCurState = WOEStateID.STATE_Attack;

        if (mAnim != null)
        {
            mAnim.ActionChange(AnimationType.Attack, false);
            // The attack animation length equals the attack interval, so a slow that lengthens the
            // interval also stretches the animation.
            mAnim.AttackActionCompleteTime = mAttackComponent.interval;
            Vector3 attackDirection = mTarget.transform.position - this.transform.position;
            mAnim.DirectChange(attackDirection);
            // The delegates are bound only once, so repeated attacks do not re-create them.
            if (mAnim.attackActionDelegate == null)
            {
                mAnim.attackActionDelegate = new AnimControl.AttackActionDelegate(AttackDelegate);
            }
            if (mAnim.attackCompleteDelegate == null)
            {
                mAnim.attackCompleteDelegate = new AnimControl.AttackCompleteDelegate(AttackCompleteDelegate);
            }
            CocMusicManager.instance.PlayAttackSE(objectID);
        }
        WOEFileLog.instance.Log(uID + " StateAttack");
    }


    /// <summary>
    /// Invoked by the animation at the hit frame. The damage is dealt through the AttackComponent.
    /// </summary>
    protected virtual void AttackDelegate()
    {
        if (mTarget != null)
        {
            mAttackComponent.Attack();
            //播放攻擊音效
            CocMusicManager.instance.PlayFightHitSE(objectID);
        }

        if ((null == mTarget) || (mTarget.State == WOEStateID.STATE_Destroy || mTarget.State == WOEStateID.STATE_ReplayDestroy))
        {
            // Goes through the property while mCurState is still Attack, so only the flag is set,
            // and AttackCompleteDelegate performs the actual reseek.
            needReseek = true;
        }
    }


    /// <summary>
    /// Invoked when the attack animation ends. It decides whether to keep attacking the same target
    /// or to go back to Seek.
    /// </summary>
    protected virtual void AttackCompleteDelegate()
    {
        if (null == mTarget)
        {
            mNeedReseek = true;
        }
        else if (!mNeedReseek)
        {
            // The target may have moved, or the soldier been pushed, during the swing. Leaving
            // attack range also forces a reseek.
            Vector3 pos = mTarget.GetAttackPosition(this, MapPos.Null);
            if (!WOEUtility.InAttackRange(this.transform.position, pos, mAttackComponent.range))
            {
                mNeedReseek = true;
            }
        }
        if (mNeedReseek)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0);
            // The field is written directly here, because the property setter would send a second
            // seek message.
            mNeedReseek = false;
        }
    }


    public override void StateIdle()
    {
        base.StateIdle();
        if (mAnim != null)
        {
            mAnim.ActionChange(AnimationType.Idle, false);
        }

        // The soldier idles for a random 1 to 4 units before the delayed MSG_ChangeState message
        // moves it on.
        int nextMsgTime = Random.Range(mIdleTimeMin, mIdleTimeMax);
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, nextMsgTime);
    }


    public override void StateMove()
    {
        WOEFileLog.instance.Log(uID + " pos " + this.transform.position);
        base.StateMove();
        // While replaying, the last position that is not inside a standing wall is remembered in
        // mValidPos.
        if (InRecordEventMode)
        {
            Vector3 currentPos = transform.position;
            if (!StandInWall(currentPos))
            {
                mValidPos = currentPos;
            }
        }
        // Early arrival is only checked in HighLimitSceneManger scenes. Once the target's attack
        // position is in range, movement stops and ArriveAtDestination runs.
        if (mTarget != null && WOECamera.instance.activeSceneManager is HighLimitSceneManger)
        {
            if (mFirstTimeSeek)
            {
                WOEBuilding building = mTarget as WOEBuilding;
                if (building != null && !building.IsHide)
                {
                    building.Aimed();
                    mFirstTimeSeek = false;
                }
            }

            Vector3 pos = mTarget.GetAttackPosition(this, MapPos.Null);
            if (WOEUtility.InAttackRange(this.transform.position, pos, mAttackComponent.range))
            {
                ArriveAtDestination();
            }
        }
    }

    public override void StateAttacked(AttackMsg msg)
    {
        base.StateAttacked(msg);
        SceneManager smanager = WOECamera.instance.activeSceneManager;
        
        // Positive damage wakes the flamens to heal. Zero or negative damage does so only when HP
        // is already full.
        if (msg.damage > 0)
        {
            //通知所有該隊伍的Flamen執行HealAround
            smanager.TellFlamenReseek(this);

            //如果是我方士兵
            if (mFriend)
            {
                // A friendly soldier hit by an enemy soldier while it is locked on a building and
                // has no favourite target calls TellArmyToAttackEnemy with its own position.
                WOEObject obj = smanager.GetObjectFromID(msg.sender, false);
                if (obj != null)
                {
                    Army enemyArmy = obj as Army;
                    if (enemyArmy != null)
                    {
                        //被敵方成員攻擊, 並鎖定目標不是防禦建築
                        if (!enemyArmy.friend
                            && mTarget is WOEBuilding
                            && mAttackComponent.favoriteTarget == FavoriteTarget.FTT_Any)
                        {
                            smanager.TellArmyToAttackEnemy(this.transform.position);
                        }
                    }
                }
            }
            //如果自己是敵人
            else
            {
                WOEObject attackerObj = smanager.GetObjectFromID(msg.sender, false);
                if (attackerObj != null)
                {
                    Army friendlyArmy = attackerObj as Army;
                    if (friendlyArmy != null)
                    {
                        // An enemy hit by a friendly soldier retargets to that attacker only if
                        // the attacker's army type is one its AttackComponent can hit.
                        if (friendlyArmy.friend)
                        {
                            //如果可以攻擊到對方
                            if ((attackComponent.targets == Targets.TARGETS_Ground && friendlyArmy.armyType == ArmyType.AT_Ground) ||
                                (attackComponent.targets == Targets.TARGETS_Air && friendlyArmy.armyType == ArmyType.AT_Air) ||
                                (attackComponent.targets == Targets.TARGETS_GroundAndAir))
                            {
                                // With no current target the attacker is taken at once. Outside
                                // replay mode the change is recorded as a replay event, and the
                                // search origin is reset to the current spot.
                                if (target == null)
                                {
                                    target = attackerObj;
                                    if (!InRecordEventMode)
                                    {
                                        mSearchPos = this.transform.position;
                                        RecordReplayChangeTargetEvent(target);
                                    }
                                }
                                else
                                {
                                    bool inAttackRange = WOEUtility.InAttackRange(this.transform.position, target.transform.position, attackComponent.range);
                                    bool newTargetInAttackRange = WOEUtility.InAttackRange(this.transform.position, attackerObj.transform.position, attackComponent.range);
                                    
                                    // With an existing target, the attacker replaces it only if
                                    // the current target is out of range and the attacker is in
                                    // range. A soldier already hitting its target keeps it.
                                    if (!inAttackRange && newTargetInAttackRange)
                                    {
                                        target = attackerObj;
                                        if (!InRecordEventMode)
                                        {
                                            mSearchPos = this.transform.position;
                                            RecordReplayChangeTargetEvent(target);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            //如果UI血條是滿的
            if (mCurHP == mTotalHP)
            {
                //通知所有該隊伍的Flamen執行HealAround
                smanager.TellFlamenReseek(this);
            }
        }
    }
    /// <summary>
    /// The debuff effect is stopped even in replay mode. Replay deaths return early here and are
    /// handled by StateReplayDestroy instead.
    /// </summary>
    public override void StateDestory(int senderID)
    {
        if (null != mDebuffEft) mDebuffEft.Stop();
        if (InRecordEventMode)
        {
            return;
        }

        base.StateDestory(senderID);
         BattleSceneManager bSmanager = WOECamera.instance.activeSceneManager as BattleSceneManager;
         if (bSmanager != null)
         {
             // In battle scenes a friendly death is reported through SoldierDead. An enemy death
             // consumes an army from the castle unless this is a local battle, and every enemy
             // death updates the wave.
             if (mFriend)
             {
                 bSmanager.SoldierDead((int)objectID, this);
             }
             else if (SnsGameManager.instance.battleType != SnsGameManager.BattleType.LocalBattle)
             {
                bSmanager.empireCastle.ConsumeArmy(this);
             }
             if (!mFriend)
             {
                bSmanager.UpdateWave();
             }
         }
        CocMusicManager.instance.PlayDeadSE(objectID);
    }

    public void StateShockBack(ShockBackMsg msg)
    { }

    /// <summary>
    /// In build mode the soldier walks to the object whose ID is campID. In battle mode it picks
    /// the first candidate from GetPotentialTargetList.
    /// </summary>
    protected override void FindTarget()
    {
        SceneManager smanager = WOECamera.instance.activeSceneManager;
        List<WOEObject> potentialTargetList = new List<WOEObject>();

        //some army came to base, change their target to somebody else
        if (mStateMachine is ArmyStateMachine_BuildMode)
        {
            target = smanager.GetObjectFromID(campID, false);
            potentialTargetList.Add(target);
            mPathList = null;
            mSearchPos = this.transform.position;
            AStarPath.instance.FindPath(this, potentialTargetList);
        }
        else
        {
            potentialTargetList = smanager.GetPotentialTargetList(this);
            // An empty candidate list leaves the target, path and state unchanged.
            if (potentialTargetList.Count != 0)
            {
                //if wall has been destroyed we should change target
                WOEObject preTarget = target;
                // A destroyed wall sets this flag, and the soldier then drops whatever it was
                // doing for the first candidate.
                if (mReseekCauseWallDestory)
                {
                    mReseekCauseWallDestory = false;
                    target = potentialTargetList[0];
                }
                //else if this army is already stopped by a wall
                //this army should attack that wall
                else if (target is Wall)
                {
                    // While a standing wall blocks it, the soldier switches to the first candidate
                    // only if that candidate is already in range. Otherwise it keeps hitting the
                    // wall.
                    if (target.State != WOEStateID.STATE_Destroy)
                    {
                        target = potentialTargetList[0];
                        Vector3 tmpPos = target.GetAttackPosition(this, MapPos.Null);
                        if (WOEUtility.InAttackRange(this.transform.position, tmpPos, attackComponent.range))
                        {
                            target = potentialTargetList[0];
                        }
                        else
                        {
                            target = preTarget;
                        }
                    }
                    else
                    {
                        target = potentialTargetList[0];
                    }
                }
                else
                {
                    target = potentialTargetList[0];
                }

                Vector3 pos = target.GetAttackPosition(this, MapPos.Null);
                bool inAttackRange = WOEUtility.InAttackRange(this.transform.position, pos, attackComponent.range);
                if (inAttackRange)
                {
                    // Already in range: attack at once without pathing.
                    MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, uID, uID, 0);
                }
                else
                {
                    mPathList = null;
                    mSearchPos = this.transform.position;

                    // StandInWall is only true for friends. A friend standing on a live wall cell
                    // searches from TakeoffWall's position, and its current position is then put
                    // first in the path so movement starts from where it really is.
                    if (!throughWall && StandInWall(mSearchPos))
                    {
                        mSearchPos = TakeoffWall();
                        AStarPath.instance.FindPath(this, potentialTargetList);
                        if (mPathList != null)
                        {
                            mPathList.Insert(0, this.transform.position);
                        }
                    }
                    else
                    {
                        mSearchPos = this.transform.position;
                        AStarPath.instance.FindPath(this, potentialTargetList);
                    }
                }
                // Every battle-mode retarget is recorded so a replay can reproduce it through
                // SetReplayTarget.
                RecordReplayChangeTargetEvent(target);
            }
        }
    }

    protected override void ArriveAtDestination()
    {
        base.ArriveAtDestination();
        
        // In build mode a soldier using 2D animation turns to face right on arrival.
        if (mAnim != null && mStateMachine is ArmyStateMachine_BuildMode && !mAnim.Control3D)
        {
            mAnim.DirectChange(Vector3.right);
        }
    }


    /// <summary>
    /// The shine effect applies only to object IDs from AID_Farmer up to, but not including,
    /// AID_Footman plus SoliderTypeCount.
    /// </summary>
    public void LevelChange(int level)
    {
        //設定NPC的level upgrade效果
        if (WOEObjectID.AID_Farmer <= objectID && WOEObjectID.AID_Footman + PlayerData.SoliderTypeCount > objectID)
        {
            Conf.AvatarConf theConf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
            string name = theConf.name;
            int upgradeDataCount = theConf.upgradeData.Count;

            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewSoldierEffect &&
                SP_shadow != null &&
                level == upgradeDataCount)
            {
                isNPCShine = true;
                SP_shadow.SetSprite("NPCShine");
                Vector3 scale = SP_shadow.transform.localScale;
                // All axes are set from half of the x scale. An x scale of 2 makes the shadow
                // scale 1 on every axis.
                scale.x = scale.y = scale.z = (0.5f) * scale.x;
                SP_shadow.transform.localScale = scale;
            }
        }

        if (mAnim != null)
        {
            mAnim.LevelChange(level);
        }
        // UpdateLevelMaterial is called for every object ID, outside the shine range check.
        UpdateLevelMaterial();
    }

    public void PlayStandByAnim()
    {
        if(mAnim != null)
            mAnim.ActionChange(AnimationType.StandBy, false);
    }


    /// <summary>
    /// 一定要重設target, 不然在RefreshPopulation會有error
    /// </summary>
    /// <param name="obj"></param>
    public override void RelocateTarget(WOEObject obj)
    {
        // In replay mode retargets come only from recorded events, so relocation requests are
        // ignored.
        if (InRecordEventMode)
            return;

        target = obj;
        RecordReplayChangeTargetEvent(obj);
    }

    /// <summary>
    /// StateSeek記錄下來時, 如果發現target 不同, 會重新trigger這個函數
    /// </summary>
    /// <param name="msg"></param>
    protected override void SetReplayTarget(ReplayChangedTargetMsg msg)
    {
        // Recorded target IDs that no longer resolve to an object are ignored.
        SceneManager smanager = WOECamera.instance.activeSceneManager;
        WOEObject newTarget = null;
        newTarget = smanager.GetObjectFromID(msg.targetUid, false);
        if(null == newTarget)
        {
            return;
        }

        // Only x and z of the search origin are taken from the record. The height is left as it
        // was.
        mSearchPos.x = msg.x;
        mSearchPos.z = msg.z;

        try
        {
            // Raising the counter lets the next replay StateSeek re-apply this target. Any
            // exception from retargeting is caught and discarded.
            mReplayCounter++;
            SetReplayTarget(newTarget);
        }
        catch (System.Exception)
        {}
    }

    protected override void SetReplayTarget(WOEObject tgt)
    {
        bool autoNavi = false;
        // Automatic navigation is enabled only when mTargetCounter is below 5. The counter is
        // reset on every replay retarget.
        if (mTargetCounter < 5)
        {
            autoNavi = true;
        }
        mTargetCounter = 0;

        mPathList = null;
        SceneManager smanager = WOECamera.instance.activeSceneManager;
        List<WOEObject> potentialTargetList = new List<WOEObject>();
        potentialTargetList.Add(tgt);
        if (potentialTargetList.Count != 0)
        {
            //if wall has been destroyed we should change target
            WOEObject preTarget = target;
            // The same wall rules as FindTarget, applied to the single recorded target instead of
            // a searched list.
            if (mReseekCauseWallDestory)
            {
                mReseekCauseWallDestory = false;
                target = potentialTargetList[0];
            }
                //else if this army is already stopped by a wall
                //this army should attack that wall
            else if (target is Wall)
            {
                if (target.State != WOEStateID.STATE_Destroy)
                {
                    target = potentialTargetList[0];
                    Vector3 tmpPos = target.GetAttackPosition(this, MapPos.Null);
                    if (WOEUtility.InAttackRange(this.transform.position, tmpPos, attackComponent.range))
                    {
                        target = potentialTargetList[0];
                    }
                    else
                    {
                        target = preTarget;
                    }
                }
                else
                {
                    target = potentialTargetList[0];
                }
            }
            else
            {
                target = potentialTargetList[0];
            }

            Vector3 pos = target.GetAttackPosition(this, MapPos.Null);
            bool inAttackRange = WOEUtility.InAttackRange(this.transform.position, pos, attackComponent.range);
            if (inAttackRange)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, uID, uID, 0);
            }
            else
            {
                mPathList = null;
                mSearchPos = this.transform.position;

                // Unlike FindTarget, this branch does not put the current position at the front of
                // the path after leaving a wall.
                if (!throughWall && StandInWall(mSearchPos))
                {
                    mSearchPos = TakeoffWall();
                }
                AStarPath.instance.FindPath(this, potentialTargetList, autoNavi);
            }
        }
    }

    /// <summary>
    /// The replay counterpart of StateDestory. It reports friendly deaths and enemy consumption the
    /// same way but does not update the wave.
    /// </summary>
    public override void StateReplayDestroy(WOEMessage msg)
    {
        base.StateReplayDestroy(msg);
        BattleSceneManager bSmanager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        if (bSmanager != null)
        {
            if (mFriend)
            {
                bSmanager.SoldierDead((int)objectID, this);
            }
            else if (SnsGameManager.instance.battleType != SnsGameManager.BattleType.LocalBattle)
            {
                bSmanager.empireCastle.ConsumeArmy(this);
            }
        }
        CocMusicManager.instance.PlayDeadSE(objectID);
    }

    protected bool StandInWall(Vector3 pos)
    {
        // Only friendly soldiers count as standing in a wall, so enemies never take the
        // wall-escape path.
        if(!friend)
        {
            return false;
        }

        MapPos mapPos = WOEUtility.WorldPosToMapPos(pos, ObjectType.OT_Building);
        // The world position is converted to a building-grid cell, and only an intact wall in that
        // cell counts.
        WOEBuilding wall = MapManager.instance.arrayMap[mapPos.x, mapPos.y];
        if (wall != null && wall.objectID == WOEObjectID.BID_Wall && wall.State != WOEStateID.STATE_Destroy)
        {
            return true;
        }
        return false;
    }

    #region Slow Effect
    /// <summary>
    /// SetSlow 的wrapper, 詳見SetSlow定義
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="attacker"></param>
    public void SetSlimeAttack(float delay, WOEObject attacker)
    {
        // The attacker must be a building whose configs are slime tower configs, or nothing
        // happens. The tower's attack interval becomes the slow delay, and an attack message
        // carries the upgrade's attackValue together with this army's antiArmor.
        WOEBuilding slime = attacker as WOEBuilding;
        if(slime == null)
        {
            return;
        }

        Conf.SlimeTowerConf slimeConf = slime.BuildConf as Conf.SlimeTowerConf;
        if(slimeConf == null)
        {
            return;
        }

        Conf.SlimeTowerUpgradeConf slimeUpgradeConf = slime.BuildUpgradeConf as Conf.SlimeTowerUpgradeConf;
        SetSlow(slimeConf.attackInterval, slimeUpgradeConf.reduceSpeed, slimeUpgradeConf.reduceAttackSpeed);
        MessageRouter.instance.SendAttackMessage(slimeUpgradeConf.attackValue, uID, attacker.uID, 0, attackComponent.antiArmor);
    }

    /// <summary>
    /// 士兵會因為史萊姆塔的攻擊而造成"短時間的"速度和攻擊速度下降
    /// 此方法設定這些數值
    /// </summary>
    /// <param name="delay">作用的時間長度</param>
    /// <param name="reduceSpeed">此兵會受到原移動速度 reduceSpeed% 的影響</param>
    /// <param name="reduceAttackSpeed">此兵會受到原攻速 reduceAttackSpeed% 的影響</param>
    public void SetSlow(float delay, int reduceSpeed, int reduceAttackSpeed)
    {
        // Dead soldiers, live or replayed, are not slowed.
        if (State == WOEStateID.STATE_Destroy || State == WOEStateID.STATE_ReplayDestroy)
        {
            return;
        }

        float _percentMax = 100f;
        mSlowElapseTime = 0;
        // The slow lasts twice the delay. A tower interval of 1.5 gives 3 seconds.
        mSlowDuration = delay + delay;//要OwnerObject結束攻擊動畫之後, 特效還要存在一段時間

        if (mCachedMovement <= 0)
            mCachedMovement = MoveSpeed;
        // reduceSpeed is the percentage of normal speed kept. A base speed of 4 with reduceSpeed
        // 60 moves at 2.4.
        MoveSpeed = mCachedMovement * (float)reduceSpeed / _percentMax;

        if (mCachedInterval <= 0)
            mCachedInterval = attackComponent.interval;
        // reduceAttackSpeed lengthens the interval by that percentage. An interval of 1.0 with 50
        // becomes 1.5, always computed from the cached unslowed value.
        mAttackComponent.interval = mCachedInterval * ((_percentMax + (float)reduceAttackSpeed) / _percentMax);

        //create effect
        AEffect slowEffect = EffectManager.instance.NewAttackEffect(this, transform, AEffect.AtkType.Slime);
        if (null != slowEffect)
        {
            slowEffect.Play();
        }

        if (null == mDebuffEft)
        {
            // The debuff effect is attached to the "dfRoot" child when one exists, otherwise to
            // the soldier itself.
            Transform tmr = transform.FindChild("dfRoot");
            if (null == tmr)
            {
                tmr = transform;
            }
            mDebuffEft = EffectManager.instance.NewAttackEffect(this, tmr, AEffect.AtkType.SlimeDebuff);
        }
        if (null != mDebuffEft)
        {
            mDebuffEft.Play();
        }
    }

    /// <summary>
    /// Restores speed and interval once the slow duration has passed. New SetSlow calls reset the
    /// elapsed time, which extends the slow.
    /// </summary>
    private void UpdateSlow()
    {
        if (mSlowDuration <= 0) return;

        mSlowElapseTime += Time.deltaTime;
        if (mSlowElapseTime > mSlowDuration)
        {
            mSlowDuration = 0;
            MoveSpeed = mCachedMovement;
            attackComponent.interval = mCachedInterval;

            // The sentinels are cleared so the next slow caches the current, restored values.
            mCachedMovement = -1;
            mCachedInterval = -1;

            if (null != mDebuffEft)
            {
                mDebuffEft.Stop();
            }
        }
    }
    #endregion

    /// <summary>
    /// 是否為援軍
    /// </summary>
    public bool IsSuccor
    {
        get { return mIsSuccor; }
    }

    /// <summary>
    /// 訓練該士兵需要的資源種類
    /// </summary>
    public Resource TrainRes
    {
        get { return mTrainRes; }
    }
}
