/*
 * Drives the custom-map editor scene on top of LowLimitSceneManager. It spawns a saved layout
 * gradually across frames in Update, places buildings from the selected UI build card when empty
 * ground is tapped, and moves existing buildings by press, drag and release. OnPress, OnDrag and
 * OnRelease each branch on isSelectVol: the single path works on mSelected and the batch path
 * works on mSelectVolList. Pressing with a wall card on empty ground sets mContinueWall, so later
 * drags lay walls through OnContinuePress, and the LockedDirCnf singleton pins those walls to one
 * row or column after the first two. Map occupancy is released through MapManager.UpdateGraph when
 * a move starts and registered again when the move completes or is cancelled.
 */
using UnityEngine;
using System.Collections.Generic;
using CocUI;

public class CustomMapSceneManager : LowLimitSceneManager
{
    /// <summary>
    /// Throttle for OnContinuePress. A call is skipped if fewer than this many seconds of Time.time
    /// have passed since the last unskipped call, so a drag lays at most one wall per 0.1 s.
    /// </summary>
    const float MIN_INERVAL = 0.1f;//连续放置的最小时间间隔，避免拉触发构建太多次
    /// <summary>
    /// Saved buildings still waiting for Update to spawn them. The list given to SetSavedMapData is
    /// kept by reference and emptied from the front as buildings are created.
    /// </summary>
    private List<ObjectData> mSavedBlds = null;

    /// <summary>
    /// Invoked with no arguments after OnPress, after a committed batch release and after a batch
    /// selection is built, so listeners can re-read SelectedBuildings.
    /// </summary>
    public System.Action dlgOnSelectedChanged = null;

    //-----------------由于构建速度慢，存档上限太高，所以要实现自定义地图的分帧生成功能-------------
    int mPerFrameNum = 0;
    /// <summary>
    /// Target number of frames for spawning a saved map. SetSavedMapData divides the building count
    /// by it to get mPerFrameNum, so it must be non-zero.
    /// </summary>
    public int MaxCreateFrames = 20;
    //-----------------由于构建速度慢，存档上限太高，所以要实现自定义地图的分帧生成功能-------------

    //-----------------批量选中的建筑-------------------
    List<WOEBuilding> mSelectVolList = null;
    /// <summary>
    /// Building the current batch selection was started from. RotateSelectedWalls pivots the other
    /// selected buildings around its top-left cell.
    /// </summary>
    WOEBuilding mLastVolSelected = null;
    //-----------------批量选中的建筑-------------------

    //放置中的墙要延长，处于一种特殊状态
    float mLastCreateTime = 0;
    /// <summary>
    /// While true, OnDrag sends every drag to OnContinuePress instead of moving buildings.
    /// OnContinuePress sets it and OnRelease clears it.
    /// </summary>
    bool mContinueWall = false;

    //放置墙时有没有水平和垂直的限制
    class LockedDirCnf
    {
        /// <summary>
        /// Private, so the only instance is the lazily created one behind Instance. One lock is
        /// therefore shared by the whole wall-laying gesture.
        /// </summary>
        private LockedDirCnf()
        {
            fstDir = new MapPos();
            lkDir = new MapPos();
        }
        static LockedDirCnf sInstance = null;
        public static LockedDirCnf Instance 
        {
            get
            {
                if(null == sInstance)
                {
                    sInstance = new LockedDirCnf();
                }
                return sInstance;
            }
        }

        public int state = -1;//-1未开始，1已开始,2锁定第二个点
        /// <summary>
        /// Map cell of the first wall laid in the current gesture. Once the lock is done,
        /// GetHitMapPos copies this cell's coordinate on the fixed axis.
        /// </summary>
        public MapPos fstDir = new MapPos();
        /// <summary>
        /// Unit step of the locked direction. After the second SetDir, one of x and y is ±1 and the
        /// other is 0.
        /// </summary>
        public MapPos lkDir = new MapPos();

