using UnityEngine;

// 角色（及可转向炮台）的动作控制：当前动作、朝向、等级，
// 以及攻击/技能动作的节奏：攻击动作每 AttackActionCompleteTime 秒一个周期，
// 周期中间出手（attackActionDelegate），周期结束回调 attackCompleteDelegate；
// 技能动作在 AttackSDelayTime 秒时触发（s_attackActionDelegate），动作结束回调 s_attackAllCompleteDelegate
public class AnimControl : MonoBehaviour
{
    public delegate void AttackActionDelegate();
    public delegate void AttackCompleteDelegate();
    public delegate void S_AttackActionDelegate();
    public delegate void S_AttackAllCompleteDelegate();

    public AttackActionDelegate attackActionDelegate;
    public AttackCompleteDelegate attackCompleteDelegate;
    public S_AttackActionDelegate s_attackActionDelegate;
    public S_AttackAllCompleteDelegate s_attackAllCompleteDelegate;

    // 发射点（预设中指定，没有时从角色本身发射）
    public Transform AttackPoint;

    // 3D模型（直接转向），否则为8方向的2D动画
    public bool Control3D;

    public AnimationControlType animControlType = AnimationControlType.Normal;

    // 攻击动作一个周期的时间
    public float AttackActionCompleteTime = 1.0f;

    // 技能动作出手的时间
    public float AttackSDelayTime = 0.0f;

    private const int DIRECT_COUNT = 8;

    protected AnimationType mAction = AnimationType.Idle;
    protected int mDirect = 0;
    protected int mLevel = 1;
    protected string mActNamePlus = string.Empty;
    protected string mCurrentActName = string.Empty;

    protected float mActionTime = 0f;
    protected bool mActionDone = false;
    protected bool mFirstAttack = true;
    protected bool mHitNow = false;
    protected System.Collections.Generic.List<Material> mMaterials = new System.Collections.Generic.List<Material>();

    public string CurrentActName
    {
        get { return mCurrentActName; }
    }

    void Awake()
    {
        if (AttackPoint == null)
        {
            AttackPoint = transform;
        }
        UpdateActName();
    }

    public void ActionChange(AnimationType type)
    {
        ActionChange(type, false);
    }

    // 切换动作；相同动作只有 force 时才重新开始
    public void ActionChange(AnimationType type, bool force)
    {
        if (mAction == type && !force)
        {
            return;
        }

        mAction = type;
        mActionTime = 0f;
        mActionDone = false;
        UpdateActName();

        // 第一次攻击在下一帧立即出手，之后在周期中间出手
        mHitNow = mAction == AnimationType.Attack && mFirstAttack;
    }

    // 按方向向量转向，2D动画取最接近的8个方向之一（0为+Z，顺时针）
    public void DirectChange(Vector3 dir)
    {
        if (dir.x == 0 && dir.z == 0)
        {
            return;
        }

        if (Control3D)
        {
            dir.y = 0;
            transform.forward = dir;
            return;
        }

        float angle = (float)System.Math.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        if (angle < 0)
        {
            angle += 360f;
        }
        int direct = Mathf.RoundToInt(angle / (360f / DIRECT_COUNT)) % DIRECT_COUNT;
        if (direct != mDirect)
        {
            mDirect = direct;
            UpdateActName();
        }
    }

    public void LevelChange(int level)
    {
        mLevel = level;
        UpdateActName();
    }

    // 动作名的后缀（如不同攻击模式的动作）
    public void SetactNamePlus(string plus)
    {
        mActNamePlus = plus;
        UpdateActName();
    }

    public void SetFirstAttack(bool first)
    {
        mFirstAttack = first;
    }

    // 释放为动作创建的材质实例，换用模型当前的共享材质
    public void ClearMaterials()
    {
        foreach (Material mat in mMaterials)
        {
            Object.Destroy(mat);
        }
        mMaterials.Clear();
    }

    void FixedUpdate()
    {
        if (mAction == AnimationType.Attack)
        {
            mActionTime += Time.deltaTime;
            if (!mActionDone && (mHitNow || mActionTime >= AttackActionCompleteTime * 0.5f))
            {
                mActionDone = true;
                mHitNow = false;
                if (attackActionDelegate != null)
                {
                    attackActionDelegate();
                }
            }
            if (mAction == AnimationType.Attack && mActionTime >= AttackActionCompleteTime)
            {
                mActionTime = 0f;
                mActionDone = false;
                if (attackCompleteDelegate != null)
                {
                    attackCompleteDelegate();
                }
            }
        }
        else if (mAction == AnimationType.SAttack)
        {
            mActionTime += Time.deltaTime;
            if (!mActionDone && mActionTime >= AttackSDelayTime)
            {
                mActionDone = true;
                if (s_attackActionDelegate != null)
                {
                    s_attackActionDelegate();
                }
            }
            if (mAction == AnimationType.SAttack && mActionTime >= Mathf.Max(AttackSDelayTime, AttackActionCompleteTime))
            {
                mAction = AnimationType.Idle;
                UpdateActName();
                if (s_attackAllCompleteDelegate != null)
                {
                    s_attackAllCompleteDelegate();
                }
            }
        }
    }

    protected void UpdateActName()
    {
        mCurrentActName = mAction.ToString() + mActNamePlus + "_" + mDirect + "_" + mLevel;
    }
}
