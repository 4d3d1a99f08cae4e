using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out evenly on a circle round its origin, the first at the top, clockwise.
/// </summary>
public class UICircleGrid : MonoBehaviour
{
    public float radius = 200f;

    void Start()
    {
        Reposition();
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

        for (int i = 0; i < list.Count; ++i)
        {
            float angle = Mathf.PI * 2f * i / list.Count;
            Transform t = list[i];
            t.localPosition = new Vector3((float)Math.Sin(angle) * radius, (float)Math.Cos(angle) * radius, t.localPosition.z);
        }
    }
}
