/*
 * Traces walls that link to one another on a grid of WOEBuilding cells. CircleDatas recurses
 * through the four orthogonal neighbours and appends one AGWallData record per wall reached to the
 * caller's list. Walls already in that list, destroyed walls and non-wall cells stop the walk.
 * Update is empty, so when this simulator runs each frame it does no work.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalsaVan
{
    public class AGWallSimulator : ASimulator
    {
        public class AGWallData
        {
            #region for wall dirs
            public enum AGSK
            {
                None,
                Idle,
                Selected,
                Done,
            }
            #endregion

            public Wall data;
            public Wall pre;
            /// <summary>
            /// Defaults to Done; CircleDatas sets Selected on each record it creates, and Clear
            /// sets None.
            /// </summary>
            public AGSK state = AGSK.Done;
            public List<Wall> ckWalls = new List<Wall>();

            public void Clear()
            {
                state = AGSK.None;
                pre = null;
                ckWalls.Clear();
            }
        }
        #region for wall dirs
        /// <summary>
        /// Left, right, up and down offsets only, so walls that touch only at a diagonal are not
        /// linked.
        /// </summary>
        private static MapPos[] sDirs = new MapPos[]
        {
            new MapPos(-1, 0),new MapPos(1, 0),new MapPos(0, -1),new MapPos(0, 1)
        };
        #endregion

        #region override ASimulator
        public override void Update()
        {

        }
        #endregion

        #region wall ag function
        /// <summary>
        /// The result is the records appended to rcWalls; the return value is always false.
        /// Recursion depth can reach the number of walls in one connected run.
        /// </summary>
        public bool CircleDatas(WOEBuilding[,] maps, List<AGWallData> rcWalls, Wall first, Wall curWall, AGWallData preData, int MaxX, int MaxY)
        {
            AGWallData curData = new AGWallData();
            curData.data = curWall;
            curData.state = AGWallData.AGSK.Selected;
            rcWalls.Add(curData);
            if (preData != null)
            {
                curData.ckWalls.Add(preData.data);
            }
            // Neighbours are looked up from the wall's leftTop cell only.
            MapPos wallPos = curData.data.BuildingRect.leftTop;
            foreach (MapPos dir in sDirs)
            {
                MapPos pos = wallPos + dir;
                if (pos.x < 0 || pos.x >= MaxX || pos.y < 0 || pos.y >= MaxY)
                    continue;
                // The cast gives null for an empty cell or a non-wall building, and
                // IsValidWallExist rejects null.
                Wall otherWall = maps[pos.x, pos.y] as Wall;
                // ckWalls holds the predecessor and the neighbours already followed from this
                // record, so the walk never steps straight back.
                if (curData.ckWalls.IndexOf(otherWall) != -1)
                {
                    continue;
                }
                // Scans every record in rcWalls, so each wall is recorded once; for example, two
                // adjacent walls A and B starting from A give records A then B.
                if (!IsValidWallExist(rcWalls, otherWall))
                {
                    continue;
                }
                curData.ckWalls.Add(otherWall);
                CircleDatas(maps, rcWalls, first, otherWall, curData, MaxX, MaxY);
            }
            return false;
        }
        private bool IsValidWallExist(List<AGWallData> srcLst, Wall w)
        {
            if (null == w)
                return false;
            foreach (AGWallData d in srcLst)
            {
                if (d.data == w)
                {
                    return false;
                }
            }
            if (w.State == WOEStateID.STATE_Destroy || w.State == WOEStateID.STATE_ReplayDestroy)
            {
                return false;
            }
            return true;
        }
        #endregion

    }
}
