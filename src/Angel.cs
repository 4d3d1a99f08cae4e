/*
 * Melee-type Army unit whose hit also plays a heal effect over the attack area at the target, and
 * which re-seeks or chases after each attack as needed.
 */
using UnityEngine;

public class Angel : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);

        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
    }

    protected override void AttackDelegate()
    {
        base.AttackDelegate();

        if (null != mTarget)
            EffectManager.instance.EffectHeal(mTarget.transform.position, mAttackComponent.areaRange);
    }

    protected override void AttackCompleteDelegate()
    {
        // A pending reseek or a lost target sends the unit back to seeking and clears the flag;
        // otherwise an out-of-range target is chased with TraceSeek, and an in-range one is left
        // alone.
        if (mNeedReseek || null == mTarget)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0);
            mNeedReseek = false;
        }
        else if (!WOEUtility.InAttackRange(transform.position, mTarget.transform.position, mAttackComponent.range))
        {
            TraceSeek();
        }
    }

    public override void StateMove()
    {
        base.StateMove();

        // In record-event mode the last valid position is not updated; otherwise it keeps the
        // latest position that is outside a wall.
        if (InRecordEventMode)
            return;

        Vector3 pos = transform.position;

        if (!StandInWall(pos))
            mValidPos = pos;
    }

    protected override void FindTarget()
    {
        base.FindTarget();
    }
}
