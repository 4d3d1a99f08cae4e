/*
 * Hands a resource collector's state messages to its ResourceCollector component. Produce is the
 * resting state. The first update from None enters Produce, a change from Idle or Upgrade returns
 * to Produce, and a change from Produce starts Upgrade. Attacks are taken only in STATE_None, and
 * Destroy only runs its handler.
 */
using UnityEngine;

public class ResourceStateMachine : WOEStateMachine
{
    protected ResourceCollector mResource;

    protected void Awake()
	{
        // Process uses mResource with no null check, so the ResourceCollector must be on this
        // GameObject.
        this.mResource = this.GetComponent<ResourceCollector>();
	}

    public override bool Process(WOEStateID stateID, WOEMessage msg)
	{
		if (stateID == WOEStateID.STATE_None)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				// A collector's first update goes to Produce rather than Idle.
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Produce, this.mResource.uID, this.mResource.uID, 0f);
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				this.mResource.StateAttacked(msg as AttackMsg);
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Idle)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
                this.mResource.StateIdle();
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Produce, this.mResource.uID, this.mResource.uID, 0f);
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Upgrade)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				this.mResource.StateUpgrade();
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Produce, this.mResource.uID, this.mResource.uID, 0f);
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Produce)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				// Produce splits its work: the state update calls StateProduce and the reserved
				// update calls StateProducing.
				this.mResource.StateProduce();
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_RESERVED_Update)
			{
				this.mResource.StateProducing();
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ChangeState)
			{
				// A change request while producing starts an upgrade, and the upgrade's own change
				// request returns here.
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Upgrade, this.mResource.uID, this.mResource.uID, 0f);
				return true;
			}
		}
		else if (stateID == WOEStateID.STATE_Destroy)
		{
			if (msg.messageID == WOEMessageID.MSG_UpdateState)
			{
				this.mResource.StateDestory(msg.sender);
				return true;
			}
		}
		
		return false;
	}
}
