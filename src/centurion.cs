/*
 * Melee hero bound to the Whirlwind skill; its attack-complete, Clear and replay-destroy overrides
 * only call the base, while StateDestory does nothing in record event mode.
 */
using UnityEngine;
using Conf;

[RequireComponent(typeof(Whirlwind))]
public class Centurion : Hero
{
    private Whirlwind mWhirlwind;
 
    public Centurion() : base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        mWhirlwind = mSkill as Whirlwind;
        
    }

    protected override void AttackCompleteDelegate()
    {
        base.AttackCompleteDelegate();
    }


    public override void Clear()
    {
        base.Clear();
    }
 
    public override void StateDestory(int senderID)
    {
		// While recording events, destruction is skipped entirely, base handler included.
		if (InRecordEventMode) {
			return;
		}
        base.StateDestory(senderID);
    }

	public override void StateReplayDestroy(WOEMessage msg) {
		base.StateReplayDestroy(msg);
	}
}
