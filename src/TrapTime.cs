/*
 * A trap with a limited lifetime, measured against server time. Confirming a build sets its end
 * time to now plus the configured duration. Once that time passes, the trap is sent to the destroy
 * state and shows a time-over icon, staying on the map until Recover restarts the timer. Update
 * checks the timer only in the build scene.
 */
using System;
using UnityEngine;
using Gof;

public class TrapTime : TrapBase
{
	public TrapTime()
	{
	}
    public GameObject Icon_TimeOver;
    protected TrapTimeData mTTData;
    protected CryptoIntVar mLastEffectTime;
    protected bool isTimeOver;
    public bool effective
    {
        get
        {
            if (mTTData == null)
                return false;

            return effectLeftTime > 0;
        }
    }

    public int effectLeftTime
    {
        get
        {
            if (mTTData == null)
                return 0;

            // For example, an end time of 1000 and a server time of 940 give 60 seconds. At 1010
            // the result clamps to 0 and effective turns false.
            return Mathf.Max((int)mTTData.effectEndTime - (int)DalteRen.instance.GetServerTime(), 0);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mLastEffectTime = 0;
        isTimeOver = false;
        // Icon_TimeOver must be assigned on the object, since Awake uses it without a null check.
        Icon_TimeOver.SetActive(false);
    }

    void Update()
    {
        if (WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            UpdateState();
        }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.TrapTimeConf conf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(this.objectID) as Conf.TrapTimeConf;
        // The duration is built from the config's day, hour and minute fields, with seconds fixed
        // at 0.
        mLastEffectTime = WOEUtility.ConvertToSec((int)conf.LastTimeDay, (int)conf.LastTimeHour, (int)conf.LastTimeMinute, 0);
    }

    public override void Init(ObjectData data)
	{
        base.Init(data);
        mTTData = data as TrapTimeData;

        // Checking right away lets a trap loaded after its end time switch state without waiting
        // for Update.
        UpdateState();
	}

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();

        mTTData = mBuildingData as TrapTimeData;
        this.mTTData.effectEndTime = (int)DalteRen.instance.GetServerTime() + (int)this.mLastEffectTime;

		this.mDirty = true;
	}

	/// <summary>
	/// Unlike the base, this only records the destroy state, saving it in the build scene when it
	/// changed, and idles the animation. It does not clear attackers or record a replay event, and
	/// the object stays.
	/// </summary>
	public override void StateDestory(int senderID)
    {
        this.mCurState = WOEStateID.STATE_Destroy;
        // save cur state
        if ((mBuildingData.buildingState != (int)this.mCurState) && (WOECamera.instance.activeSceneManager is BuildSceneManager))
        {
            this.mBuildingData.buildingState = (int)this.mCurState;
            this.mDirty = true;
        }

        if (this.mAnim != null)
        {
            this.mAnim.SetIdle();
        }
    }

    protected void UpdateState()
    {
        // The first block moves an expired idle trap to destroy. The second, guarded by
        // isTimeOver, shows the icon once per expiry.
        if (State == WOEStateID.STATE_Idle && mTTData != null && !effective)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Destroy, this.uID, this.uID, 0f);
            BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
            if (bsm != null)
            {
                bsm.UpdateBuildingOperate();
            }
        }

        if (isTimeOver == false && State == WOEStateID.STATE_Destroy && mTTData != null && !effective)
        {
            isTimeOver = true;
            Icon_TimeOver.SetActive(true);
        }
    }

    public void Recover()
    {
        // Only a trap in the destroy state can be recovered; in any other state this returns
        // without change.
        if (this.mCurState != WOEStateID.STATE_Destroy)
        {
            return;
        }

        mTTData.effectEndTime = (int)DalteRen.instance.GetServerTime() + (int)this.mLastEffectTime;
        this.mDirty = true;
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, this.uID, this.uID, 0f);
        WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        isTimeOver = false;
        Icon_TimeOver.SetActive(false);
    }

    protected override bool AttackCompleteDelegate()
    {
        WOECamera.instance.activeSceneManager.DestroyObject(this);
        return true;
    }

    public override int OperateCode
    {
        get
        {
            int mode = 0;

            mode = base.OperateCode;
            if (null == BuildMgr)
            { // 리플레이 시 
                return mode;
            }


            mode |= BuildingOperate.Type.OPERATE_Info;
            mode |= BuildingOperate.Type.OPERATE_Sell;

            if (!effective)
                mode |= BuildingOperate.Type.OPERATE_Repair;

            // RepairAll is offered whenever GetNeedRepairTrap returns any trap, not only when this
            // one needs repair.
            if (BuildMgr.GetNeedRepairTrap().Count != 0)
                mode |= BuildingOperate.Type.OPERATE_RepairAll;

            return mode;
        }
    }
}
