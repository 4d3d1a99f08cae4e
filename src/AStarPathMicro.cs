/*
 * Runs a grid A* search over a fixed 132 by 132 tile map and returns the route as a list of world
 * positions. UpdateGraph marks rectangles of tiles as blocked, with the occupying object's ID, or
 * frees them. FindPath reads those tiles and searches with a binary-heap open list and the cost
 * and parent arrays from AStarPathBase. Wall tiles stay passable at an extra cost that depends on
 * mAvatar, and the target tile can be entered even when it is blocked. CanBeArrive and
 * GetWalkableSurround let callers test or pick a reachable tile, and Clear makes every tile
 * walkable again.
 */
using UnityEngine;

using System.Collections.Generic;

public class AStarPathMicro : AStarPathBase
{
    /// <summary>
    /// Holds one tile's walkability and the ID of the object on it. UpdateGraph writes it and Clear
    /// resets it.
    /// </summary>
    public struct TileUnit
    {
        public TileState            tileState;
        public WOEObjectID          objectID;
    }
    /// <summary>
    /// Indexed [x, y] and allocated in Awake, so FindPath and the other queries must not run before
    /// Awake.
    /// </summary>
    protected TileUnit[,]           mWalkAblity;
    
    protected List<UnityEngine.Vector3>              mPathList;

    public List<UnityEngine.Vector3> pathList
    {
        get
        {
            return mPathList;
        }
    }

    public AStarPathMicro()
    {
    }

    /// <summary>
    /// width and height are assigned before base.Awake runs, and the tile grid and path list are
    /// allocated here.
    /// </summary>
    protected override void Awake()
    {
        width              = 132;
        height             = 132;

        mWalkAblity        = new TileUnit[width, height];
        mPathList          = new List<UnityEngine.Vector3>();

        base.Awake();
    }

