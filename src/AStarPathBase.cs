/*
 * Abstract Unity component that holds shared constants and preallocated working arrays for grid A*
 * pathfinders, which implement FindPath. Awake sizes every array from width and height, so these
 * need to be set before it runs; Clear resets the arrays between searches.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------
// FILE : AStarPathBase.cs
//-----------------------------------------------------------------------
public abstract class AStarPathBase : MonoBehaviour
{
    /// <summary>
    /// The 14 to 10 ratio of diagonal to straight step cost keeps integer costs close to the
    /// square-root-of-two length of a diagonal.
    /// </summary>
    protected const int DIAGONAL_COST = 14;
    protected const int NON_DIAGONAL_COST = 10;
    protected const int WALL_COST = 100;
    protected const int PUNISH_COST = 6;
    protected const int PUNISH_COUNT = 3;
    protected const int INFINITY_MAX = 99999999;

    public enum TileState
    {
        WALKABLE,
        UNWALKABLE,
    }

    public enum AStarResult
    {
        FOUND,
        NONEXISTENT
    }

    protected int width = 0;
    protected int height = 0;

    protected int[] mOpenList;			//	陣列內容代表 openX / openY 陣列中的 index
    protected int[,] mWhichList;		//	[x, y] 指定位置代表 openList 陣列中的 index
    protected int[] mOpenX;
    protected int[] mOpenY;
    protected int[,] mParentX;			// 記錄每一個位置的父座標
    protected int[,] mParentY;			// 記錄每一個位置的父座標
    protected int[] mFCost;
    protected int[] mHCost;
    protected int[,] mGCost;

    protected int onClosedList = 10;	// this is 2, but let's make it more,so 1 and 2 can be use for others flags;

    /// <summary>
    /// Static, so every instance shares one list, and each instance's Awake replaces it with a new
    /// empty list.
    /// </summary>
    protected static List<MapPos> mPunishList;
    protected static WOEAvatar mAvatar = null;

    public abstract AStarResult FindPath(MapPos startMapPos, MapPos targetMapPos);

    protected virtual void Awake()
    {
        // One-dimensional arrays hold one slot per tile plus two. A 10 by 8 grid gives 82.
        mOpenList = new int[width * height + 2];
        // Grid arrays are sized width+1 by height+1, so x can run up to width and y up to height
        // inclusive.
        mWhichList = new int[width + 1, height + 1];
        mOpenX = new int[width * height + 2];
        mOpenY = new int[width * height + 2];
        mParentX = new int[width + 1, height + 1];
        mParentY = new int[width + 1, height + 1];
        mFCost = new int[width * height + 2];
        mGCost = new int[width + 1, height + 1];
        mHCost = new int[width * height + 2];
        mPunishList = new List<MapPos>();
    }

    /// <summary>
    /// Zeroes the parent, G-cost, open-list and F/H-cost arrays but leaves mWhichList untouched.
    /// </summary>
    public virtual void Clear()
    {
        for (int x = 0; x < this.width + 1; x++)
        {
            for (int y = 0; y < this.height + 1; y++)
            {
                mParentX[x, y] = 0;
                mParentY[x, y] = 0;
                mGCost[x, y] = 0;
            }
        }

        for (int i = 0; i < mOpenList.Length; i++)
        {
            mOpenList[i] = 0;
        }

        for (int i = 0; i < mOpenX.Length; i++)
        {
            mOpenX[i] = 0;
        }

        for (int i = 0; i < mOpenY.Length; i++)
        {
            mOpenY[i] = 0;
        }

        for (int i = 0; i < mFCost.Length; i++)
        {
            mFCost[i] = 0;
        }

        for (int i = 0; i < mHCost.Length; i++)
        {
            mHCost[i] = 0;
        }

        // mPunishList is static, so this also empties it for every other instance.
        mPunishList.Clear();
    }
}
