/*
 * Throws a projectile from its start to half a unit above the target along a parabola in
 * camera-local axes. _Shoot derives flight time, the end offset and the curve parameters, then
 * calls FixedUpdate once so the first position is set immediately. Later physics steps move it by
 * elapsed time until the time fraction reaches 1 and Hit is applied. The body is rotated to face
 * WOECamera.s_VectorBack, with its movement direction as the up hint.
 */
using System;
using UnityEngine;

public class ProjectileShootEffectV4 : WOEShootEffectBase
{
    // 投掷的额外高度
    public float m_HorizontalSpeed = 10f;
    public float m_AdditionalBulletHeight = 1f;

    private float mInitRotX;
    private Vector3 currPos;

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
        if( shootEffect != null )
        {
            ObjectPoolManager.Spawn( shootEffect , this.transform.position , Quaternion.identity );
        }

        mCameraTransform = WOECamera.instance.transform;
        Matrix4x4 mxW2L = mCameraTransform.worldToLocalMatrix;
        // 起点，终点的世界坐标
        mStartPositionW = this.transform.position;
        Vector3 vEndPosW = mTarget.transform.position;
        // 针对粘液塔
        vEndPosW.y += 0.5f;
        // Distance is straight-line, not arc length; 30 units at speed 10 means a 3-second flight.
        float dist = Vector3.Distance( mStartPositionW , vEndPosW );
        // 计算需要的时间
        mTotalTime = dist / m_HorizontalSpeed;
        // 起点时间
        mStartTime = Time.time;
        // 将起点，终点从世界坐标系转化到和camera天平行的坐标系下
        Vector3 vStartPositionC = mxW2L.MultiplyPoint3x4( mStartPositionW );
        Vector3 vEndPositionC = mxW2L.MultiplyPoint3x4( vEndPosW );
        mEndPositionLRel = vEndPositionC - vStartPositionC;
        // 未处于同一水平面上时无法计算抛物线
        // 确定抛物线幅度，基本思路为：纵轴取最大值，横轴自动计算，保证路径经过指定点
        if( m_AdditionalBulletHeight <= 0 )
            throw new System.Exception( "The value of property 'm_AdditionalBulletHeight' must be above zero" );
        // The peak height C is the extra height above the higher of start (0) and end, so a lower
        // target still gets a peak above the start.
        mCurveParamC = Mathf.Max( mEndPositionLRel.y , 0 ) + m_AdditionalBulletHeight;
        float tolx = 1f - mEndPositionLRel.y / mCurveParamC;
        if( tolx < 0f )
        {
            tolx = 0;
        }

        // Example with a lower target: end (4,-2) and extra height 1 give C 1, tolx 3, B about
        // -1.464 and A about -0.467. The curve then reaches y -2 at x 4.
        mCurveParamB = -mEndPositionLRel.x / ( 1f + Mathf.Sqrt( tolx ) );
        mCurveParamA = -mCurveParamC / mCurveParamB / mCurveParamB;

        isFirstStep = true;
        // Runs one step now so the projectile is on the curve before the next physics step.
        FixedUpdate();
    }

    bool isFirstStep = false;

    private void FixedUpdate()
    {
        if( mHitted )
        {
            return;
        }

        currPos = this.transform.position;
        mInitRotX = this.transform.rotation.eulerAngles.x;

        float deltaTime = 0.0f;
        if( isFirstStep )
        {
            // A small non-zero step ensures the first move changes position, so LookRotation below
            // gets a non-zero direction.
            deltaTime = 0.01f;
            isFirstStep = false;
        }
        else
        {
            deltaTime = Time.time - mStartTime;
        }

        // 当前已持续时间占总时间的比例
        float t = Mathf.Clamp01( deltaTime / mTotalTime );

        // 计算抛物线上指定点的位置
        Vector3 vCurPos = Vector3.Lerp( Vector3.zero , mEndPositionLRel , t );
        // B is 0 when end.x is 0, leaving A not finite, so the parabola is skipped and the
        // straight interpolated height is kept.
        if( mCurveParamB != 0f )
            vCurPos.y = mCurveParamA * Mathf.Pow( vCurPos.x + mCurveParamB , 2 ) + mCurveParamC;
        // The start is converted with the camera's current transform each step, so the arc stays
        // fixed at the world start while its axes track the camera.
        Vector3 temv = mCameraTransform.InverseTransformPoint( mStartPositionW );
        Vector3 vCurPosFix = temv + vCurPos;
        this.transform.position = mCameraTransform.TransformPoint( vCurPosFix );

        // 飞行方向
        Quaternion qlookDir = Quaternion.LookRotation( this.transform.position - currPos );
        // 同时将弹体处于朝向飞行方向并垂直于（水平）地面的状态
        float tRotX = Mathf.LerpAngle( mInitRotX , qlookDir.eulerAngles.x , 0 );
        this.transform.rotation = Quaternion.Euler( tRotX , qlookDir.eulerAngles.y , qlookDir.eulerAngles.z );
        // Replaces the Euler rotation above; forward is WOECamera.s_VectorBack and the movement
        // since the last step is the up hint.
        this.transform.rotation = Quaternion.LookRotation( WOECamera.s_VectorBack , this.transform.position - currPos );

        // 到达目的地时的特殊操作
        if( t == 1 )
        {
            // t is clamped, so this fires on the first step where elapsed time reaches mTotalTime.
            Hit();
        }
    }
}