        public bool IsDone
        {
            get
            {
                if(state == 2)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Called once per placed wall until the lock is done. The first call records the anchor;
        /// the second compares against it and picks the axis with the larger move, with ties going
        /// to y. Example: anchor (5,5) and second wall (8,6) give shift (3,1), so lkDir becomes
        /// (1,0) and later walls stay on y = 5. Calls in state 2 change nothing.
        /// </summary>
        public void SetDir(MapPos tPos)
        {
            if(state == -1)         //指向第二个点，创建锁
            {
                state = 1;
                fstDir = tPos;
            }
            else if(state == 1)     //锁定方向
            {
                state = 2;
                MapPos shift = tPos - fstDir;
                if(Mathf.Abs(shift.x) > Mathf.Abs(shift.y))
                {
                    lkDir.y = 0;
                    if (shift.x > 0)
                    {
                        lkDir.x = 1;
                    }
                    else
                    {
                        lkDir.x = -1;
                    }
                }
                else
                {
                    lkDir.x = 0;
                    if(shift.y > 0)
                    {
                        lkDir.y = 1;
                    }
                    else
                    {
                        lkDir.y = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Resets only state. fstDir and lkDir keep their old values, but they are ignored because
        /// IsDone is false until a new gesture sets them again.
        /// </summary>
        public void Clear()
        {
            state = -1;
        }
    }

    public CustomMapSceneManager() : base()
    {
        
    }

    public override void Enter()
    {
        base.Enter();
        // The base scene enters first, then the Lua side is switched into custom-map mode.
        IxleRia.WoeLuaProxy.Instance.EnterCustomMode();
    }

    public override void Exit()
    {
        base.Exit();
        // Drops any single selection still held when the scene is left.
        UnSelect();
    }

    public override void OnCreate(List<ObjectData> initData)
    {
        base.OnCreate(initData);
        // After base creation, the resource storages are filled with the opponent data's gold,
        // food and iron amounts.
        AssignResourceToStorages(Resource.RESOURCE_Gold, mOpponentData.GetGold(), true);
        AssignResourceToStorages(Resource.RESOURCE_Food, mOpponentData.GetFood(), true);
        AssignResourceToStorages(Resource.RESOURCE_Iron, mOpponentData.GetIron(), true);
    }

    public void SetSavedMapData(List<ObjectData> svBlds)
    {
        mSavedBlds = svBlds;
        // Integer division: 45 buildings with MaxCreateFrames 20 give 2 per frame, which takes 23
        // frames. Fewer than 20 buildings give 0, but Update's do-while still creates one building
        // per frame.
        mPerFrameNum = svBlds.Count / MaxCreateFrames;
        if(mPerFrameNum < 0)
        {
            mPerFrameNum = 1;
        }
    }

    void Update()
    {
        // Does nothing once the saved list is empty, so normal editing is unaffected after the map
        // has loaded.
        if(null == mSavedBlds || mSavedBlds.Count <= 0)
        {
            return;
        }

        int leftThisFrame = mPerFrameNum;

        // The do-while creates at least one building per frame even when mPerFrameNum is 0, and it
        // stops early when the list runs out.
        do 
        {
            ObjectData svBld = mSavedBlds[0];
            mSavedBlds.Remove(svBld);

            WOEObject obj = OnCreate(svBld);
            // Each spawned object receives MSG_RESERVED_Enter with its own uID as both sender and
            // receiver, the same step taken when placing from a card.
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID, 0.0f);

            leftThisFrame--;
        } while (mSavedBlds.Count > 0 && leftThisFrame > 0);
        
    }

    public bool isSelectVol
    {
        get
        {
            // True while a batch selection exists. Input handlers use it to pick the _Vol path
            // over the _Single path.
            return null != mSelectVolList && mSelectVolList.Count > 0;
        }
    }

    bool IsSelectedWallCard()
    {
        UIBuildCard selCard = UIBuildCardManager.sInstance.SelectedCard;
        // True only when a card is selected, it still holds at least one ObjectData, and it is a
        // wall card.
        if (null == selCard || selCard.CardData.data.Count < 1 || selCard.CardData.type != WOEObjectID.BID_Wall)
        {
            return false;
        }
        return true;
    }

    bool IsTheSpaceCanPutWall(Vector3 hitPos)
    {
        UIBuildCard selCard = UIBuildCardManager.sInstance.SelectedCard;
        if (null == selCard || selCard.CardData.data.Count < 1 || selCard.CardData.type != WOEObjectID.BID_Wall)
        {
            return false;
        }
        ObjectData dt = selCard.CardData.data[0];
        // Uses the same lock snapping as CreateSelectedCard, so the tested 1x1 cell is the cell a
        // wall would actually be placed in.
        MapPos posSr = GetHitMapPos(hitPos, LockedDirCnf.Instance);
        MapRect rct = new MapRect(posSr, 1, 1);
        if (MapManager.instance.IsOccupancy(rct))
        {
            return false;
        }

        return true;
    }

    public override void OnContinuePress(GameObject obj, Vector3 hitPos)
    {
        // mLastCreateTime is reset at the end of every call that gets past this check, whether or
        // not a wall is placed.
        if (Time.time < mLastCreateTime + CustomMapSceneManager.MIN_INERVAL)
        {
            return;
        }

        // A wall card with nothing selected switches OnDrag into continuous wall laying for the
        // rest of the gesture.
        if (null == mSelected && IsSelectedWallCard())
        {
            mContinueWall = true;
        }
        bool canPlace = false;
        if (null == mSelected && null != obj && obj.layer == LayerMask.NameToLayer("Ground"))//在空地上
        {
            canPlace = true;
        }

        // This also fails when the selected card is not a wall, so continuous placement only lays
        // walls.
        if (!IsTheSpaceCanPutWall(hitPos))//放置的墙在致命区直接扔
        {
            canPlace = false;
        }

        if (canPlace)
        {
            LockedDirCnf lkCnf = LockedDirCnf.Instance;
            // The first two walls of a gesture are placed without snapping. Their SetDir calls
            // record the anchor and then fix the direction; from the third wall on, positions snap
            // to the locked row or column.
            if (lkCnf.IsDone)
            {
                CreateSelectedCard(hitPos, lkCnf);
            }
            else
            {
                MapPos mPos = CreateSelectedCard(hitPos, null);
                lkCnf.SetDir(mPos);
            }
        }

        mLastCreateTime = Time.time;
    }

    public override void OnPress(GameObject obj, Vector3 hitPos)
    {
        //onPress消息在创建新建筑后【鼠标未抬起）会再次返回
        if (mCreateBuildingFromUI)
            return;

        if (!isSelectVol)
        {
            OnPress_Single(obj, hitPos);
        }
        else
        {
            OnPress_Vol(obj);
        }
        // Listeners are notified after every handled press, whether or not the selection actually
        // changed.
        if(null != dlgOnSelectedChanged)
        {
            dlgOnSelectedChanged();
        }
    }

    /// <summary>
    /// With nothing selected, a tap on a building selects it and a tap on ground creates from the
    /// selected card. With a building selected, one that is mid-move is never just dropped: its
    /// move is cancelled back to the old rect if that rect is free, and otherwise nothing changes.
    /// A building that is not moving is unselected, and tapping a different building switches the
    /// selection to it.
    /// </summary>
    protected void OnPress_Single(GameObject obj, Vector3 hitPos)
    {
        if (null == obj)
        {
            return;
        }
        bool createCard = false;
        if (null == mSelected)
        {
            if (obj.layer != LayerMask.NameToLayer("Ground"))
            {
                Select(obj);
            }
            else
            {
                //当前选择卡片时，就创建卡片
                createCard = true;
            }
        }
        else
        {
            WOEBuilding bld = mSelected.GetComponent<WOEBuilding>();
            if (obj.layer == LayerMask.NameToLayer("Ground"))//选择了空地
            {
                if (bld.operateState == WOEBuilding.OperateState.Moved)
                {
                    if (!MapManager.instance.IsOccupancy(bld.OldBuildingRect))
                    {
                        mSelected.SendMessage("CancelMove");
                        // Re-registers the old rect, which OnDrag_Single released from the map
                        // graph when the move began.
                        MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, true);
                    }
                }
                else
                {
                    UnSelect();
                }
            }
            else
            {
                if (mSelected == obj)//原选择的建筑
                {
                    //当前操作的对象是选择状态时 且当正在移动时 防止第二根手指按下强制取消原来按下的状态
                    if (bld.operateState != WOEBuilding.OperateState.Moved)
                    {
                        //非移动选择建筑的情况下 取消选择
                        UnSelect();
                    }
                }
                else
                {
                    if (bld.operateState == WOEBuilding.OperateState.Moved)
                    {
                        if (!MapManager.instance.IsOccupancy(bld.OldBuildingRect))
                        {
                            mSelected.SendMessage("CancelMove");
                            MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, true);
                        }
                    }
                    else
                    {
                        UnSelect();
                        Select(obj);
                    }
                }
            }
        }

        if (createCard)
        {
            // No lock is passed, so a single tap is never snapped. Nothing is created if no card
            // is selected or the card is empty.
            CreateSelectedCard(hitPos, null);
        }
    }

    /// <summary>
    /// Tapping ground cancels the whole batch move, puts each member back in its old rect, and
    /// leaves nothing selected. Tapping another building cancels the batch and selects that
    /// building. Tapping mSelected or a non-building object keeps the batch.
    /// </summary>
    protected void OnPress_Vol(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }
        if (obj.layer == LayerMask.NameToLayer("Ground"))
        {
            foreach (WOEBuilding bld in mSelectVolList)
            {
                bld.SendMessage("CancelMove");
                MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, true);
            }
            mSelected = null;
            EndVolSelect();
            UpdateBuildingOperate();
        }
        else
        {
            //当批量选择状态下按下其它建筑时，则退出批量选中
            WOEBuilding bld = obj.GetComponent<WOEBuilding>();
            if (mSelected != obj && null != bld)
            {
                foreach (WOEBuilding bd in mSelectVolList)
                {
                    bd.SendMessage("CancelMove");
                    MapManager.instance.UpdateGraph(bd, bd.OldBuildingRect, true);
                }
                EndVolSelect();
                Select(obj);
            }
        }
    }

