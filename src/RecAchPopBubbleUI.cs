/*
 * Pops a text bubble open and closed by scaling it along m_Curve over m_Duration seconds. Show and
 * Hide change State and enable the component, and Update runs the animation and disables the
 * component again when it settles. A text given while the bubble is open or opening is cached; the
 * bubble closes and then reopens with the new text.
 */
using UnityEngine;

public class RecAchPopBubbleUI : MonoBehaviour
{

    public enum State
    {
        Closed = 0,
        Closing,
        Opening,
        Opened,
    }

    public UILabel m_Text;
    public AnimationCurve m_Curve;
    public float m_Duration;

    private State mState;
    /// <summary>
    /// Seconds into the current open or close animation.
    /// </summary>
    private float mTime;
    /// <summary>
    /// Text to show on the next reopen; null means close fully.
    /// </summary>
    private string mCachedText;
    private Transform mTransform;
    private RecAchPopBubbleUIBounce mBounce;

    void Update()
    {
        mTime += Time.deltaTime;
        float t = Mathf.Clamp01(mTime / m_Duration);
        switch (mState)
        {
            case State.Opening:
                // 开场
                float scaleOpen = m_Curve.Evaluate(t);
                // Scale is kept at or above 0.01, never zero.
                if (scaleOpen < 0.01f)
                    scaleOpen = 0.01f;
                mTransform.localScale = new Vector3(scaleOpen, scaleOpen, 1f);
                if (t == 1f)
                {
                    mTransform.localScale = Vector3.one;
                    mState = State.Opened;
                    // Disabled once settled, so Update costs nothing while open; the bounce
                    // component animates the scale from here on.
                    enabled = false;
                }
                break;
            case State.Closing:
                // 关场
                float scaleClose = m_Curve.Evaluate(1f - t);
                if (scaleClose < 0.01f)
                    scaleClose = 0.01f;
                mTransform.localScale = new Vector3(scaleClose, scaleClose, 1f);
                if (t == 1f)
                {
                    if (mCachedText != null)    // 如果还有缓存的文字，那就继续显示
                    {
                        m_Text.text = mCachedText;
                        mState = State.Opening;
                        mCachedText = null;
                        mTime = 0f;
                    }
                    else // 没有缓存的文字，隐藏
                    {
                        gameObject.SetActive(false);
                        mState = State.Closed;
                        enabled = false;
                    }
                }
                break;
        }
    }

    public void Show()
    {
        if (mTransform == null)
            mTransform = transform;

        // Show on an open or opening bubble starts closing it; a closing bubble is left as it is.
        switch (mState)
        {
            case State.Closed:
                gameObject.SetActive(true);
                enabled = true;
                mTime = 0f;
                mState = State.Opening;
                break;
            case State.Opening:
            case State.Opened:
                Hide(false);
                break;
        }
    }

    public void Show(string text)
    {
        // Bubble text is suppressed in tutorial mode.
        if (TutRoot.sTutorialMode)
            return;

        // The state is read before Show changes it.
        State last = mState;
        Show();
        switch (last)
        {
            case State.Closed:
                // 原本已经关了，显示文字
                m_Text.text = text;
                break;
            case State.Closing:
            case State.Opening:
            case State.Opened:
                // 原本开着，里面的文字先不变，等关的动画演完再换
                mCachedText = text;
                break;
        }
    }

    public void Hide()
    {
        Hide(false);
    }

    public void Hide(bool immediately)
    {
        if (mTransform == null)
            mTransform = transform;

        // Any pending text is dropped, so an explicit hide always ends closed.
        mCachedText = null;
        if (immediately)
        {
            mTransform.localScale = new Vector3(0.01f, 0.01f, 1f);
            gameObject.SetActive(false);
            mState = State.Closed;
            enabled = false;
        }
        else if (mState == State.Opened)
        {
            mTime = 0f;
            mState = State.Closing;
            enabled = true;
        }
        else if (mState == State.Opening)
        {
            // Reverses mid-opening from the same scale. Example: with duration 0.4 and 0.1 s into
            // opening, mTime becomes 0.3, so closing evaluates the curve at 0.25, just as opening
            // did.
            mTime = m_Duration - mTime;
            mState = State.Closing;
            enabled = true;
        }
    }

    public State CurrentState { get { return mState; } }

    public RecAchPopBubbleUIBounce BounceObject
    {
        get
        {
            if (mBounce == null)
                mBounce = GetComponent<RecAchPopBubbleUIBounce>();

            return mBounce;
        }
    }
}
