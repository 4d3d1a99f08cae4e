/*
 * Plays a star's zoom, shine and fade on one of BattleUI's overall damage star slots, each curve
 * on its own timing. It reports the end of the zoom once to the battle UI. A higher star requested
 * during playback is remembered, and at the end every star up to it plays in turn.
 */
using UnityEngine;

public class BattleStarAnimation : MonoBehaviour
{
    public UISprite m_Star;
    public UISprite m_Shine;

    public float m_ZoomDuration;
    public float m_ShineDuration;
    public float m_ShineOffset;
    public float m_FadeDuration;
    public float m_FadeOffset;

    public AnimationCurve m_ZoomCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
    public AnimationCurve m_ShineCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
    public AnimationCurve m_FadeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));

    public BattleUI mBattleUI;
    Transform mTsfStar;
    float mTime;
    float mTotalTime;
    Vector3 mTargetStarScale;
    bool mReported;
    int mMaxStar;
    int mPlayStar;

    /// <summary>
    /// Resets to idle with no star played or requested.
    /// </summary>
    public void Init()
    {
        mPlayStar = -1;
        mMaxStar = -1;
        gameObject.SetActive(false);
        mTime = 0;
    }

    /// <summary>
    /// During playback (mTime &gt; 0) it only raises mMaxStar, returning true. When idle, a star
    /// not above the last one played is refused. For example, with star 0 playing, Play(2) records
    /// 2, and at the end stars 1 and then 2 play.
    /// </summary>
    public bool Play(int whichStar)
    {
        if (mTime > 0)
        {
            if (whichStar > mMaxStar)
            {
                mMaxStar = whichStar;
                return true;
            }
            return false;
        }
        else if (whichStar <= mPlayStar)
        {
            return false;
        }
        if (whichStar > mMaxStar)
        {
            mMaxStar = whichStar;
        }

        Transform tsfParent = mBattleUI.m_OverallDamageStars[whichStar].transform;
        {
            gameObject.SetActive(true);
            mTsfStar = m_Star.transform;
            mTsfStar.localScale = new Vector3(0.01f, 0.01f, 1);
            m_Shine.alpha = 0;
            m_Star.alpha = 1;
            mTargetStarScale = tsfParent.localScale;
            transform.localPosition = tsfParent.localPosition;
            // A nonzero time marks the animation as busy for the next Play call.
            mTime = 0.001f;
            mReported = false;
        }
        mPlayStar = whichStar;

        // Playback lasts until the longest of the three tracks ends.
        mTotalTime = Mathf.Max(m_ZoomDuration, m_ShineDuration + m_ShineOffset, m_FadeDuration + m_FadeOffset);
        return true;
    }

    void Update()
    {
        mTime += Time.deltaTime;

        // Zoom in and out
        if (mTime <= m_ZoomDuration)
        {
            float s = m_ZoomCurve.Evaluate(Mathf.Clamp01(mTime / m_ZoomDuration));
            // A zero curve value is kept at 0.01 to avoid a zero scale.
            if (s == 0) s = 0.01f;
            mTsfStar.localScale = new Vector3(s * mTargetStarScale.x, s * mTargetStarScale.y, 1);
        }
        else if (!mReported)
        {
            // Reported only once per play, on the first frame after the zoom ends.
            mReported = true;
            CocGameManager.instance.battleUI.StarAnimationEnd(mPlayStar);
        }
        // Shine
        if (mTime >= m_ShineOffset && mTime <= m_ShineOffset + m_ShineDuration)
        {
            float fadeIn = m_ShineCurve.Evaluate(Mathf.Clamp01((mTime - m_ShineOffset) / m_ShineDuration));
            m_Shine.alpha = fadeIn;
            m_Star.brightness = fadeIn;
        }
        // Fade out to 0
        if (mTime >= m_FadeOffset && mTime <= m_FadeOffset + m_FadeDuration)
        {
            float fadeOut = m_FadeCurve.Evaluate(Mathf.Clamp01((mTime - m_FadeOffset) / m_FadeDuration));
            m_Star.alpha = fadeOut;
        }

        // End
        if (mTotalTime <= mTime)
        {
            mTime = 0;
            // Chains the next star after this one until the highest requested star has played,
            // then hides the object.
            if (mMaxStar > mPlayStar)
            {
                Play(mPlayStar + 1);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
