/*
 * Hands a building's state messages to the WOEBuilding component on the same GameObject. Process
 * gets the current state and a message. On MSG_UpdateState it runs that state's handler on the
 * building. On MSG_ChangeState it asks MessageRouter to switch the building's own uID (as both
 * sender and receiver, with no delay) to the next state. The states run None to Idle on the first
 * update, Idle and Upgrade swap back and forth, and Destroy returns to Idle, with true returned
 * for each pair it handles.
 */
using UnityEngine;

public class BuildingStateMachine : WOEStateMachine
{
    protected WOEBuilding mBuilding;

    protected void Awake()
	{
        // Process uses mBuilding with no null check, so a WOEBuilding must be on the same
        // GameObject before any message arrives.
        this.mBuilding = this.GetComponent<WOEBuilding>();
	}

    public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		if (stateID == WOEStateID.STATE_None)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, this.mBuilding.uID, this.mBuilding.uID, 0f);
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				// Attacks are handled only in STATE_None; the `as` cast gives null if the message
				// is not an AttackMsg.
				this.mBuilding.StateAttacked(msg as AttackMsg);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Idle)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				this.mBuilding.StateIdle();
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Upgrade, this.mBuilding.uID, this.mBuilding.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Upgrade)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				this.mBuilding.StateUpgrade();
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, this.mBuilding.uID, this.mBuilding.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Destroy)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				this.mBuilding.StateDestory(msg.sender);
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, this.mBuilding.uID, this.mBuilding.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_ReplayDestroy)
		{
			// Replay destruction forwards every message ID, not only updates.
			this.mBuilding.StateReplayDestroy(msg);
			
			return true;
		}
		
		// False tells the caller that this state and message pair was not handled.
		return false;
	}
}
