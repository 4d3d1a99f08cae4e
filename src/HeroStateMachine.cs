/*
 * Dispatches state-machine messages for a Hero to its state methods. It chains transitions by
 * sending set-state messages from the hero to itself: entering Init moves to Seek, and ChangeState
 * moves Seek to Move and Move to Attack. Hits and knock-backs are handled only while in Init.
 * Unhandled pairs return false.
 */
using UnityEngine;

public class HeroStateMachine : WOEStateMachine
{
	protected Hero mHero;

	protected void Awake()
	{
		mHero = GetComponent<Hero>();
	}

	/// <summary>
	/// Lets a caller supply the hero directly instead of relying on the GetComponent lookup in
	/// Awake.
	/// </summary>
	public void SetHero(Hero hero)
	{
		mHero = hero;
	}

	public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		// Falls back to a component lookup when neither Awake nor SetHero has set the hero, for
		// example if Process runs before Awake.
		if (null == mHero)
		{
			mHero = GetComponent<Hero>();
		}

		switch (stateID)
		{
		case WOEStateID.STATE_Init:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, mHero.uID, mHero.uID);
				return true;
			}
			if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				mHero.StateAttacked(msg as AttackMsg);
				return true;
			}
			if (msg.messageID == WOEMessageID.MSG_ShockBack)
			{
				mHero.StateShockBack(msg as ShockBackMsg);
				return true;
			}
			break;
		case WOEStateID.STATE_Seek:
			switch (msg.messageID)
			{
			case WOEMessageID.MSG_RESERVED_Enter:
				mHero.StateSeek();
				return true;
			case WOEMessageID.MSG_ChangeState:
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Move, mHero.uID, mHero.uID);
				return true;
			}
			break;
		case WOEStateID.STATE_Move:
			switch (msg.messageID)
			{
			case WOEMessageID.MSG_RESERVED_Enter:
				// Entry does nothing; movement happens on each update through StateMove until
				// ChangeState switches to Attack.
				return true;
			case WOEMessageID.MSG_RESERVED_Update:
				mHero.StateMove();
				return true;
			case WOEMessageID.MSG_ChangeState:
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, mHero.uID, mHero.uID);
				return true;
			}
			break;
		case WOEStateID.STATE_Attack:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				mHero.StateAttack();
				return true;
			}
			break;
		case WOEStateID.STATE_Idle:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				mHero.StateIdle();
				return true;
			}
			break;
		case WOEStateID.STATE_Skill:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				mHero.StateSkill();
				return true;
			}
			break;
		case WOEStateID.STATE_Destroy:
			if (msg.messageID == WOEMessageID.MSG_RESERVED_Enter)
			{
				mHero.StateDestory(msg.sender);
				return true;
			}
			break;
		// Replay states forward any message whatever its ID and always return true.
		case WOEStateID.STATE_ReplayChangedTarget:
			mHero.StateReplayTarget(msg);
			return true;
		case WOEStateID.STATE_ReplayDestroy:
			mHero.StateReplayDestroy(msg);
			return true;
		}
		return false;
	}
}
