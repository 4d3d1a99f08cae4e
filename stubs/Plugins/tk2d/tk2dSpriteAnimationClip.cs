// Stand-in for 2D Toolkit: tk2dSpriteAnimationClip and its frames, one named run of sprites at a frame rate, and tk2dSpriteAnimation, the library of clips an animator plays.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode
    {
        Loop,
        LoopSection,
        Once,
        PingPong,
        RandomFrame,
        RandomLoop,
        Single,
    }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;

    /// <summary>The frame a LoopSection clip loops back to.</summary>
    public int loopStart;

    public WrapMode wrapMode = WrapMode.Loop;
}

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;

    /// <summary>Whether reaching the frame raises the animator's AnimationEventTriggered.</summary>
    public bool triggerEvent;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}
