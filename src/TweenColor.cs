// Stand-in for NGUI (2.x): TweenColor, which changes the colour of its object's widget from one colour to another; beside the game's files as its base UITweener is.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;

    /// <summary>The colour of the widget on the object or below it; white when there is none.</summary>
    public Color color
    {
        get
        {
            if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
            return mWidget != null ? mWidget.color : Color.white;
        }
        set
        {
            if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
            if (mWidget != null) mWidget.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { color = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor), Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor)); }

    /// <summary>Changes the object's colour from what it is to the given one over the duration.</summary>
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
