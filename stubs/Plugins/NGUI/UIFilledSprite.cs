// Stand-in for NGUI (2.x): UIFilledSprite, a sprite shown only up to its fill amount; draws nothing.
public class UIFilledSprite : UISprite
{
    public override Type type { get { return Type.Filled; } }
}
