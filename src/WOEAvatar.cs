/*
 * Base class for moving units: it loads HP, speed and army type from avatar config by level, and
 * drives its per-frame logic by posting an update message through MessageRouter. Update posts it
 * in LowLimitSceneManager scenes and FixedUpdate posts it elsewhere. StateMove walks an A* path
 * waypoint by waypoint. While moving, ground units with throughWall hop over wall tiles by raising
 * the Root child along a parabola, and a unit chasing another avatar re-requests a path when the
 * target leaves a 30° cone around its heading. In record-event mode, NPCs post through
 * SendNpcMessage, and destruction and re-seeking are skipped.
 */
using UnityEngine;
using Conf;
using System.Collections.Generic;

public abstract class WOEAvatar : WOEObject
{
    // const
    private const float JUMP_DIS = 1.5f;
    /// <summary>
    /// JUMP_DIS is the horizontal length of a wall jump and matches the second zero of JumpHeight.
    /// This value is how far ahead along mDir the wall probe looks.
    /// </summary>
    private const float JUMP_DECTECT_DIS = 0.1f;


    /// <summary>
    /// Result of one directional scan: walls crossed, whether a non-wall tile was reached, and that
    /// tile's world position.
    /// </summary>
    private class TakeoffDef
    {
        public int offWeight;
        public bool bFound;
        public Vector3 offPos = Vector3.zero;
    }
    private class TakeoffConf
    {
        /// <summary>
        /// The default of -1 keeps TakeoffWall disabled unless the gameplay config supplies a
        /// positive value.
        /// </summary>
        public int canTakeoffTheWall = -1; // 解禁条件。
    }

    /// <summary>
    /// Loaded on the first TakeoffWall call and shared by every avatar after that.
    /// </summary>
    private static TakeoffConf sOffCnf = null;

    //
    protected Transform mRoot;
    protected Transform mShadow;
    protected AnimControl mAnim;

    [SerializeField]
    protected float mMovementSpeed;

    [SerializeField]
    protected ArmyType mArmyType;

    protected List<Vector3> mPathList;
    protected Vector3 mDir;
    protected int mPathIndex;

    protected bool mThroughWall;
    protected float mJumpDis;
    protected bool mStartJump;
    protected bool mNeedFixedUpdate;

    /// <summary>
    /// Starts far from any waypoint, so the first waypoint of a fetched path counts as new and arms
    /// the trace check.
    /// </summary>
    protected Vector3 mNextPos = new Vector3(10000, 10000, 10000);
    /// <summary>
    /// Set whenever a new waypoint starts; cleared once StateMove has re-sought because the target
    /// drifted.
    /// </summary>
    protected bool mNeedTrace;

    public Renderer meshRender;
    public Material[] levelMats;
	public bool mReseekCauseWallDestory;

    /// <summary>
    /// Only an Angel reports the stored mValidPos, which Init sets to the spawn position. Every
    /// other avatar reports its live position.
    /// </summary>
    public Vector3 LastValidPos
    {
        get
        {
            if (this is Angel)
            {
                return mValidPos;
            }
            else
            {
                return transform.position;
            }
        }
    }

    protected Vector3 mValidPos = Vector3.zero;
    /// <summary>
    /// Incremented on every FixedUpdate while in record-event mode.
    /// </summary>
    protected int mTargetCounter = 5;

    /// <summary>
    /// Where the last TraceSeek started its path search, exposed through SearchPos.
    /// </summary>
    protected Vector3 mSearchPos = Vector3.zero;

    protected WOEAvatar()
        : base()
    {
    }

    public AnimControl anim
    {
        get
        {
            return mAnim;
        }
    }

    public bool throughWall
    {
        get
        {
            return mThroughWall;
        }
        set
        {
            mThroughWall = value;
        }
    }

