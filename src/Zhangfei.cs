/*
 * Hero that sets up a melee Fight attack at the animation's attack point. It keeps its skill as
 * Whirlwind_01, which is null if the skill is another type. Most other overrides just call the
 * base.
 */
using UnityEngine;

[RequireComponent(typeof(Whirlwind_01))]
public class Zhangfei : Hero {

	private Whirlwind_01 mWhirlwind;

	public override void Init(ObjectData data) {
		base.Init(data);
		mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
		mWhirlwind = mSkill as Whirlwind_01;
	}
	
	protected override void AttackCompleteDelegate() {
		base.AttackCompleteDelegate();
	}
	
	public override void Clear() {
		base.Clear();
	}
	
	public override void StateDestory(int senderID) {
		// While InRecordEventMode is set, destroy requests are ignored entirely.
		if (InRecordEventMode)
			return;
		
		base.StateDestory(senderID);
	}
	
	public override void StateReplayDestroy(WOEMessage msg) {
		base.StateReplayDestroy(msg);
	}
}
