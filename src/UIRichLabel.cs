using UnityEngine;
using System;

/// <summary>
/// 支持点击超链接
/// </summary>
[AddComponentMenu("NGUI/UI/Rich Label")]
[ExecuteInEditMode]
public class UIRichLabel : UILabel
{
    public override void MarkAsChanged()
    {
        base.MarkAsChanged();
        NGUITools.AddWidgetCollider(gameObject);
    }
    /// <summary>
    /// Returns the URL of the link at the specified world position, or null if none found.
    /// </summary>

    public string GetUrlAtPosition(Vector3 worldPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(worldPos)); }

    /// <summary>
    /// Returns the URL of the link at the specified position, or null if none found.
    /// </summary>

    public string GetUrlAtPosition(Vector2 localPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(localPos)); }

    /// <summary>
    /// Returns the URL of the link at the specified character index, or null if none found.
    /// </summary>

    public string GetUrlAtCharacterIndex(int characterIndex)
    {
        if (characterIndex != -1 && characterIndex < text.Length)
        {
            int temp = text.LastIndexOf("[url]", characterIndex);
            
            if (temp != -1)
            {
                temp += "[url]".Length;

                int url = text.IndexOf("[/url]", temp);
                if (url != -1 && url >= characterIndex)
                {
                    return text.Substring(temp, url - temp);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Get the index of the character at the specified world position.
    /// </summary>

    public int GetCharacterIndexAtPosition(Vector3 worldPos)
    {
        Vector2 localPos = cachedTransform.InverseTransformPoint(worldPos);
        return GetCharacterIndexAtPosition(localPos);
    }

    /// <summary>
    /// Get the index of the character at the specified local position.
    /// </summary>

    public int GetCharacterIndexAtPosition(Vector2 localPos)
    {

        return 0;
    }
}