    public override void OnRelease()
    {
        //onPress消息在创建新建筑后【鼠标未抬起）会再次返回
        if (mCreateBuildingFromUI)
            return;

        mContinueWall = false;
        // Ends the wall-laying gesture, so the next gesture starts with a new anchor and
        // direction.
        LockedDirCnf.Instance.Clear();

        if (!isSelectVol)
        {
            OnRelease_Single();
        }
        else
        {
            OnRelease_Vol();
        }
    }

    /// <summary>
    /// Completes a move only if the building's current rect is free. Otherwise the building stays
    /// in its moved state, and a later press can cancel it back.
    /// </summary>
    protected void OnRelease_Single()
    {
        if(null == mSelected)
        {
            return;
        }
        WOEBuilding bld = mSelected.GetComponent<WOEBuilding>();
        //主船不能移动
        if (null != bld && bld is WOEVipShip)
        {
            return;
        }

        if (null != bld && !MapManager.instance.IsOccupancy(bld.BuildingRect))
        {
            // Occupancy is registered at the new rect before the building is told the move is
            // complete.
            MapManager.instance.UpdateGraph(bld, bld.BuildingRect, true);
            mSelected.SendMessage("CompleteMove");
        }
    }

    /// <summary>
    /// mSelected is cleared by StartVolSelect and set by OnDrag_Vol, so releasing without dragging
    /// a batch member does nothing. If any member's rect is occupied, the whole batch stays moved.
    /// Otherwise every member is committed, the batch ends, and the dragged building becomes the
    /// single selection.
    /// </summary>
    protected void OnRelease_Vol()
    {
        if(null == mSelected)
        {
            return;
        }

        foreach (WOEBuilding bld in mSelectVolList)
        {
            if (MapManager.instance.IsOccupancy(bld.BuildingRect))
            {
                return;
            }
        }

        foreach (WOEBuilding bld in mSelectVolList)
        {
            MapManager.instance.UpdateGraph(bld, bld.BuildingRect, true);
            bld.SendMessage("CompleteMove");
            bld.SendMessage("UnSelect");
        }
        EndVolSelect();
        Select(mSelected);
        if(null != dlgOnSelectedChanged)
        {
            dlgOnSelectedChanged();
        }
    }

