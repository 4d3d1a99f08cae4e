using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out in one row of cells centred on its own origin.
/// </summary>
public class UICenterGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>Set to lay the children out in the next Update.</summary>
    public bool repositionNow;

    void Start()
    {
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

    public void Reposition()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t.gameObject.activeSelf)
                list.Add(t);
        }

        float start = -(list.Count - 1) * cellWidth * 0.5f;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            t.localPosition = new Vector3(start + i * cellWidth, 0f, t.localPosition.z);
        }
    }
}
