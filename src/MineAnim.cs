/*
 * Storage animation with an extra work animator that plays while working and is stopped or hidden
 * in the other states.
 */
using UnityEngine;

public class MineAnim : StorageAnim
{
    public tk2dSpriteAnimator WorkObject;

    public void SetWork()
    {
        // Calls the inherited idle setup directly, so this class's own override, which stops
        // WorkObject, is skipped.
        base.SetIdle();
        GetAnimatorBySprite(StorageNumObject).SetFrame(StorageLevel);
        if (WorkObject != null)
            WorkObject.Play();
    }

    public override void SetIdle()
    {
        base.SetIdle();
        if (WorkObject != null)
            WorkObject.Stop();
    }

    public override void SetDestory()
    {
        if (WorkObject != null)
            WorkObject.gameObject.SetActive(false);
        base.SetDestory();
    }

    public override void SetInUpdate()
    {
        if (WorkObject != null)
            WorkObject.gameObject.SetActive(false);
        base.SetInUpdate();
    }
  }
