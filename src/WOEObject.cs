/*
 * Base for map objects. It holds level, hit points, armor, upgrade values and state, and links
 * attackers and targets in both directions through the target setter. StateAttacked turns an
 * AttackMsg into damage after armor, blessing bonuses and a minimum, updates the health bar, and
 * asks the message router for the destroy state at 0 HP. During a replay with recorded events,
 * live seeking, retargeting and death are skipped, and StateReplayTarget and StateReplayDestroy
 * apply the recorded ones instead. Outside replays, when recording is enabled, target and state
 * changes are written as events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class WOEObject : MonoBehaviour
{
	public WOEObjectID objectID;
	public int uID;
	[SerializeField]
	protected CryptoIntVar mLevel;
	[SerializeField]
	protected CryptoIntVar mTotalHP;
	[SerializeField]
	protected CryptoIntVar mCurHP;
	[SerializeField]
	protected WOEStateID mCurState;
	[SerializeField]
	protected Resource mUpgradeResource;
	[SerializeField]
	protected CryptoIntVar mUpgradeCost;
	[SerializeField]
	protected CryptoIntVar mUpgradeTime;
	[SerializeField]
	protected CryptoIntVar mArmorValue;
    /// <summary>
    /// HP above the configured total, taken when the health bar is first created. For example, 120
    /// current over 100 total gives 20, and the bar and clamp then use 120 as the maximum.
    /// </summary>
    protected CryptoIntVar mExtraHp;

    /// <summary>
    /// Objects whose target is this one; filled by the target setter and cleared by DoDestroy.
    /// </summary>
    protected List<WOEObject> mAttackerList = new List<WOEObject>();
    protected Dictionary<int, MapPos> mAttackerIDDict = new Dictionary<int, MapPos>();
    protected int mReplayCounter = 0;
    protected string mName;
    protected float mUIYOffset;
    protected WOEStateMachine mStateMachine;
    protected HealthBar mHealthBar;
    protected WOEObject mTarget;
    protected AttackComponent mAttackComponent;
    protected bool mNeedReseek = false;
    protected WOEStateID mLastState;
    public int reseekRangeCount;
    protected bool mIsReborning  = false;
    private bool mIsAtker = false;

    public WOEStateID State
    {
        get { return this.mCurState; }
        // Only this setter records mLastState. The State* methods write mCurState directly and
        // leave mLastState unchanged.
        set
        {
            this.mLastState = this.mCurState;
            this.mCurState = value;
        }
    }

    public Resource upgradeResource
	{
        get { return this.mUpgradeResource; }
        set { this.mUpgradeResource = value; }
	}
	public int upgradeCost
	{
        get { return this.mUpgradeCost; }
        set { this.mUpgradeCost = value; }
	}
	public int upgradeTime
	{
        get { return this.mUpgradeTime; }
	}
	public int level
	{
        get { return this.mLevel; }
        set { this.mLevel = value; }
	}
	public int totalHP
	{
        get { return this.mTotalHP; }
	}
	public int curHP
	{
        get { return this.mCurHP; }
	}
	public string name
	{
        get { return mName; }
    }

    /// <summary>
    /// The default minimum damage is 1 whatever the attack value; subclasses can override it.
    /// </summary>
    public virtual int GetMinDamaged(int attack)
    {
        int calcDamage = 1;
        return calcDamage;
    }

    public virtual WOEObject target
    {
        get
        {
            return mTarget;
        }
        // Moves this object from the old target's attacker list to the new one's, so both sides
        // stay consistent. Assigning null only removes it.
        set
        {
            if (mTarget != null)
            {
                mTarget.RemoveAttacker(this);
            }
            mTarget = value;

            if (mTarget != null)
            {
                mTarget.AddAttacker(this);
            }
        }
    }

    public virtual void RelocateTarget(WOEObject obj)
    {
        // Ignored during a replay with recorded events, where targets come from StateReplayTarget.
        if (InRecordEventMode == true)
        {
            return;
        }

        target = obj;
    }

    public int targetID
    {
        get
        {
            int id = 0;
            if (mTarget != null)
            {
                id = mTarget.uID;
            }
            return id;
        }
    }

    public AttackComponent attackComponent
    {
        get { return this.mAttackComponent; }
    }

    public virtual bool needReseek
    {
        get { return this.mNeedReseek; }
        set { this.mNeedReseek = value; }
    }

	protected virtual void Awake()
	{
		mLevel = 0;
		mTotalHP = 0;
		mCurHP = 0;
		mUpgradeCost = 0;
		mUpgradeTime = 0;
		mArmorValue = 0;
        this.mExtraHp = 0;
        mIsReborning = false;
    }
    protected virtual void OnDestroy()
    {
        Clear();
    }

    public virtual void Clear()
    {
        if (mHealthBar != null)
        {
            mHealthBar.Clear();
        }
    }

    protected virtual void InitWithPredefinedData()
    {
    }
    public abstract void Init(ObjectData data);
    public abstract Vector3 GetAttackPosition(WOEObject obj, MapPos startPos);
    public Vector3 GetAttackPosition(WOEObject obj)
    {
        return GetAttackPosition(obj, MapPos.Null);
    }
	public virtual void Init(ObjectData data, PlayerData roleData)
	{
        this.Init(data);
	}

    public void AddAttacker(WOEObject obj)
    {
        if (mAttackerList.Contains(obj) == false)
        {
            mAttackerList.Add(obj);
        }
    }

    public void RemoveAttacker(WOEObject obj)
    {
        if (mAttackerList.Contains(obj) == true)
        {
            mAttackerList.Remove(obj);
        }
    }

    protected virtual void FindTarget()
    {
    }

    public virtual void StateIdle()
    {
        mCurState = WOEStateID.STATE_Idle;
    }

    public virtual void StateSeek()
    {
        mCurState = WOEStateID.STATE_Seek;

        // In a replay with recorded events, only NPCs still search for targets themselves.
        if (InRecordEventMode && !(this is NPC))
        {
            return;
        }
        FindTarget();
    }

    public virtual void StateAttacked(AttackMsg msg)
    {
        int minDamage = 0;
        WOEFileLog.instance.Log(uID + " StateAttacked from " + msg.sender);
        if (mHealthBar == null)
        {
            // Extra HP is captured only once, when the bar is first added, but Init runs on every
            // hit with the current maximum.
            if (mCurHP > mTotalHP)
            {
                mExtraHp = mCurHP - mTotalHP;
            }
            mHealthBar = this.gameObject.AddComponent<HealthBar>();
        }
        if (this is WOEBuilding)
        {
            mHealthBar.Init(this, mUIYOffset, mTotalHP + mExtraHp, true, true);
        }
        else
        {
            mHealthBar.Init(this, mUIYOffset, mTotalHP + mExtraHp);
        }

        WOEObject attackTarget = WOECamera.instance.activeSceneManager.GetObjectFromID(msg.sender);

        int upDamage = 0;
        bool bMultiHellTower = false;
        if (null != attackTarget)
        {
            HellTower ht = attackTarget as HellTower;
            // A hell tower in multi-attack mode gets no blessing bonus.
            if (null != ht && ht.attackMode == HellTowerMode.MultiAttack)
            {//hell tower multi attack 
                bMultiHellTower = true;
            }
        }
        if (null != attackTarget && false == bMultiHellTower)
        {
            upDamage = BlessingItemManager.Instance.AddBlessingAnti(attackTarget, 3, objectID);//증폭 공격력
        }

		//피해 감소 HP레벨 따라서 내성이 다름.
		if (upDamage > 0)
        {
			// The defender's resistance cuts the bonus by a percentage taken from the attacker's
			// value at the defender's HP level. For example, a bonus of 10 and a value of 30 take
			// off 3, leaving 7; a result below 0 becomes 0.
			int antiValue = BlessingItemManager.Instance.AddBlessingAnti(this, 4, objectID);//내성
			if(antiValue > 0)
			{
				int curLv = BlessingItemManager.Instance.GetHpLv(this);
				if(curLv > 0)
				{
					int temp = BlessingItemManager.Instance.GetAtkValByHpLv(attackTarget, curLv);
					float plusAtk = temp;
					plusAtk = plusAtk * upDamage / 100f;
					upDamage -= (int)plusAtk;
				}
			}
			upDamage = upDamage > 0 ? upDamage : 0;
        }
        if ((int)msg.damage > 0)
        {
            minDamage = GetMinDamaged(msg.damage);
            // Armor is reduced by antiArmor but not below 0. For example, armor 10 and antiArmor 3
            // leave 7, so 20 damage becomes 13; the bonus is then added and the total raised to at
            // least the minimum. Damage of 0 or less skips all of this and is applied as is.
            int armor = System.Math.Max(0, mArmorValue - msg.antiArmor);
            msg.damage = msg.damage > armor ? msg.damage - armor : 0;
            msg.damage = msg.damage + upDamage;
           
			// 최소 데미지 검색
			if (msg.damage < minDamage)
            {
                msg.damage = minDamage;
            }

        }

		

		mCurHP -= msg.damage;
		// HP stays between 0 and total plus extra, so negative damage raises HP only up to that
		// maximum.
		mCurHP = Mathf.Clamp(mCurHP, 0, mTotalHP + mExtraHp);
		mHealthBar.UpdateHP(mCurHP, mTotalHP + mExtraHp);
        CheakDeath(msg);
    }

    /// <summary>
    /// hp 0인지 검사해서 stateDestroy 호출
    /// </summary>
    /// <param name="msg"></param>
    protected virtual void CheakDeath(AttackMsg msg)
    {
        // At 0 HP or below this requests the destroy state through the router, using the message's
        // receiver and sender, rather than changing state directly.
        if (mCurHP <= 0)
        {
            if (InRecordEventMode == true)
            {
                return;
            }
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Destroy, msg.receiver, msg.sender);

        }
    }

    public virtual void StateDestory(int senderID)
    {
        if (InRecordEventMode == true)
        {
            return;
        }

        // The state is set first, then attackers are told to reseek, then the change is recorded
        // for replay.
        mCurState = WOEStateID.STATE_Destroy;
        DoDestroy();
        RecordReplayChangeState(senderID);
    }

    public void SetStateMachine(WOEStateMachine machine)
    {
        mStateMachine = machine;
    }

    public bool ProcessStateMachine(WOEStateID stateID, WOEMessage msg)
    {
        if (mStateMachine == null)
        {
            return false;
        }
        // Without a state machine, every message is reported as not processed.
        return mStateMachine.Process(stateID, msg);
    }

    // 공격을 받았지만 다시 완파 되지는 않았음. 일단은... 
    // 공격에 대한 상태 갱신을 해줘서 하나 만들었음...
    public void TestRobReset()
    {
        // Restores full HP and idle state without touching the health bar or the attacker lists.
        this.mCurHP = this.mTotalHP;
        this.mCurState = WOEStateID.STATE_Idle;
    }

    public bool InRecordEventMode
    {
        get
        {
            // All four conditions must hold: a replay scene, an existing ReplayManager, a replay
            // playing and recorded events present.
            if ((WOECamera.instance.activeSceneManager is ReplaySceneManager) &&
                null != ReplayManager.instance &&
                ReplayManager.instance.isReplay == true &&
                ReplayManager.instance.hasRcEvents == true)
            {//replay 
                return true;
            }
            return false;
        }
    }

    protected void RecordReplayChangeTargetEvent(WOEObject target)
    {
        // Events are recorded only when enabled in settings and not while a replay is playing.
        // When recording is enabled, ReplayManager.instance must exist, since it is read without a
        // null check.
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasRecordEvent == false ||
            true == ReplayManager.instance.isReplay)
        {
            return;
        }
        ChangeTargetEvent evtData = new ChangeTargetEvent();
        evtData.msgType = (int)CHANGE_EVENT_TYPE.TARGET;
        evtData.recvier = this.uID;
        evtData.rover = target.uID;
        if (this is Army)
        {
            Army army = this as Army;

            // Army positions are stored as text with three decimals in invariant culture, so 1.5
            // becomes "1.500" regardless of the current culture.
            evtData.x = army.SearchPos.x.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
            evtData.z = army.SearchPos.z.ToString("f3", System.Globalization.CultureInfo.InvariantCulture);
        }
        ReplayManager.instance.SetRecordEvent(evtData);
    }

    protected void RecordReplayChangeTargetEvent(List<WOEObject> targets)
    {
        List<int> idList = null;
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasRecordEvent == false ||
            true == ReplayManager.instance.isReplay)
        {
            return;
        }
        idList = new List<int>();
        ChangeMultiTargetsEvent evtData = new ChangeMultiTargetsEvent();
        evtData.msgType = (int)CHANGE_EVENT_TYPE.TARGETS;
        evtData.recvier = this.uID;
        foreach (WOEObject wo in targets)
        {
            idList.Add(wo.uID);
        }
        // Gated the same way as the single-target version; target uIDs are stored in list order.
        evtData.rovers = idList.ToArray();
        ReplayManager.instance.SetRecordEvent(evtData);
    }

    public virtual void StateReplayTarget(WOEMessage msg)
    {
        ReplayChangedTargetMsg info = null;

        // msg must be a ReplayChangedTargetMsg; otherwise info is null when passed on.
        mCurState = WOEStateID.STATE_Seek;
        info = msg as ReplayChangedTargetMsg;
        SetReplayTarget(info);
    }

    protected virtual void SetReplayTarget(ReplayChangedTargetMsg msg)
    {
        SceneManager sm = WOECamera.instance.activeSceneManager;

        // Goes through the target setter, so attacker lists update as in live play.
        this.target = sm.GetObjectFromID(msg.targetUid);
    }

    protected virtual void SetReplayTarget(WOEObject t)
    {

    }

    protected void RecordReplayChangeState(int sender)
    {
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasRecordEvent == false ||
            true == ReplayManager.instance.isReplay)
        {
            return;
        }
        ChangeStateEvent evtData = new ChangeStateEvent();
        evtData.msgType = (int)CHANGE_EVENT_TYPE.STATE;
        evtData.sender = sender;
        evtData.recvier = this.uID;
        ReplayManager.instance.SetRecordEvent(evtData);
    }

    public virtual void StateReplayDestroy(WOEMessage msg)
    {
        // Replays the destruction without the InRecordEventMode check and without recording
        // another event.
        mCurState = WOEStateID.STATE_Destroy;
        DoDestroy();
    }

    protected void DoDestroy(bool isClearHealthBar = true)
    {
        if (isClearHealthBar && mHealthBar != null)
        {
            mHealthBar.Clear();
        }

        // The loop runs over a copy, so it is unaffected by changes to mAttackerList while
        // needReseek is being set.
        List<WOEObject> list = new List<WOEObject>();
        foreach (WOEObject obj in mAttackerList)
        {
            list.Add(obj);
        }

        foreach (WOEObject obj in list)
        {
            // Each former attacker is flagged to pick a new target, since this one is gone.
            obj.needReseek = true;
        }
        mAttackerList.Clear();
        this.mAttackerIDDict.Clear();
    }
    public bool IsAttacker
    {
        get
        {
            return this.mIsAtker;
        }
        set
        {
            this.mIsAtker = value;
        }
    }
}
