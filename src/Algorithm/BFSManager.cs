using System.Collections.Generic;
using Conf;
using Gof;

namespace Algorithm
{
    // 广度优先搜索战斗地图：判断炸开一段城墙能否打开被城墙围住的区域（木马寻找要炸的城墙时使用）
    public class BFSManager : Singleton<BFSManager>
    {
        public class CrossWallConf
        {
            public int canTrojanCrossWall = -1; // 解禁条件。
        }

        private static readonly int[] sDirs = { 0, -1, 0, 1, -1, 0, 1, 0 };

        private CrossWallConf mCrossConf;
        private int[,] mMap;
        private bool[,] mVisited;

        private BFSManager()
        {
        }

        public CrossWallConf CrossConf
        {
            get
            {
                if (mCrossConf == null)
                {
                    mCrossConf = BaseConf<GameplayConfManager>.Instance.GetConfig<CrossWallConf>();
                }
                return mCrossConf;
            }
        }

        // 地图数据，取值为 MapNodeType
        public void InitMap(int[,] nodes)
        {
            mMap = nodes;
            mVisited = new bool[nodes.GetLength(0), nodes.GetLength(1)];
        }

        public void SetMapData(int x, int y, int value)
        {
            if (mMap == null || !InMap(x, y))
            {
                return;
            }
            mMap[x, y] = value;
        }

        // (x, y) 处的城墙被炸开后，是否有相邻的空地处于城墙围住的区域内（从它出发到不了地图边缘）
        public bool BFS(int x, int y)
        {
            if (mMap == null || !InMap(x, y) || mMap[x, y] != (int)MapNodeType.Wall)
            {
                return false;
            }

            for (int i = 0; i < sDirs.Length / 2; ++i)
            {
                int nx = x + sDirs[2 * i];
                int ny = y + sDirs[2 * i + 1];
                if (InMap(nx, ny) && mMap[nx, ny] == (int)MapNodeType.Empty && !ReachBorder(nx, ny))
                {
                    return true;
                }
            }
            return false;
        }

        private bool ReachBorder(int x, int y)
        {
            int width = mMap.GetLength(0);
            int height = mMap.GetLength(1);
            System.Array.Clear(mVisited, 0, mVisited.Length);

            Queue<MapPos> open = new Queue<MapPos>();
            open.Enqueue(new MapPos(x, y));
            mVisited[x, y] = true;
            while (open.Count > 0)
            {
                MapPos cur = open.Dequeue();
                if (cur.x == 0 || cur.y == 0 || cur.x == width - 1 || cur.y == height - 1)
                {
                    return true;
                }
                for (int i = 0; i < sDirs.Length / 2; ++i)
                {
                    int nx = cur.x + sDirs[2 * i];
                    int ny = cur.y + sDirs[2 * i + 1];
                    if (InMap(nx, ny) && !mVisited[nx, ny] && mMap[nx, ny] == (int)MapNodeType.Empty)
                    {
                        mVisited[nx, ny] = true;
                        open.Enqueue(new MapPos(nx, ny));
                    }
                }
            }
            return false;
        }

        private bool InMap(int x, int y)
        {
            return x >= 0 && y >= 0 && x < mMap.GetLength(0) && y < mMap.GetLength(1);
        }
    }
}
