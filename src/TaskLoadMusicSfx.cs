using UnityEngine;

/// <summary>
/// Creates the music and sound effects player from its prefab, once for the whole game.
/// </summary>
public class TaskLoadMusicSfx : LoginTask
{
    private const string RES_NAME = "CocMusicManager";

    public TaskLoadMusicSfx(float processMax = 1) : base(processMax)
    {
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        if (null == CocMusicManager.instance)
        {
            CocMusicManager prefab = Resources.Load<CocMusicManager>(RES_NAME);
            if (null != prefab)
            {
                CocMusicManager musicMgr = Object.Instantiate(prefab) as CocMusicManager;
                Object.DontDestroyOnLoad(musicMgr.gameObject);
            }
        }

        TaskFinished();
    }
}
