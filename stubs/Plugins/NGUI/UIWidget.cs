// Stand-in for NGUI (the project's changed 2.x copy): UIWidget, the base of every drawn element; it keeps its colour, depth, pivot and the copy's brightness and grayScale, and draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;

    /// <summary>The changed copy's shading: 0 is the plain picture, 1 fully grey.</summary>
    public float grayScale;

    /// <summary>The changed copy's highlight: 0 is the plain picture, 1 fully lit.</summary>
    public float brightness;

    UIPanel mPanel;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    public Transform cachedTransform { get { return transform; } }

    /// <summary>The panel that holds the widget: the nearest UIPanel above it; setting null makes it look again.</summary>
    public UIPanel panel
    {
        get
        {
            if (mPanel == null && transform != null)
            {
                for (Transform t = transform; t != null && mPanel == null; t = t.parent) mPanel = t.GetComponent<UIPanel>();
            }
            return mPanel;
        }
        set { mPanel = value; }
    }

    /// <summary>The widget's size in its own space, before its transform's scale: one by one for a picture.</summary>
    public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

    /// <summary>Where the widget's top-left corner lies from its position, in units of its relative size.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            Vector2 v = Vector2.zero;
            int column = (int)pivot % 3;
            int row = (int)pivot / 3;
            v.x = column == 0 ? 0f : (column == 1 ? -0.5f : -1f);
            v.y = row == 0 ? 0f : (row == 1 ? 0.5f : 1f);
            return v;
        }
    }

    public virtual void MarkAsChanged() { }

    /// <summary>Rounds the position to whole pixels, as the drawn widget would be.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        pos.x = (float)System.Math.Round(pos.x);
        pos.y = (float)System.Math.Round(pos.y);
        cachedTransform.localPosition = pos;
    }
}
