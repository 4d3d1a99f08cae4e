/*
 * Hands an NPC's state messages to its NPC component. It uses SendNpcSetStateMessage rather than
 * SendSetStateMessage for every transition. The cycle runs None to Seek on the first update, then
 * Seek to Move to Idle and back to Seek on each change request. There is no attack or destroy
 * handling here.
 */
using UnityEngine;

public class NPCStateMachine : WOEStateMachine
{
    protected NPC mNPC;

    protected void Awake()
	{
        // Process uses mNPC with no null check, so the NPC component must be on the same
        // GameObject.
        this.mNPC = this.GetComponent<NPC>();
	}

    public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		if (stateID == WOEStateID.STATE_None)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                MessageRouter.instance.SendNpcSetStateMessage(WOEStateID.STATE_Seek, this.mNPC.uID, this.mNPC.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Seek)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mNPC.StateSeek();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				// authorize interrupt the seek state
                MessageRouter.instance.SendNpcSetStateMessage(WOEStateID.STATE_Move, this.mNPC.uID, this.mNPC.uID, 0f);
				
				return true;
			}
		}
        else if (stateID == WOEStateID.STATE_Move)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				// In Move the state update is consumed without action, and movement runs only on
				// the reserved update.
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_RESERVED_Update)
			{
                this.mNPC.StateMove();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendNpcSetStateMessage(WOEStateID.STATE_Idle, this.mNPC.uID, this.mNPC.uID, 0f);
				
				return true;
			}
		}
        else if (stateID == WOEStateID.STATE_Idle)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                // The Idle state runs the NPC's work handler on each state update.
                this.mNPC.StateWork();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendNpcSetStateMessage(WOEStateID.STATE_Seek, this.mNPC.uID, this.mNPC.uID, 0f);
				
				return true;
			}
		}
		
		// Unmatched pairs, including every message in states not listed, return false.
		return false;
	}
}
