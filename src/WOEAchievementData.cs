/*
 * Holds one achievement's progress and fetches its configuration by Id on first use; ShowReward
 * tells whether the reward for the next unfinished step can be claimed.
 */
using Conf;

public class WOEAchievementData
{
    public int Id;
    public int CurrentValue;
    public int CompletedStep;
    public bool isDirty = false;

    Conf.AchievementConf mCfg;
    public Conf.AchievementConf AcvConf
    {
        get
        {
            // The lookup repeats only while the cached config is null, so changing Id after a
            // successful lookup keeps the old config.
            if (mCfg == null)
            {
                mCfg = BaseConf<AchievementConfManager>.Instance.GetAchievement(Id);
            }
            return mCfg;
        }
    }

    public bool ShowReward
    {
        get
        {
            AchievementConf cfg = AcvConf;
            int realStep = CompletedStep;
            if (realStep >= 3)
            {
                return false;
            }

            var step = UnityEngine.Mathf.Clamp(realStep, 0, 2);
            // CompletedStep indexes the next step's target, e.g. CompletedStep 1, CurrentValue 50
            // and CompleteValue[1] 40 gives true.
            if (CurrentValue >= cfg.CompleteValue[step])
            {
                return true;
            }
            return false;
        }
    }

}
