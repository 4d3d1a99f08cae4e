/*
 * Spawns natural decoration objects over time and shows floating loot counts. RespawnNatural turns
 * the time since the player's stored nature timestamp into a number of spawns. It picks object
 * types from a level-based probability table and places each one on a free tile. mNotRespawnArea
 * serves as a scratch occupancy grid that is rebuilt from the scene's buildings on every call.
 * Loot displays are created as children of this object so that Clear can remove them together.
 */
using System.Collections.Generic;
using Conf;
using UnityEngine;

public class NaturalManager : MonoBehaviour {
    
    public class NaturalLimitedConf
    {
        /// <summary>
        /// naturalCountMax caps how many naturals RespawnNatural fills up to, and
        /// naturalRespawnSeconds is the time needed for each spawn.
        /// </summary>
        public int naturalCountMax = 40;
        public int naturalRespawnSeconds = 10;

        public int naturalLootRes1Prob;
    }
    private static NaturalManager mInstance;
    public bool debug = false;

    private TileState[,] mNotRespawnArea;

    public static NaturalManager instance
    {
        get
        {
            if (mInstance == null)
            {

            }
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        mNotRespawnArea = new TileState[44, 44];
    }

    /// <summary>
    /// naturalCount is the number already present; only enough are added to reach naturalCountMax.
    /// </summary>
    public void RespawnNatural(int naturalCount)
    {
        double lastNaturalRespawnTimestamp = PlayerManager.instance.Player.GetNatureTime();
        NaturalLimitedConf limitedConf = BaseConf<GameplayConfManager>.Instance.GetConfig<NaturalLimitedConf>();
        int naturalRespawnSeconds = limitedConf.naturalRespawnSeconds;
        double nowTime = DalteRen.instance.GetServerTime() - lastNaturalRespawnTimestamp;
        // The cast applies to nowTime before the division, so this is integer division: 35 elapsed
        // seconds at 10 per spawn give 3.
        int naturalAdd = (int)nowTime / naturalRespawnSeconds;

        // The timestamp advances only by whole periods, so in that example the 5 leftover seconds
        // count toward the next spawn. It advances even when the cap below cuts naturalAdd, so
        // spawns beyond the cap are dropped rather than kept.
        PlayerManager.instance.Player.SetNatureTime(PlayerManager.instance.Player.GetNatureTime() + naturalAdd * naturalRespawnSeconds);

        int canAdd = limitedConf.naturalCountMax - naturalCount;
        // At the cap, canAdd is 0 and the method returns before touching the grid.
        naturalAdd = Mathf.Clamp(naturalAdd, 0, canAdd);
        if (naturalAdd == 0)
        {
            return;
        }
        List<WOEBuilding> BuildingList = WOECamera.instance.activeSceneManager.GetBuildingList();
        // The scratch grid is cleared and rebuilt on every call from the current buildings; tiles
        // outside the map are skipped.
        System.Array.Clear(mNotRespawnArea, 0, mNotRespawnArea.Length);

        foreach (WOEBuilding child in BuildingList)
        {
            MapRect rect = child.BuildingAreaRect;
            for (int i = 0; i != rect.width; ++i)
            {
                for (int j = 0; j != rect.height; ++j)
                {
                    int x = rect.leftTop.x + i;
                    int y = rect.leftTop.y + j;
                    if (!MapManager.instance.CheckMapBorder(new MapPos(x, y)))
                    {
                        continue;
                    }
                    mNotRespawnArea[x, y] = TileState.OCCUPANCY;
                }
            }
        }

        List<RespawnConf> probConfs = BaseConf<DecorationNaturalConfManager>.Instance.RespawnProbability;
        List<Conf.RespawnData> respawn = null;
        // Tiers are checked in list order, and the first one whose levelMax is above the player's
        // level is used. A player at or above every levelMax gets the last tier.
        for (int i = 0; i < probConfs.Count; ++i)
        {
            if (PlayerManager.instance.Player.GetLevel() < probConfs[i].levelMax)
            {
                respawn = probConfs[i].respawnData;
                break;
            }
        }
        if (respawn == null)
            respawn = probConfs[probConfs.Count - 1].respawnData;
        for (int i = 0; i < naturalAdd; ++i)
        {
            WOEObjectID respawnObjId = WOEObjectID.ID_None;
            // Each entry's probability is a threshold compared in list order against one roll from
            // 0 to 1, so the values act as cumulative bounds. With 0.3 and 0.7, a roll of 0.5
            // picks the second entry. A roll past every threshold spawns nothing for this slot.
            float n = Random.value;
            for (int j = 0; j < respawn.Count; ++j)
            {
                if (n < respawn[j].probability)
                {
                    respawnObjId = respawn[j].objectID;
                    break;
                }
            }
            if (respawnObjId == WOEObjectID.ID_None)
                continue;
            NaturalConf naturalData = BaseConf<DecorationNaturalConfManager>.Instance.GetNaturalData(respawnObjId);
            int width = naturalData.buildingWidth;
            int height = naturalData.buildingHeight;

            // Random.Range with ints excludes the upper bound, so x runs from 0 to 44 - width and
            // the rectangle fits on the map; a width of 2 gives x from 0 to 42.
            int x = Random.Range(0, 45 - width);
            int y = Random.Range(0, 45 - height);
            MapPos pos = new MapPos(x, y);
            if (!FindEmptyPos(ref pos, width, height))
            {
                continue;
            }
            WOENatural natural = WOECamera.instance.activeSceneManager.OnCreate(new BuildingData(respawnObjId, 0, pos, WOEStateID.STATE_Idle)) as WOENatural;
            natural.Dirty = true;
            MapRect respawnRect = natural.BuildingAreaRect;
            // Marks the new object's tiles so that later spawns in the same call do not overlap
            // it.
            for (int m = 0; m != respawnRect.width; ++m)
            {
                for (int k = 0; k != respawnRect.height; ++k)
                {
                    int NM = respawnRect.leftTop.x + m;
                    int YNF = respawnRect.leftTop.y + k;
                    if (!MapManager.instance.CheckMapBorder(new MapPos(NM, YNF)))
                    {
                        continue;
                    }
                    mNotRespawnArea[NM, YNF] = TileState.OCCUPANCY;
                }
            }
        }
    }

    /// <summary>
    /// Parenting the display to this object is what lets Clear find and remove it.
    /// </summary>
    public void ShowLootResource(float yOffset, Resource resource, int count, Vector3 pos)
    {
        GameObject obj = new GameObject();
        obj.transform.parent = transform;
        ResourceCount resourceCount = obj.AddComponent<ResourceCount>();
        resourceCount.Init(yOffset, resource, count, pos);
    }

    public void Clear()
    {
        // Destroy is deferred to the end of the frame, so the child count stays fixed and indexing
        // by i reaches every child.
        for (int i = 0; i < transform.GetChildCount(); ++i)
        {
            Transform child = transform.GetChild(i);
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Uses the same ring search as MapManager.FindEmptyPos. It checks the scratch grid against the
    /// whole map instead of the building margin, and on success writes the found corner back
    /// through pos.
    /// </summary>
    private bool FindEmptyPos(ref MapPos pos, int width, int height)
    {
        int offset = 0;
        MapRect rect = new MapRect();
        rect.width = width;
        rect.height = height;

        while (true)
        {
            for (int i = pos.x - offset; i <= pos.x + offset; ++i)
            {
                for (int j = pos.y - offset; j <= pos.y + offset; ++j)
                {
                    if ((i > (pos.x - offset) && i < (pos.x + offset) && (j != (pos.y - offset) && j != (pos.y + offset))) || (j > (pos.y - offset) && j < (pos.y + offset) && (i != (pos.x - offset) && i != (pos.x + offset))))
                        continue;
                    rect.leftTop = new MapPos(i, j);
                    if (IsOccupancy(rect))
                        continue;
                    pos = rect.leftTop;
                    return true;
                }
            }
            ++offset;

            // 搜索不到合适位置
            if (pos.x - offset < 0 && pos.x + offset + width > 44 && pos.y - offset < 0 && pos.y + offset + height > 44)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Anything outside the map counts as occupied, which keeps the grid indexes below in range.
    /// </summary>
    private bool IsOccupancy(MapRect rect)
    {
        if (!MapManager.instance.CheckMapBorder(rect))
        {
            return true;
        }
        for (int i = 0; i != rect.width; ++i)
        {
            for (int j = 0; j != rect.height; ++j)
            {
                int x = rect.leftTop.x + i;
                int y = rect.leftTop.y + j;
                if (mNotRespawnArea[x, y] == TileState.OCCUPANCY)
                {
                    return true;
                }
            }
        }
        return false;
    }

}
