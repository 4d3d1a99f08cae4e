using System;
using System.Collections.Generic;
using UnityEngine;
using Conf;

/// <summary>
/// Loads the index of the config tables, then each table manager released in ConfManagerFactory,
/// one after another (the game settings start the socket events and show the version once loaded);
/// when all are in, the player data that rests on them is set up.
/// </summary>
public class TaskLoadServerConfs : LoginTask
{
    List<AConf> mManagers;
    int mIndex;

    public TaskLoadServerConfs(float processMax = 1) : base(processMax)
    {
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        mManagers = new List<AConf>();
        foreach (AConf conf in ConfManagerFactory.Instance.Managers)
        {
            if (conf is ConfKeysManager)
                continue;
            mManagers.Add(conf);
        }
        mIndex = 0;

        BaseConf<ConfKeysManager>.Instance.LoadAssets(DalteRen.instance, LoadNext);
    }

    void LoadNext()
    {
        mCurProcess = mProcessMax * mIndex / (mManagers.Count + 1);

        if (mIndex >= mManagers.Count)
        {
            BaseConf<AchievementConfManager>.Instance.InitPlayerData();
            BaseConf<ItemLimitedConfManager>.Instance.InitPlayerData();

            TaskFinished();
            return;
        }

        AConf conf = mManagers[mIndex++];
        conf.LoadAssets(DalteRen.instance, LoadNext);
    }
}
