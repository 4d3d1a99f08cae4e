/*
 * Shows an achievement popup that slides in, reveals up to three stars one after another for the
 * thresholds the player has reached, waits, and slides back out. Play looks up the achievement
 * config, counts the met thresholds and moves the state machine from Sleep to Wakeup. Update then
 * advances one Step at a time, timing each step from mStepBeginTime. BeginFadeStar and FadingStar
 * drive each star's scale-and-alpha fade and fire the particle effect when one finishes. Calls to
 * Play made while a popup is running are held in mStack and replayed, newest first, after the
 * flyout ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupAchievementUI : MonoBehaviour
{
    public UISprite[] m_Stars;
    public UISprite m_Shine;
    public UISprite m_Shine2;
    public UILabel m_Title;
    public ParticleSystem m_PS;

    /// <summary>
    /// Min and max for the random scale a shine sprite gets each time it fades out.
    /// </summary>
    public Vector2 m_ShineRandomSize;
    public float m_ShineMaxAlpha;
    public float m_ShineInterval;
    public float m_FlyinPositionX;
    public float m_FlyDuration;
    public float m_StarEnlargeFactor;
    public float m_StarFadeDuration;
    public float m_WaitingDuration;
    public float m_WakeupDuration;

    /// <summary>
    /// Current animation phase; Sleep means idle and is the only state in which Play starts a popup
    /// immediately.
    /// </summary>
    Step mStep;
    Transform mTransform;
    Transform[] mStarTransforms;
    Transform mShineTransform;
    Transform mShine2Transform;
    Transform mPSTransform;
    /// <summary>
    /// Time.time when the current Step began; every timed step measures its progress from this.
    /// </summary>
    float mStepBeginTime;
    /// <summary>
    /// Scale a star returns to at the end of its fade, read from the star before it is enlarged.
    /// </summary>
    Vector3 mStarEndSize;
    /// <summary>
    /// Index of the highest completed threshold, or -1 if none; star k is shown only when this is
    /// at least k.
    /// </summary>
    int mCompleteAchievementStep;

    /// <summary>
    /// Achievements that arrived while busy; taken from the end, so the latest queued one plays
    /// next.
    /// </summary>
    List<WOEAchievementData> mStack = new List<WOEAchievementData>();

    enum Step
    {
        Sleep = 0,
        Wakeup,
        Flyin,
        FadeinStar0,
        FadeinStar1,
        FadeinStar2,
        Waiting,
        Flyout,
    }

    /// <summary>
    /// Caches the transforms used every frame and hides all stars; Update reaches stars 0 to 2 when
    /// that many thresholds are met.
    /// </summary>
    void Start()
    {
        mTransform = transform;
        mStarTransforms = new Transform[m_Stars.Length];
        for (int i = 0; i != m_Stars.Length; ++i)
        {
            mStarTransforms[i] = m_Stars[i].transform;
        }
        mShineTransform = m_Shine.transform;
        mShine2Transform = m_Shine2.transform;
        mPSTransform = m_PS.transform;

        Init();
    }

    /// <summary>
    /// Hides every star so each popup starts with none; stars reappear only through BeginFadeStar.
    /// </summary>
    void Init()
    {
        foreach (var star in m_Stars)
            star.gameObject.SetActive(false);
    }


    public void Play(WOEAchievementData data)
    {
        // Busy: queue the data instead of interrupting the running animation.
        if (mStep != Step.Sleep)
        {
            mStack.Add(data);
            return;
        }

        Init();
        // Config ids are 1-based, so Id 1 reads the first entry.
        Conf.AchievementConf achievement = Conf.BaseConf<Conf.AchievementConfManager>.Instance.cnf_achievement_cnfs[data.Id - 1];
        m_Title.text = Conf.LangMappingKeys.GetString(achievement.name);
        // Counts consecutive thresholds met from the first, stopping at the first unmet one.
        // Example: thresholds 10, 50, 100 and CurrentValue 60 give 1, so two stars show.
        mCompleteAchievementStep = -1;
        for (int i = 0; i != achievement.CompleteValue.Count; ++i)
        {
            if (data.CurrentValue >= (int)achievement.CompleteValue[i])
                mCompleteAchievementStep = i;
            else
                break;
        }

        gameObject.SetActive(true);
        mStep = Step.Wakeup;
        mStepBeginTime = Time.time;
    }

    void Update()
    {
        if (mStep == Step.Sleep)
            return;

        // Oscillates between 0 and 1 with a period of m_ShineInterval seconds, and the second
        // shine runs opposite the first. Example: with m_ShineMaxAlpha 0.5, a peak of 0.5 on the
        // first shine leaves the second at 0.
        float shineSin = 0.5f + 0.5f * Mathf.Sin(2f * Mathf.PI * Time.time / m_ShineInterval);
        float shineAlpha = m_ShineMaxAlpha * shineSin;
        float shine2Alpha = 0.25f - 0.5f * shineAlpha;
        m_Shine.alpha = shineAlpha;
        m_Shine2.alpha = shine2Alpha;
        // A shine gets a new random size and rotation only while it is nearly invisible, so the
        // change is not seen.
        if (shineAlpha <= 0.01f)
        {
            mShineTransform.localScale = new Vector3(Random.Range(m_ShineRandomSize.x, m_ShineRandomSize.y), Random.Range(m_ShineRandomSize.x, m_ShineRandomSize.y), 1f); ;
            mShineTransform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
        }
        else if (shine2Alpha <= 0.01f)
        {
            mShine2Transform.localScale = new Vector3(Random.Range(m_ShineRandomSize.x, m_ShineRandomSize.y), Random.Range(m_ShineRandomSize.x, m_ShineRandomSize.y), 1f);
            mShine2Transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
        }

        switch (mStep)
        {
        case Step.Wakeup:
            // Wakeup only waits; nothing moves until m_WakeupDuration has passed.
            if (Time.time - mStepBeginTime >= m_WakeupDuration)
            {
                mStep = Step.Flyin;
                mStepBeginTime = Time.time;
            }
            break;

        case Step.Flyin:
            // Slides x from 0 to m_FlyinPositionX over m_FlyDuration; the rate is clamped so the
            // exact check for 1 below is reached.
            float flyInRate = Mathf.Clamp01((Time.time - mStepBeginTime) / m_FlyDuration);
            float flyInValue = Mathf.Lerp(0f, m_FlyinPositionX, flyInRate);
            Vector3 pt = mTransform.localPosition;
            pt.x = flyInValue;
            mTransform.localPosition = pt;
            // With no threshold met, the stars are skipped and the popup goes straight to Waiting.
            if (flyInRate == 1f)
            {
                if (mCompleteAchievementStep < 0)
                {
                    mStep = Step.Waiting;
                    mStepBeginTime = Time.time;
                }
                else
                {
                    BeginFadeStar(mStarTransforms[0], m_Stars[0], Step.FadeinStar0);
                }
            }
            break;

        case Step.FadeinStar0:
            // Each star step waits for its fade to finish, then either starts the next star or, if
            // no higher threshold was met, goes to Waiting.
            if (FadingStar(m_Stars[0], mStarTransforms[0]))
            {
                if (mCompleteAchievementStep < 1)
                {
                    mStep = Step.Waiting;
                    mStepBeginTime = Time.time;
                }
                else
                {
                    BeginFadeStar(mStarTransforms[1], m_Stars[1], Step.FadeinStar1);
                }
            }
            break;

        case Step.FadeinStar1:
            if (FadingStar(m_Stars[1], mStarTransforms[1]))
            {
                if (mCompleteAchievementStep < 2)
                {
                    mStep = Step.Waiting;
                    mStepBeginTime = Time.time;
                }
                else
                {
                    BeginFadeStar(mStarTransforms[2], m_Stars[2], Step.FadeinStar2);
                }
            }
            break;

        case Step.FadeinStar2:
            if (FadingStar(m_Stars[2], mStarTransforms[2]))
            {
                mStep = Step.Waiting;
                mStepBeginTime = Time.time;
            }
            break;

        case Step.Waiting:
            if (Time.time - mStepBeginTime >= m_WaitingDuration)
            {
                mStep = Step.Flyout;
                mStepBeginTime = Time.time;
            }
            break;

        case Step.Flyout:
            // Mirrors the fly-in, moving x back from m_FlyinPositionX to 0.
            float flyOutRate = Mathf.Clamp01((Time.time - mStepBeginTime) / m_FlyDuration);
            float flyOutValue = Mathf.Lerp(m_FlyinPositionX, 0f, flyOutRate);
            Vector3 pt2 = mTransform.localPosition;
            pt2.x = flyOutValue;
            mTransform.localPosition = pt2;
            if (flyOutRate == 1f)
            {
                int count = mStack.Count;
                // Sleep must be set before Play is called, or Play would queue the data again
                // instead of starting it; with nothing queued the object is deactivated.
                mStep = Step.Sleep;
                if (count > 0)
                {
                    count--;
                    WOEAchievementData data = mStack[count];
                    mStack.RemoveAt(count);
                    Play(data);
                }
                else
                    gameObject.SetActive(false);
            }
            break;
        }
    }

    /// <summary>
    /// Switches to a star step. It stores the star's resting scale first, then enlarges the star by
    /// m_StarEnlargeFactor at zero alpha before showing it, so FadingStar can shrink it back.
    /// </summary>
    private void BeginFadeStar(Transform tsf, UISprite spr, Step step)
    {
        mStep = step;
        mStepBeginTime = Time.time;
        mStarEndSize = tsf.localScale;
        spr.alpha = 0f;
        tsf.localScale = mStarEndSize * m_StarEnlargeFactor;
        tsf.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shrinks the star from m_StarEnlargeFactor times its resting scale to its resting scale while
    /// alpha rises from 0 to 1 over m_StarFadeDuration, and returns true once done. Example: with a
    /// factor of 2, half-way gives 1.5 times the resting scale and alpha 0.5.
    /// </summary>
    private bool FadingStar(UISprite spr, Transform tsf)
    {
        float starRate = Mathf.Clamp01((Time.time - mStepBeginTime) / m_StarFadeDuration);
        float starScale = Mathf.Lerp(m_StarEnlargeFactor, 1, starRate);
        float starAlpha = starRate;
        spr.alpha = starAlpha;
        tsf.localScale = mStarEndSize * starScale;

        if (starRate == 1f)
        {
            // Moves the particle system onto the finished star and plays it, once per star.
            mPSTransform.localPosition = tsf.localPosition;
            m_PS.Play();
            return true;
        }
        return false;
    }

}
