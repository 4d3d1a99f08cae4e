using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village grid: A* on the soldiers' sub-tiles and building placement on the 44x44 map.
    public class MapTests : IDisposable
    {
        public void Dispose()
        {
            Engine.UnloadScene();
            typeof(MapManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(AStarPath).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        static AStarPathMicro NewMicroFinder()
        {
            AStarPathMicro finder = new GameObject("AStar").AddComponent<AStarPathMicro>();
            finder.Clear();
            return finder;
        }

        // A building standing across the way from (10,10) to (20,10) leaves a gap only at y = 30:
        // the path goes round through the gap, touches no blocked tile, and ends at the target.
        [Fact]
        public void MicroPathGoesRoundABuildingThroughItsGap()
        {
            AStarPathMicro finder = NewMicroFinder();
            finder.UpdateGraph(new MapRect(new MapPos(15, 0), 2, 30), WOEObjectID.BID_TownCenter);
            finder.UpdateGraph(new MapRect(new MapPos(15, 31), 2, 100), WOEObjectID.BID_TownCenter);

            Assert.Equal(AStarPathBase.AStarResult.FOUND, finder.FindPath(new MapPos(10, 10), new MapPos(20, 10)));

            List<Vector3> path = finder.pathList;
            Assert.Equal(WOEUtility.MapPosToWorldPos(new MapPos(10, 10), ObjectType.OT_Avatar), path[0]);
            Assert.Equal(WOEUtility.MapPosToWorldPos(new MapPos(20, 10), ObjectType.OT_Avatar), path[path.Count - 1]);
            Assert.All(path, p => Assert.True(finder.IsWalkable(WOEUtility.WorldPosToMapPos(p, ObjectType.OT_Avatar))));
            Assert.Contains(path, p => WOEUtility.WorldPosToMapPos(p, ObjectType.OT_Avatar).y == 30);
        }

        // No way through: a closed ring round the target, a target off the grid, and a start on the target.
        [Fact]
        public void MicroPathIsRefusedWhereThereIsNoWayThrough()
        {
            AStarPathMicro finder = NewMicroFinder();
            finder.UpdateGraph(new MapRect(new MapPos(40, 40), 9, 9), WOEObjectID.BID_TownCenter);
            finder.UpdateGraph(new MapRect(new MapPos(43, 43), 3, 3), WOEObjectID.BID_TownCenter, false);
            finder.UpdateGraph(new MapRect(new MapPos(44, 44), 1, 1), WOEObjectID.BID_TownCenter);

            Assert.Equal(AStarPathBase.AStarResult.NONEXISTENT, finder.FindPath(new MapPos(10, 10), new MapPos(43, 43)));
            Assert.Equal(AStarPathBase.AStarResult.NONEXISTENT, finder.FindPath(new MapPos(10, 10), new MapPos(132, 5)));
            Assert.Equal(AStarPathBase.AStarResult.NONEXISTENT, finder.FindPath(new MapPos(10, 10), new MapPos(10, 10)));
            // the search after a failed one still finds an open way
            Assert.Equal(AStarPathBase.AStarResult.FOUND, finder.FindPath(new MapPos(10, 10), new MapPos(30, 12)));
        }

        // A tile where a row and a column of buildings across the whole grid cross has no walkable tile in any of the four
        // straight directions: its walkable surround is the tile itself.
        [Fact]
        public void MicroWalkableSurroundWhereTwoLinesOfBuildingsCrossIsTheTileItself()
        {
            AStarPathMicro finder = NewMicroFinder();
            finder.UpdateGraph(new MapRect(new MapPos(0, 60), 132, 1), WOEObjectID.BID_TownCenter);
            finder.UpdateGraph(new MapRect(new MapPos(60, 0), 1, 132), WOEObjectID.BID_TownCenter);

            Assert.True(finder.GetWalkableSurround(new MapPos(60, 60)).Equals(60, 60));
        }

        // The soldiers' finder behind AStarPath: a line of buildings across the whole grid leaves no
        // way through until a gap is opened in it through AStarPath.
        [Fact]
        public void MacroSearchThroughAStarPathNeedsAGapInALineOfBuildings()
        {
            GameObject go = new GameObject("AStarPath");
            AStarPathMacro macro = go.AddComponent<AStarPathMacro>();
            go.AddComponent<AStarPath>();
            AStarPath.instance.Clear();
            AStarPath.instance.UpdateGraph(new MapRect(new MapPos(60, 0), 1, 132), WOEObjectID.BID_TownCenter);

            Assert.False(AStarPath.instance.IsWalkable(new MapPos(60, 100)));
            Assert.Equal(AStarPathBase.AStarResult.NONEXISTENT, macro.FindPath(new MapPos(50, 50), new MapPos(70, 50)));

            AStarPath.instance.UpdateGraph(new MapRect(new MapPos(60, 100), 1, 1), WOEObjectID.BID_TownCenter, false);
            Assert.True(AStarPath.instance.IsWalkable(new MapPos(60, 100)));
            Assert.Equal(AStarPathBase.AStarResult.FOUND, macro.FindPath(new MapPos(50, 50), new MapPos(70, 50)));
            Assert.Equal(AStarPathBase.AStarResult.NONEXISTENT, macro.FindPath(new MapPos(50, 50), new MapPos(132, 50)));
        }

        static MapManager NewMap()
        {
            MapManager map = new GameObject("MapManager").AddComponent<MapManager>();
            Assert.Same(map, MapManager.instance);
            return map;
        }

        // A placed building takes its cells; a rect overlapping it is refused, one beside it is free,
        // FindEmptyPos moves a request off it, and removing it frees the cells again.
        [Fact]
        public void PlacedBuildingOccupiesItsCellsUntilRemoved()
        {
            MapManager map = NewMap();
            WOEBuilding hut = new GameObject("Hut").AddComponent<WOEBuilding>();
            MapRect rect = new MapRect(new MapPos(10, 10), 3, 3);

            Assert.False(map.IsOccupancy(rect));
            map.UpdateGraph(hut, rect);

            Assert.Same(hut, map.arrayMap[12, 12]);
            Assert.True(map.IsOccupancy(new MapRect(new MapPos(12, 12), 2, 2)));
            Assert.False(map.IsOccupancy(new MapRect(new MapPos(13, 10), 2, 2)));
            MapPos free = map.FindEmptyPos(new MapPos(11, 11), 2, 2);
            Assert.False(map.IsOccupancy(new MapRect(free, 2, 2)));
            Assert.False(new MapRect(free, 2, 2).Overlap(rect));

            map.UpdateGraph(hut, rect, false);
            Assert.False(map.IsOccupancy(rect));
            Assert.Null(map.arrayMap[12, 12]);
        }

        // Buildings keep one cell off the map's edge; the map itself runs 0..43.
        [Fact]
        public void PlacementAtTheMapsEdge()
        {
            MapManager map = NewMap();

            Assert.False(map.IsOccupancy(new MapRect(new MapPos(1, 1), 3, 3)));
            Assert.False(map.IsOccupancy(new MapRect(new MapPos(40, 40), 3, 3)));
            Assert.True(map.IsOccupancy(new MapRect(new MapPos(0, 5), 3, 3)));
            Assert.True(map.IsOccupancy(new MapRect(new MapPos(41, 5), 3, 3)));
            Assert.True(map.IsOccupancy(new MapRect(new MapPos(5, 41), 3, 3)));
            Assert.True(map.CheckBuildingBorder(new MapPos(42, 42)));
            Assert.False(map.CheckBuildingBorder(new MapPos(43, 1)));
            Assert.True(map.CheckMapBorder(new MapPos(43, 43)));
            Assert.False(map.CheckMapBorder(new MapPos(44, 0)));

            // a rect running off the map is not written at all
            WOEBuilding hut = new GameObject("Hut").AddComponent<WOEBuilding>();
            map.UpdateGraph(hut, new MapRect(new MapPos(42, 42), 3, 3));
            Assert.Null(map.arrayMap[43, 43]);

            // a request in a corner with no room within reach gets (-100,-100)
            for (int x = 1; x < 43; x++)
                for (int y = 1; y < 43; y++)
                    if (x > 22 || y > 22) map.UpdateGraph(hut, new MapRect(new MapPos(x, y), 1, 1));
            MapPos none = map.FindEmptyPos(new MapPos(42, 42), 2, 2);
            Assert.Equal(-100, none.x);
            Assert.Equal(-100, none.y);
            map.Clear();
        }
    }
}