    public override bool OnDrag(GameObject obj, Vector3 hitPos)
    {
        // Returns true when the drag was used for wall laying or for moving a building.
        bool success = false;

        if (mContinueWall)
        {
            OnContinuePress(obj, hitPos);
            return true;
        }
        if (!isSelectVol)
        {
            success = OnDrag_Single(obj, hitPos);
        }
        else
        {
            success = OnDrag_Vol(obj, hitPos);
        }

        return success;
    }

    protected bool OnDrag_Single(GameObject obj, Vector3 hitPos)
    {
        if (null == mSelected || mSelected != obj)
        {
            return false;
        }
        WOEBuilding bld = mSelected.GetComponent<WOEBuilding>();
        if (!bld.canMove)
        {
            return false;
        }

        // On the first drag step the old rect is released from the map graph so its cells no
        // longer count as occupied. Later steps skip this because the state is already Moved.
        if (bld.operateState != WOEBuilding.OperateState.Moved)
        {
            MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, false);
        }

        MapPos toPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        // Moves are relative. From origin (10,10), a touch at (12,9) sends (2,-1), and (12,9) then
        // becomes the origin for the next step.
        MapPos moveFactor = toPos - mOrginalSelectPos;
        mSelected.SendMessage("Move", moveFactor);
        mOrginalSelectPos = toPos;

