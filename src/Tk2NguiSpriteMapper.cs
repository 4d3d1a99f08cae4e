/*
 * Sets each mapped sprite's name to the entry in its own name list that matches a 1-based level,
 * so one call switches every sprite to that level's art.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tk2NguiSpriteMapper : MonoBehaviour
{
    [System.Serializable]
    public class SpriteData
    {
        public UISprite sprite;
        public List<string> levelNames;

        public SpriteData() { levelNames = new List<string>(); }
        public void AddSpriteName(string s) { levelNames.Add(s); }
        public void SetLevel(int lv)
        {
            // The level is 1-based and clamped into the list: level 0 uses the first name, and
            // level 10 with three names uses the third.
            lv--;
            if (lv < 0) { lv = 0; }
            if (lv >= levelNames.Count) { lv = levelNames.Count - 1; }

            sprite.spriteName = levelNames[lv];
        }
    }
    public List<SpriteData> sprites;


    public void SetLevel(int lv)
    {
        foreach (var sp in sprites)
        {
            sp.SetLevel(lv);
        }
    }
}
