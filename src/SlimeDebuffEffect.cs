/*
 * Slime debuff visual. Awake caches a tk2dSpriteAnimator from the first child if one exists. Play
 * starts it when found, and Stop returns the object to the pool.
 */
using UnityEngine;

public class SlimeDebuffEffect : AEffect
{
    tk2dSpriteAnimator mTk2dAnimator;

    protected void Awake()
    {
        if( transform.childCount > 0 )
        {
            mTk2dAnimator = transform.GetChild( 0 ).GetComponent<tk2dSpriteAnimator>();
        }
    }

    public override void Play()
    {
        if( null != mTk2dAnimator )
        {
            mTk2dAnimator.Play();
        }
    }

    public override void Stop()
    {
        ObjectPoolManager.Unspawn( this.gameObject );
    }
}
