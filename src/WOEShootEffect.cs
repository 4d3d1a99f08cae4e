/*
 * Moves a projectile along a ballistic arc to a target, tracking horizontal x/z and height y
 * separately. Either Shoot overload calls _Shoot, which records start, target and launch time.
 * Start then derives the vertical launch speed so the arc lands as horizontal travel ends. Update
 * steps both axes each frame until the target is near, then calls Hit.
 */
using UnityEngine;

public class WOEShootEffect : WOEShootEffectBase
{
    public float m_Gravity = 5.0f;
    private Matrix4x4 mMxW2L;
    private Matrix4x4 mMxL2W;
    // 在camera平行的平面上的x/z轴坐标
    public Vector2 mCurrHPos;
    public float mCurrVPos;
    public Vector2 mTargHPos;
    public float mTargVPos;
    public float mSpeedH;
    private float mSpeedV;
    private float mTime;
    Transform mTransform;

    void Start()
    {
        mMxW2L = WOECamera.instance.transform.worldToLocalMatrix;
        mMxL2W = WOECamera.instance.transform.localToWorldMatrix;
        mTime = Time.time;
        mTransform = this.transform;

        // 初始化纵轴速度，因为设计上的原因，期望弹体在指定时间到达指定位置，滞空时间由横轴速度决定
        // 简单计算公式如下：
        // 中间点速度偏移 -> v0 = (vf - v0) / 2 + gt = s / t + 0.5gt
        // 真实时间偏移 -> s = v0t - 0.5gt^2
        // 整理得到垂直上抛初速公式
        float airTime = (mTargHPos - mCurrHPos).magnitude / mSpeedH;
        float distY = mTargVPos - mCurrVPos;
        // Example: horizontal distance 10 with mSpeedH 5 gives airTime 2; with equal heights and
        // gravity 5, mSpeedV = 0 + 0.5*5*2 = 5. This is computed only here, so positions must be
        // set before Start runs.
        mSpeedV = distY / airTime + 0.5f * m_Gravity * airTime;
    }

    public override void Shoot( WOEObject owner )
    {
        base.Shoot( owner );
        _Shoot( this.transform.position , mTarget.transform.position , Vector2.zero );
    }

    public override void Shoot( WOEObject owner , WOEObject target )
    {
        base.Shoot( owner , target );
        _Shoot( this.transform.position , mTarget.transform.position , Vector2.zero );
    }

    public void _Shoot( Vector3 vBegin , Vector3 vEnd , Vector2 vSpeed )
    {
        mMxW2L = WOECamera.instance.transform.worldToLocalMatrix;
        mMxL2W = WOECamera.instance.transform.localToWorldMatrix;

        // 获取px/pz
        mCurrHPos = new Vector2( vBegin.x , vBegin.z );
        mCurrVPos = vBegin.y;
        mTargVPos = vEnd.y;
        // 获取tx/tz
        mTargHPos = new Vector2( vEnd.x , vEnd.z );
        // 获取弹射时间
        mTime = Time.time;
        // 缓存弹体transform
        mTransform = this.transform;
    }

    void Update()
    {
        if( mHitted )
        {
            return;
        }

        Vector2 dir = mTargHPos - mCurrHPos;
        // 自重内近
        if( dir.sqrMagnitude <= 0.03f * 0.03f )
        {
            Hit();
        }
        else
        {
            float deltaTime = Time.deltaTime;
            // Clamping the step keeps the projectile from passing the target, so the 0.03 distance
            // check can trigger Hit.
            mCurrHPos += Vector2.ClampMagnitude( dir , mSpeedH * deltaTime );
            // Vertical velocity falls linearly with the time since launch.
            mCurrVPos += ( mSpeedV - m_Gravity * ( Time.time - mTime ) ) * deltaTime;

            // The Vector2's y component holds world z.
            mTransform.position = new Vector3( mCurrHPos.x , mCurrVPos , mCurrHPos.y );
        }
    }
}
