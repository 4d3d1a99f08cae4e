// Stand-in for 2D Toolkit: tk2dBaseSprite, a sprite showing one entry of a sprite collection at a scale; it keeps both and draws nothing.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;

    /// <summary>The sprite's own scale, apart from its transform's.</summary>
    public Vector3 scale = Vector3.one;

    /// <summary>Shows the collection's sprite of that name; an unknown name changes nothing.</summary>
    public void SetSprite(string spriteName)
    {
        int id = Collection != null ? Collection.GetSpriteIdByName(spriteName) : -1;
        if (id >= 0) spriteId = id;
        else Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
    }
}
