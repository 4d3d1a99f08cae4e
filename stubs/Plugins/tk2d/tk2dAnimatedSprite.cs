// Stand-in for 2D Toolkit: tk2dAnimatedSprite, the older animated sprite that tk2dSpriteAnimator replaced.
public class tk2dAnimatedSprite : tk2dSprite
{
}
