using UnityEngine;

// 黑铁兵营：训练黑铁士兵
public class DarkOilFactory : TrainingBuilding
{
    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.DarkOilConf conf = mBldConf as Conf.DarkOilConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mUnitProduction = conf.upgradeData[level].unitProduction;
        mBarrackType = WOEBarrackType.BlackIron;
    }
}