    /// <summary>
    /// Returns FOUND and refills pathList, or returns NONEXISTENT and leaves pathList as the last
    /// successful call left it.
    /// </summary>
    public override AStarResult FindPath(MapPos startMapPos, MapPos targetMapPos)
    {
        if(!CheckBorder(startMapPos) || !CheckBorder(targetMapPos))
        {
            return AStarResult.NONEXISTENT;
        }

        // When start and target are the same tile, the result is NONEXISTENT, not an empty path.
        if(startMapPos.x == targetMapPos.x && startMapPos.y == targetMapPos.y)
        {
            return AStarResult.NONEXISTENT;
        }
        // The target is rejected when neither it nor any of its eight neighbours is walkable,
        // unless it is a wall tile, which the search can enter at a cost.
        if(!CanBeArrive(targetMapPos) && mWalkAblity[targetMapPos.x, targetMapPos.y].objectID != WOEObjectID.BID_Wall)
        {
            return AStarResult.NONEXISTENT;
        }

        // Each call raises onClosedList by 2 and uses onClosedList - 1 as the open mark. Marks
        // left in mWhichList by earlier calls then never match the current ones, so the grid needs
        // no reset between searches. For example, 10 becomes 12, with 11 as the open mark. The
        // counter drops back to 10 once it passes 1000000.
        if(onClosedList > 1000000)
        {
            onClosedList = 10;
        }

        onClosedList = onClosedList + 2;
        int onOpenList = onClosedList - 1;
        // pathLength counts the open-list items created in this search, and each item uses that
        // count as its ID into mOpenX, mOpenY, mHCost and mFCost.
        int pathLength = 0;

        AStarResult ret = AStarResult.NONEXISTENT;

        mGCost[startMapPos.x, startMapPos.y] = 0;
        // mOpenList is a 1-based binary min-heap of item IDs ordered by mFCost, so slot 1 holds
        // the lowest F.
        int numOfOpenListItems = 1;
        mOpenList[1]  = 1;
        mOpenX[1]     = startMapPos.x;
        mOpenY[1]     = startMapPos.y;

        do
        {
            if(numOfOpenListItems != 0)
            {
                // Pops the root: its tile is marked closed, the last heap entry moves into slot 1
                // and is then sifted down.
                int currentX  = mOpenX[mOpenList[1]];
                int currentY = mOpenY[mOpenList[1]];

                mWhichList[currentX, currentY] = onClosedList;
                numOfOpenListItems = numOfOpenListItems - 1;
                mOpenList[1] = mOpenList[numOfOpenListItems + 1];
                int v = 1;

                // During the sift down, v becomes a child whose F is not above the current one, so
                // ties move down. The loop stops once no child is chosen.
                do
                {
                    int u = v;
                    if(2*u + 1 <= numOfOpenListItems)
                    {
                        if(mFCost[mOpenList[u]] >= mFCost[mOpenList[2*u]])
                        {
                            v = 2*u;
                        }
                        if (mFCost[mOpenList[v]] >= mFCost[mOpenList[2*u + 1]])
                        {
                            v = 2*u + 1;
                        }
                    }
                    else
                    {
                        if(2*u <= numOfOpenListItems)
                        {
                            if(mFCost[mOpenList[u]] >= mFCost[mOpenList[2*u]])
                            {
                                v = 2 * u;
                            }
                        }
                    }

                    if(u != v)
                    {
                        int tempVal = mOpenList[u];
                        mOpenList[u] = mOpenList[v];
                        mOpenList[v] = tempVal;
                    }
                    else
                    {
                        break;
                    }
                } while(true);

                // Visits the 3 by 3 block around the current tile. The centre is already closed,
                // so the check below skips it.
                for (int newX = currentX - 1; newX <= currentX + 1; newX++)
                {
                    for(int newY = currentY - 1; newY <= currentY + 1; newY++)
                    {
                        if(newX == -1 || newY == -1 || newX == width || newY == height)
                        {
                            continue;
                        }

                        if(mWhichList[newX, newY] == onClosedList)
                        {
                            continue;
                        }

                        // Blocked tiles are skipped unless they are walls or the target itself.
                        if(mWalkAblity[newX, newY].tileState == TileState.UNWALKABLE && mWalkAblity[newX, newY].objectID != WOEObjectID.BID_Wall && !targetMapPos.Equals(newX, newY))
                        {
                            continue;
                        }

                        // A tile not yet on this search's open list is added as a new heap item.
                        if(mWhichList[newX, newY] != onOpenList)
                        {
                            ++pathLength;
                            int m = ++numOfOpenListItems;
                            mOpenList[m] = pathLength;
                            mOpenX[pathLength] = newX;
                            mOpenY[pathLength] = newY;

                            int newG = 0;
                            // A diagonal step costs DIAGONAL_COST and a straight step costs
                            // NON_DIAGONAL_COST.
                            if(Mathf.Abs(newX - currentX) == 1 && Mathf.Abs(newY - currentY) == 1)
                            {
                                newG = DIAGONAL_COST;
                            }
                            else
                            {
                                newG = NON_DIAGONAL_COST;
                            }
                            // Entering a wall adds nothing when the avatar has throughWall set. It
                            // adds INFINITY_MAX for a friendly AID_Flamen and WALL_COST otherwise.
                            if(mWalkAblity[newX, newY].objectID == WOEObjectID.BID_Wall)
                            {
                                if(!mAvatar.throughWall)
                                {
                                    if(mAvatar.objectID == WOEObjectID.AID_Flamen && (mAvatar as Army).friend)
                                    {
                                        newG += INFINITY_MAX;
                                    }
                                    else
                                    {
                                        newG += WALL_COST;
                                    }
                                }
                            }

                            mGCost[newX, newY] = mGCost[currentX, currentY] + newG;
                            // H is NON_DIAGONAL_COST times the Manhattan distance to the target.
                            // Tile (5,5) with target (8,3) gives 5 * NON_DIAGONAL_COST.
                            mHCost[mOpenList[m]] = NON_DIAGONAL_COST * (Mathf.Abs(newX - targetMapPos.x) + Mathf.Abs(newY - targetMapPos.y));
                            mFCost[mOpenList[m]] = mGCost[newX, newY] + mHCost[mOpenList[m]];

                            mParentX[newX, newY] = currentX;
                            mParentY[newX, newY] = currentY;

                            // Sifts up, swapping with the parent at m/2 while this item's F is not
                            // above the parent's.
                            while(m != 1)
                            {
                                if(mFCost[mOpenList[m]] <= mFCost[mOpenList[m/2]])
                                {
                                    int temp = mOpenList[m/2];
                                    mOpenList[m/2] = mOpenList[m];
                                    mOpenList[m] = temp;

                                    m = m/2;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            mWhichList[newX, newY] = onOpenList;
                        }
                        else
                        {
                            // The tile is already open, so it is re-parented only if this route
                            // gives it a lower G.
                            int newG = 0;
                            if(Mathf.Abs(newX - currentX) == 1 && Mathf.Abs(newY - currentY) == 1)
                            {
                                newG = DIAGONAL_COST;
                            }
                            else
                            {
                                newG = NON_DIAGONAL_COST;
                            }

                            if(mWalkAblity[newX, newY].objectID == WOEObjectID.BID_Wall)
                            {
                                if(!mAvatar.throughWall)
                                {
                                    if(mAvatar.objectID == WOEObjectID.AID_Flamen && (mAvatar as Army).friend)
                                    {
                                        newG += INFINITY_MAX;
                                    }
                                    else
                                    {
                                        newG += WALL_COST;
                                    }
                                }
                            }

                            int newGCost = mGCost[currentX, currentY] + newG;
                            if(newGCost < mGCost[newX, newY])
                            {
                                mParentX[newX, newY] = currentX;
                                mParentY[newX, newY] = currentY;

                                mGCost[newX, newY] = newGCost;

                                // A linear scan of the heap finds the tile's item. Its F is then
                                // recomputed and it is sifted up, since a lower F can only move it
                                // toward the root.
                                for(int x = 1; x <= numOfOpenListItems; x++)
                                {
                                    if(mOpenX[mOpenList[x]] == newX && mOpenY[mOpenList[x]] == newY)
                                    {
                                        mFCost[mOpenList[x]] = mGCost[newX, newY] + mHCost[mOpenList[x]];

                                        int y = x;
                                        while(y != 1)
                                        {
                                            if(mFCost[mOpenList[y]] <= mFCost[mOpenList[y/2]])
                                            {
                                                int temp = mOpenList[y/2];
                                                mOpenList[y/2] = mOpenList[y];
                                                mOpenList[y] = temp;
                                                y = y/2;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The open list ran out before the target was reached, so no route exists.
                ret = AStarResult.NONEXISTENT;
                break;
            }

            // The search ends as soon as the target goes onto the open list, before it is
            // expanded.
            if(mWhichList[targetMapPos.x, targetMapPos.y] == onOpenList)
            {
                ret = AStarResult.FOUND;
                break;
            }
        } while(true);

        if(ret == AStarResult.FOUND)
        {
            mPathList.Clear();

            // Follows parent links from the target back to the start, adding each tile's world
            // position. The list is then reversed so it runs from start to target, with both ends
            // included.
            MapPos pos = new MapPos(targetMapPos);

            UnityEngine.Vector3 vector = WOEUtility.MapPosToWorldPos(pos, ObjectType.OT_Avatar);
            mPathList.Add(vector);
            do
            {
                // parentX is kept in a local because pos.x must still hold the old value while
                // mParentY is read.
                int parentX = mParentX[pos.x, pos.y];
                pos.y = mParentY[pos.x, pos.y];
                pos.x = parentX;

                vector = WOEUtility.MapPosToWorldPos(pos, ObjectType.OT_Avatar);
                mPathList.Add(vector);
            } while(pos.x != startMapPos.x || pos.y != startMapPos.y);

            mPathList.Reverse(0, mPathList.Count);
        }

        return ret;
    }

    /// <summary>
    /// Checks that the whole rectangle lies inside the grid, with the right and bottom edges
    /// exclusive. leftTop.x 130 with width 2 passes (130 + 2 = 132), while width 3 fails.
    /// </summary>
    public bool CheckBorder(MapRect rect)
    {
        if(rect.leftTop.x < 0 || rect.leftTop.x + rect.width > width || rect.leftTop.y < 0 || rect.leftTop.y + rect.height > height)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Accepts x from 0 to width - 1 and y from 0 to height - 1.
    /// </summary>
    public bool CheckBorder(MapPos pos)
    {
        if(pos.x < 0 || pos.x > width - 1 || pos.y < 0 || pos.y > height - 1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A rectangle that reaches outside the grid is ignored entirely. When newOperate is false, the
    /// tiles are freed and the objectID argument is replaced by ID_None.
    /// </summary>
    public void UpdateGraph(MapRect rect, WOEObjectID objectID, bool newOperate = true)
    {
        if(!CheckBorder(rect))
        {
            return;
        }

        TileState state = TileState.UNWALKABLE;
        if(!newOperate)
        {
            state = TileState.WALKABLE;
            objectID = WOEObjectID.ID_None;
        }

        // The loop variables width and height hide the fields, and inside the loops they are
        // offsets into rect.
        for (int width = 0; width != rect.width; ++width)
        {
            for (int height = 0; height != rect.height; ++height)
            {
                int x = rect.leftTop.x + width;
                int y = rect.leftTop.y + height;

                mWalkAblity[x, y].tileState     = state;
                mWalkAblity[x, y].objectID      = objectID;
            }
        }
    }

    /// <summary>
    /// Does no bounds check, so pos must be inside the grid.
    /// </summary>
    public bool IsWalkable(MapPos pos)
    {
        if(mWalkAblity[pos.x, pos.y].tileState == TileState.WALKABLE)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true if pos or any of its in-grid neighbours is walkable. pos itself must be in the
    /// grid.
    /// </summary>
    public bool CanBeArrive(MapPos pos)
    {
        for(int x = pos.x - 1; x <= pos.x + 1; ++x)
        {
            for(int y = pos.y - 1; y <= pos.y + 1; ++y)
            {
                if(x == -1 || y == -1 || x == width || y == height)
                {
                    continue;
                }

                if(IsWalkable(new MapPos(x, y)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Looks straight left, right, up and down for the first walkable tile in each direction. It
    /// returns the one with the fewest blocked tiles in between, or pos unchanged if none of the
    /// four finds one.
    /// </summary>
    public MapPos GetWalkableSurround(MapPos pos)
    {
        List<WalkableSurround> list = new List<WalkableSurround>();
        
        SearchWalkableSurround(Direct.Left, pos, list);
        SearchWalkableSurround(Direct.Right, pos, list);
        SearchWalkableSurround(Direct.Up, pos, list);
        SearchWalkableSurround(Direct.Down, pos, list);
        
        list.Sort(SortWalkableSurround);
        
        return list.Count > 0 ? list[0].pos : pos;
    }

    /// <summary>
    /// Steps one tile at a time and counts in dis the blocked tiles passed, so an adjacent walkable
    /// tile gives dis 0 and one three tiles away gives 2. Up decreases y. Reaching the grid edge
    /// ends the scan without adding an entry.
    /// </summary>
    private void SearchWalkableSurround(Direct direct, MapPos pos, List<WalkableSurround> list)
    {
        WalkableSurround tempWS;
        tempWS        = new WalkableSurround();
        tempWS.dis    = 0;

        MapPos temp = new MapPos(pos);
        while(true)
        {
            switch(direct)
            {
                case Direct.Left :
                    temp.x--;
                    break;
                case Direct.Right :
                    temp.x++;
                    break;
                case Direct.Up :
                    temp.y--;
                    break;
                case Direct.Down :
                    temp.y++;
                    break;
            }

            if(temp.x == -1 || temp.y == -1 || temp.x == width || temp.y == height)
            {
                break;
            }
            
            if(IsWalkable(temp))
            {
                tempWS.pos = temp;
                list.Add(tempWS);

                break;
            }
            
            tempWS.dis++;
        }
    }

    /// <summary>
    /// Orders entries by dis ascending, and never reports two entries as equal.
    /// </summary>
    private int SortWalkableSurround(WalkableSurround ws1, WalkableSurround ws2)
    {
        if(ws1.dis < ws2.dis) return -1;

        return 1;
    }
    
    private struct WalkableSurround
    {
        public MapPos   pos;
        public int      dis;
    };

    /// <summary>
    /// After base.Clear, resets every tile to walkable with no object.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        for (int width = 0; width < this.width; ++width)
        {
            for (int height = 0; height != this.height; ++height)
            {
                mWalkAblity[width, height].tileState     = TileState.WALKABLE;
                mWalkAblity[width, height].objectID      = WOEObjectID.ID_None;
            }
        }
    }
}
