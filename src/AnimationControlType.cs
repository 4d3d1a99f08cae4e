/*
 * 动画的控制参数类型
 */
public enum AnimationControlType
{
    /// <summary>
    /// Normal is the zero value, so a field of this type that is never assigned reads as Normal.
    /// </summary>
    Normal,
    RandomRound,
}
