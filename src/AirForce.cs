/*
 * Flying variant of Army: it reads a flight height from the avatar config, lifts the unit to that
 * height while pushing its shadow back down, and replaces ground pathing with a straight two-point
 * path to the target. How a target is chosen depends on the active scene manager. SetReplayTarget
 * repeats the same range check for a target whose uid came from a replay record, so live play and
 * replay send the same state messages.
 */
using UnityEngine;

public abstract class AirForce : Army
{
    /// <summary>
    /// Height in local y units. It must already hold the configured value when Init runs, because
    /// Init reads it.
    /// </summary>
    protected float mFlightHeight;

    protected override void InitWithPredefinedData ()
    {
        base.InitWithPredefinedData ();

        var conf = Conf.AvatarConfManager.Instance.GetConf (objectID);
        mFlightHeight = conf.flightHeight;
    }

    public override void Init (ObjectData data)
    {
        base.Init (data);

        // The unit's local y is set, not added, to mFlightHeight, while the shadow's local y is
        // reduced by it; with a height of 3 and a shadow at y 0, the unit sits at y 3 and the
        // shadow at y -3.
        Vector3 pos = transform.localPosition;
        pos.y = mFlightHeight;
        transform.localPosition = pos;

        pos = mShadow.transform.localPosition;
        pos.y -= mFlightHeight;
        mShadow.transform.localPosition = pos;
    }

    public override void StateMove ()
    {
        // A path is built only when none exists: it starts at the current position and ends at the
        // target's attack position, and index 1 makes movement head straight for the end point.
        if (mPathList == null)
        {
            mPathList = new System.Collections.Generic.List<Vector3> ();

            Vector3 dis = mTarget.GetAttackPosition (this, MapPos.Null);
            mPathList.Add (transform.position);
            mPathList.Add (dis);

            mPathIndex = 1;
        }

        base.StateMove ();

        // Dropping the path for this target type makes the next call rebuild it from the target's
        // current attack position.
        if (mTarget is WOEAvatar)
            mPathList = null;
    }

    protected override void FindTarget ()
    {
        SceneManager manager = WOECamera.instance.activeSceneManager;
        if(manager is HighLimitSceneManger)
        {
            // Only the first potential target is used; an empty list leaves target as it was
            // before this call.
            var list = manager.GetPotentialTargetList(this);
            if (list.Count != 0)
            {
                target = list[0];
                RecordReplayChangeTargetEvent(target);

                Vector3 attackPos = target.GetAttackPosition(this, MapPos.Null);
                // If the unit is already in range, it switches straight to attack and skips the
                // state-change message below.
                if (WOEUtility.InAttackRange(transform.position, attackPos, attackComponent.range))
                {
                    MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, uID, uID, 0);
                    return;
                }
            }
        }
        else
            target = manager.GetObjectFromID(campID, false);

        // Reached when the target is out of range or the list was empty, and in any other scene
        // manager, where the target is looked up by campID.
        if (target != null && target.State != WOEStateID.STATE_Destroy)
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0);
        }
    }

    protected override void SetReplayTarget(ReplayChangedTargetMsg msg)
    {
        SceneManager manager = WOECamera.instance.activeSceneManager;
        var list = new System.Collections.Generic.List<WOEObject>();
        // The list holds at most this one object, so list[0] is the recorded target itself.
        target = manager.GetObjectFromID(msg.targetUid, false);
        if (target != null)
            list.Add(target);
        if (list.Count != 0)
        {
            target = list[0];
            
            Vector3 attackPos = target.GetAttackPosition(this, MapPos.Null);
            if (WOEUtility.InAttackRange(transform.position, attackPos, attackComponent.range))
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, uID, uID, 0);
                return;
            }
        }

        if (target != null && target.State != WOEStateID.STATE_Destroy)
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0);
        }
    }
}