    public ArmyType armyType
    {
        get
        {
            return mArmyType;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mAnim = GetComponentInChildren<AnimControl>();
        // Expects child transforms named Root and Shadow. Root carries the jump height, and Shadow
        // is dereferenced at once, so it must exist.
        mRoot = transform.FindChild("Root");
        mShadow = transform.FindChild("Shadow");
        mShadow.transform.localPosition = Vector3.zero;
    }

    protected override void InitWithPredefinedData()
    {
        AvatarConf conf = BaseConf<AvatarConfManager>.Instance.GetConf(objectID);
        mUIYOffset = conf.uiYOffset;
        // Level 1 reads entry 0, level 0 also reads entry 0, and a level past the table reads the
        // last entry. For example, level 7 with 5 entries uses index 4.
        int index = Mathf.Clamp((int)mLevel - 1, 0, conf.upgradeData.Count - 1);
        mTotalHP = conf.upgradeData[index].hitPoints;
        mCurHP = mTotalHP;
        mMovementSpeed = conf.upgradeData[index].movementSpeed;
        mArmyType = conf.armyType;
    }

    public override void Init(ObjectData data)
    {
        this.uID = data.uniqueID;
        this.mLevel = data.level;
        // leftTopPos is a one-dimensional cell index, turned into grid coordinates and then into a
        // world position.
        MapPos mapPos = WOEUtility.OneDimenToTwoDimen(data.leftTopPos, ObjectType.OT_Avatar);
        transform.position = WOEUtility.MapPosToWorldPos(mapPos, ObjectType.OT_Avatar);
        mValidPos = transform.position;//保存初始位置
        InitWithPredefinedData();
        // False only in LowLimitSceneManager scenes, where Update posts the update message each
        // rendered frame instead of FixedUpdate.
        mNeedFixedUpdate = (WOECamera.instance.activeSceneManager is LowLimitSceneManager) == false;
    }

    public override Vector3 GetAttackPosition(WOEObject obj, MapPos startPos)
    {
        return transform.position;
    }

    protected virtual void Update()
    {
        if ( !mNeedFixedUpdate ) {
			if ( InRecordEventMode && this is NPC ) {
				MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0);	
			} else {
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0);
			}
        }

    }

    protected virtual void FixedUpdate()
    {
		// Ticks before the early return, so the counter advances in both update modes.
		if ( InRecordEventMode ) {
			mTargetCounter++;	
		}
        if ( !mNeedFixedUpdate ) {
            return;
        }
		if ( InRecordEventMode && this is NPC ) {
			MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0);
		} else {
			MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0);
		}
    }

    // StateSeeker
    public override void StateSeek()
    {
        // Dropping the path makes the next StateMove fetch a fresh one from AStarPath.
        mPathList = null;
        if (mAnim != null)
        {
            mAnim.ActionChange(AnimationType.Idle, false);
        }
        base.StateSeek();
        if (mTarget != null)
        {
            mDir = mTarget.transform.position - transform.position;
            if (mAnim != null)
            {
                mAnim.DirectChange(mDir);
            }
        }
    }

    public virtual void StateMove()
    {
        // Destroyed or frozen avatars ignore move calls and keep their state.
        if (mCurState == WOEStateID.STATE_Destroy || mCurState == WOEStateID.STATE_ReplayDestroy || mCurState == WOEStateID.STATE_FROZE)
        {
            return;
        }
        mCurState = WOEStateID.STATE_Move;

        // Fetches the path A* computed for this uID. With zero or one point the avatar counts as
        // arrived, otherwise walking starts at index 1.
        if (mPathList == null || mPathList.Count <= 0)
        {
            mPathIndex = 0;
            mPathList = AStarPath.instance.GetPath(uID);
            if (mPathList.Count <= 1)
            {
                ArriveAtDestination();
                return;
            }
            mPathIndex = 1;

            //提前进行路过建筑筛选
            Vector3 nextPos = mPathList[mPathIndex];
            // Arms the trace check only when this first waypoint differs from the one remembered
            // last time.
            if (!nextPos.Equals(mNextPos))
            {
                mNeedTrace = true;
                mNextPos = mPathList[mPathIndex];
            }
        }

        // Pulls an out-of-range index back to the final waypoint.
        if (mPathIndex < 0 || mPathIndex >= mPathList.Count)
        {
            mPathIndex = mPathList.Count - 1;
        }

        Vector3 destPos = mPathList[mPathIndex];
        Vector3 curPos = transform.position;
        // Flattened so the distance is horizontal only, since jump height lives on Root, not on
        // this transform.
        destPos.y = curPos.y;
        float distance = Vector3.Distance(transform.position, destPos);
        float moveStep = mMovementSpeed * Time.deltaTime;
        // Speed 2 at deltaTime 0.02 gives a step of 0.04. Within 0.04 of the waypoint, the avatar
        // advances the index without moving this frame. Past the last point it snaps onto it and
        // arrives.
        if (distance < moveStep)
        {
            if (++mPathIndex > mPathList.Count - 1)
            {
                transform.position = destPos;
                ArriveAtDestination();
                return;
            }

            mNeedTrace = true;
        }
        else
        {
            mDir = Vector3.Normalize(destPos - transform.position);
            if (mAnim != null)
            {
                mAnim.DirectChange(mDir);
                mAnim.ActionChange(AnimationType.Walk, false);
            }
            transform.Translate(mDir * moveStep);

            // Only ground units flagged throughWall hop walls.
            if (throughWall && mArmyType == ArmyType.AT_Ground)
            {
                JumpThroughWall(moveStep);
            }


            //追踪重寻路
            WOEAvatar avatar = mTarget as WOEAvatar;
            // A target within 30° of the heading keeps the current path. Otherwise the avatar
            // re-seeks once, and mNeedTrace stops further re-seeks until the next waypoint.
            if (avatar != null && mNeedTrace)
            {
                Vector3 selfMoveDir = Vector3.Normalize(avatar.transform.position - transform.position);
                float angle = Vector3.Angle(mDir, selfMoveDir);
                if (angle >= 0 && angle <= 30)
                {
                    //追踪
                }
                else
                {
                    TraceSeek();
                    mNeedTrace = false;
                }
            }

        }
    }

    public override void StateDestory(int senderID)
    {
		// During recording, destruction is left to the replay path (StateReplayDestroy).
		if (InRecordEventMode) {
			return;
		}
        base.StateDestory(senderID);
        gameObject.SetActive(false);
        EffectManager.instance.EffectDead(transform.position);
    }

    /// <summary>
    /// 查找新的目标的方法
    /// 在某些特殊情况下，英雄需要跨地形或主动寻找下一个目标
    /// 需要特殊功能的可以重写该方法
    /// </summary>
    public void TraceSeek(WOEObject targetObj)
    {
		if (InRecordEventMode) {
			return;
		}
        // Sets the target through the property and then searches. In record-event mode neither
        // happens.
        this.target = targetObj;
        TraceSeek();
    }

    /// <summary>
    /// 查找新的目标的方法
    /// 在某些特殊情况下，英雄需要跨地形或主动寻找下一个目标
    /// 需要特殊功能的可以重写该方法
    /// </summary>
    protected void TraceSeek()
    {
		if (InRecordEventMode) {
			return;
		}
        // Switches to Seek, clears the path so StateMove takes the new one, and remembers the
        // search origin before asking A* for a route to the single target.
        mCurState = WOEStateID.STATE_Seek;

        List<WOEObject> target = new List<WOEObject>();
        target.Add(mTarget);
        mPathList = null;
        mSearchPos = transform.position;
        AStarPath.instance.FindPath(this, target);
		// Logs the target change for replay.
		RecordReplayChangeTargetEvent(mTarget);
    }

    /// <summary>
    /// 当到达目标点后进行调用的方法
    /// 让子类根据实际情况重写
    /// </summary>
    protected virtual void ArriveAtDestination()
    {
        // Lands any jump in progress so Root is not left in the air.
        StopJump();
        if (mTarget != null)
        {
            bool needUpdateMsg = true;
            // A 3D model in build mode keeps its facing on arrival.
            if (null != mAnim && mAnim.Control3D && mStateMachine is ArmyStateMachine_BuildMode) {
                needUpdateMsg = false;
            }

            if (needUpdateMsg) {
                mDir = mTarget.transform.position - transform.position;
                if (mAnim != null)
                {
                    mAnim.DirectChange(mDir);
                }
            }
        }
		// ChangeState lets the state machine choose what the avatar does next.
		if ( InRecordEventMode && this is NPC ) {
			MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0);
		} else {
			MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0);
		}
    }

    protected void JumpThroughWall(float moveStep)
    {
        // A jump starts only when both the probe cell just ahead and the current waypoint's cell
        // hold a wall. After that, each call advances mJumpDis by moveStep and lifts Root by
        // JumpHeight.
        if (!mStartJump)
        {

            Vector3 checkPos = transform.position + mDir * JUMP_DECTECT_DIS;
            MapPos checkMapPos = WOEUtility.WorldPosToMapPos(checkPos, ObjectType.OT_Building);
            WOEBuilding nowBuilding = MapManager.instance.arrayMap[checkMapPos.x, checkMapPos.y];

            Vector3 nextPos = mPathList[mPathIndex];
            MapPos nextMapPos = WOEUtility.WorldPosToMapPos(nextPos, ObjectType.OT_Building);
            WOEBuilding nextBuilding = MapManager.instance.arrayMap[nextMapPos.x, nextMapPos.y];

            if (nowBuilding != null && nowBuilding.objectID == WOEObjectID.BID_Wall
                && nextBuilding != null && nextBuilding.objectID == WOEObjectID.BID_Wall)
            {
                mStartJump = true;
                mJumpDis = 0;
            }

        }
        else
        {
            Vector3 pos = mRoot.position;
            mJumpDis += moveStep;
            // Past 1.5 units, Root is put back on the ground and the jump ends.
            if (mJumpDis > JUMP_DIS)
            {
                pos.y = 0;
                mStartJump = false;
            }
            else
            {
                pos.y = JumpHeight(mJumpDis);
            }

            mRoot.position = pos;
        }
    }

    protected float JumpHeight(float dis)
    {
        // A parabola that is zero at 0 and 1.5 and peaks at 0.75 with height 1.5 (−8/3·0.5625 +
        // 3).
        return -8.0f / 3.0f * Mathf.Pow(dis, 2) + 4 * dis;
    }

    protected void StopJump()
    {
        if (mStartJump)
        {
            Vector3 pos = mRoot.position;
            pos.y = 0;
            mRoot.position = pos;
            mStartJump = false;
        }
    }

	public override void StateReplayDestroy(WOEMessage msg) {
		base.StateReplayDestroy(msg);
        gameObject.SetActive(false);
        EffectManager.instance.EffectDead(transform.position);
	}

    protected bool StandInBuilding(Vector3 pos)
    {
        MapPos mapPos = WOEUtility.WorldPosToMapPos(pos, ObjectType.OT_Building);
        WOEBuilding building = MapManager.instance.arrayMap[mapPos.x,mapPos.y];
        // True when the cell under pos holds a building that is not destroyed, and false for empty
        // cells.
        if ( null != building && building.State != WOEStateID.STATE_Destroy ) {
            return true;
        }

        return false;
    }

    public virtual void UpdateLevelMaterial()
    {
        // The level is used directly as the material index and clamped to the last material.
        // Materials are cleared even without a meshRender.
        int level = (int)this.mLevel;

        if (null != meshRender) {
            if (level >= levelMats.Length) {
                level = levelMats.Length - 1;
            }

            meshRender.sharedMaterial = levelMats[level];
        }

        ClearMaterials();
    }
    public void ClearMaterials() {
        if (null != mAnim) {
            mAnim.ClearMaterials();
        }        
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Releases the shared material booked for this objectID and level.
        WoeArmyMaterialsUtil.Instance.FreeAvatarMaterial(objectID, level);
    }

    /// <summary>
    /// Scans up to 3 tiles left, right, up and down, and returns the first non-wall tile in the
    /// direction that crosses the fewest walls. If nothing is found, it returns the current
    /// position.
    /// </summary>
    protected Vector3 TakeoffWall()
    {
        if (sOffCnf == null)
        {
            sOffCnf = BaseConf<GameplayConfManager>.Instance.GetConfig<TakeoffConf>();
        }
        if (sOffCnf.canTakeoffTheWall <= 0)
        {
            return transform.position;
        }
        Vector3 offPos = transform.position;
        // The best weight so far also caps the next scan. If left finds free ground after 2 walls,
        // right is scanned only 2 tiles deep and wins only with 0 or 1 walls. Ties keep the
        // earlier direction.
        int offWeight = 3;
        MapPos curMapPos = WOEUtility.WorldPosToMapPos(transform.position, ObjectType.OT_Avatar);
        MapPos offset = new MapPos();
        // 左偏移: 需要考虑避免超出地图版边界
        offset.x = -1;
        offset.y = 0;
        TakeoffDef left = GetTakeoffPos(offset, offWeight);
        if (left.bFound && left.offWeight < offWeight)
        {
            offWeight = left.offWeight;
            offPos = left.offPos;
        }
        // 右偏移
        offset.x = 1;
        offset.y = 0;
        TakeoffDef right = GetTakeoffPos(offset, offWeight);
        if (right.bFound && right.offWeight < offWeight)
        {
            offWeight = right.offWeight;
            offPos = right.offPos;
        }
        // 上偏移
        offset.x = 0;
        offset.y = -1;
        TakeoffDef up = GetTakeoffPos(offset, offWeight);
        if (up.bFound && up.offWeight < offWeight)
        {
            offWeight = up.offWeight;
            offPos = up.offPos;
        }
        // 下偏移
        offset.x = 0;
        offset.y = 1;
        TakeoffDef down = GetTakeoffPos(offset, offWeight);
        if (down.bFound && down.offWeight < offWeight)
        {
            offWeight = down.offWeight;
            offPos = down.offPos;
        }
        return offPos;
    }
    /// <summary>
    /// Steps outward from the avatar's cell by off, up to len tiles. It counts consecutive Wall
    /// tiles and stops at the first tile that is not a wall, empty ones included.
    /// </summary>
    private TakeoffDef GetTakeoffPos(MapPos off, int len)
    {
        TakeoffDef retDef = new TakeoffDef();
        MapPos curMapPos = WOEUtility.WorldPosToMapPos(transform.position, ObjectType.OT_Avatar);
        retDef.offPos = transform.position;
        retDef.bFound = false;
        for (int i = 1; i < len + 1; ++i)
        {
            MapPos offsetMapPos = curMapPos;
            offsetMapPos.x += off.x * i;
            offsetMapPos.y += off.y * i;
            Vector3 offsetPos = WOEUtility.MapPosToWorldPos(offsetMapPos, ObjectType.OT_Avatar);
            // 检测该点所在建筑是否为墙
            MapPos buildMapPos = WOEUtility.WorldPosToMapPos(offsetPos, ObjectType.OT_Building);
            // Cells outside building-grid indices 0 to 43 are skipped without being counted as
            // walls.
            if (buildMapPos.x < 0 || buildMapPos.x > 43 || buildMapPos.y < 0 || buildMapPos.y > 43)
            {
                continue;
            }
            WOEBuilding building = MapManager.instance.arrayMap[buildMapPos.x, buildMapPos.y];
            if (building is Wall)
            {
                ++retDef.offWeight;
            }
            else
            {
                retDef.bFound = true;
                retDef.offPos = offsetPos;
                break;
            }
        }
        return retDef;
    }

    public float MoveSpeed
    {
        get
        {
            return mMovementSpeed;
        }
        set
        {
            mMovementSpeed = value;
        }
    }

    /// <summary>
    /// Drops the target and sets the frozen state, which StateMove then refuses to leave.
    /// </summary>
    public void StateFroze()
    {
        if (mAnim != null)
        {
            mAnim.ActionChange(AnimationType.Idle, false);
        }
        mTarget = null;
        State = WOEStateID.STATE_FROZE;
    }

    public Vector3 SearchPos {
        get {
            return mSearchPos;
        }
    }
}
