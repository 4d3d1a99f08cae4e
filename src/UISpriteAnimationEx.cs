/*
 * Plays a sprite animation once instead of looping: frames advance at mFPS, and after the last
 * frame playback stops and the owner set through RegisterOwner is cleared.
 */
using UnityEngine;
using System;

public class UISpriteAnimationEx : UISpriteAnimation
{
    private WOEObjectUI mOwner;

    public WOEObjectUI owner
    {
        get
        {
            return mOwner;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0.0f)
        {
            mDelta += Time.deltaTime;
            float rate = 1f / mFPS;

            if (rate < mDelta)
            {
                // The excess time carries over: with mFPS 10, rate is 0.1, so a delta of 0.13
                // advances one frame and keeps 0.03.
                mDelta = (rate > 0.0f) ? mDelta - rate : 0.0f;

                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    mActive = false;

                    if (this.mOwner != null)
                    {
                        mOwner.Clear();
                    }
                }
                // On wrap-around the sprite is not updated, so the last frame stays shown.
                if (mActive)
                {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    mSprite.MakePixelPerfect();
                }
            }
        }
    }

    public void RegisterOwner(WOEObjectUI objectUI)
    {
        mOwner = objectUI;
    }
}
