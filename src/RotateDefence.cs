using UnityEngine;

// 可转向的防御建筑（弩车、守护之鹰）：攻击时炮台转向目标
public class RotateDefence : Defence
{
    protected AnimControl mRotateControl;

    protected override void Awake()
    {
        base.Awake();
        mRotateControl = GetComponentInChildren<AnimControl>();
    }

    // 炮台朝向目标
    protected void TurnToTarget()
    {
        if (mTarget == null || mRotateControl == null)
        {
            return;
        }
        Vector3 dir = mTarget.transform.position - transform.position;
        mRotateControl.DirectChange(dir);
    }

    public override void StateAttack()
    {
        TurnToTarget();
        base.StateAttack();
    }

    public override void AttackDelegate()
    {
        TurnToTarget();
        base.AttackDelegate();
    }
}
