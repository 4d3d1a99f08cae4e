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
            GameObject prefab = Resources.Load<GameObject>(RES_NAME);
            if (null != prefab)
            {
                GameObject go = Object.Instantiate(prefab) as GameObject;
                Object.DontDestroyOnLoad(go);
            }
        }

        TaskFinished();
    }
}
