using UnityEngine;

// 资源收集器（金矿、农场）：按每小时产量持续生产，存满 totalCapacity 后停止；
// 已生产的数量由上次收取时间（ResourceCollectorData.lastClearTime）推算，收取后进入玩家的资源
public class ResourceCollector : WOEBuilding
{
    protected ResourceCollectorData mCollectorData;
    protected Resource mCollectResource;
    protected CryptoIntVar mProductionRate;
    protected CryptoIntVar mProductionRateMax;
    protected float mProductionScale = 1f;
    protected CryptoIntVar mTotalCapacity;
    protected int mCurCapacity;
    protected CollectorRobComponent mRobComponent;

    public Resource collectResource
    {
        get { return mCollectResource; }
    }

    // 每小时产量
    public int productionRate
    {
        get { return mProductionRate; }
    }

    public int productionRateMax
    {
        get { return mProductionRateMax; }
    }

    // 产量倍率（含加速道具）
    public float productionScale
    {
        get { return mProductionScale; }
    }

    public int totalCapacity
    {
        get { return mTotalCapacity; }
    }

    public int curCapacity
    {
        get
        {
            UpdateCapacity();
            return mCurCapacity;
        }
    }

    public CollectorRobComponent robComponent
    {
        get { return mRobComponent; }
        set { mRobComponent = value; }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.CollectorConf conf = mBldConf as Conf.CollectorConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mCollectResource = conf.collectResource;
        mProductionRate = conf.upgradeData[level].resourcePerHour;
        mProductionRateMax = conf.upgradeData[conf.upgradeData.Count - 1].resourcePerHour;
        mTotalCapacity = conf.upgradeData[level].resourceMax;
        mProductionScale = conf.scale * CurAccRatio;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mCollectorData = mBuildingData as ResourceCollectorData;
        UpdateCapacity();
    }

    public override void Clear()
    {
        base.Clear();
        if (mRobComponent != null)
        {
            mRobComponent.Clear();
        }
    }

    // 由上次收取的时间推算当前存量
    protected void UpdateCapacity()
    {
        if (mCollectorData == null)
        {
            return;
        }
        if (mCurState == WOEStateID.STATE_Upgrade || mProductionRate <= 0)
        {
            mCurCapacity = 0;
            return;
        }
        int seconds = Mathf.Max(0, (int)DalteRen.instance.GetServerTime() - mCollectorData.lastClearTime);
        float produced = seconds * mProductionScale * mProductionRate / 3600f;
        mCurCapacity = Mathf.Clamp((int)produced, 0, mTotalCapacity);
    }

    // 产量变化（加速开始或结束）时保持当前存量不变，重设生产的起点
    protected void RefreshProduction()
    {
        if (mCollectorData == null)
        {
            return;
        }
        UpdateCapacity();
        Conf.CollectorConf conf = mBldConf as Conf.CollectorConf;
        mProductionScale = conf.scale * CurAccRatio;
        SetCapacity(mCurCapacity);
    }

    // 把存量换算为上次收取的时间
    protected void SetCapacity(int capacity)
    {
        int curTime = (int)DalteRen.instance.GetServerTime();
        int seconds = 0;
        if (mProductionRate > 0 && mProductionScale > 0)
        {
            seconds = Mathf.CeilToInt(capacity * 3600f / (mProductionScale * mProductionRate));
        }
        mCollectorData.lastClearTime = curTime - seconds;
        mCurCapacity = capacity;
        mDirty = true;
    }

    // 收取：存量进入玩家的资源，仓库放不下的部分留在收集器中
    public void Collect()
    {
        int capacity = curCapacity;
        if (capacity <= 0)
        {
            return;
        }

        BuildSceneManager sceneManager = WOECamera.instance.buildSceneManager;
        int collected = sceneManager.ChangeResource(mCollectResource, capacity);
        if (collected <= 0)
        {
            return;
        }
        SetCapacity(capacity - collected);

        Gof.Singleton<Sns.InstructionManager>.Instance.AddCollectInst((int)mLevel, objectID, uID, mCollectResource, collected);

        ResourceCount count = gameObject.AddComponent<ResourceCount>();
        count.Init(mUIYOffset, mCollectResource, collected, transform.position);
        if (mAnim != null)
        {
            if (mCollectResource == Resource.RESOURCE_Gold)
            {
                mAnim.EffectSelectGold((int)objectID);
            }
            else
            {
                mAnim.EffectSelectFood((int)objectID);
            }
        }
    }

    public virtual void StateProduce()
    {
        mCurState = WOEStateID.STATE_Produce;
        if (mBuildingData.buildingState != (int)mCurState)
        {
            if (WOECamera.instance.activeSceneManager is BuildSceneManager)
            {
                mBuildingData.buildingState = (int)mCurState;
                mDirty = true;
            }
        }

        ProductAnim productAnim = mAnim as ProductAnim;
        if (productAnim != null)
        {
            productAnim.SetProdect();
        }
        else if (mAnim != null)
        {
            mAnim.SetIdle();
        }
        RefreshProduction();
    }

    // 生产中：刷新存量及其显示
    public virtual void StateProducing()
    {
        UpdateCapacity();

        StorageAnim storageAnim = mAnim as StorageAnim;
        if (storageAnim != null)
        {
            int level = 0;
            if (mCurCapacity > mTotalCapacity * 0.2f)
            {
                level = 2;
            }
            else if (mCurCapacity > mTotalCapacity * 0.1f)
            {
                level = 1;
            }
            if (storageAnim.StorageLevel != level)
            {
                storageAnim.SetStorageLevel(level);
            }
        }
    }

    public override void StateAttacked(AttackMsg msg)
    {
        base.StateAttacked(msg);
        if (mRobComponent != null)
        {
            mRobComponent.Robbed(mCurHP, (int)msg.damage);
            mDirty = true;
        }
    }

    protected override void CompleteUpgrade()
    {
        bool upgrading = mCurState == WOEStateID.STATE_Upgrade;
        base.CompleteUpgrade();
        // 升级期间不生产，从升级完成时重新开始
        if (upgrading && mCollectorData != null)
        {
            SetCapacity(0);
        }
    }

    // 操作按钮：升级，及生产中的收取
    public override int OperateCode
    {
        get
        {
            var ops = base.OperateCode;
            if (null == BuildMgr) { return ops; }

            ops |= UpgradeCode;
            if (State != WOEStateID.STATE_Upgrade)
            {
                ops |= BuildingOperate.Type.OPERATE_Collect;
            }
            return ops;
        }
    }

    // 建造场景中生产状态每帧刷新
    protected void Update()
    {
        if (mCurState == WOEStateID.STATE_Produce && WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0f);
        }
    }
}
