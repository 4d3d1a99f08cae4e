// Stand-in for NGUI (2.x): UIGrid, which lays its children out in cells, row by row or column by column.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;

    /// <summary>Cells in a row (or a column, when vertical) before the next one starts; 0 for one line.</summary>
    public int maxPerLine;

    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>Set to lay the children out in the next Update.</summary>
    public bool repositionNow;

    /// <summary>Whether the children go in the order of their names rather than as they stand.</summary>
    public bool sorted;

    /// <summary>Whether inactive children are left out of the layout.</summary>
    public bool hideInactive = true;

    bool mStarted;

    public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places each child in its cell: left to right and downwards, keeping each child's depth (z). Before Start it only asks for it.</summary>
    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
        }
        if (sorted)
        {
            List<Transform> order = new List<Transform>(list);
            list.Sort((a, b) => { int c = SortByName(a, b); return c != 0 ? c : order.IndexOf(a).CompareTo(order.IndexOf(b)); });
        }

        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
