using Conf;

/// <summary>
/// Keeps the config tables' index, as downloaded, for the next start.
/// </summary>
public class TaskSaveKeysToFile : LoginTask
{
    public TaskSaveKeysToFile(float processMax = 1) : base(processMax)
    {
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        BaseConf<ConfKeysManager>.Instance.SaveKeysToFile(TaskFinished);
    }
}
