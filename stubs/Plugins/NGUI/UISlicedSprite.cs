// Stand-in for NGUI (2.x): UISlicedSprite, a sprite stretched by its nine slices; draws nothing.
public class UISlicedSprite : UISprite
{
    public override Type type { get { return Type.Sliced; } }
}
