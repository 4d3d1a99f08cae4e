/*
 * Routes game messages from senders to scene objects by numeric ID, either at once or after a
 * delay measured in real time. Each Send method fills one message type and passes it to
 * RouteMessage. RouteMessage looks up the receiver in the active scene manager, and
 * RouteMessageHelper either queues the message or hands it to the receiver's state machine.
 * Messages not yet due wait in mDelayedMsgList. FixedUpdate polls that list and sends due messages
 * back through the same path, so the receiver is looked up again at delivery.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageRouter : MonoBehaviour 
{
    //设置为静态
    private static MessageRouter mInstance = null;
    public static MessageRouter instance
    {
        get
        {
            return mInstance;
        }
    }
    
    void Awake()
    {
        mInstance = this;
        // The delayed queue exists only after Awake, so StoreDelayedMessage, RemoveDelayedMessage,
        // ProcessDelayedMessage and Clear all depend on Awake having run first.
        mDelayedMsgList = new List<WOEMessage>();
    }
    
    void FixedUpdate()
    {
      	// Polls with realtimeSinceStartup, which ignores Time.timeScale, so delays keep running
      	// while the game is slowed or paused.
      	ProcessDelayedMessage();
   	}
    
    //默认的send，instantly send
    public void SendMessage(WOEMessageID msgID, int recvID, int sendID, float delay = 0)
    {   
        WOEMessage worldMessage = new WOEMessage();
        worldMessage.messageID = msgID;
        worldMessage.receiver = recvID;
        worldMessage.sender = sendID;
        worldMessage.isNpc = false;
        //武将的通知鬼界面的ID和鬼的模型ID相同，所以设置isNpc为false，将Npc区分开来
        worldMessage.deliveryTime = Time.realtimeSinceStartup + delay;
        RouteMessage(worldMessage);
    }

    public void SendNpcMessage(WOEMessageID msgID, int recvID, int sendID, float delay = 0)
    {
        WOEMessage worldMessage = new WOEMessage();
        worldMessage.messageID = msgID;
        worldMessage.receiver = recvID;
        worldMessage.sender = sendID;
        worldMessage.isNpc = true;
        worldMessage.deliveryTime = Time.realtimeSinceStartup + delay;
        RouteMessage(worldMessage);
    }

    public void SendSetStateMessage(WOEStateID stateID, int recvID, int sendID, float delay = 0)
    {
       
        SetStateMsg stateMsg = new SetStateMsg();
        stateMsg.sender = sendID;
        stateMsg.receiver = recvID;
        stateMsg.stateID = stateID;
        stateMsg.isNpc = false;
        stateMsg.deliveryTime = Time.realtimeSinceStartup + delay;  
        RouteMessage(stateMsg);
    }

    public void SendNpcSetStateMessage(WOEStateID stateID, int recvID, int sendID, float delay = 0)
    {

        SetStateMsg stateMsg = new SetStateMsg();
        stateMsg.sender = sendID;
        stateMsg.receiver = recvID;
        stateMsg.stateID = stateID;
        stateMsg.isNpc = true;
        stateMsg.deliveryTime = Time.realtimeSinceStartup + delay;
        RouteMessage(stateMsg);
    }

    public void SendAttackMessage(int damage, int recvID, int sendID, float delay = 0, int antiArmor = 0)
    {
        AttackMsg attackMsg = new AttackMsg();
        attackMsg.sender = sendID;
        attackMsg.receiver = recvID;
        attackMsg.damage = damage;
        attackMsg.antiArmor = antiArmor;
        attackMsg.isNpc = false;
        attackMsg.deliveryTime = Time.realtimeSinceStartup + delay;
        RouteMessage(attackMsg);
    }

    public void SendShockBackMessage(Vector3 center, int recvID, int sendID, float delay = 0)
    {
        ShockBackMsg shockBackMsg = new ShockBackMsg();
        shockBackMsg.sender = sendID;
        shockBackMsg.receiver = recvID;
        shockBackMsg.shockCenter = center;
        shockBackMsg.isNpc = false;
        shockBackMsg.deliveryTime = Time.realtimeSinceStartup + delay;

        RouteMessage(shockBackMsg);
    }

    public void SendReplayChangedTargetMessage(int targetID, int recvID, int sendID,float x, float z,  float delay = 0)
    {
        ReplayChangedTargetMsg msg = new ReplayChangedTargetMsg();
        msg.sender = sendID;
        msg.receiver = recvID;
        msg.targetUid = targetID;
        msg.isNpc = false;
        msg.x = x;
        msg.z = z;

        msg.deliveryTime = Time.realtimeSinceStartup + delay;

        RouteMessage(msg);
    }

    public void SendReplayDestroyMessage(int recvID, int sendID, float delay = 0)
    {
        ReplayDestroyMsg msg = new ReplayDestroyMsg();
        msg.sender = sendID;
        msg.receiver = recvID;
        msg.deliveryTime = Time.realtimeSinceStartup + delay;
        msg.isNpc = false;

        RouteMessage(msg);
    }

    private void RouteMessage(WOEMessage msg)
    { 
        // isNpc is passed to the lookup because soldier and building IDs can coincide. A null
        // result drops the message silently, including one that was delayed.
        WOEObject obj = WOECamera.instance.activeSceneManager.GetObjectFromID(msg.receiver, msg.isNpc);

        if (obj == null)    return;

        RouteMessageHelper(obj, msg);
    }

    private void RouteMessageHelper(WOEObject obj, WOEMessage msg)
    {
		//obj已经通知死亡，而通知死亡的线程还没有执行时，发送攻击命令还执行，导致改变了之后通知死亡的状态
        if (obj.State == WOEStateID.STATE_Destroy && !(obj is TrapTime))
        {
            return;
        }

        if (msg.deliveryTime > Time.realtimeSinceStartup)
        {
            StoreDelayedMessage(msg);
            return;
        }

        // Changing state is a three-step protocol: the old state handles an Exit message, State is
        // replaced, then the new state handles an Enter message. The Exit and Enter messages go
        // straight to ProcessStateMachine and are never queued.
        if (msg.messageID == WOEMessageID.MSG_RESERVED_SetState)
        {
            WOEMessage exitMsg = new WOEMessage();
            exitMsg.messageID = WOEMessageID.MSG_RESERVED_Exit;
            exitMsg.sender = msg.sender;
            exitMsg.receiver = msg.receiver;
            obj.ProcessStateMachine(obj.State, exitMsg);

            obj.State = (msg as SetStateMsg).stateID;

            WOEMessage enterMsg = new WOEMessage();
            enterMsg.messageID = WOEMessageID.MSG_RESERVED_Enter;
            enterMsg.sender = msg.sender;
            enterMsg.receiver = msg.receiver;
            obj.ProcessStateMachine(obj.State, enterMsg);
        }
        else if (msg.messageID == WOEMessageID.MSG_ReplayChangedTarget)
        {
            // Replay messages skip the object's current state and go to dedicated replay states,
            // whatever state the object is in.
            obj.ProcessStateMachine(WOEStateID.STATE_ReplayChangedTarget, msg);
        }
        else if (msg.messageID == WOEMessageID.MSG_ReplayDestroy)
        { 
            obj.ProcessStateMachine(WOEStateID.STATE_ReplayDestroy, msg);
        }
        else if (false == obj.ProcessStateMachine(obj.State, msg) )
        {
            //obj doesn't process the message in the current state, hand it to the global state
            obj.ProcessStateMachine(WOEStateID.STATE_Gobal, msg);
        }
    }

    void StoreDelayedMessage(WOEMessage msg)
    {
        mDelayedMsgList.Add(msg);
    }

    //移除没有到送达时间，在队列中的通知
    public void RemoveDelayedMessage(int senderID)
    {
        // After RemoveAt the next element moves into index i, so decrementing i stops the loop
        // from skipping it.
        for (int i = 0; i < mDelayedMsgList.Count; ++i)
        {
            if (mDelayedMsgList[i].sender == senderID)
            {
                mDelayedMsgList.RemoveAt(i);
                --i;
            }
        }
    }

    void ProcessDelayedMessage()
    {
        float now = Time.realtimeSinceStartup;
        // Works on a snapshot, so handlers can add or remove queued messages during the loop
        // without breaking the enumeration.
        List<WOEMessage> dueList = mDelayedMsgList.FindAll(m => m.deliveryTime <= now);
        foreach (WOEMessage msg in dueList)
        {
            // Remove returns false if a handler earlier in this loop already dropped the message
            // through RemoveDelayedMessage or Clear, so it is not delivered. A due message is
            // never queued again, because its deliveryTime is at most now.
            if (mDelayedMsgList.Remove(msg))
            {
                RouteMessage(msg);
            }
        }        
    }

    /// <summary>
    /// Discards all pending messages without delivering them.
    /// </summary>
    public void Clear()
    { 
        mDelayedMsgList.Clear();
    }

    private List<WOEMessage> mDelayedMsgList;   //consists of all delayed messages.
}

/// <summary>
/// Base message. The Send methods fill every field, and subclasses set messageID in their
/// constructors.
/// </summary>
public class WOEMessage
{
    public WOEMessageID messageID;
    public int sender;
    public int receiver;
    public float deliveryTime;
    public bool isNpc; // for soldier and building has the same ID, so need this task to check whether is soldier
}

public class SetStateMsg : WOEMessage
{
    public WOEStateID stateID;

    public SetStateMsg()
    {
        messageID = WOEMessageID.MSG_RESERVED_SetState;
    }
}

/// <summary>
/// damage and antiArmor are stored as CryptoIntVar. SendAttackMessage assigns plain ints to them.
/// </summary>
public class AttackMsg : WOEMessage
{
	public CryptoIntVar damage = 0;
	public CryptoIntVar antiArmor = 0;

    public AttackMsg()
    {
        messageID = WOEMessageID.MSG_Attack;
    }
}

public class ShockBackMsg : WOEMessage
{
    public Vector3 shockCenter;

    public ShockBackMsg()
    {
        messageID = WOEMessageID.MSG_ShockBack;
    }
}
public class ReplayChangedTargetMsg : WOEMessage
{
    public int targetUid;
    public float x;
    public float z;
    public ReplayChangedTargetMsg()
    {
        messageID = WOEMessageID.MSG_ReplayChangedTarget;
    }
}
public class ReplayDestroyMsg : WOEMessage
{
    public ReplayDestroyMsg()
    {
        messageID = WOEMessageID.MSG_ReplayDestroy;
    }
}
