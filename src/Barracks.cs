using UnityEngine;

// 兵营：训练普通士兵
public class Barracks : TrainingBuilding
{
    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.BarrackConf conf = mBldConf as Conf.BarrackConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mUnitProduction = conf.upgradeData[level].unitProduction;
        mBarrackType = WOEBarrackType.Normal;
    }
}
