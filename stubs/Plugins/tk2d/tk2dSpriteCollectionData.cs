// Stand-in for 2D Toolkit: tk2dSpriteCollectionData, the named sprites of one sprite sheet.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string[] spriteNames = new string[0];

    /// <summary>The id (index) of the sprite of that name, or -1.</summary>
    public int GetSpriteIdByName(string name) { return System.Array.IndexOf(spriteNames, name); }
}
