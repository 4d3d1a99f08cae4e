using UnityEngine;

/// <summary>
/// Swaps the texture of the terrain's renderers for the map shown: home, guild war or review.
/// </summary>
public class DynamicTextureHelper : MonoBehaviour
{
    public Renderer[] renderers;

    /// <summary>
    /// The textures by map index.
    /// </summary>
    public Texture[] textures;

    public void SwitchTexture(int index)
    {
        if (null == textures || index < 0 || index >= textures.Length)
        {
            return;
        }
        foreach (Renderer r in renderers)
        {
            r.sharedMaterial.mainTexture = textures[index];
        }
    }
}
