using System;
using System.Collections.Generic;
using UnityEngine;
using DalsaVan;
using Conf;

/// <summary>
/// Registers the simulators released in SimulatorAssets with the SimulatorManager, each in its order;
/// they run once the game is entered.
/// </summary>
public class TaskLoadSimulators : LoginTask
{
    public TaskLoadSimulators(float processMax = 1) : base(processMax)
    {
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        SimulatorAssets assets = SimulatorAssets.Instance;
        if (null != assets && null != assets.clsCnfs)
        {
            foreach (ClsConf cnf in assets.clsCnfs)
            {
                if (!cnf.isReleased)
                    continue;

                ASimulator slt = SimulatorManager.Instance.AddSimulator(cnf.clsName);
                slt.Order = cnf.order;
            }
        }

        TaskFinished();
    }
}
