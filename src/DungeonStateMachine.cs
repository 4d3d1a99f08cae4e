/*
 * Routes messages for the castle on the same GameObject to its state methods. On MSG_ChangeState
 * it steps a cycle by having the castle send itself a set-state message: Idle to Seek, Seek to
 * Attack, Upgrade to Idle. Returns false for unhandled pairs.
 */
using UnityEngine;

public class DungeonStateMachine : WOEStateMachine
{
	protected DalsaVan.DungeonCastle mCastle;

	protected void Awake()
	{
		// Set only here, and Process does no null check, so the castle component must share this
		// GameObject.
		mCastle = GetComponent<DalsaVan.DungeonCastle>();
	}

	public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		switch (stateID)
		{
		case WOEStateID.STATE_Init:
			// Init handles only incoming attacks; any other message falls through to false.
			if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				mCastle.StateAttacked(msg as AttackMsg);
				return true;
			}
			break;
		case WOEStateID.STATE_Seek:
			switch (msg.messageID)
			{
			case WOEMessageID.MSG_RESERVED_Enter:
				mCastle.StateSeek();
				return true;
			// Seek reruns on each update, not just on entry, until ChangeState moves it to Attack.
			case WOEMessageID.MSG_RESERVED_Update:
				mCastle.StateSeek();
				return true;
			case WOEMessageID.MSG_ChangeState:
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, mCastle.uID, mCastle.uID);
				return true;
			}
			break;
		case WOEStateID.STATE_Attack:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				// Attack has no ChangeState case, so no transition out of it starts here.
				return true;
			}
			break;
		case WOEStateID.STATE_Upgrade:
			switch (msg.messageID)
			{
			case WOEMessageID.MSG_RESERVED_Enter:
				mCastle.StateUpgrade();
				return true;
			case WOEMessageID.MSG_ChangeState:
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, mCastle.uID, mCastle.uID);
				return true;
			}
			break;
		case WOEStateID.STATE_Idle:
			switch (msg.messageID)
			{
			case WOEMessageID.MSG_RESERVED_Enter:
				mCastle.StateIdle();
				return true;
			case WOEMessageID.MSG_ChangeState:
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, mCastle.uID, mCastle.uID);
				return true;
			}
			break;
		case WOEStateID.STATE_Destroy:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				mCastle.StateDestory(msg.sender);
				return true;
			}
			break;
		case WOEStateID.STATE_ReplayChangedTarget:
			mCastle.StateReplayTarget(msg);
			return true;
		case WOEStateID.STATE_ReplayDestroy:
			mCastle.StateReplayDestroy(msg);
			return true;
		}
		return false;
	}
}
