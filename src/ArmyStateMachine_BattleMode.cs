/*
 * Turns state-machine messages for a battle army into calls on its Army. Entering the null state
 * sends the army to Seek. Each ChangeState message then moves it through MessageRouter from Seek
 * to Move and from Move to Attack, always with the army's uID as both sender and target. Process
 * returns true only for a message it handled, and the replay states pass every message to Army but
 * still return false.
 */
using UnityEngine;

//战斗部队状态机
public class ArmyStateMachine_BattleMode : WOEStateMachine
{
    protected Army mArmy;



    /// <summary>
    /// Caches the Army on the same GameObject, and Process relies on it being set before any
    /// message arrives.
    /// </summary>
    protected void Awake()
    {
        mArmy = GetComponent<Army>();
    }

    public override bool Process( WOEStateID stateID, WOEMessage msg )
    {
        if( stateID == WOEStateID.STATE_NULL )
        {
			//反击状态转换
			if (msg.messageID == WOEMessageID.MSG_ENTER_STATE)
			{
				MessageRouter.instance.SendSetStateMessage( WOEStateID.STATE_Seek, mArmy.uID, mArmy.uID, 0f );
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_Attack)
			{
				// Attack and ShockBack are handled only while in the null state. The as cast gives
				// null if the message is another type, and that null is passed on to Army.
				mArmy.StateAttacked( msg as AttackMsg );
				return true;
			}
			else if (msg.messageID == WOEMessageID.MSG_ShockBack)
			{
				mArmy.StateShockBack(msg as ShockBackMsg);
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
                // Entering Move does nothing by itself, because the movement runs on each update
                // message below.
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_RESERVED_Update )
            {
                mArmy.StateMove();
                return true;
            }
            else if( msg.messageID == WOEMessageID.MSG_ChangeState )
            {
                // Attack has no ChangeState branch, so the chain ends there unless another state
                // is set from outside.
                MessageRouter.instance.SendSetStateMessage( WOEStateID.STATE_Attack, mArmy.uID, mArmy.uID, 0f );
                return true;
            }
        }
        else if( stateID == WOEStateID.STATE_Attack )
        {
            if( msg.messageID == WOEMessageID.MSG_ENTER_STATE )
            {
                mArmy.StateAttack();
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
            // Replay states handle every message, not just entry, and then fall through to return
            // false.
            mArmy.StateReplayTarget(msg);
        }
        else if (stateID == WOEStateID.STATE_ReplayDestroy)
        {
            mArmy.StateReplayDestroy(msg);
        }
        return false;
    }
}
