// Stand-in for 2D Toolkit: tk2dSprite, the plain sprite; draws nothing.
public class tk2dSprite : tk2dBaseSprite
{
}
