// Stand-in for NGUI (2.x): IgnoreTimeScale, the base of the interface's animations that run on while the game's time is scaled or paused.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    /// <summary>The time of the last frame, not scaled by Time.timeScale.</summary>
    protected float UpdateRealTimeDelta() { return Time.unscaledDeltaTime; }
}
