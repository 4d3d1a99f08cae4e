/*
 * Fills a debug grid with one DebugBuild entry per id in a fixed list when the scene starts. Each
 * clone is initialized with its id, parented under the grid and has its scale reset, then the grid
 * lays out all entries at once.
 */
using UnityEngine;

public class DebugBuildMain : MonoBehaviour
{
    public GameObject debugBuildPrefab;
    public UIGrid parent;

    /// <summary>
    /// This order sets the grid order, and ids with no model or config still get an entry labeled
    /// with the enum name.
    /// </summary>
    WOEObjectID[] items = new WOEObjectID[]
    {
        WOEObjectID.BID_AntiAirTower,
        WOEObjectID.BID_ArcherTower,
        WOEObjectID.BID_BallistaTower,
        WOEObjectID.BID_Barn,
        WOEObjectID.BID_Barracks,
        WOEObjectID.BID_EmpireCastle,
        WOEObjectID.BID_FireBombard,
        WOEObjectID.BID_GoldStorage,
        WOEObjectID.BID_GemBox,
        WOEObjectID.BID_Hut,
        WOEObjectID.BID_JupiterStatue,
        WOEObjectID.BID_Laboratory,
        WOEObjectID.BID_MilitaryCamp,
        WOEObjectID.BID_TownCenter,
        WOEObjectID.BID_VulcanStatue,
        WOEObjectID.BID_Wall,
        WOEObjectID.BID_GoldMine,
        WOEObjectID.BID_Farm,

        WOEObjectID.TID_BigBomb,
        WOEObjectID.TID_Bomb,
        WOEObjectID.TID_Trapper,

        WOEObjectID.DID_DiaoSu,
        WOEObjectID.DID_KaiXuanMen,
        WOEObjectID.DID_PenQuan,
        WOEObjectID.DID_RomaZhu,

        WOEObjectID.NID_AppleTree,
        WOEObjectID.NID_Bush1,
        WOEObjectID.NID_Bush2,
        WOEObjectID.NID_CopperMineBig,
        WOEObjectID.NID_CopperMineSmall,
        WOEObjectID.NID_GoldAppleTree,
        WOEObjectID.NID_GoldMineBig,
        WOEObjectID.NID_GoldMineSmall,
        WOEObjectID.NID_OrangeTree,
        WOEObjectID.NID_PeachTree,
        WOEObjectID.NID_SilverMineBig,
        WOEObjectID.NID_SilverMineSmall
    };

    void Start()
    {
        for (int i = 0; i < items.Length; ++i)
        {
            GameObject clone = Object.Instantiate(debugBuildPrefab) as GameObject;
            clone.GetComponent<DebugBuild>().Init(items[i]);
            clone.transform.parent = parent.gameObject.transform;
            // Scale is set after parenting, so each entry keeps unit scale under the grid.
            clone.transform.localScale = Vector3.one;
        }
        // A single Reposition after the loop arranges all the clones together.
        parent.Reposition();
    }

    void OnDestroy()
    {}

    void Update()
    {
    }
}
