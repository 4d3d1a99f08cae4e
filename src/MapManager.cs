/*
 * Keeps a 44 by 44 grid recording which building covers each tile, with bounds checks and a search
 * for free space. UpdateGraph writes or clears a building's rectangle, IsOccupancy reads it, and
 * FindEmptyPos uses IsOccupancy to search outward from a start tile. Building placement must stay
 * one tile inside the map edge (mWidthDiff and mHeightDiff), while the map checks allow the full
 * grid. The instance is assigned in Awake, so it stays null until this component has woken.
 */
using UnityEngine;
using Algorithm;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Largest ring offset that FindEmptyPos tries before giving up.
    /// </summary>
    private const int SEARCH_RANGE_MAX = 20;
    private static MapManager mInstance;

    public bool drawObstacle;
    public bool drawMacroGrid;
    public bool drawMicroGird;
    
    private WOEBuilding[,] mArrayMap;
    private int mWidthDiff;
    private int mHeightDiff;

    public static MapManager instance
    {
        get
        {
            if (mInstance == null)
            {
            }
            return mInstance;
        }
    }

    public WOEBuilding[,] arrayMap
    {
        get { return mArrayMap; }
    }

    void Awake()
    {
        mInstance = this;
        mArrayMap = new WOEBuilding[44, 44];
        mWidthDiff = 1;
        mHeightDiff = 1;
    }

    /// <summary>
    /// Tests square rings of growing size around pos, checking only each ring's outer edge. Offset
    /// 0 tests pos itself, offset 1 the 8 tiles around it, offset 2 the 16 beyond those. Each
    /// candidate is a top-left corner, and candidates are taken column by column. The first free
    /// rectangle wins. Past offset 20 the result is (-100, -100), which lies outside the grid.
    /// </summary>
    public MapPos FindEmptyPos(MapPos pos, int width, int height)
    {
        int offset = 0;
        MapPos emptyPos = pos;
        MapRect rect = new MapRect();
        rect.width = width;
        rect.height = height;

        while (true)
        {
            for (int i = pos.x - offset; i <= pos.x + offset; ++i)
            {
                for (int j = pos.y - offset; j <= pos.y + offset; ++j)
                {
                    // Skips tiles strictly inside the current ring, because the smaller offsets
                    // already tested them.
                    if ((i > (pos.x - offset) && i < (pos.x + offset) && (j != (pos.y - offset) && j != (pos.y + offset))) || (j > (pos.y - offset) && j < (pos.y + offset) && (i != (pos.x - offset) && i != (pos.x + offset))))
                        continue;
                    
                    rect.leftTop = new MapPos(i, j);
                    if (IsOccupancy(rect))
                        continue;
                    
                    emptyPos = rect.leftTop;
                    return emptyPos;
                }
            }

            ++offset;
            if (offset > SEARCH_RANGE_MAX)
            {
                emptyPos = new MapPos(-100, -100);
                return emptyPos;
            }
        }
    }

    /// <summary>
    /// A rectangle that breaks the building margin counts as occupied, which also keeps the array
    /// indexes below in range.
    /// </summary>
    public bool IsOccupancy(MapRect rect)
    {
        if (!CheckBuildingBorder(rect))
        {
            return true;
        }
        for (int i = 0; i != rect.width; ++i)
        {
            for (int j = 0; j != rect.height; ++j)
            {
                int x = rect.leftTop.x + i;
                int y = rect.leftTop.y + j;
                if (mArrayMap[x, y] != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool CheckBuildingBorder(MapRect rect)
    {
        // With a margin of 1, x must be at least 1 and x + width at most 43. A 3-wide building
        // therefore fits at x = 40 but not at x = 41.
        if (rect.leftTop.x < mWidthDiff || rect.leftTop.x + rect.width > (44 - mWidthDiff) || rect.leftTop.y < mHeightDiff || rect.leftTop.y + rect.height > (44 - mHeightDiff))
        {
            return false;
        }
        return true;
    }

    public bool CheckBuildingBorder(MapPos pos)
    {
        // Point form of the same rule: each coordinate must be from 1 to 42.
        if (pos.x < mWidthDiff || pos.x > (44 - mWidthDiff - 1) || pos.y < mHeightDiff || pos.y > (44 - mHeightDiff - 1))
        {
            return false;
        }
        return true;
    }

    public bool CheckMapBorder(MapRect rect)
    {
        if (rect.leftTop.x < 0 || rect.leftTop.x + rect.width > 44 || rect.leftTop.y < 0 || rect.leftTop.y + rect.height > 44)
        {
            return false;
        }
        return true;
    }

    public bool CheckMapBorder(MapPos pos)
    {
        if (pos.x < 0 || pos.x > 43 || pos.y < 0 || pos.y > 43)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes building into every tile of rect, or null when newOperate is false, so moving a
    /// building means clearing its old rectangle first. A rectangle that crosses the map edge is
    /// ignored entirely rather than clipped, and any existing occupant is overwritten.
    /// </summary>
    public void UpdateGraph(WOEBuilding building, MapRect rect, bool newOperate = true)
    {
        if (!CheckMapBorder(rect))
        {
            return;
        }
        for (int i = 0; i != rect.width; ++i)
        {
            for (int j = 0; j != rect.height; ++j)
            {
                int x = rect.leftTop.x + i;
                int y = rect.leftTop.y + j;
                mArrayMap[x, y] = newOperate ? building : null;
            }
        }
    }

    public void Clear()
    {
        for (int i = 0; i < 44; ++i)
        {
            for (int j = 0; j != 44; ++j)
            {
                mArrayMap[i, j] = null;
            }
        }
    }
}
