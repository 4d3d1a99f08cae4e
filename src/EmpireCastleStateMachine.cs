/*
 * Hands an EmpireCastle's state messages to it by current state and message ID. It differs from
 * the defence machine in three ways: Idle never runs an idle handler and sends Seek at once on
 * each update, Upgrade also runs seeking on the reserved update, and a change request while
 * upgrading goes to Attack rather than Idle. Seek goes to Attack on a change request, and attacks
 * are taken only in STATE_None. Both replay states forward each message whatever its ID.
 */
using UnityEngine;

public class EmpireCastleStateMachine : WOEStateMachine
{
    protected EmpireCastle mEmpireCastle;

    protected void Awake()
	{
        // Process uses mEmpireCastle with no null check, so the EmpireCastle must be on the same
        // GameObject.
        this.mEmpireCastle = this.GetComponent<EmpireCastle>();
	}

    public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		if (stateID == WOEStateID.STATE_None)
		{
			if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				this.mEmpireCastle.StateAttacked(msg as AttackMsg);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Seek)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mEmpireCastle.StateSeek();
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_RESERVED_Update)
			{
                this.mEmpireCastle.StateSeek();
				
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				// authorize interrupt the seek state
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, this.mEmpireCastle.uID, this.mEmpireCastle.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Attack)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mEmpireCastle.StateAttack();
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Upgrade)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mEmpireCastle.StateUpgrade();

				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_RESERVED_Update)
			{
                // While upgrading, the reserved update still runs seeking, so the castle keeps
                // looking for targets during an upgrade.
                this.mEmpireCastle.StateSeek();
				
				return true;
			}
            else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				// Ending an upgrade moves straight to Attack, not back to Idle.
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, this.mEmpireCastle.uID, this.mEmpireCastle.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Idle)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                // Idle only passes through: the first update after entering Idle requests Seek.
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, this.mEmpireCastle.uID, this.mEmpireCastle.uID, 0f);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Destroy)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mEmpireCastle.StateDestory(msg.sender);
				
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_ReplayChangedTarget)
		{
            this.mEmpireCastle.StateReplayTarget(msg);
			
			return true;
		}
		else if(stateID == WOEStateID.STATE_ReplayDestroy)
		{
            this.mEmpireCastle.StateReplayDestroy(msg);
			
			return true;
		}
		
		// Any pair not matched above, such as ChangeState in Attack or Destroy, returns false.
		return false;
	}
}
