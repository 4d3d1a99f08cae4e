/*
 * Hands a RallyPoint's state messages to it by current state and message ID. On a change, Idle
 * goes to Seek, Seek goes to Attack and Upgrade goes back to Idle, each sent through MessageRouter
 * for the rally point's own uID with no delay. Attacks are taken only in STATE_None. Replay
 * destruction forwards each message whatever its ID. Unlike the defence machine there is no replay
 * target-change state.
 */
using UnityEngine;

public class RallyPointStateMachine : WOEStateMachine
{
	protected RallyPoint mRallyPoint;

    protected void Awake()
	{
        // Process uses mRallyPoint with no null check, so the RallyPoint must be on the same
        // GameObject.
        this.mRallyPoint = this.GetComponent<RallyPoint>();
	}

    public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		if (stateID == WOEStateID.STATE_None)
		{
			if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				this.mRallyPoint.StateAttacked(msg as AttackMsg);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Seek)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mRallyPoint.StateSeek();
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_RESERVED_Update)
			{
                // Seek runs on both the state update and the reserved update.
                this.mRallyPoint.StateSeek();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				// authorize interrupt the seek state
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, this.mRallyPoint.uID, this.mRallyPoint.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Attack)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                // Attack has no ChangeState branch, so a change request while attacking returns
                // false.
                this.mRallyPoint.StateAttack();
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Upgrade)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mRallyPoint.StateUpgrade();

				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, this.mRallyPoint.uID, this.mRallyPoint.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Idle)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mRallyPoint.StateIdle();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.mRallyPoint.uID, this.mRallyPoint.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Destroy)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                // The sender is passed on so destruction can be tied to whoever caused it.
                this.mRallyPoint.StateDestory(msg.sender);

				return true;
			}
		}
		else if(stateID == WOEStateID.STATE_ReplayDestroy)
		{
            this.mRallyPoint.StateReplayDestroy(msg);
			
			return true;
		}
		
		return false;
	}
}
