using UnityEngine;

/// <summary>
/// Singleton of a scene script: the instance is the one that has woken in the scene, null before
/// it wakes and after it is destroyed (ExitGame checks GetInstance for null).
/// </summary>
public class SSSingleton<T> : MonoBehaviour where T : SSSingleton<T>
{
    private static T sInstance;

    public static T Instance
    {
        get { return sInstance; }
    }

    public static T GetInstance()
    {
        return sInstance;
    }

    protected virtual void Awake()
    {
        sInstance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }
}
