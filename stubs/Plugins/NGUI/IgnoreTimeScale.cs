// Stand-in for NGUI (2.x): IgnoreTimeScale, the base of the interface's animations that run on while the game's time is scaled or paused.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    float mRealTimeDelta;

    /// <summary>The time of the last frame, not scaled by Time.timeScale.</summary>
    public float realTimeDelta { get { return mRealTimeDelta; } }

    /// <summary>Reads the frame's unscaled time; call once a frame.</summary>
    protected float UpdateRealTimeDelta()
    {
        mRealTimeDelta = Time.unscaledDeltaTime;
        return mRealTimeDelta;
    }
}
