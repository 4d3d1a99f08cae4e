/*
 * Moves this object along an A* path at a fixed speed, walking the list from its last point back
 * to index 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mover : MonoBehaviour {

    private const float speed = 10f;
    private List<Vector3> pathList;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 dir;
    private int count;
    private bool finished;

    void Start()
    {
    }

    void Update()
    {
        if (finished)
        {
            return;
        }
        // Direction comes from the segment's endpoints, not the current position, so it stays
        // fixed for each segment.
        dir = (endPos - startPos).normalized;
        transform.position += dir * speed * Time.deltaTime;

        // Within 0.2 units the object snaps to the point and heads for the next lower index; count
        // reaching -1 means index 0 was the last target.
        if (Vector3.Distance(transform.position, endPos) < 0.2f)
        {
            transform.position = endPos;
            startPos = endPos;
            count--;
            if (count == -1)
            {
                finished = true;
                return;
            }
            endPos = pathList[count];
        }
    }

    public void Move()
    {
        pathList = AStarPath.instance.GetPath(0);
        if (pathList == null)
        {
            return;
        }
        finished = false;
        count = pathList.Count;
        count--;
        // For a 3-point path it starts at index 2 and heads to 1; a 1-point path stops here with
        // count -1.
        startPos = pathList[count];
        transform.position = startPos;
        count--;
        if (count < 0)
        {
            finished = true;
            return;
        }
        endPos = pathList[count];


        //得到路径点顺序是从后到前。
        //取数据时，从count中取数据。
        //取数据的方式大概是 倒着取数据。从count-1到0.
    }
}
