/*
 * Building animation with a storage indicator sprite whose frame follows StorageLevel. The frame
 * is set again on entering idle, and the indicator is hidden during upgrade or destruction.
 */
using UnityEngine;
using CocUI;

public class StorageAnim : ObjectAnim
{
    public tk2dBaseSprite StorageNumObject;
    public int StorageLevel = 0;

    tk2dSpriteAnimator mNumAnim = null;

    public void SetStorageLevel(int storageLevel)
    {
        StorageLevel = storageLevel;
        // StorageLevel is used directly as the frame index, not level minus one.
        NumAnimator.SetFrame(StorageLevel);
    }

    public override void SetIdle()
    {
        base.SetIdle();
        // Runs after the base so the indicator frame is restored whenever the building returns to
        // idle.
        NumAnimator.SetFrame(StorageLevel);
    }

    public override void SetDestory()
    {
        StorageNumObject.gameObject.SetActive(false);
        base.SetDestory();
    }

    public override void SetInUpdate()
    {
        StorageNumObject.gameObject.SetActive(false);
        base.SetInUpdate();
    }

    tk2dSpriteAnimator GetAnimatorFromSprite(tk2dBaseSprite sprite)
    {
        tk2dSpriteAnimator anim = null;
        anim = sprite.GetComponent<tk2dSpriteAnimator>();

        return anim;
    }

    /// <summary>
    /// Gets the num animator.
    /// </summary>
    /// <value>The num animator.</value>
    protected tk2dSpriteAnimator NumAnimator
    {
        get
        {
            // Looked up once and cached in mNumAnim.
            if (null == mNumAnim)
            {
                mNumAnim = StorageNumObject.GetComponent<tk2dSpriteAnimator>();
            }
            return mNumAnim;
        }
    }
}
