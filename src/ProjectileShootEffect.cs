/*
 * Flies a projectile to its target one physics step at a time. _Shoot, run after the base Shoot,
 * records the start and target positions, the total distance and the initial pitch. FixedUpdate
 * follows the moving target, blends the pitch toward direct aim and moves forward. It then faces
 * the transform toward WOECamera.s_VectorBack with its up along the flight direction, applying
 * sPlaneSelfRotation.
 */
using UnityEngine;

/// <summary>
/// 移动型子弹特效
/// </summary>
public class ProjectileShootEffect : WOEShootEffectBase
{
    //目标位置
    private Vector3 mStartPos;
    private Vector3 mTargetPos;
    //子弹初始的旋转角度
    private float mInitRotX;
    //子弹的移动距离
    private float mTotalDist;

    public float ProjectileSpeed = 10f;

    public float maxShootRange = 10f;
    public float maxShootAngle = 20f;

    #region 覆盖父类方法
    public override void Shoot(WOEObject owner)
    {
        base.Shoot(owner);

        _Shoot();
    }
    public override void Shoot(WOEObject owner, WOEObject target)
    {
        base.Shoot(owner, target);
        _Shoot();

    }
    #endregion

    //计算子弹的各种旋转角度
    private void _Shoot()
    {
        mStartPos = transform.position;
        mTargetPos = mTarget.transform.position;

        mTotalDist = Vector3.Distance(mStartPos, mTargetPos);

        transform.LookAt(mTarget.transform);
        mInitRotX = transform.rotation.eulerAngles.x;
        //射击特效

        if (shootEffect != null)
        {            
            ObjectPoolManager.Spawn(shootEffect, transform.position, Quaternion.identity);
        }
        Quaternion lookRotation = Quaternion.LookRotation(mTargetPos - transform.position);
        transform.rotation = Quaternion.Euler(mInitRotX, lookRotation.eulerAngles.y, lookRotation.eulerAngles.z);

        transform.rotation = Quaternion.LookRotation(WOECamera.s_VectorBack, transform.forward) * sPlaneSelfRotation;
    }

     void FixedUpdate()
    {
        if (mHitted)
            return;

        //每帧都计算目标位置
        if (mTarget != null)
        {
            mTargetPos = mTarget.transform.position;
        }

        float d1 = Vector3.Distance(transform.position, mTargetPos);
        // In FixedUpdate, Time.deltaTime is the fixed step. With speed 10 and a step of 0.02 the
        // projectile moves 0.2 units, and a target closer than that counts as hit.
        float dp = ProjectileSpeed * Time.deltaTime;
        if (d1 < dp) //出现击中情况
        {
            //击中目标
            Hit();
            //处理受击时的特效 
            EffectManager.instance.HitEffect(mTargetPos,mOwner.objectID);
        }
        //计算子弹的旋转			
        float p = 1 - d1 / mTotalDist;
        Quaternion lookRotation = Quaternion.LookRotation(mTargetPos - transform.position);
        // p is the fraction travelled: a total of 10 with 4 remaining gives 0.6, so the pitch is
        // 60 percent of the way from the initial pitch to direct aim.
        float _rotX = Mathf.LerpAngle(mInitRotX, lookRotation.eulerAngles.x, p);
        transform.rotation = Quaternion.Euler(_rotX, lookRotation.eulerAngles.y, lookRotation.eulerAngles.z);
       
        // Moving before the display rotation below keeps the step along the aim toward the target;
        // Mathf.Min stops it from passing the target.
        transform.Translate(Vector3.forward * Mathf.Min(dp, d1));

        transform.rotation = Quaternion.LookRotation(WOECamera.s_VectorBack, transform.forward) * sPlaneSelfRotation;
    }
}
