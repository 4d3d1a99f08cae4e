/*
 * Base NPC avatar that can walk through walls and records its starting speed. Subclasses can then
 * double the speed in battle and restore it later. StateWork plays a non-looping attack animation
 * and schedules the next state change after a random delay.
 */
using UnityEngine;

public class NPC : WOEAvatar {

	protected const float SPEEDUP_FACTOR = 2f;

	protected bool mInBattle;
	protected float mOrginMovementSpeed;
	protected bool mFirstTimeSeek = true;
	protected int mWorkTimeMin = 2;
	protected int mWorkTimeMax = 4;

	public bool inBattle {
		get { return mInBattle; }
		set { mInBattle = value; }
	}

	public override void Init(ObjectData data) {
		base.Init(data);

		mThroughWall = true;
		// Taken after base.Init sets mMovementSpeed, so it holds the initial speed that subclasses
		// restore.
		mOrginMovementSpeed = mMovementSpeed;
	}

	public void StateWork() {
		mCurState = WOEStateID.STATE_Idle;
		
		if (mAnim != null) {
			mAnim.ActionChange(AnimationType.Attack, false);
		}
		
		// Integer Range excludes the max, so with the defaults 2 and 4 the delay is 2 or 3.
		int time = Random.Range(mWorkTimeMin, mWorkTimeMax);
		MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_ChangeState, uID, uID, time);
	}
}
