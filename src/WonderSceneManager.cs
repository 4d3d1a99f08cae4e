/*
 * Runs the wonder scene: entering and leaving the mode, and creating saved buildings a batch per
 * frame rather than all at once. It also lets the user select a building and drag it on the map
 * grid, with confirm and cancel, and gathers or applies wonder building data. Press, drag and
 * release share mSelected and mOrginalSelectPos, which must follow the order press, drag, release.
 * Map occupancy is handed back and forth through MapManager.UpdateGraph: false with the old rect
 * when a move starts, true with the old rect on cancel, or true with the new rect on commit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using IxleRia;

public class WonderSceneManager : LowLimitSceneManager
{
    override public void Enter()
    {
        base.Enter();

        WoeLuaProxy.Instance.EnterCustomMode();
    }

    /// <summary>
    /// Runs the base exit first, then drops any selection and hides the reload UI only if that UI
    /// instance exists.
    /// </summary>
    override public void Exit()
    {
        base.Exit();

        UnSelect();
        if (null != CocUI.WonderUI.sInstance)
        {
            CocUI.WonderUI.sInstance.HideReload();
        }
    }
    
    /// <summary>
    /// Left empty, so initial data is not built here. Saved buildings are created through
    /// SetSavedMapData and Update instead.
    /// </summary>
    override public void OnCreate(List<ObjectData> initData)
    {
    }

    List<ObjectData> mSavedBlds = null;
    public void SetSavedMapData(List<ObjectData> svBlds)
    {
        mSavedBlds = svBlds;
        // Integer division: 100 buildings with MaxCreateFrames 20 gives 5 per frame. With 10
        // buildings the result is 0, and Update still creates one per frame because its loop body
        // runs at least once.
        mPerFrameNum = svBlds.Count / MaxCreateFrames;
        if (mPerFrameNum < 0)
        {
            mPerFrameNum = 1;
        }
    }

    public Action dlgOnSelectedChanged = null;

    private int mPerFrameNum = 0;
    public int MaxCreateFrames = 20;
    private string mCurUid = string.Empty;

    void Update()
    {
        // Does nothing until SetSavedMapData supplies a list. The list is consumed from the front
        // until it is empty.
        if (null == mSavedBlds || mSavedBlds.Count <= 0) return;

        int frames = mPerFrameNum;
        do
        {
            ObjectData od = mSavedBlds[0];
            mSavedBlds.Remove(od);
            WOEObject newObject = OnCreate(od);
            // Each new object gets an immediate Enter message, with its own uID as both sender and
            // receiver, so its state machine starts right after creation.
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, newObject.uID, newObject.uID);
            --frames;
        } while (mSavedBlds.Count > 0 && frames > 0);
    }

    override public void OnPress(GameObject obj, Vector3 hitPos)
    {
        OnPress_Single(obj);
    }

    /// <summary>
    /// With nothing selected, a press on anything except the ground selects it. With a selection,
    /// pressing the ground or another object cancels any pending move and restores the old rect
    /// before changing the selection.
    /// </summary>
    protected void OnPress_Single(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }
        if (null == mSelected)
        {
            if (obj.layer != LayerMask.NameToLayer("Ground"))
            {
                Select(obj);
            }
        }
        else
        {
            WOEBuilding building = mSelected.GetComponent<WOEBuilding>();
            if(obj.layer == LayerMask.NameToLayer("Ground"))
            {
                if(building.operateState == WOEBuilding.OperateState.Moved)
                {
                    mSelected.SendMessage("CancelMove");
                    MapManager.instance.UpdateGraph(building, building.OldBuildingRect, true);
                }
                UnSelect();
            }
            else if (mSelected == obj)
            {
                // Pressing the selected building again deselects it only if it has not been moved.
                // A moved building stays selected until the move is completed or cancelled.
                if (building.operateState != WOEBuilding.OperateState.Moved)
                {
                    UnSelect();
                }
            }
            else
            {
                if (building.operateState == WOEBuilding.OperateState.Moved)
                {
                    mSelected.SendMessage("CancelMove");
                    MapManager.instance.UpdateGraph(building, building.OldBuildingRect, true);
                }
                UnSelect();
                Select(obj);
            }
        }
    }

    override public bool OnDrag(GameObject obj, Vector3 hitPos)
    {
        bool isExecute = false;
        isExecute = OnDrag_Single(obj, hitPos);
        return isExecute;
    }

    override public void OnRelease()
    {
        OnRelease_Single();
    }

    protected bool OnDrag_Single(GameObject obj, Vector3 hitPos)
    {
        // Only dragging the currently selected, movable building does anything. The false return
        // tells the caller the drag was not handled.
        if (null == mSelected || mSelected != obj)
        {
            return false;
        }

        WOEBuilding building = mSelected.GetComponent<WOEBuilding>();
        if (!building.canMove)
        {
            return false;
        }

        // Only the first drag step of a move calls UpdateGraph with the old rect and false. Later
        // steps find the state already Moved and skip it.
        if (building.operateState != WOEBuilding.OperateState.Moved)
        {
            MapManager.instance.UpdateGraph(building, building.OldBuildingRect, false);
        }

        MapPos curMapPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        // Moves are incremental: if the last position was (5,5) and the pointer is now at (7,5),
        // Move gets (2,0), and (7,5) becomes the base for the next step.
        MapPos offset = curMapPos - mOrginalSelectPos;
        mSelected.SendMessage("Move", offset);
        mOrginalSelectPos = curMapPos;

        return true;
    }

    protected void OnRelease_Single()
    {
        if (null == mSelected)
        {
            return;
        }
        
        WOEBuilding building = mSelected.GetComponent<WOEBuilding>();
        // VIP ships are never committed on release.
        if (null != building && building is WOEVipShip)
        {
            return;
        }

        // Commits only when the new rect is free. Otherwise the building stays in the moved state,
        // so a later press can cancel it.
        if (null != building && !MapManager.instance.IsOccupancy(building.BuildingRect))
        {
            MapManager.instance.UpdateGraph(building, building.BuildingRect, true);
            mSelected.SendMessage("CompleteMove");
        }
    }

    override public void UpdateBuildingOperate()
    {
    }

    override public void AttachHomeStateMachine(WOEObject tgt)
    {
        AttachStateMachine(tgt);
    }

    override public void AddBuildToDict(WOEBuilding bld)
    {
        mDictOther.Add(bld.BuildingData.uniqueID, bld);
    }

    public void SetupWonders()
    {
        // Creates one wonder per entry of the player's wonder map, and nothing if the data or its
        // map is null.
        SnsWonder.GetWonderDataEvent.ServerWonderData data = PlayerManager.instance.WonderData;
        if (null != data && null != data.map)
        {
            for(int i = 0; i < data.map.Count; ++i)
            {
                WonderFactory.Instance.CreateWonder(data.map[i]);
            }
        }
    }

    /// <summary>
    /// Returns null when viewing another player's wonder. Otherwise it returns one JSON hashtable
    /// for each WonderBuilding marked Dirty, or an empty list if none are.
    /// </summary>
    public ArrayList GetWonderMapData()
    {
        if (!InHomeWonder)
        {
            return null;
        }

        List<WonderData> blds = new List<WonderData>();
        ArrayList res = new ArrayList();
        foreach (var dic in mDictOther)
        {
            WonderBuilding wb = dic.Value as WonderBuilding;
            if (null == wb || !wb.Dirty)
            {
                continue;
            }

            Hashtable ocpJs = SgJson.JsonDataReflector.Instance.getJsonDataFromObject(wb.Data);
            res.Add(ocpJs);
        }
        return res;
    }

    public string WonderUid   { get { return mCurUid; } }
    /// <summary>
    /// True only when the current wonder uid equals the player's GUID. mCurUid stays empty until
    /// SetWonderUid is called.
    /// </summary>
    public bool InHomeWonder
    {
        get
        {
            if (mCurUid == PlayerManager.instance.Player.GUID)
            {
                return true;
            }
            return false;
        }
    }
    public void SetWonderUid(string uid)
    {
        mCurUid = uid;
    }

    /// <summary>
    /// Copies the incoming values into every WonderBuilding whose uniqueID matches, not only the
    /// first, then calls Notify on each one that changed.
    /// </summary>
    public void SetChangedWonderData(WonderData dt)
    {
        foreach (var dic in mDictOther)
        {
            WonderBuilding wb = dic.Value as WonderBuilding;
            if (null == wb)
            {
                continue;
            }

            if (wb.Data.uniqueID == dt.uniqueID)
            {
                SgJson.JsonDataReflector.Instance.CopySamePropertyValue(dt, wb.Data);
                wb.Data.Notify();
            }
        }
    }
}
