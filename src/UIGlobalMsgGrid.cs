/*
 * Stacks the MsgGlobal children of this transform from the top down, optionally after sorting them
 * newest first. Each child is measured and placed at the running offset, and the offset then moves
 * down by that child's height.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIGlobalMsgGrid : MonoBehaviour
{
    public bool sorted = false;

    void Start()
    {

    }

    void Update()
    {
    }

    public void reposition()
    {
        List<MsgGlobal> msgs = null;
        Vector3 pos = Vector3.zero;

        msgs = getMessages();
        foreach (MsgGlobal msg in msgs)
        {
            msg.calculateHeight();
            msg.transform.localPosition = pos;
            // For example, heights of 40 and 60 place the entries at y 0 and -40, and a third
            // entry at -100.
            pos.y -= msg.msgHeight;
        }
    }

    private List<MsgGlobal> getMessages()
    {
        MsgGlobal msg = null;
        List<MsgGlobal> allMsgs = new List<MsgGlobal>();
        foreach (Transform t in transform)
        {
            msg = t.GetComponent<MsgGlobal>();
            if (null == msg)
            {
                continue;
            }
            allMsgs.Add(msg);
        }
        if (sorted)
        {
            allMsgs.Sort(sortByTime);
        }
        return allMsgs;
    }

    private int sortByTime(MsgGlobal one, MsgGlobal two)
    {
        // A higher initTime sorts first, giving descending order. Equal times compare as 0, and
        // List.Sort is not stable, so their relative order may change.
        if (one.initTime > two.initTime)
        {
            return -1;
        }
        else if (one.initTime < two.initTime)
        {
            return 1;
        }
        return 0;
    }
}
