// Stand-in for NGUI (2.x): UILabel, a widget showing text; it keeps its text and font, measures the text in lines and characters, and draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
    public UIFont font;

    /// <summary>When true, [RRGGBB] and [-] colour codes in the text are read as colours, not shown.</summary>
    public bool supportEncoding = true;

    /// <summary>The most lines shown; 0 for no limit.</summary>
    public int maxLineCount;

    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            string v = value ?? "";
            if (mText == v) return;
            mText = v;
            MarkAsChanged();
        }
    }

    /// <summary>The text's size in units of the font size: the longest line in characters by the number of lines shown.</summary>
    public override Vector2 relativeSize
    {
        get
        {
            string shown = supportEncoding ? NGUITools.StripSymbols(mText) : mText;
            string[] lines = shown.Split('\n');
            int count = maxLineCount > 0 ? Mathf.Min(maxLineCount, lines.Length) : lines.Length;
            int width = 0;
            for (int i = 0; i < count; ++i) width = Mathf.Max(width, lines[i].Length);
            return new Vector2(Mathf.Max(width, 1), Mathf.Max(count, 1));
        }
    }
}