        return true;
    }

    /// <summary>
    /// Only a drag started on a batch member moves the batch. Every member gets the same offset, so
    /// the group keeps its shape.
    /// </summary>
    protected bool OnDrag_Vol(GameObject obj, Vector3 hitPos)
    {
        if (null == obj || obj.layer == LayerMask.NameToLayer("Ground"))
        {
            return false;
        }
        if (mSelected != obj)
        {
            mSelected = obj;
        }
        WOEBuilding bld = obj.GetComponent<WOEBuilding>();
        if (null == bld || !mSelectVolList.Contains(bld))
        {
            return false;
        }

        // Computed from the rects before this step's Move and applied to every member, so all
        // members show the same put-down state.
        bool canPutDown = true;
        foreach (WOEBuilding bd in mSelectVolList)
        {
            if (MapManager.instance.IsOccupancy(bd.BuildingRect))
            {
                canPutDown = false;
            }
        }
        MapPos toPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        MapPos moveFactor = toPos - mOrginalSelectPos;
        foreach (WOEBuilding bd in mSelectVolList)
        {
            if (!bd.canMove)
            {
                return false;
            }
            // Each member is sent its own MapPos built from moveFactor.
            bd.SendMessage("Move", new MapPos(moveFactor));
            bd.canPutDown = canPutDown;
        }
        mOrginalSelectPos = toPos;
        return true;
    }

