/*
 * Adds an animator that AutoPlay marks as automatic and starts.
 */
using UnityEngine;

public class BlackIronAnim : ProductAnim {
    public tk2dSpriteAnimator AutoAnim;

    public void AutoPlay()
    {
        AutoAnim.playAutomatically = true;
        AutoAnim.Play();
    }

}
