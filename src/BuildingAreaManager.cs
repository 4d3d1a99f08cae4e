/*
 * Keeps a fixed 44×44 grid of tile states and turns the occupied tiles into a flat overlay mesh on
 * the buildingArea object. UpdateGraph first calls Clear, which resets the grid and destroys the
 * previous mesh. It then marks every tile covered by each battle building's area rectangle and
 * emits one quad per occupied tile, with UVs inset toward occupied neighbours. UpdateGraphBuild
 * and UpdateGraphBattle rebuild the mesh, then set the overlay colour and control its animation.
 * IsOccupancy reads the grid as last built.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingAreaManager : MonoBehaviour {

    /// <summary>
    /// UV inset applied on each side of a tile that touches another occupied tile; with occupied
    /// neighbours on both left and right, the tile's U range becomes 0.05 to 0.95.
    /// </summary>
    private const float SpaceFromBorder = 0.05f;
    public GameObject buildingArea;
    /// <summary>
    /// Indexed [x, y] over 0..43 on both axes; allocated in Awake, reset by Clear and filled by
    /// UpdateGraph.
    /// </summary>
    private TileState[,] mBuildingAreaMap;

    /// <summary>
    /// Assigned in Awake, so instance returns null until this component has woken.
    /// </summary>
    private static BuildingAreaManager mInstance = null;

    public static BuildingAreaManager instance
    {
        get
        {
            return mInstance;
        }
    }
    
    // Use this for initialization
    #region MonoBehaviour
    void Awake()
    {
        mInstance = this;
        mBuildingAreaMap = new TileState[44, 44];
    }

    #endregion

    #region Public
    /// <summary>
    /// Positions that fail the map border check report false before the array is indexed; otherwise
    /// the result reflects the grid from the most recent UpdateGraph.
    /// </summary>
    public bool IsOccupancy(MapPos pos)
    {
        if (!MapManager.instance.CheckMapBorder(pos))
        {
            return false;
        }
        if (mBuildingAreaMap[pos.x, pos.y] == TileState.OCCUPANCY)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds the mesh and tints it white with alpha 1 × 0.8 = 0.8. Rewind before Play restarts
    /// the animation from its start even if it is already playing.
    /// </summary>
    public void UpdateGraphBuild()
    {
        UpdateGraph();

        Color color = Color.white;
        color.a *= 0.8f;
        buildingArea.GetComponent<Renderer>().material.color = color;

        buildingArea.GetComponent<Animation>().Rewind();
        buildingArea.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// The animation is stopped before the red tint is applied, so the battle overlay stays static.
    /// </summary>
    public void UpdateGraphBattle()
    {
        UpdateGraph();

        buildingArea.GetComponent<Animation>().Stop();
        Color color = Color.red;
        color.a *= 0.8f;
        buildingArea.GetComponent<Renderer>().material.color = color;
    }
    
    /// <summary>
    /// Recolours and restarts the animation without rebuilding, so it shows whatever mesh was built
    /// last.
    /// </summary>
    public void AnimGraphBattle()
    {
        Color color = Color.red;
        color.a *= 0.8f;
        buildingArea.GetComponent<Renderer>().material.color = color;

        buildingArea.GetComponent<Animation>().Rewind();
        buildingArea.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Besides resetting every tile, Clear destroys the mesh currently held by the filter.
    /// UpdateGraph creates a new Mesh on each rebuild, so this keeps earlier meshes from piling up.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i != 44; ++i)
        {
            for (int j = 0; j != 44; ++j)
            {
                mBuildingAreaMap[i, j] = TileState.UNOCCUPIED;
            }
        }

        MeshFilter meshFilter = buildingArea.GetComponent<MeshFilter>();
        
        if (meshFilter.sharedMesh != null)
        {
            Destroy(meshFilter.sharedMesh);
        }
    }
    #endregion


    //Private
    #region Private
    void UpdateGraph()
    {
        Clear();

        // Overlapping buildings mark the same tiles again, which has no further effect. Each
        // rectangle must lie inside 0..43, because the grid is written without a border check.
        List<WOEBuilding> buildingList = WOECamera.instance.activeSceneManager.GetBattleBuildingList();
        foreach (WOEBuilding building in buildingList)
        {
            MapRect rect = building.BuildingAreaRect;
            for (int i = 0; i != rect.width; ++i)
            {
                for (int j = 0; j != rect.height; ++j)
                {
                    int curX = rect.leftTop.x + i;
                    int curY = rect.leftTop.y + j;
                    mBuildingAreaMap[curX, curY] = TileState.OCCUPANCY;
                }
            }
        }

        // Each occupied tile becomes a 1×1 quad at height 0, centred on the tile's world position.
        // Its corners are added as top-left, top-right, bottom-right, bottom-left in x/z.
        List<Vector3> vertexList = new List<Vector3>();
        List<Vector2> uvList = new List<Vector2>();
        for (int i = 0; i != 44; ++i)
        {
            for (int j = 0; j != 44; ++j)
            {
                if (mBuildingAreaMap[i, j] == TileState.OCCUPANCY)
                {
                    MapPos curPos = new MapPos(i, j);
                    Vector3 worldPos =  WOEUtility.MapPosToWorldPos(curPos, ObjectType.OT_Building);
                    float halfWidth = 0.5f;
                    vertexList.Add(new Vector3(worldPos.x - halfWidth, 0, worldPos.z + halfWidth));
                    vertexList.Add(new Vector3(worldPos.x + halfWidth, 0, worldPos.z + halfWidth));
                    vertexList.Add(new Vector3(worldPos.x + halfWidth, 0, worldPos.z - halfWidth));
                    vertexList.Add(new Vector3(worldPos.x - halfWidth, 0, worldPos.z - halfWidth));

                    // Tiles on the array edge count as having no neighbour there. For example, a
                    // tile whose left and lower neighbours are occupied gets U 0.05..1 and V
                    // 0.05..1.
                    float xMin = 0.0f;
                    float xMax = 1.0f;
                    float yMin = 0.0f;
                    float yMax = 1.0f;
                    if (i - 1 < 0)
                    {
                    }
                    else if (mBuildingAreaMap[i - 1, j] == TileState.OCCUPANCY)
                    {
                        xMin += BuildingAreaManager.SpaceFromBorder;
                    }
                    if (i + 1 >= 44)
                    {
                    }
                    else if (mBuildingAreaMap[i + 1, j] == TileState.OCCUPANCY)
                    {
                        xMax -= BuildingAreaManager.SpaceFromBorder;
                    }
                    if (j - 1 < 0)
                    {
                    }
                    else if (mBuildingAreaMap[i, j - 1] == TileState.OCCUPANCY)
                    {
                        yMin += BuildingAreaManager.SpaceFromBorder;
                    }
                    if (j + 1 >= 44)
                    {
                    }
                    else if (mBuildingAreaMap[i, j + 1] == TileState.OCCUPANCY)
                    {
                        yMax -= BuildingAreaManager.SpaceFromBorder;
                    }
                    // One UV per vertex, added in the same order as the four corners above, so the
                    // vertex and UV lists stay the same length.
                    uvList.Add(new Vector2(xMin, yMin));
                    uvList.Add(new Vector2(xMax, yMin));
                    uvList.Add(new Vector2(xMax, yMax));
                    uvList.Add(new Vector2(xMin, yMax));
                }
            }
        }

        //put some code to create the appropriate triangle indices
        int vtxsize = vertexList.Count;
        // Each 4-vertex quad needs 6 indices, so (n >> 1) * 3 equals 1.5n. For 3 tiles: 12
        // vertices give 18 indices.
        int indexsize = (vtxsize >> 1) * 3;
        int[] triangleIndices = new int[indexsize];

        int index = 0;
        for (int i = 0; i < vtxsize; i += 4)
        {
            // Two triangles share the diagonal from corner i to corner i+2, together covering the
            // quad.
            triangleIndices[index++] = i;
            triangleIndices[index++] = i + 1;
            triangleIndices[index++] = i + 2;

            triangleIndices[index++] = i;
            triangleIndices[index++] = i + 2;
            triangleIndices[index++] = i + 3;
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vertexList.ToArray();
        mesh.uv = uvList.ToArray();
        mesh.triangles = triangleIndices;

        // The new mesh replaces the old one on the shared filter; the next Clear destroys it.
        MeshFilter meshFilter = buildingArea.GetComponent<MeshFilter>();
        meshFilter.sharedMesh = mesh;
    }
    #endregion
}
