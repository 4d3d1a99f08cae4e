using UnityEngine;

// 宝库：保存战斗中被抢资源按返还率退回的部分（计入玩家的资源总量，记为玩家的宝库存量），
// 收取时转入普通仓库
public class Vault : WOEBuilding
{
    protected PlayerData mPlayerData;
    protected Resource mStorageResource = Resource.RESOURCE_Gold;
    protected CryptoIntVar mTotalStorageCapacity;
    protected CryptoFloatVar mReturnRate;

    public Resource storageResource
    {
        get { return mStorageResource; }
    }

    public int totalStorageCapacity
    {
        get { return mTotalStorageCapacity; }
    }

    public int curStorageCapacity
    {
        get
        {
            if (mPlayerData == null)
            {
                return 0;
            }
            return Mathf.Clamp(mPlayerData.GetVaultCapacity(), 0, mTotalStorageCapacity);
        }
    }

    public int curFreeCapacity
    {
        get { return Mathf.Max(0, totalStorageCapacity - curStorageCapacity); }
    }

    // 被抢资源的返还比例
    public float returnRate
    {
        get { return mReturnRate; }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.VaultConf conf = mBldConf as Conf.VaultConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mStorageResource = conf.storageResource;
        mTotalStorageCapacity = conf.upgradeData[level].maxStored;
        mReturnRate = conf.returnRate;
    }

    public override void Init(ObjectData data, PlayerData roleData)
    {
        mPlayerData = roleData;
        base.Init(data, roleData);
    }

    // 收取：宝库中的资源转入仓库，仓库放不下的部分留在宝库中
    public void Collect()
    {
        int capacity = curStorageCapacity;
        if (capacity <= 0)
        {
            return;
        }

        int total = 0;
        int max = 0;
        if (mStorageResource == Resource.RESOURCE_Gold)
        {
            total = mPlayerData.GetGold();
            max = mPlayerData.GetGoldMax();
        }
        else if (mStorageResource == Resource.RESOURCE_Food)
        {
            total = mPlayerData.GetFood();
            max = mPlayerData.GetFoodMax();
        }
        int collected = Mathf.Min(capacity, Mathf.Max(0, max - (total - capacity)));
        if (collected <= 0)
        {
            return;
        }

        mPlayerData.SetVaultCapacity(capacity - collected);
        WOECamera.instance.buildSceneManager.AssignResourceToStorages(mStorageResource, total, true);

        ResourceCount count = gameObject.AddComponent<ResourceCount>();
        count.Init(mUIYOffset, mStorageResource, collected, transform.position);
    }
}
