// Stand-in for NGUI (2.x): NGUITools, the interface's helpers: colour codes, layers, cameras, colliders and the interface sound volume.
using System.Text;
using UnityEngine;

public static class NGUITools
{
    /// <summary>The volume of the interface's own sounds, from 0 to 1.</summary>
    public static float soundVolume = 1f;

    /// <summary>The colour as the RRGGBB code that labels read in [RRGGBB]...[-].</summary>
    public static string EncodeColor(Color c)
    {
        int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
        int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
        int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
        return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
    }

    /// <summary>The text without its [RRGGBB] and [-] colour codes.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; ++i)
        {
            if (text[i] == '[')
            {
                if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']')
                {
                    i += 2;
                    continue;
                }
                if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text, i + 1, 6))
                {
                    i += 7;
                    continue;
                }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    static bool IsHex(string text, int start, int count)
    {
        for (int i = start; i < start + count; ++i)
            if (!System.Uri.IsHexDigit(text[i])) return false;
        return true;
    }

    /// <summary>The first camera that draws the layer, or null.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }

    /// <summary>Puts the object and everything below it on the layer.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>The nearest component of the type on the object or above it, or null.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>Gives the object a box collider that covers its widgets, so that it can be touched.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        Collider col = go.GetComponent<Collider>();
        BoxCollider box = col as BoxCollider;
        if (col != null && box == null) return null;
        if (box == null) box = go.AddComponent<BoxCollider>();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
        box.center = b.center;
        box.size = new Vector3(b.size.x, b.size.y, 0f);
        return box;
    }
}
