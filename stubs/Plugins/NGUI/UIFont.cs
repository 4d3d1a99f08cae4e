// Stand-in for NGUI (the project's changed 2.x copy): UIFont, a bitmap font in an atlas or a dynamic font, which may hand on to a replacement font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    /// <summary>When set, labels with this font are laid out with the replacement.</summary>
    public UIFont replacement;

    /// <summary>The sprite of the font's atlas that holds its glyphs.</summary>
    public string spriteName;

    public Font dynamicFont;

    public bool UseDynamicFont { get { return replacement != null ? replacement.UseDynamicFont : dynamicFont != null; } }

    /// <summary>Tells every label using the font that its glyphs changed.</summary>
    public void MarkAsDirty()
    {
        foreach (UILabel label in FindObjectsOfType<UILabel>())
            if (label.font == this) label.MarkAsChanged();
    }
}
