// Stand-in for NGUI (2.x): UISpriteAnimation, which runs through the sprites of an atlas whose names start with a prefix, at a frame rate.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] protected int mFPS = 30;
    [SerializeField] protected string mPrefix = "";
    [SerializeField] protected bool mLoop = true;

    protected UISprite mSprite;
    protected float mDelta;
    protected int mIndex;
    protected bool mActive = true;
    protected List<string> mSpriteNames = new List<string>();

    void Start() { RebuildSpriteList(); }

    void Update()
    {
        if (!mActive || mSpriteNames.Count <= 1 || mFPS <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        if (rate >= mDelta) return;
        mDelta = rate > 0f ? mDelta - rate : 0f;
        if (++mIndex >= mSpriteNames.Count)
        {
            mIndex = 0;
            mActive = mLoop;
        }
        if (mActive)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            mSprite.MakePixelPerfect();
        }
    }

    /// <summary>Plays the animation again from its first sprite.</summary>
    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            mSprite.MakePixelPerfect();
        }
    }

    /// <summary>Collects, in name order, the sprites of the atlas whose names start with the prefix.</summary>
    protected void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (UIAtlas.Sprite s in mSprite.atlas.spriteList)
            if (string.IsNullOrEmpty(mPrefix) || s.name.StartsWith(mPrefix)) mSpriteNames.Add(s.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }
}
