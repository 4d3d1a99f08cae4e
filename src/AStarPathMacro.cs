using UnityEngine;

using System.Collections.Generic;

// 士兵寻路：在整张地图的小格上，为士兵找到去往其目标的攻击位置的路径（路上的城墙按代价绕行或攻击），
// 路径按士兵的 uID 保存，找到后通知士兵进入移动状态
public class AStarPathMacro : AStarPathBase
{
    protected AStarPathMicro.TileUnit[,]                mWalkAblity;
    protected Dictionary<int, List<Vector3>>            mPathDict;

    protected override void Awake()
    {
        width              = WOEUtility.MapWidth * WOEUtility.SubTileCount;
        height             = WOEUtility.MapHeight * WOEUtility.SubTileCount;

        mWalkAblity        = new AStarPathMicro.TileUnit[width, height];
        mPathDict          = new Dictionary<int, List<Vector3>>();

        base.Awake();
    }

    public void FindPath(WOEAvatar avatar, List<WOEObject> targetList)
    {
        mAvatar = avatar;

        // 回放时从记录的寻路起点开始，以保证与录制时的路径相同
        Vector3 searchPos = avatar.transform.position;
        if (ReplayManager.instance != null && ReplayManager.instance.hasSearchPos)
        {
            searchPos = avatar.SearchPos;
        }
        MapPos startPos = WOEUtility.WorldPosToMapPos(searchPos, ObjectType.OT_Avatar);
        startPos.x = Mathf.Clamp(startPos.x, 0, width - 1);
        startPos.y = Mathf.Clamp(startPos.y, 0, height - 1);

        // 目标为士兵当前的目标（在列表中时），否则为列表中第一个未被摧毁的目标；
        // 这样回放时由记录的目标和寻路起点得到同样的路径
        WOEObject target = avatar.target;
        if (!IsAlive(target) || !targetList.Contains(target))
        {
            target = null;
            foreach (WOEObject obj in targetList)
            {
                if (IsAlive(obj))
                {
                    target = obj;
                    break;
                }
            }
        }

        List<MapPos> bestPath = null;
        if (target != null)
        {
            MapPos targetPos = WOEUtility.WorldPosToMapPos(target.GetAttackPosition(avatar, startPos), ObjectType.OT_Avatar);
            if (FindPath(startPos, targetPos) == AStarResult.FOUND)
            {
                bestPath = BuildPath(startPos, targetPos);
            }
        }

        List<Vector3> pathList = new List<Vector3>();
        if (bestPath != null)
        {
            // 路径穿过城墙时，先停在城墙前攻击城墙
            Wall wall = null;
            if (!avatar.throughWall)
            {
                for (int i = 0; i < bestPath.Count; i++)
                {
                    MapPos pos = bestPath[i];
                    if (mWalkAblity[pos.x, pos.y].objectID != WOEObjectID.BID_Wall)
                    {
                        continue;
                    }
                    MapPos macroPos = WOEUtility.ConvertMicroToMacro(pos);
                    wall = MapManager.instance.arrayMap[macroPos.x, macroPos.y] as Wall;
                    if (wall != null && wall.State != WOEStateID.STATE_Destroy)
                    {
                        bestPath.RemoveRange(i, bestPath.Count - i);
                        break;
                    }
                    wall = null;
                }
            }

            foreach (MapPos pos in bestPath)
            {
                pathList.Add(WOEUtility.MapPosToWorldPos(pos, ObjectType.OT_Avatar));
            }

            if (wall != null)
            {
                target = wall;
            }
            if (avatar.target != target)
            {
                avatar.target = target;
            }
        }
        mPathDict[avatar.uID] = pathList;

        if (avatar.InRecordEventMode && avatar is NPC)
        {
            MessageRouter.instance.SendNpcMessage(WOEMessageID.MSG_ChangeState, avatar.uID, avatar.uID, 0);
        }
        else
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, avatar.uID, avatar.uID, 0);
        }
    }

    private bool IsAlive(WOEObject obj)
    {
        return obj != null && obj.State != WOEStateID.STATE_Destroy && obj.State != WOEStateID.STATE_ReplayDestroy;
    }

    // 单次A*：从 startMapPos 到 targetMapPos，代价存于 mGCost，父节点存于 mParentX/mParentY
    public override AStarResult FindPath(MapPos startMapPos, MapPos targetMapPos)
    {
        if (!CheckBorder(startMapPos) || !CheckBorder(targetMapPos))
        {
            return AStarResult.NONEXISTENT;
        }
        if (!CanBeArrive(targetMapPos) && mWalkAblity[targetMapPos.x, targetMapPos.y].objectID != WOEObjectID.BID_Wall)
        {
            return AStarResult.NONEXISTENT;
        }

        if (onClosedList > 1000000)
        {
            for (int x = 0; x < width + 1; x++)
            {
                for (int y = 0; y < height + 1; y++)
                {
                    mWhichList[x, y] = 0;
                }
            }
            onClosedList = 10;
        }
        onClosedList = onClosedList + 2;
        int onOpenList = onClosedList - 1;

        PriorityQueue<MapPos, int> openList = new PriorityQueue<MapPos, int>();
        mGCost[startMapPos.x, startMapPos.y] = 0;
        mWhichList[startMapPos.x, startMapPos.y] = onOpenList;
        openList.Enqueue(startMapPos, Heuristic(startMapPos, targetMapPos));

        while (openList.Count > 0)
        {
            MapPos current = openList.Dequeue();
            if (mWhichList[current.x, current.y] == onClosedList)
            {
                continue;
            }
            mWhichList[current.x, current.y] = onClosedList;

            if (current.x == targetMapPos.x && current.y == targetMapPos.y)
            {
                return AStarResult.FOUND;
            }

            for (int newX = current.x - 1; newX <= current.x + 1; newX++)
            {
                for (int newY = current.y - 1; newY <= current.y + 1; newY++)
                {
                    if (newX < 0 || newY < 0 || newX >= width || newY >= height || mWhichList[newX, newY] == onClosedList)
                    {
                        continue;
                    }

                    AStarPathMicro.TileUnit tile = mWalkAblity[newX, newY];
                    if (tile.tileState == TileState.UNWALKABLE && tile.objectID != WOEObjectID.BID_Wall && !targetMapPos.Equals(newX, newY))
                    {
                        continue;
                    }

                    int newG = (newX != current.x && newY != current.y) ? DIAGONAL_COST : NON_DIAGONAL_COST;
                    if (tile.objectID == WOEObjectID.BID_Wall && !mAvatar.throughWall)
                    {
                        if (mAvatar.objectID == WOEObjectID.AID_Flamen && (mAvatar as Army).friend)
                        {
                            newG += INFINITY_MAX;
                        }
                        else
                        {
                            newG += WALL_COST;
                        }
                    }
                    newG += mGCost[current.x, current.y];

                    if (mWhichList[newX, newY] != onOpenList || newG < mGCost[newX, newY])
                    {
                        mWhichList[newX, newY] = onOpenList;
                        mGCost[newX, newY] = newG;
                        mParentX[newX, newY] = current.x;
                        mParentY[newX, newY] = current.y;

                        MapPos next = new MapPos(newX, newY);
                        openList.Enqueue(next, newG + Heuristic(next, targetMapPos));
                    }
                }
            }
        }

        return AStarResult.NONEXISTENT;
    }

    private int Heuristic(MapPos pos, MapPos targetMapPos)
    {
        int dx = Mathf.Abs(pos.x - targetMapPos.x);
        int dy = Mathf.Abs(pos.y - targetMapPos.y);
        return NON_DIAGONAL_COST * Mathf.Max(dx, dy) + (DIAGONAL_COST - NON_DIAGONAL_COST) * Mathf.Min(dx, dy);
    }

    // 沿父节点从终点回溯到起点，返回从起点到终点的各格
    private List<MapPos> BuildPath(MapPos startMapPos, MapPos targetMapPos)
    {
        List<MapPos> path = new List<MapPos>();
        MapPos pos = new MapPos(targetMapPos);
        path.Add(new MapPos(pos));
        while (pos.x != startMapPos.x || pos.y != startMapPos.y)
        {
            int parentX = mParentX[pos.x, pos.y];
            pos.y = mParentY[pos.x, pos.y];
            pos.x = parentX;
            path.Add(new MapPos(pos));
        }
        path.Reverse();
        return path;
    }

    // 还没有为该士兵寻过路时返回空路径
    public List<Vector3> GetPath(int pathFinderID)
    {
        List<Vector3> pathList = null;
        if (!mPathDict.TryGetValue(pathFinderID, out pathList))
        {
            pathList = new List<Vector3>();
        }
        return pathList;
    }

    public bool CheckBorder(MapRect rect)
    {
        if (rect.leftTop.x < 0 || rect.leftTop.x + rect.width > width || rect.leftTop.y < 0 || rect.leftTop.y + rect.height > height)
        {
            return false;
        }

        return true;
    }

    public bool CheckBorder(MapPos pos)
    {
        if (pos.x < 0 || pos.x > width - 1 || pos.y < 0 || pos.y > height - 1)
        {
            return false;
        }

        return true;
    }

    public void UpdateGraph(MapRect rect, WOEObjectID objectID, bool newOperate = true)
    {
        if (!CheckBorder(rect))
        {
            return;
        }

        TileState state = TileState.UNWALKABLE;
        if (!newOperate)
        {
            state = TileState.WALKABLE;
            objectID = WOEObjectID.ID_None;
        }

        for (int i = 0; i != rect.width; ++i)
        {
            for (int j = 0; j != rect.height; ++j)
            {
                int x = rect.leftTop.x + i;
                int y = rect.leftTop.y + j;

                mWalkAblity[x, y].tileState = state;
                mWalkAblity[x, y].objectID = objectID;
            }
        }
    }

    public bool IsWalkable(MapPos pos)
    {
        return mWalkAblity[pos.x, pos.y].tileState == TileState.WALKABLE;
    }

    public bool CanBeArrive(MapPos pos)
    {
        for (int x = pos.x - 1; x <= pos.x + 1; ++x)
        {
            for (int y = pos.y - 1; y <= pos.y + 1; ++y)
            {
                if (x < 0 || y < 0 || x >= width || y >= height)
                {
                    continue;
                }

                if (IsWalkable(new MapPos(x, y)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 从 pos 向上下左右四个方向找最近的可行走格
    public MapPos GetWalkableSurround(MapPos pos)
    {
        MapPos nearest = new MapPos(pos);
        int nearestDis = INFINITY_MAX;
        int[] dirs = { -1, 0, 1, 0, 0, -1, 0, 1 };
        for (int i = 0; i < dirs.Length / 2; i++)
        {
            MapPos temp = new MapPos(pos);
            for (int dis = 0; dis < nearestDis; dis++)
            {
                temp.x += dirs[2 * i];
                temp.y += dirs[2 * i + 1];
                if (!CheckBorder(temp))
                {
                    break;
                }
                if (IsWalkable(temp))
                {
                    nearest = new MapPos(temp);
                    nearestDis = dis;
                    break;
                }
            }
        }
        return nearest;
    }

    public override void Clear()
    {
        base.Clear();

        mPathDict.Clear();
        for (int x = 0; x < width; ++x)
        {
            for (int y = 0; y < height; ++y)
            {
                mWalkAblity[x, y].tileState = TileState.WALKABLE;
                mWalkAblity[x, y].objectID = WOEObjectID.ID_None;
            }
        }
    }
}
