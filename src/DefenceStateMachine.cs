/*
 * Hands a Defence component's state messages to it, picking the handler by current state and
 * message ID. On a change, Idle goes to Seek, Seek goes to Attack, and Upgrade goes back to Idle,
 * each through MessageRouter on the defence's own uID with no delay. Attacks are taken only in
 * STATE_None. Both replay states forward each message whatever its ID.
 */
using UnityEngine;

public class DefenceStateMachine : WOEStateMachine
{
    protected Defence mDefence;

    protected void Awake()
	{
        // Process uses mDefence with no null check, so the Defence component must be on this
        // GameObject.
        this.mDefence = this.GetComponent<Defence>();
	}

    public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		if (stateID == WOEStateID.STATE_None)
		{
			if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				this.mDefence.StateAttacked(msg as AttackMsg);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Seek)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mDefence.StateSeek();
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_RESERVED_Update)
			{
                // Seeking runs on both the state update and the reserved update, so either message
                // moves the search along.
                this.mDefence.StateSeek();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				// authorize interrupt the seek state
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, this.mDefence.uID, this.mDefence.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Attack)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                // Attack has no ChangeState branch, so a change request while attacking falls
                // through to false.
                this.mDefence.StateAttack();
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Upgrade)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mDefence.StateUpgrade();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, this.mDefence.uID, this.mDefence.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Idle)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mDefence.StateIdle();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.mDefence.uID, this.mDefence.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Destroy)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                // The message sender is passed so the component knows who destroyed it.
                this.mDefence.StateDestory(msg.sender);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_ReplayChangedTarget)
		{
            // ReplayChangedTarget and ReplayDestroy forward the whole message whatever its ID.
            this.mDefence.StateReplayTarget(msg);
			
			return true;
		}
		else if(stateID == WOEStateID.STATE_ReplayDestroy)
		{
            this.mDefence.StateReplayDestroy(msg);
			
			return true;
		}
		
		return false;
	}
}
