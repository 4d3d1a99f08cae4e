// Stand-in for NGUI (2.x): UITexture, a widget showing a whole texture; it keeps its texture, material, shader and UV rectangle, and draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
    public Shader shader;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