    /// <summary>
    /// Marks each member as batch-selected and releases its old rect, so the group can move over
    /// its own cells. It then clears the single selection and refreshes the UI.
    /// </summary>
    private void StartVolSelect()
    {
        foreach (WOEBuilding bld in mSelectVolList)
        {
            bld.volSelected = true;
            MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, false);
        }
        mSelected = null;
        UpdateBuildingOperate();
    }

    private void EndVolSelect()
    {
        // Clears the volSelected flags before emptying the list; the empty list makes isSelectVol
        // false.
        foreach (WOEBuilding bld in mSelectVolList)
        {
            bld.volSelected = false;
        }
        mSelectVolList.Clear();
    }

    /// <summary>
    /// Selects the straight run of same-type buildings through selectBuilding, using the longer of
    /// its row and column; on a tie the column wins. Example: with matching buildings at x 3 to 7
    /// on row 5 and one at (5,6), starting from (5,5) the row gives 4 extras against 1, so all five
    /// on the row are selected.
    /// </summary>
    public void SelectVolBuilding(WOEBuilding selectBuilding)
    {
        mLastVolSelected = selectBuilding;
        if (null == mSelectVolList)
        {
            mSelectVolList = new List<WOEBuilding>();
        }
        mSelectVolList.Clear();
        mSelectVolList.Add(selectBuilding);

        //查找
        List<WOEBuilding> xList = new List<WOEBuilding>();
        List<WOEBuilding> yList = new List<WOEBuilding>();
        SearchVolBuilding(selectBuilding, xList, yList);
        if (xList.Count > yList.Count)
        {
            mSelectVolList.AddRange(xList);
        }
        else
        {
            mSelectVolList.AddRange(yList);
        }

        StartVolSelect();
        if(null != dlgOnSelectedChanged)
        {
            dlgOnSelectedChanged();
        }
    }

    /// <summary>
    /// Works like SelectVolBuilding but keeps only buildings at selectBuilding's level. The run is
    /// chosen before filtering, so its length counts buildings of every level.
    /// </summary>
    public void SelectSameLevelVolBuilding(WOEBuilding selectBuilding)
    {
        mLastVolSelected = selectBuilding;
        if (null == mSelectVolList)
        {
            mSelectVolList = new List<WOEBuilding>();
        }
        mSelectVolList.Clear();
        mSelectVolList.Add(selectBuilding);

        //查找
        List<WOEBuilding> xList = new List<WOEBuilding>();
        List<WOEBuilding> yList = new List<WOEBuilding>();
        SearchVolBuilding(selectBuilding, xList, yList);
        List<WOEBuilding> resList = (xList.Count > yList.Count) ? xList : yList;
        for (int i = 0; i < resList.Count; i++)
        {
            if (resList[i].level == selectBuilding.level)
            {
                mSelectVolList.Add(resList[i]);
            }
        }

        StartVolSelect();
        if (null != dlgOnSelectedChanged)
        {
            dlgOnSelectedChanged();
        }
    }

    /// <summary>
    /// Turns the selected line a quarter turn about mLastVolSelected, so an offset along x becomes
    /// the same offset along y and the reverse. Example: with pivot (5,5), a wall at (7,5) has
    /// xShift 2 and moves by (-2,2) to (5,7); a wall at (5,3) has yShift -2 and moves by (-2,2) to
    /// (3,5).
    /// </summary>
    public void RotateSelectedWalls()
    {
        int xShift = 0, yShift = 0;
        MapPos moveShift = null;
        // Needs a batch built by one of the Select*VolBuilding methods, which also set the pivot.
        if (null == mSelectVolList || mSelectVolList.Count < 1)
        {
            return;
        }
        foreach (WOEBuilding bld in mSelectVolList)
        {
            if (bld == mLastVolSelected)
            {
                continue;
            }
            moveShift = new MapPos();
            xShift = bld.BuildingRect.leftTop.x - mLastVolSelected.BuildingRect.leftTop.x;
            yShift = bld.BuildingRect.leftTop.y - mLastVolSelected.BuildingRect.leftTop.y;
            // Only one axis is used per building and x is checked first, which fits a straight row
            // or column.
            if (xShift != 0)
            {
                moveShift.x = -xShift;
                moveShift.y = xShift;
            }
            else if (yShift != 0)
            {
                moveShift.x = yShift;
                moveShift.y = -yShift;
            }
            bld.volSelected = true;
            bld.SendMessage("Move", moveShift);
        }
        UpdateMovingWallsDirect(mSelectVolList);
    }

    /// <summary>
    /// Gives all walls one facing: DirRE when the first two share an x (a column), DirLE otherwise.
    /// Every wall's canPutDown is set from whether any rect in mSelectVolList is occupied. The
    /// foreach casts each element to Wall, so every item must be a Wall.
    /// </summary>
    private void UpdateMovingWallsDirect(List<WOEBuilding> walls)
    {
        WallDirect dir = WallDirect.DirLE;
        // A single wall has no line direction, so it is left unchanged.
        if (walls.Count <= 1)
        {
            return;
        }
        if (walls[0].BuildingRect.leftTop.x == walls[1].BuildingRect.leftTop.x)
        {
            dir = WallDirect.DirRE;
        }
        bool targetPutDown = true;
        foreach (WOEBuilding bld in mSelectVolList)
        {
            if (MapManager.instance.IsOccupancy(bld.BuildingRect))
            {
                targetPutDown = false;
            }
        }
        foreach (Wall wall in walls)
        {
            wall.canPutDown = targetPutDown;
            wall.UpdateDirect(dir);
            wall.CheckBuildingOccupancyArea();
        }
    }

    /// <summary>
    /// Walks cell by cell from the building's top-left in four directions. Each walk stops at the
    /// map border, an empty cell, or a building with another objectID. Left and right hits go to
    /// xList; down and up hits go to yList.
    /// </summary>
    void SearchVolBuilding(WOEBuilding building, List<WOEBuilding> xList, List<WOEBuilding> yList)
    {
        //向左找
        MapPos begin = building.BuildingRect.leftTop;
        MapPos next = new MapPos(begin);
        while (true)
        {
            next.x -= 1;
            if (!CheckVolBuilding(building.objectID, next, xList))
            {
                break;
            }
        }
        //向右找
        next = new MapPos(begin);
        while (true)
        {
            next.x += 1;
            if (!CheckVolBuilding(building.objectID, next, xList))
            {
                break;
            }
        }
        //向下找
        next = new MapPos(begin);
        while (true)
        {
            next.y -= 1;
            if (!CheckVolBuilding(building.objectID, next, yList))
            {
                break;
            }
        }
        //向上找
        next = new MapPos(begin);
        while (true)
        {
            next.y += 1;
            if (!CheckVolBuilding(building.objectID, next, yList))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns whether the walk may continue past pos. A building covering several cells along the
    /// walk is added only once because of the Contains check.
    /// </summary>
    bool CheckVolBuilding(WOEObjectID objectID, MapPos pos, List<WOEBuilding> list)
    {
        if (!MapManager.instance.CheckBuildingBorder(pos))
        {
            return false;
        }
        WOEBuilding bld = MapManager.instance.arrayMap[pos.x, pos.y];
        if (null == bld || bld.objectID != objectID)
        {
            return false;
        }
        if (!list.Contains(bld))
        {
            list.Add(bld);
        }
        return true;
    }

    public override void UpdateBuildingOperate()
    {
        int type = 0;
        WOEBuilding bld = null;
        if (null != mSelected)
            bld = mSelected.GetComponent<WOEBuilding>();
        // Passes operate type 0 and the selected building, or null when nothing is selected, to
        // the common UI.
        CocGameManager.instance.commomUI.OnSelect(type, bld);
    }

    public List<WOEBuilding> SelectedBuildings
    {
        get
        {
            // Returns a new list on every call: the batch members if a batch exists, otherwise the
            // single selected building. It returns null rather than an empty list when nothing is
            // selected or the selection has no WOEBuilding.
            List<WOEBuilding> list = new List<WOEBuilding>();
            if (null != mSelectVolList && mSelectVolList.Count > 0)
            {
                list.AddRange(mSelectVolList);
                return list;
            }
            if (null == Selected)
            {
                return null;
            }
            WOEBuilding bld = Selected.GetComponent<WOEBuilding>();
            if (null == bld)
            {
                return null;
            }
            list.Add(bld);
            return list;
        }
    }

    public void RemovedBuilding(WOEBuilding bld)
    {
        // If the active scene manager has this building selected, the build scene manager's
        // selection is cleared and its UI refreshed.
        if (WOECamera.instance.activeSceneManager.Selected == bld.gameObject)
        {
            WOECamera.instance.buildSceneManager.Selected = null;
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        }
        Selected = null;
        if (null != mSelectVolList)
        {
            mSelectVolList.Clear();
        }
        // The building's cells are released in both the map grid and the A* path graph before it
        // is destroyed.
        MapManager.instance.UpdateGraph(bld, bld.BuildingRect, false);
        AStarPath.instance.UpdateGraph(bld.ColliderRect, bld.objectID, false);
        DestroyObject(bld);
    }

    MapPos GetHitMapPos(Vector3 hitPos, LockedDirCnf lkCnf)
    {
        // Converts the touch point to a map cell. With a finished lock, the coordinate on the axis
        // whose step is 0 is copied from the anchor: lkDir (1,0) with anchor y 5 turns (9,7) into
        // (9,5).
        MapPos hitMapPos = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        if (null != lkCnf && lkCnf.IsDone)
        {
            if (lkCnf.lkDir.x == 0) //一个轴被锁定，那么另一个轴就不能变动
            {
                hitMapPos.x = lkCnf.fstDir.x;
            }
            if (lkCnf.lkDir.y == 0)//一个轴被锁定，那么另一个轴就不能变动
            {
                hitMapPos.y = lkCnf.fstDir.y;
            }
        }
        return hitMapPos;
    }

    /// <summary>
    /// Returns the cell used when a building was created, or null when there was no usable card.
    /// OnContinuePress feeds this result into LockedDirCnf.SetDir.
    /// </summary>
    MapPos CreateSelectedCard(Vector3 hitPos, LockedDirCnf lkCnf)
    {
        UIBuildCard selCard = UIBuildCardManager.sInstance.SelectedCard;
        MapPos hitMapPos = GetHitMapPos(hitPos, lkCnf);
        // Turns the 2D cell into the single-index form stored in ObjectData.leftTopPos.
        int leftTop = WOEUtility.TwoDimenToOneDimen(hitMapPos, ObjectType.OT_Building);
        bool success = CreateSelectedCard(selCard, leftTop);//返回成功创建）

        if (success)
        {
            return hitMapPos;
        }
        return null;
    }

    /// <summary>
    /// Takes the first pending ObjectData off the card, stamps it with leftTop, refreshes the card
    /// UI and spawns it. It does no occupancy check of its own.
    /// </summary>
    public bool CreateSelectedCard(UIBuildCard cardDt, int leftTop)
    {
        if (null == cardDt)
        {
            return false;
        }
        if (cardDt.CardData.data.Count <= 0)
        {
            return false;
        }
        ObjectData dt = cardDt.CardData.data[0];
        dt.leftTopPos = leftTop;
        cardDt.CardData.data.Remove(dt);
        cardDt.RefreshUI();

        WOEObject obj = OnCreate(dt);
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID, 0.0f);

        return true;
    }

    public bool CreateSelectedCard(ObjectData dt)
    {
        // Spawns already prepared data directly, with no card bookkeeping, and returns true
        // whenever it returns normally.
        WOEObject obj = OnCreate(dt);
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID, 0.0f);
        return true;
    }
}
