using UnityEngine;

// 资源仓库（金库、铁矿仓库、圣水杯）：场景把玩家的资源分配到各仓库（SceneManager.AssignResourceToStorages）
public class ResourceGarage : WOEBuilding
{
    protected Resource mStorageResource;
    protected CryptoIntVar mTotalStorageCapacity;
    protected int mCurStorageCapacity;
    protected GarageRobComponent mRobComponent;

    public Resource storageResource
    {
        get { return mStorageResource; }
    }

    public int totalStorageCapacity
    {
        get { return mTotalStorageCapacity; }
    }

    // 当前存量，变化时刷新仓库的存量显示
    public int curStorageCapacity
    {
        get { return mCurStorageCapacity; }
        set
        {
            mCurStorageCapacity = Mathf.Clamp(value, 0, mTotalStorageCapacity);
            UpdateStorageAnim();
        }
    }

    public GarageRobComponent robComponent
    {
        get { return mRobComponent; }
        set { mRobComponent = value; }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.StorageConf conf = mBldConf as Conf.StorageConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mStorageResource = conf.storageResource;
        mTotalStorageCapacity = conf.upgradeData[level].maxStored;
    }

    public override void Clear()
    {
        base.Clear();
        if (mRobComponent != null)
        {
            mRobComponent.Clear();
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

    // 升级后仓库容量变大，更新玩家的资源上限并重新分配资源
    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();

        BuildSceneManager sceneManager = WOECamera.instance.buildSceneManager;
        PlayerData player = PlayerManager.instance.Player;
        if (mStorageResource == Resource.RESOURCE_Gold)
        {
            player.InitGoldMax(sceneManager.GetResourceNumMax(Resource.RESOURCE_Gold));
            sceneManager.AssignResourceToStorages(Resource.RESOURCE_Gold, player.GetGold(), true);
        }
        else if (mStorageResource == Resource.RESOURCE_Food)
        {
            player.InitFoodMax(sceneManager.GetResourceNumMax(Resource.RESOURCE_Food));
            sceneManager.AssignResourceToStorages(Resource.RESOURCE_Food, player.GetFood(), true);
        }
        else if (mStorageResource == Resource.RESOURCE_Iron)
        {
            player.InitIronMax(sceneManager.GetResourceNumMax(Resource.RESOURCE_Iron));
            sceneManager.AssignResourceToStorages(Resource.RESOURCE_Iron, player.GetIron(), true);
        }
    }

    protected void UpdateStorageAnim()
    {
        StorageAnim storageAnim = mAnim as StorageAnim;
        if (storageAnim == null || mRobComponent != null)
        {
            return;
        }

        int level = 0;
        if (mTotalStorageCapacity > 0 && mCurStorageCapacity >= mTotalStorageCapacity)
        {
            level = 3;
        }
        else if (mCurStorageCapacity > mTotalStorageCapacity * 0.666667f)
        {
            level = 2;
        }
        else if (mCurStorageCapacity > mTotalStorageCapacity * 0.333333f)
        {
            level = 1;
        }
        storageAnim.SetStorageLevel(level);
    }
}
