// Stand-in for NGUI (the project's changed 2.x copy): UIAtlas, the list of sprites of one atlas texture, which may hand on to a replacement atlas.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name = "Unity Bug";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
        public Rect inner = new Rect(0f, 0f, 1f, 1f);
    }

    public List<Sprite> spriteList = new List<Sprite>();

    /// <summary>When set, the atlas answers with the replacement's sprites.</summary>
    public UIAtlas replacement;

    public Sprite GetSprite(string name)
    {
        if (replacement != null) return replacement.GetSprite(name);
        if (string.IsNullOrEmpty(name)) return null;
        foreach (Sprite s in spriteList) if (s.name == name) return s;
        return null;
    }
}
