// Stand-in for 2D Toolkit: tk2dSpriteAnimator, which plays the clips of a library on its sprite, a frame at a time on the frame clock, and tells when a clip ends or reaches an event frame.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public int DefaultClipId;

    /// <summary>Whether the default clip plays from Start.</summary>
    public bool playAutomatically;

    /// <summary>Raised when a clip that runs once comes to its end.</summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    /// <summary>Raised with the frame's index when playing reaches a frame marked triggerEvent.</summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip mClip;
    tk2dBaseSprite mSprite;
    float mFps = 30f;
    float mClipTime;
    int mFrame = -1;
    bool mPlaying;

    public tk2dBaseSprite Sprite
    {
        get
        {
            if (mSprite == null) mSprite = GetComponent<tk2dBaseSprite>();
            return mSprite;
        }
    }

    public tk2dSpriteAnimationClip CurrentClip { get { return mClip; } }

    public tk2dSpriteAnimationClip DefaultClip { get { return GetClipById(DefaultClipId); } }

    public bool Playing { get { return mPlaying; } }

    /// <summary>The frame rate the clip plays at now.</summary>
    public float ClipFps
    {
        get { return mFps; }
        set { mFps = value; }
    }

    void Start()
    {
        if (playAutomatically) Play(DefaultClip);
    }

    tk2dSpriteAnimationClip GetClipById(int id)
    {
        if (Library == null || id < 0 || id >= Library.clips.Length) return null;
        return Library.clips[id];
    }

    /// <summary>The id of the library's clip of that name, or -1.</summary>
    public int GetClipIdByName(string name)
    {
        if (Library == null) return -1;
        for (int i = 0; i < Library.clips.Length; ++i)
            if (Library.clips[i] != null && Library.clips[i].name == name) return i;
        return -1;
    }

    /// <summary>Plays the current clip again, or the default clip when none has played.</summary>
    public void Play() { Play(mClip != null ? mClip : DefaultClip); }

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = GetClipById(GetClipIdByName(name));
        if (clip == null) Debug.LogError("Unable to find clip named '" + name + "' in library");
        else Play(clip);
    }

    public void Play(tk2dSpriteAnimationClip clip) { Play(clip, 0f, clip != null ? clip.fps : mFps); }

    /// <summary>Plays the clip from clipStartTime seconds in, at the frame rate given.</summary>
    public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
    {
        if (clip == null) return;
        mClip = clip;
        mFps = overrideFps;
        mClipTime = clipStartTime * overrideFps;
        mFrame = -1;
        mPlaying = true;
        Advance();
    }

    public void Stop() { mPlaying = false; }

    /// <summary>Stops and shows the clip's first frame.</summary>
    public void StopAndResetFrame()
    {
        mPlaying = false;
        mClipTime = 0f;
        ShowFrame(0);
    }

    /// <summary>Shows a frame of the current (or default) clip; playing goes on from there.</summary>
    public void SetFrame(int frame)
    {
        if (mClip == null) mClip = DefaultClip;
        if (mClip == null || mClip.frames.Length == 0) return;
        frame = Mathf.Clamp(frame, 0, mClip.frames.Length - 1);
        mClipTime = frame;
        ShowFrame(frame);
    }

    void Update()
    {
        if (!mPlaying || mClip == null) return;
        mClipTime += Time.deltaTime * mFps;
        Advance();
    }

    /// <summary>Shows the frame the clip's time falls on, by its wrap mode, raising the events of the frames passed.</summary>
    void Advance()
    {
        int n = mClip.frames.Length;
        if (n == 0) return;
        int step = (int)mClipTime;
        switch (mClip.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Once:
            case tk2dSpriteAnimationClip.WrapMode.Single:
                if (mClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single) n = 1;
                if (step >= n)
                {
                    PassTo(n - 1, n);
                    mPlaying = false;
                    if (AnimationCompleted != null) AnimationCompleted(this, mClip);
                    return;
                }
                PassTo(step, n);
                break;
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                int period = n > 1 ? 2 * n - 2 : 1;
                int p = step % period;
                ShowFrame(p < n ? p : period - p, true);
                break;
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
                int start = Mathf.Clamp(mClip.loopStart, 0, n - 1);
                PassTo(step < n ? step : start + (step - start) % (n - start), n);
                break;
            default:
                PassTo(step % n, n);
                break;
        }
    }

    /// <summary>Moves forward to the frame, raising the event of each frame passed on the way.</summary>
    void PassTo(int frame, int n)
    {
        if (frame == mFrame) return;
        int from = mFrame;
        int guard = 0;
        do
        {
            from = (from + 1) % n;
            ShowFrame(from, true);
        }
        while (from != frame && ++guard < n && mPlaying);
    }

    void ShowFrame(int frame) { ShowFrame(frame, false); }

    void ShowFrame(int frame, bool raiseEvent)
    {
        if (mClip == null || frame < 0 || frame >= mClip.frames.Length) return;
        bool changed = frame != mFrame;
        mFrame = frame;
        tk2dSpriteAnimationFrame f = mClip.frames[frame];
        if (f == null) return;
        if (Sprite != null)
        {
            if (f.spriteCollection != null) Sprite.Collection = f.spriteCollection;
            Sprite.spriteId = f.spriteId;
        }
        if (raiseEvent && changed && f.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, mClip, frame);
    }
}
