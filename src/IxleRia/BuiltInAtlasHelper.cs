using UnityEngine;

namespace IxleRia
{
    /// <summary>
    /// Sits on a prefab that comes from an asset bundle: its sprites name atlases that the game
    /// itself holds, so they are pointed at the game's copies, found under Resources by name.
    /// </summary>
    public class BuiltInAtlasHelper : MonoBehaviour
    {
        public string atlasPath = "Atlas/";

        public void ReplaceBuiltAtlas()
        {
            UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
            foreach (UISprite sprite in sprites)
            {
                if (null == sprite.atlas)
                {
                    continue;
                }
                GameObject go = Resources.Load<GameObject>(atlasPath + sprite.atlas.name);
                UIAtlas builtIn = null != go ? go.GetComponent<UIAtlas>() : null;
                if (null != builtIn)
                {
                    sprite.atlas = builtIn;
                }
            }
        }
    }
}
