// Stand-in for NGUI (the project's changed 2.x copy): UISprite, a widget showing one sprite of an atlas; it keeps the atlas, sprite name and fill, and draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    public UIAtlas atlas;
    public string spriteName;

    [SerializeField] float mFillAmount = 1f;

    public virtual Type type { get { return Type.Simple; } }

    /// <summary>How much of a filled sprite shows, from 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>The atlas entry of the sprite's name, or null when the atlas lacks it.</summary>
    public UIAtlas.Sprite GetAtlasSprite()
    {
        return atlas != null ? atlas.GetSprite(spriteName) : null;
    }

    /// <summary>Sizes the sprite to its picture in the atlas: one unit a pixel.</summary>
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sp = GetAtlasSprite();
        if (sp != null && type == Type.Simple)
        {
            Vector3 scale = cachedTransform.localScale;
            scale.x = Mathf.RoundToInt(sp.outer.width);
            scale.y = Mathf.RoundToInt(sp.outer.height);
            cachedTransform.localScale = scale;
        }
        base.MakePixelPerfect();
    }
}
