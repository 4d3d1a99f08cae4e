/*
 * Self-destructing melee army unit: after its attack resolves it sends itself a destroy state, and
 * destruction plays an explosion; both are skipped while recording events. In a
 * HighLimitSceneManger scene a friendly unit first looks for walls straight along its row and
 * column. Otherwise, or if none is found, it takes the scene's first potential target, and when
 * that is a wall it may swap it for a wall beside and behind it on the approach side. The chosen
 * target is pathed with AStarPath, and the same selection runs again from a replay's recorded
 * target uid.
 */
using UnityEngine;
using Conf;
using System.Collections.Generic;

public class Trojan : Army
{
    /// <summary>
    /// How many cells SearchSurround looks past the side cell, along the approach direction, for a
    /// wall.
    /// </summary>
    private const int SEARCH_DEPTH = 5;
    /// <summary>
    /// Side offsets tried around a targeted wall; 1 means only the cells at +1 and -1.
    /// </summary>
    private const int SEARCH_RANGE = 1;
    /// <summary>
    /// Origin cell read by DistanceSort; it has to be set before walls.Sort runs.
    /// </summary>
    private MapPos mStartPos = MapPos.Null;
     

    public Trojan() : base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
    }

    /// <summary>
    /// The base attack runs first, then the unit destroys itself by sending STATE_Destroy with
    /// itself as both sender and receiver; in record event mode only the attack is done.
    /// </summary>
    protected override void AttackDelegate()
    {
        base.AttackDelegate();
		if (InRecordEventMode) {
			return;
		}
        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Destroy, uID, uID, 0);
    }

    /// <summary>
    /// In record event mode nothing happens, neither the base handler nor the explosion; otherwise
    /// the explosion plays at the current position after the base handler.
    /// </summary>
    public override void StateDestory(int senderID)
    {
		if (InRecordEventMode) {
			return;
		}
        base.StateDestory(senderID);
        EffectManager.instance.EffectTrojanExplosion(transform.position);
    }

    /// <summary>
    /// Picks a target and requests a path to it. Outside HighLimitSceneManger the target is simply
    /// the object whose id is campID; inside it, the wall selection below decides, and a found
    /// target is also recorded as a replay change-target event.
    /// </summary>
    protected override void FindTarget()
    {
        WOEObject ret = null;
        WOEBuilding[,] mapOverview = MapManager.instance.arrayMap;
        List<WOEObject> potentialTargets = new List<WOEObject>();

        //找到可能的攻击目标。
        SceneManager curScene = WOECamera.instance.activeSceneManager;


        if (curScene is HighLimitSceneManger)
        {
            // Only friendly units try the row-and-column wall scan; a null result falls through to
            // the scene's potential target list.
            if (mFriend)
            {
                MapPos startPos = WOEUtility.WorldPosToMapPos(transform.position, ObjectType.OT_Building);
                ret = GetOptimizedClosestWallOnLine(mapOverview, startPos);
            }
            if (ret == null)
            {
                potentialTargets = curScene.GetPotentialTargetList(this);

                if (potentialTargets.Count != 0)
                {
                    ret = potentialTargets[0];

					if (ret.objectID == WOEObjectID.BID_Wall)
					{
						MapPos targetWallPos = WOEUtility.WorldPosToMapPos(ret.transform.position, ObjectType.OT_Building);
						Vector3 dir = transform.position - ret.transform.position;
						// Angle of the unit around the wall, measured from +x; Vector3.Angle gives
						// 0 to 180, so a unit below the wall is mirrored into 180 to 360. Example:
						// a unit directly below gives 90, mirrored to 270, which lands in the Up
						// case.
						float Angel = Vector3.Angle(Vector3.right, dir);
						if (transform.position.y < ret.transform.position.y)
						{
							Angel = 360 - Angel;
						}
						// Each 90-degree sector maps to the direction from the unit toward the
						// wall: a unit to the right moves Left, one above moves Down, one to the
						// left moves Right, one below moves Up.
						Direct d = Direct.None;
						if (Angel >= 315 || Angel < 45)
						{
							d = Direct.Left;
						}
						else if (Angel >= 45 && Angel < 135)
						{
							d = Direct.Down;
						}
						else if (Angel >= 135 && Angel < 225)
						{
							d = Direct.Right;
						}
						else
						{
							d = Direct.Up;
						}
                        // With SEARCH_RANGE 1 this tries the side cell at +1 then -1, stopping at
                        // the first that yields a replacement wall; if neither does, ret stays the
                        // original wall.
                        for (int step = 1; step <= SEARCH_RANGE; ++step)
						{
							if (SearchSurround(mapOverview, d, targetWallPos, step, ref ret))
							{
								break;
							}
							if (SearchSurround(mapOverview, d, targetWallPos, -step, ref ret))
							{
								break;
							}
						}
					}
                }
            }

            if (ret != null)
            {
                target = ret;

                // The list is reused as a one-element target list; the old path is dropped and the
                // search origin reset before the path request.
                potentialTargets.Clear();
                potentialTargets.Add(target);
                mPathList = null;
                mSearchPos = transform.position;
                AStarPath.instance.FindPath(this, potentialTargets);
				RecordReplayChangeTargetEvent(target);
            }
        }
        else
        {
            // Non-HighLimit scenes skip the wall logic and the replay recording.
            target = curScene.GetObjectFromID(campID);
            mPathList = null;
            potentialTargets.Add(target);
            mSearchPos = transform.position;
            AStarPath.instance.FindPath(this, potentialTargets);
        }
    }

    /// <summary>
    /// Collects every distinct wall on the four straight lines out of startPos to the map edge, not
    /// just the first per line, and sorts them by distance from startPos to each wall's leftTop
    /// cell. When CrossConf.canTrojanCrossWall is positive, the nearest wall whose leftTop passes
    /// BFSManager.BFS wins; otherwise the nearest wall, or null if none.
    /// </summary>
    private WOEObject GetOptimizedClosestWallOnLine(WOEBuilding[,] mapOverview, MapPos startPos)
    {
        List<WOEBuilding> walls = new List<WOEBuilding>();
        // Four step vectors flattened as dx,dy pairs, so dirs.Length / 2 gives 4 directions.
        int[] dirs = { 0, -1, 0, 1, -1, 0,  1, 0 };
        for (int i = 0; i < dirs.Length / 2; ++i)
        {
            int dx = dirs[2 * i];
            int dy = dirs[2 * i + 1];

            // Scanning starts one cell away, so a wall on startPos itself is not collected.
            int x = startPos.x + dx;
            int y = startPos.y + dy;
            while (x >= 0 && x < WOEUtility.MapWidth && y >= 0 && y < WOEUtility.MapHeight)
            {
                WOEBuilding b = mapOverview[x, y];
                // A wall covering several cells on a line is added only once.
                if (null != b && b.objectID == WOEObjectID.BID_Wall && !walls.Contains(b))
                {
                    walls.Add(b);
                }

                x += dx;
                y += dy;
            }
        }
        if (walls.Count > 1)
        {
            // A single wall needs no sort.
            mStartPos = startPos;
            walls.Sort(DistanceSort);
        }
        if (Algorithm.BFSManager.Instance.CrossConf.canTrojanCrossWall > 0)
        {
            foreach (WOEBuilding building in walls)
            {
                // Candidates are tried nearest first; if none pass BFS, control falls through to
                // returning the nearest wall.
                if (Algorithm.BFSManager.Instance.BFS(building.BuildingRect.leftTop.x, building.BuildingRect.leftTop.y))
                {
                    return building;
                }
            }
        }

        if (walls.Count > 0)
        {
            return walls[0];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Ascending comparer: distances 3 and 7 give -4, so the nearer wall sorts first.
    /// </summary>
    private int DistanceSort(WOEBuilding one, WOEBuilding two)
    {
        int disOne = WOEUtility.Distance(mStartPos, one.BuildingRect.leftTop);
        int disTwo = WOEUtility.Distance(mStartPos, two.BuildingRect.leftTop);
        return disOne - disTwo;
    }
    /// <summary>
    /// Nearest-wall scan along the row and column of startPos, returning the single closest wall or
    /// null.
    /// </summary>
    private WOEObject GetClosestWallOnLine(WOEBuilding[,] mapOverview, MapPos startPos)
    {
        WOEObject ret = null;

        // Large starting best distance so the first wall found on any line beats it.
        int distance = 99999999;
        
        // Each loop walks outward and stops at the first wall closer than the best so far; a wall
        // no closer is passed and the walk continues beyond it.
        for (int i = startPos.x - 1; i >= 0; --i)
        {

            //找最近的墙。
            MapPos pos1 = new MapPos(i, startPos.y);
            if (RequestOnPos(mapOverview, startPos, pos1, ref distance, ref ret))
            {
                break;
            }

        }
        for (int i = startPos.x + 1; i < WOEUtility.MapWidth; ++i)
        {
            //找最近的墙。
            MapPos pos1 = new MapPos(i, startPos.y);
            if (RequestOnPos(mapOverview, startPos, pos1, ref distance, ref ret))
            {
                break;
            }

        }
        for (int i = startPos.y - 1; i >= 0; --i)
        {

            //找最近的墙。
            MapPos pos1 = new MapPos(startPos.x, i);
            if (RequestOnPos(mapOverview, startPos, pos1, ref distance, ref ret))
            {
                break;
            }

        }
        for (int i = startPos.y + 1; i < WOEUtility.MapHeight; ++i)
        {

            //找最近的墙。
            MapPos pos1 = new MapPos(startPos.x, i);
            if (RequestOnPos(mapOverview, startPos, pos1, ref distance, ref ret))
            {
                break;
            }

        }

        return ret;
    }

    /// <summary>
    /// Returns true and updates result and distance only when the cell holds a wall strictly closer
    /// to startPos than distance; an equal distance keeps the earlier wall.
    /// </summary>
    private bool RequestOnPos(WOEBuilding[,] mapOverview, MapPos startPos, MapPos targetPos, ref int distance, ref WOEObject result)
    {
        WOEBuilding targetBuilding = mapOverview[targetPos.x, targetPos.y];
        if (null != targetBuilding && targetBuilding.objectID == WOEObjectID.BID_Wall)
        {
            int dis = WOEUtility.Distance(startPos, targetPos);
            if (WOEUtility.Distance(startPos, targetPos) < distance)
            {
                result = targetBuilding;
                distance = dis;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Offsets targetPos sideways by i, along y for Left/Right and along x for Up/Down; if that
    /// side cell is not a wall, it looks 1 to SEARCH_DEPTH cells further along direct for one.
    /// Example: wall at (10,20), direct Left, i 1 checks (10,21), then (9,21) through (5,21).
    /// </summary>
    private bool SearchSurround(WOEBuilding[,] mapOverview, Direct direct, MapPos targetPos, int i, ref WOEObject target)
    {
        MapPos rangeOffset = new MapPos();
        switch (direct)
        {
            case Direct.Left :
            case Direct.Right:
                 rangeOffset = new MapPos(targetPos.x, targetPos.y + i);
                break;
            case Direct.Up :
            case Direct.Down:
                rangeOffset = new MapPos(targetPos.x + i, targetPos.y);
                break;
        }
        // Cells outside 0 to 43 on either axis give false, keeping the array index in range.
        if (rangeOffset.x < 0 || rangeOffset.x > 43 || rangeOffset.y < 0 || rangeOffset.y > 43) {
            return false;
        }
        WOEBuilding rangeWall = mapOverview[rangeOffset.x, rangeOffset.y];
        // A side cell that is itself a wall gives false, leaving the target unchanged.
        if (null == rangeWall || rangeWall.objectID != WOEObjectID.BID_Wall) {
            for (int j = 1; j <= SEARCH_DEPTH; ++j) {
                MapPos depthOffset = new MapPos();
                switch (direct)
                {
                    case Direct.Left :
                         depthOffset = new MapPos(rangeOffset.x - j, rangeOffset.y);
                        break;
                    case Direct.Right:
                         depthOffset = new MapPos(rangeOffset.x + j, rangeOffset.y);
                        break;
                    case Direct.Up :
                         depthOffset = new MapPos(rangeOffset.x, rangeOffset.y - j);
                        break;
                    case Direct.Down:
                         depthOffset = new MapPos(rangeOffset.x, rangeOffset.y + j);
                        break;
                }
                // Out-of-range depth cells are skipped rather than ending the search.
                if (depthOffset.x < 0 || depthOffset.x > 43 || depthOffset.y < 0 || depthOffset.y > 43) {
                    continue;
                }
                WOEBuilding depthWall = mapOverview[depthOffset.x, depthOffset.y];
                if (null != depthWall && depthWall.objectID == WOEObjectID.BID_Wall) {
                    target = depthWall;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds a target from a replay change-target message with the same wall rules as
    /// FindTarget, using msg.targetUid in place of the potential target list and without checking
    /// the scene type. When a target results, the unit enters STATE_Seek and sends itself an Enter
    /// message before pathing.
    /// </summary>
    protected override void SetReplayTarget(ReplayChangedTargetMsg msg)
    {
        SceneManager curScene = WOECamera.instance.activeSceneManager;
        List<WOEObject> potentialTargets = new List<WOEObject>();
        WOEObject ret = null;
        WOEBuilding[,] mapOverview = MapManager.instance.arrayMap;

        if (mFriend)
        {
            MapPos startPos = WOEUtility.WorldPosToMapPos(transform.position, ObjectType.OT_Building);
            ret = GetOptimizedClosestWallOnLine(mapOverview, startPos);
        }
        if (ret == null)
        {
            // target is assigned even if the lookup returns null; the list then stays empty and
            // ret stays null.
            target = curScene.GetObjectFromID(msg.targetUid);
            if (target != null)
                potentialTargets.Add(target);

            if (potentialTargets.Count != 0)
            {
                ret = potentialTargets[0];

                if (ret.objectID == WOEObjectID.BID_Wall)
                {
                    MapPos targetWallPos = WOEUtility.WorldPosToMapPos(ret.transform.position, ObjectType.OT_Building);
                    Vector3 dir = transform.position - ret.transform.position;
                    float Angel = Vector3.Angle(Vector3.right, dir);
                    if (transform.position.y < ret.transform.position.y)
                    {
                        Angel = 360 - Angel;
                    }
                    Direct d = Direct.None;
                    if (Angel >= 315 || Angel < 45)
                    {
                        d = Direct.Left;
                    }
                    else if (Angel >= 45 && Angel < 135)
                    {
                        d = Direct.Down;
                    }
                    else if (Angel >= 135 && Angel < 225)
                    {
                        d = Direct.Right;
                    }
                    else
                    {
                        d = Direct.Up;
                    }
                    for (int step = 1; step <= SEARCH_RANGE; ++step)
                    {
                        if (SearchSurround(mapOverview, d, targetWallPos, step, ref ret))
                        {
                            break;
                        }
                        if (SearchSurround(mapOverview, d, targetWallPos, -step, ref ret))
                        {
                            break;
                        }
                    }
                }
            }
        }
        if (ret != null)
        {
            mCurState = WOEStateID.STATE_Seek;
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, uID, uID, 0);

            target = ret;

            potentialTargets.Clear();
            potentialTargets.Add(target);
            mPathList = null;
            mSearchPos = transform.position;
            AStarPath.instance.FindPath(this, potentialTargets);
        }
    }
	/// <summary>
	/// Replay destruction always plays the explosion, unlike StateDestory, which skips it in record
	/// event mode.
	/// </summary>
	public override void StateReplayDestroy(WOEMessage msg) {
		base.StateReplayDestroy(msg);
		EffectManager.instance.EffectTrojanExplosion(transform.position);
	}

	
}
