/*
 * Level-up badge animation. Play resets the visuals and computes the total length, and Update then
 * drives three independent time windows. A zoom runs from time zero, a shine from m_ShineOffset
 * and a fade from m_FadeOffset, each mapping its normalised progress through its own curve. The
 * object deactivates itself once the longest window has ended.
 */
using UnityEngine;

public class LevelupAnimation : MonoBehaviour
{
    #region MEMBER_FIELD
    private bool mInit = false;
    private float mTime = 0;
    private float mTotalTime = 0;

    public Transform m_IconRoot;
    public UISprite m_LevelIconBig;
    public UISprite m_Background;
    public UILabel m_LevelText;
    public UILabel m_LevelPrefix;

    public float m_ZoomDuration = 0;

    public float m_ShineDuration = 0;
    public float m_ShineOffset = 0;

    public float m_FadeDuration = 0;
    public float m_FadeOffset = 0;

    public AnimationCurve m_ZoomCurve = new AnimationCurve(new Keyframe[]{ new Keyframe(0, 0), new Keyframe(1.0f, 0) });
    public AnimationCurve m_ShineCurve = new AnimationCurve(new Keyframe[]{ new Keyframe(0, 0), new Keyframe(1.0f, 0) });
    public AnimationCurve m_FadeCurve = new AnimationCurve(new Keyframe[]{ new Keyframe(0, 0), new Keyframe(1.0f, 0) });
    #endregion

    #region MEMBER_METHOD
    public void Play(int level)
    {
        if (!mInit)
        {
            mInit = true;
        }

        // 播放
        {
            gameObject.SetActive(true);
            m_IconRoot.localScale = new Vector3(0.01f, 0.01f, 1);
            m_Background.alpha = 0;
            m_LevelIconBig.brightness = 0;
            m_LevelText.text = level.ToString();

            mTime = 0;
            // The animation lasts as long as the latest-ending window. With zoom 0.5, shine 0.3 +
            // 0.4 and fade 1.0 + 0.5, the total is 1.5 seconds.
            mTotalTime = Mathf.Max(m_ZoomDuration, m_ShineDuration + m_ShineOffset, m_FadeDuration + m_FadeOffset);
        }
    }
    
    void Update()
    {
        mTime += Time.deltaTime;
    
        if (mTime <= m_ZoomDuration)
        {
            float fScale = m_ZoomCurve.Evaluate(Mathf.Clamp01(mTime / m_ZoomDuration));
            // A zero curve value is replaced by 0.01, the same starting scale Play sets, rather
            // than collapsing the icon entirely.
            if (fScale == 0)
                fScale = 0.01f;
            m_IconRoot.localScale = new Vector3(fScale, fScale, 1);
        }
    
        if (mTime >= m_ShineOffset && mTime <= m_ShineOffset + m_ShineDuration)
        {
            float fShine = m_ShineCurve.Evaluate(Mathf.Clamp01((mTime - m_ShineOffset) / m_ShineDuration));
            m_Background.alpha = fShine;
    
            m_LevelIconBig.brightness = fShine;
        }
    
        if (mTime >= m_FadeOffset && mTime <= m_FadeOffset + m_FadeDuration)
        {
            float fAlpha = m_FadeCurve.Evaluate(Mathf.Clamp01((mTime - m_FadeOffset) / m_FadeDuration));
    
            m_LevelIconBig.alpha = fAlpha;
            m_LevelText.alpha = fAlpha;
            m_LevelPrefix.alpha = fAlpha;
        }
    
        // Deactivation stops further Update calls until Play activates the object again.
        if (mTotalTime <= mTime)
        {
            gameObject.SetActive(false);
        }
    }
    #endregion
}
