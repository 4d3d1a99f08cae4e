/*
 * Turns state-machine messages for an army in build mode into calls on its Army. It follows the
 * same pattern as battle mode, except that ChangeState loops through Seek, Move and Idle and back
 * to Seek rather than ending in Attack. Every transition goes through MessageRouter with the
 * army's uID as both sender and target, and the replay states pass messages on but return false.
 */
using UnityEngine;

//部队状态机
public class ArmyStateMachine_BuildMode : WOEStateMachine
{
    protected Army mArmy;



    /// <summary>
    /// Fills mArmy from the same GameObject, so SetArmy is only needed when the Army lives
    /// elsewhere.
    /// </summary>
    protected void Awake()
    {
        mArmy = GetComponent<Army>();
    }

    /// <summary>
    /// Replaces whatever Awake found, letting this machine drive an Army on another object.
    /// </summary>
    public void SetArmy( Army army )
    {
        mArmy = army;
    }
    
    public override bool Process( WOEStateID stateID, WOEMessage msg )
    {
        if( stateID == WOEStateID.STATE_NULL )
        {
            if( msg.messageID == WOEMessageID.MSG_ENTER_STATE )
            {
                MessageRouter.instance.SendSetStateMessage( WOEStateID.STATE_Seek, mArmy.uID, mArmy.uID, 0f );
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_Attack )
            {
                mArmy.StateAttacked( msg as AttackMsg );
                return true;
            }
        }
        else if( stateID == WOEStateID.STATE_Seek )
        {
            if( msg.messageID == WOEMessageID.MSG_ENTER_STATE )
            {
                mArmy.StateSeek();
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_ChangeState )
            {
                MessageRouter.instance.SendSetStateMessage( WOEStateID.STATE_Move, mArmy.uID, mArmy.uID, 0f );
                return true;
            }
        }
        else if( stateID == WOEStateID.STATE_Move )
        {
            if( msg.messageID == WOEMessageID.MSG_ENTER_STATE )
            {
                // Entering Move does no work, because movement happens per update message.
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_RESERVED_Update )
            {
                mArmy.StateMove();
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_ChangeState )
            {
                // Move ends in Idle here, while in battle mode it ends in Attack.
                MessageRouter.instance.SendSetStateMessage( WOEStateID.STATE_Idle, mArmy.uID, mArmy.uID, 0f );
                return true;
            }
        }
        else if( stateID == WOEStateID.STATE_Idle )
        {
            if( msg.messageID == WOEMessageID.MSG_ENTER_STATE )
            {
                mArmy.StateIdle();
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_ChangeState )
            {
                // Going from Idle back to Seek closes the loop, so in build mode an army keeps
                // seeking, moving and idling until another state is set.
                MessageRouter.instance.SendSetStateMessage( WOEStateID.STATE_Seek, mArmy.uID, mArmy.uID, 0f );
                return true;
            }
        }
        else if( stateID == WOEStateID.STATE_Destroy )
        {
            if( msg.messageID == WOEMessageID.MSG_ENTER_STATE )
            {
                mArmy.StateDestory( msg.sender );
                return true;
            }
        }
        //回放状态
        else if (stateID == WOEStateID.STATE_ReplayChangedTarget)
        {
            // Like the battle-mode version, every message in the replay states goes to Army, and
            // the method still returns false.
            mArmy.StateReplayTarget(msg);
        }
        else if (stateID == WOEStateID.STATE_ReplayDestroy)
        {
            mArmy.StateReplayDestroy(msg);
        }
        return false;
    }
}
