using UnityEngine;

// 凯旋门：按等级提高英雄的生命值，每天可领取一次奖励
public class Arch : WOEBuilding
{
    protected CryptoIntVar mHeroHpBonus;
    protected CryptoIntVar mMaxHeroHpBonus;
    protected CryptoIntVar mDailyReward;

    public int heroHpBonus
    {
        get { return mHeroHpBonus; }
    }

    public int maxHeroHpBonus
    {
        get { return mMaxHeroHpBonus; }
    }

    public int dailyReward
    {
        get { return mDailyReward; }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.ArchConf conf = mBldConf as Conf.ArchConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mHeroHpBonus = conf.upgradeData[level].heroHpBonus;
        mMaxHeroHpBonus = conf.upgradeData[conf.upgradeData.Count - 1].heroHpBonus;
        mDailyReward = conf.upgradeData[level].dailyReward;
    }

    // 领取每日奖励时显示领取的数量（奖励由服务器发放）
    public void Collect(int num)
    {
        ResourceCount count = gameObject.AddComponent<ResourceCount>();
        count.Init(mUIYOffset, Resource.RESOURCE_Honor, num, transform.position);
    }
}
