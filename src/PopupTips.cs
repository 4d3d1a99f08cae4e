/*
 * Shows a stack of short messages on one label and fades them out after a delay. Each push adds a
 * line to a bounded queue, rebuilds the label text from the whole queue, resets the label to
 * m_DefaultColor and restarts a single hide timer. When the timer ends the TweenColor is started,
 * and OnFinished hides the label and empties the queue.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UILabel))]
[RequireComponent(typeof(TweenColor))]
public class PopupTips : MonoBehaviour {

    /// <summary>
    /// The oldest tip is dropped once the queue holds more than this.
    /// </summary>
    public int m_MaxTipCount;
    public float m_TipShowDuration;
    public Color m_DefaultColor;

    UILabel mLabel;
    /// <summary>
    /// Holds the tip strings in arrival order, oldest first, as they are displayed.
    /// </summary>
    Queue mTips;
    TweenColor mTweenColor;

    void Awake()
    {
        mLabel = GetComponent<UILabel>();
        mTips = new Queue();
        mTweenColor = GetComponent<TweenColor>();
    }

	void Start () {
	}

    void InternalPushTip(string tip, bool alone, float duration)
    {
        // Alone tips are skipped when the same text is already listed and the label is at full
        // default alpha, that is, not fading; while it fades, a duplicate is still added.
        if (alone)
        {
            Color c = mLabel.color;
            if (c.a == m_DefaultColor.a && mTips.Contains(tip))
                return;
        }

        mTips.Enqueue(tip);
        if (mTips.Count > m_MaxTipCount)
        {
            mTips.Dequeue();
        }

        mLabel.gameObject.SetActive(true);
        mLabel.color = m_DefaultColor;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (var i in mTips)
        {
            sb.AppendLine(i as string);
        }
        mLabel.text = sb.ToString();

        // Only one hide timer runs; each push cancels the previous one, so the delay counts from
        // the latest tip.
        StopAllCoroutines();
        StartCoroutine(HideTip(duration));
    }

    public void PushTipDefault(string tip)
    {
        // Prefixes NGUI color markup for red.
        InternalPushTip("[FF0000]" + tip, false, m_TipShowDuration);
    }

    public void PushTipDefault(string tip, float dur)
    {
        InternalPushTip("[FF0000]" + tip, false, dur);
    }

    public void PushTip(string tip)
    {
        InternalPushTip(tip, false, m_TipShowDuration);
    }

    public void PushTip(string tip, float dur)
    {
        InternalPushTip(tip, false, dur);
    }

    /// <summary>
    /// Converts to Color32 so each channel formats as two hex digits.
    /// </summary>
    public void PushTip(string tip, Color color)
    {
        PushTip(tip, (Color32)color);
    }

    public void PushTip(string tip, Color color, float dur)
    {
        PushTip(tip, (Color32)color, dur);
    }

    public void PushTip(string tip, Color32 color)
    {
        // Turns the color into NGUI hex markup; Color32(255,160,0) gives [FFA000].
        tip = string.Format("[{0:X2}{1:X2}{2:X2}]", color.r, color.g, color.b) + tip;
        InternalPushTip(tip, false, m_TipShowDuration);
    }

    public void PushTip(string tip, Color32 color, float dur)
    {
        tip = string.Format("[{0:X2}{1:X2}{2:X2}]", color.r, color.g, color.b) + tip;
        InternalPushTip(tip, false, dur);
    }

    public void PushTipAlone(string tip)
    {
        InternalPushTip(tip, true, m_TipShowDuration);
    }

    public void PushTipAlone(string tip, float dur)
    {
        InternalPushTip(tip, true, dur);
    }

    public void PushTipDefaultAlone(string tip)
    {
        InternalPushTip("[FF0000]" + tip, true, m_TipShowDuration);
    }

    public void PushTipDefaultAlone(string tip, float dur)
    {
        InternalPushTip("[FF0000]" + tip, true, dur);
    }

    public void PushTipAlone(string tip, Color color)
    {
        PushTipAlone(tip, (Color32)color);
    }

    public void PushTipAlone(string tip, Color color, float dur)
    {
        PushTipAlone(tip, (Color32)color, dur);
    }

    public void PushTipAlone(string tip, Color32 color)
    {
        tip = string.Format("[{0:X2}{1:X2}{2:X2}]", color.r, color.g, color.b) + tip;
        InternalPushTip(tip, true, m_TipShowDuration);
    }

    public void PushTipAlone(string tip, Color32 color, float dur)
    {
        tip = string.Format("[{0:X2}{1:X2}{2:X2}]", color.r, color.g, color.b) + tip;
        InternalPushTip(tip, true, dur);
    }

    IEnumerator HideTip(float duration)
    {
        yield return new WaitForSeconds(duration);
        // Restarting the color tween from its start begins the fade-out.
        mTweenColor.enabled = true;
        mTweenColor.Reset();
    }

    /// <summary>
    /// Ends the cycle: disables the tween, hides the label and clears the queue, so the next push
    /// starts a fresh list.
    /// </summary>
    void OnFinished(UITweener tween)
    {
        mTweenColor.enabled = false;
        mLabel.gameObject.SetActive(false);
        mTips.Clear();
    }
}
