/*
 * Moves a projectile along a parabola in camera-local axes from its start to its target, with no
 * rotation. _Shoot computes the flight time and curve parameters and fires EffectBombStart at the
 * start point. FixedUpdate, run by Unity each physics step, places the projectile by elapsed time.
 * When the time fraction reaches 1 it calls Hit, then EffectBombHit. Zero flight time, zero
 * elapsed time and a zero B are replaced by non-zero values.
 */
using System;
using UnityEngine;

public class WOEShootEffect2D : WOEShootEffectBase
{
    // 投掷的额外高度
    public float m_HorizontalSpeed;
    public float m_AdditionalBulletHeight;

    private Transform mCameraTransform;
    private Transform mTransform;

    private float mTotalTime;
    private float mStartTime;
    private Vector3 mStartPositionW;
    private Vector3 mEndPositionLRel;

    private float mCurveParamA;
    private float mCurveParamB;
    private float mCurveParamC;

    public override void Shoot( WOEObject owner )
    {
        base.Shoot( owner );
        _Shoot();
    }

    public override void Shoot( WOEObject owner , WOEObject target )
    {
        base.Shoot( owner , target );
        _Shoot();
    }
    
    void _Shoot()
    {
        mCameraTransform = WOECamera.instance.transform;
        mTransform = this.transform;
        Matrix4x4 mxW2L = mCameraTransform.worldToLocalMatrix;
        // 起点，终点的世界坐标
        mStartPositionW = mTransform.position;
        Vector3 vEndPosW = mTarget.transform.position;
        float dist = Vector3.Distance( mStartPositionW , vEndPosW );
        // 计算需要的时间
        mTotalTime = dist / m_HorizontalSpeed;
        // 起点时间
        mStartTime = Time.time;
        // 将起点，终点从世界坐标系转化到和camera天平行的坐标系下
        Vector3 vStartPositionC = mxW2L.MultiplyPoint3x4( mStartPositionW );
        Vector3 vEndPositionC = mxW2L.MultiplyPoint3x4( vEndPosW );
        mEndPositionLRel = vEndPositionC - vStartPositionC;
        // 确定抛物线幅度，基本思路为：纵轴取最大值，横轴自动计算，保证路径经过指定点
        if( m_AdditionalBulletHeight <= 0 )
            throw new System.Exception( "The value of property 'm_AdditionalBulletHeight' must be above zero" );
        // Because the check above needs a positive extra height, C always exceeds end.y. This
        // keeps the square root's argument positive.
        mCurveParamC = Mathf.Max( mEndPositionLRel.y , 0 ) + m_AdditionalBulletHeight;
        // 当mCurveParamC为0时，即mEndPositionLRel与X轴平行时，无法确定B参数的值。
        if( mCurveParamC == 0 )
            mCurveParamC = 1;
        mCurveParamB = -mEndPositionLRel.x / ( 1f + Mathf.Sqrt( 1f - mEndPositionLRel.y / mCurveParamC ) );
        // When end.x is 0, B would be 0; forcing 1 gives A = -C, and the curve still starts at
        // height 0.
        if( mCurveParamB == 0 )
            mCurveParamB = 1;
        mCurveParamA = -mCurveParamC / mCurveParamB / mCurveParamB;

        // The start effect appears at the launch position as soon as the curve is set.
        EffectManager.instance.EffectBombStart( this.transform.position );
    }

    private void FixedUpdate()
    {
        if( mHitted )
        {
            return;
        }

        float deltaTime = Time.time - mStartTime;
        // 当前已持续时间占总时间的比例
        if( mTotalTime == 0 )
        {
            // Start and target at the same place give zero time; using 1 avoids dividing by zero
            // and makes the flight last one second.
            mTotalTime = 1;
        }

        if( deltaTime == 0 )
        {
            // A step at the same time as Shoot would give t 0; one fixed step of time is used
            // instead, so the projectile already moves.
            deltaTime = Time.fixedDeltaTime;
        }

        float t = Mathf.Clamp01( deltaTime / mTotalTime );
        // 计算抛物线上指定点的位置
        Vector3 vCurPos = Vector3.Lerp( Vector3.zero , mEndPositionLRel , t );
        vCurPos.y = mCurveParamA * Mathf.Pow( vCurPos.x + mCurveParamB , 2 ) + mCurveParamC;
        // The start is re-expressed with the camera's current transform each step, so the arc
        // stays at the world start but follows the camera's axes.
        Vector3 temv = mCameraTransform.InverseTransformPoint( mStartPositionW );
        Vector3 vCurPosFix = temv + vCurPos;
        mTransform.position = mCameraTransform.TransformPoint( vCurPosFix );

        // 到达目的地时的特殊操作
        if( t == 1 )
        {
            Hit();
            // Runs after Hit, at the projectile's final position.
            EffectManager.instance.EffectBombHit( this.transform.position );
        }
    }
}
