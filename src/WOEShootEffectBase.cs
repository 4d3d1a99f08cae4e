/*
 * Shared state and hit handling for projectile effects. Shoot records owner and target and resets
 * mHitted; subclasses move the object and call Hit on arrival. Hit makes a SlimeTower slime an
 * Army target; any other owner deals damage, may shake the camera and plays the hit sound. It then
 * notifies the owner's attack component and sets mHitted so subclass updates stop. Finally it
 * destroys the object or returns it to the pool, depending on IsArtifactCfx.
 */
using UnityEngine;

public abstract class WOEShootEffectBase : MonoBehaviour
{
    protected WOEObject mTarget;
    protected WOEObject mOwner;
    protected bool mHitted = false;
    public AudioClip shootAudio;
    public AudioClip hitAudio;

    public GameObject shootEffect;
    public GameObject hitEffect;

    /// <summary>
    /// Fixed extra rotation, 90 degrees about y and z, that subclasses multiply onto a look
    /// rotation.
    /// </summary>
    protected static readonly Quaternion sPlaneSelfRotation = Quaternion.Euler( 0 , 90f , 90f ); 
    public virtual void Shoot( WOEObject owner )
    {
        mOwner = owner;
        // The target comes from owner.target as it is at shoot time.
        mTarget = owner.target;
        mHitted = false;
    }

    public virtual void Shoot( WOEObject owner , WOEObject target )
    {
        mOwner = owner;
        mTarget = target;
        mHitted = false;
    }
    
    protected void Hit()
    {
        // 塔类攻击
        SlimeTower tower = mOwner as SlimeTower;
        if( null != tower )
        {
            Army army = mTarget as Army;
            if( null != army )
            {
                // 造成粘液
                army.SetSlimeAttack( tower.attackComponent.interval , tower );
            }
        }
        // 士兵类攻击
        else
        {
            if( mOwner.attackComponent != null )
            {
                mOwner.attackComponent.Damage( this.transform.position );

                if( mOwner.attackComponent.shakeCamera )
                    WOECamera.instance.Shake();

                CocMusicManager.instance.PlayShootHitSE( mOwner.objectID );
            }

            if( hitEffect != null )
            {
                EffectManager.instance.EffectBombHit( this.transform.position );
            }
        }

        // Runs for both tower and soldier hits, after any damage or slime.
        if( mOwner.attackComponent != null )
            mOwner.attackComponent.Hit();
        mHitted = true;

        if( isArtifactCfx )
            UnityEngine.GameObject.Destroy( this.gameObject );
        else
            ObjectPoolManager.Unspawn( this.gameObject );
    }

    private bool isArtifactCfx = false;
    public bool IsArtifactCfx
    {
        set { isArtifactCfx = value; }
    }
}
