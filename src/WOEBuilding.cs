/*
 * Drives one placeable building on the map grid. It keeps two rectangles: the footprint in
 * building cells and a finer collider outline in avatar cells, at three per building cell. It
 * registers both with the occupancy map and the pathfinding graph, and swaps shaders, helper
 * objects and animator states whenever the operate state changes. Init builds the building from
 * server data through config, InitRect and graph registration. Build and ConfirmBuild place a new
 * building, Move, CompleteMove and CancelMove relocate one against the committed mOld rectangles,
 * and the upgrade and destroy paths follow. Any change to saved data sets mDirty, read back
 * through Dirty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WOEBuilding : WOEObject
{
    protected const float yStaticOffset = 0.01f;    // 静态平面的Y偏移为0.x
    protected const float yMoveOffset = 0.02f;      // 移动平面的Y偏移为0.0x（因为轮廓是初始位置，移动平面在轮廓上面，才能露出轮廓）

    protected const string StaticShaderName = "WOE/BuildingStatic";     // 静态时的Shader
    protected const string SelectShaderName = "WOE/BuildingSelect";     // 被选中时的Shader
    protected const string MoveShaderName = "WOE/BuildingMove";         // 拖动时的Shader
    protected const string MovePlaneShaderName = "WOE/MovePlane";       // 拖动平面的Shader

    /// <summary>
    /// Base weights for attack points: inner-ring points get 0 plus their ring offset and
    /// outer-ring points get 100 plus theirs. Among points used equally often, an inner point near
    /// the nearest one therefore sorts ahead of any outer point.
    /// </summary>
    protected const int INNER_WEIGHT = 0;
    protected const int OUTER_WEIGHT = 100;

    /// <summary>
    /// Name of the integer Animator parameter that PlayBuildAnim(int) writes the AnimSk value into.
    /// </summary>
    private const string cArgAnim = "anim";

    /// <summary>
    /// Footprint size in building cells, read from config in InitWithPredefinedData.
    /// </summary>
    protected int mWidth;
    protected int mHeight;
    /// <summary>
    /// Outline size and offset in avatar cells; InitRect compares the size against mWidth*3 and
    /// mHeight*3 to center the outline inside the footprint.
    /// </summary>
    protected int mColliderWidth;
    protected int mColliderHeight;
    protected int mColliderCenterX;
    protected int mColliderCenterY;

    protected Transform buildingRoot;
    protected Transform movePlane;
    protected Transform moveArrows;
    protected Transform buildingBG;
    protected Transform attackRanageBG;
    protected GameObject buildingCollider;

    List<Animation> flickerAnims;                       // 我方建筑的闪光Animation列表，用于播放/停止闪光
    List<MeshRenderer> mCachedBuildRenderers;           // 我方建筑的Renderer列表，用于改变Shader
    private MeshRenderer[] arrowRenderers;              // 箭头的颜色

    protected BuildingData mBuildingData;

    // 操作建筑的状态
    protected OperateState mOperateState;

    // 在虚拟场景中的矩形区域
    protected MapRect mBuildingRect;        // 建筑的占地面积
    protected MapRect mColliderRect;        // 建筑的轮廓
    protected MapPos mColliderCenter;

    // 初始区域（可能进行过移动）
    protected MapRect mOldBuildingRect;
    protected MapRect mOldColliderRect;

    // 建筑详细，用于显示简单信息
    protected BriefInfo mBriefInfo;

    // 建设建筑信息
    protected UpgradeBar mUpgradeBar;

    // 能否建造
    protected BuildOrNot mBuildOrNot;

    // 瞄准指示
    protected TargetArrow mTargetArrow;

    // 数据是否变化（建造、升级、移动结束）
    protected bool mDirty;

    // 建筑原始的材质，用于动画恢复
    protected Material mOrginalMat;

    // 被选择时的材质
    protected Material mSelectMat;

    protected bool mIsHide = false;

    protected ObjectAnim mAnim;

    /// <summary>
    /// Both rings of edge points are built lazily on the first GetAttackPosition call and reused
    /// afterwards, so each point's num (times chosen) builds up across calls; weights are rewritten
    /// on every call.
    /// </summary>
    protected List<TargetPoint> mInnerTargetPointList;
    protected List<TargetPoint> mOuterTargetPointList;
    protected List<TargetPoint> mPotentialPointList;

    protected bool mVolSelected;
    protected bool mCanPutDown;

    /// <summary>
    /// Set while a hit effect is playing, so that repeated hits within 0.5 s trigger only one
    /// effect.
    /// </summary>
    private bool inBuildHitEffect;

    // 加速类型及加速数据
    protected Conf.ProType mAccType;
    protected Conf.AccelerateData mAccData;

    // 建筑动画
    protected Animator mBuildAnim;

    public WOEBuilding()
    {
    }

    // 占地面积 + 上下左右各多扩1格
    public MapRect BuildingAreaRect
    {
        // Grows the footprint by one cell on every side, e.g. leftTop (10,10) at 3x3 becomes
        // leftTop (9,9) at 5x5.
        get
        {
            MapPos leftTop = new MapPos(mBuildingRect.leftTop);
            leftTop.x--;
            leftTop.y--;

            MapRect rect = new MapRect(leftTop, mBuildingRect.width + 2, mBuildingRect.height + 2);
            return rect;
        }
    }

    // 初始区域的中心点
    public MapPos OldBuildingCenter
    {
        // Uses integer division, so even sizes round toward the top-left: leftTop x 10 with width
        // 3 gives 11, and with width 4 also gives 11.
        get
        {
            int x = mOldBuildingRect.leftTop.x + (mOldBuildingRect.width - 1) / 2;
            int y = mOldBuildingRect.leftTop.y + (mOldBuildingRect.height - 1) / 2;
            return new MapPos(x, y);
        }
    }

    public MapRect BuildingRect { get { return mBuildingRect; } }

    public MapRect ColliderRect { get { return mColliderRect; } }

    public MapRect OldBuildingRect { get { return mOldBuildingRect; } }

    public MapRect OldColliderRect { get { return mOldColliderRect; } }

    public BuildingData BuildingData { get { return mBuildingData; } }

    /// <summary>
    /// The setter always stores the flag, but the getter reports false whenever mSaveToServer is
    /// off.
    /// </summary>
    public bool Dirty
    {
        set { mDirty = value; }
        get
        {
            return mSaveToServer ? mDirty : false;
        }
    }

    public BuildOrNot BuildOrNotUI
    {
        get { return mBuildOrNot; }
    }

    public bool IsHide
    {
        set { mIsHide = value; }
        get { return mIsHide; }
    }

    // 操作状态，变化时更新显示
    public OperateState operateState
    {
        get
        {
            return mOperateState;
        }
        // Assigning the current value does nothing; only a real change runs UpdateOperateState.
        // Because the field starts at None, the first assignment of Static still refreshes
        // visuals.
        set
        {
            if (mOperateState != value)
            {
                mOperateState = value;
                UpdateOperateState();
            }
        }
    }

    public int upgradeLeftTime
    {
        get
        {
            int t = 0;
            if(mUpgradeBar != null)
            {
                t = mUpgradeBar.leftTime;
            }
            return t;
        }
    }

    protected bool mCanMove = true;

    protected bool mSaveToServer = true;
    public bool canMove
    {
        set
        {
            mCanMove = value;
        }
        get
        {
            return mCanMove;
        }
    }

    /// <summary>
    /// One tenth of the current upgrade cost, e.g. a cost of 5000 gives 500.
    /// </summary>
    public virtual CryptoIntVar sellPrice
    {
        get
        {
            return mUpgradeCost / 10;
        }
    }

    public bool volSelected
    {
        get
        {
            return mVolSelected;
        }
        // Setting true forces the Moved state, paints the move plane green and clears the info
        // panel; setting false only stores the flag. While true, CheckBuildingOccupancyArea uses
        // mCanPutDown instead of querying the map.
        set
        {
            mVolSelected = value;
            if (mVolSelected)
            {
                operateState = OperateState.Moved;
                if (movePlane != null)
                    movePlane.GetComponent<Renderer>().material.color = Color.green;

                if (mBriefInfo != null)
                {
                    mBriefInfo.Clear();
                }
            }
        }
    }

    public bool canPutDown
    {
        set
        {
            mCanPutDown = value;
        }
    }

    public ObjectAnim anim
    {
        get { return mAnim; }
    }

    protected Vector3[] mCorners;

    /// <summary>
    /// Four world-space outline corners filled by InitRect; the array is allocated in Awake, so
    /// InitRect must not run before Awake.
    /// </summary>
    public Vector3[] corners
    {
        get
        {
            return mCorners;
        }
    }

    // 游戏建筑对象创建之初，进行一些简单的初始化
    protected override void Awake()
    {
        // Order matters here: PlayBuildAnim(0) caches any Animator first, and the legacy flicker
        // animations are collected only when no Animator exists. The original material must be
        // read before renderers are filtered against it.
        base.Awake();

        buildingRoot = transform.FindChild("BuildingRoot");

        buildingBG = transform.FindChild("BGPlane");

        movePlane = transform.FindChild("MovePlane");
        if (movePlane != null)
        {
            // 为MovePlane的材质的Shader赋值
            movePlane.GetComponent<Renderer>().sharedMaterial.shader = Shader.Find(MovePlaneShaderName);
        }


        moveArrows = transform.FindChild("MoveArrows");

        mAnim = GetComponentInChildren<ObjectAnim>();

        mOrginalMat = buildingRoot.FindChild("BuildingBase").GetComponent<Renderer>().sharedMaterial;

        // Also caches mBuildAnim through GetComponent<Animator>, which the null check below
        // depends on.
        this.PlayBuildAnim(0);

        if (null == this.mBuildAnim)
        {
            flickerAnims = new List<Animation>(buildingRoot.GetComponentsInChildren<Animation>());
            // GetComponentsInChildren lists a component on buildingRoot itself first, so dropping
            // index 0 leaves only child flicker animations; the root Animation is played
            // separately in UpdateOperateState.
            flickerAnims.RemoveAt(0);
            foreach (Animation flickerAnim in flickerAnims)
            {
                flickerAnim.playAutomatically = false;
            }
        }

        MeshRenderer[] renderers = buildingRoot.GetComponentsInChildren<MeshRenderer>();
        mCachedBuildRenderers = new List<MeshRenderer>();
        foreach (MeshRenderer renderer in renderers)
        {
            // Only renderers that share the BuildingBase material receive the state shaders later;
            // other renderers keep their own materials.
            if (renderer.sharedMaterial == mOrginalMat)
            {
                mCachedBuildRenderers.Add(renderer);
            }
        }

        // An empty array rather than null, so callers can iterate without a check when there is no
        // MoveArrows child.
        arrowRenderers = new MeshRenderer[0];
        if(moveArrows != null)
        {
            arrowRenderers = moveArrows.GetComponentsInChildren<MeshRenderer>();
        }

        mCorners = new Vector3[4];

    }

    // 游戏建筑对象创建之后进行的初始化
    protected virtual void Start()
    {
        // In the LowLimitSceneManager scene, an extra box on the Obstacles layer is derived from
        // the root's box collider. Example: size.y 2 with a root local y of 0.5 gives (2*1.414 +
        // 1)*0.5 = 1.914, and the center is raised by half of that, 0.957.
        if (WOECamera.instance.activeSceneManager is LowLimitSceneManager)
        {
            // AI迷雾
            buildingCollider = new GameObject("BuildingCollider");
            buildingCollider.layer = LayerMask.NameToLayer("Obstacles");
            buildingCollider.transform.parent = transform;

            Vector3 pos = this.buildingRoot.localPosition;
            pos.y = 0;
            buildingCollider.transform.localPosition = pos;

            Vector3 angles = buildingRoot.eulerAngles;
            angles.x = 90;
            buildingCollider.transform.eulerAngles = angles;

            BoxCollider colliderOfObstacles = buildingCollider.AddComponent<BoxCollider>();
            Vector3 boxColliderCenter = (this.buildingRoot.GetComponent<Collider>() as BoxCollider).center;
            Vector3 boxColliderSize = (this.buildingRoot.GetComponent<Collider>() as BoxCollider).size;
            boxColliderSize.y = (boxColliderSize.y * 1.414f + buildingRoot.localPosition.y * 2) * 0.5f;
            boxColliderCenter.y += boxColliderSize.y * 0.5f;
            colliderOfObstacles.center = boxColliderCenter;
            colliderOfObstacles.size = boxColliderSize;

        }

        // 屏蔽响应点击的碰撞器
        buildingRoot.GetComponent<Collider>().enabled = false;     

    }

    public override void Clear()
    {
        // The base class is cleared first, then each UI component that was lazily added, if any.
        base.Clear();

        if (mBriefInfo != null)
        {
            mBriefInfo.Clear();
        }
        if (mUpgradeBar != null)
        {
            mUpgradeBar.Clear();
        }
        if (mTargetArrow != null)
        {
            mTargetArrow.Clear();
        }
    }

    protected Conf.BuildingConf mBldConf;
    protected Conf.BuildingUpgradeConf mBldUpConf;

    // 按预设好的进行初始化
    protected override void InitWithPredefinedData()
    {
        // Depends on objectID and mLevel being set already; Init sets mLevel before calling this.
        // Every call also resets current HP to the full value for that level.
        mBldConf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(objectID);
        Conf.BuildingConf conf = mBldConf;

        mName = conf.name;
        mUIYOffset = conf.uiYOffset;
        mWidth = conf.buildingWidth;
        mHeight = conf.buildingHeight;
        mColliderWidth = conf.colliderWidth;
        mColliderHeight = conf.colliderHeight;
        mColliderCenterX = conf.colliderCenterX;
        mColliderCenterY = conf.colliderCenterY;
        mUpgradeResource = conf.buildResource;
        mAccType = conf.proType;
        // Needs mAccType, which is assigned on the line above, and uID, because non-barracks look
        // up their accelerate item by uID.
        LoadAccelerateItem();

        mBldUpConf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetUpgradeData(objectID, (int)mLevel);
        Conf.BuildingUpgradeConf confUp = mBldUpConf;
        mTotalHP = confUp.hitPoints;
        mCurHP = mTotalHP;
        // The day, hour, minute and second columns are folded into a single duration in seconds,
        // which Upgrade and ConfirmBuild add to server time.
        mUpgradeTime = WOEUtility.ConvertToSec(confUp.buildTimeDay, confUp.buildTimeHour, confUp.buildTimeMinute, confUp.buildTimeSecond);
        mUpgradeCost = (int)confUp.buildCost;
    }

    // 根据服务器传来的建筑数据，设置客户端建筑的状态，之后进行显示，并重新计算场景中的图数据
    public override void Init(ObjectData data)
    {
        // The order is fixed: level and state come from the data, then config (which sets mWidth
        // and mHeight), then InitRect, then placement. Blessing bonuses scale HP and damage last,
        // so they apply to the config values.
        IsAttacker = false;

        mBuildingData = data as BuildingData;

        uID = mBuildingData.uniqueID;
        mLevel = mBuildingData.level;
        mCurState = (WOEStateID)mBuildingData.buildingState;

        InitWithPredefinedData();

        // The server stores leftTop as a single index, which is unpacked to a 2D building-grid
        // position here.
        InitRect(WOEUtility.OneDimenToTwoDimen(data.leftTopPos, ObjectType.OT_Building));

        Vector3 pos = WOEUtility.LeftTopToBuildingPos(mBuildingRect);
        pos.y = yMoveOffset;
        transform.position = pos;

        bool needValidate = false;
        // Occupancy is validated only in the virtual scene; elsewhere the server position is
        // registered without a check.
        if (DalsaVan.VirtualSceneSimulator.Instance.IsInVirtualScene)
        {
            needValidate = true;
        }

        // 虚拟场景中建筑位置已经被占用时，建筑进入移动状态
        if (needValidate && MapManager.instance.IsOccupancy(mBuildingRect))
        {
            MapPos moveDelta = new MapPos();
            Move(moveDelta);
            WOECamera.instance.activeSceneManager.OnPress(this.gameObject, Vector3.zero);
        }
        else
        {
            // Registers the footprint as occupied and the outline as blocked for pathfinding.
            MapManager.instance.UpdateGraph(this, mBuildingRect, true);
            AStarPath.instance.UpdateGraph(mColliderRect, objectID, true);
            operateState = OperateState.Static;
        }
        if (mAnim != null)
        {
            mAnim.SetLevel((int)mLevel);
        }

        // The record path and the battle path apply the same bonuses from different sources:
        // ReplayManager while recording, BlessingItemManager in a battle scene. Both current and
        // total HP are scaled, so the building starts at full health.
        if (InRecordEventMode)
        {
            if (mAttackComponent != null)
            {
                mAttackComponent.damage = ReplayManager.instance.AddBlessingAttack(this,
                    (int)mAttackComponent.damage);
                mAttackComponent.damageMax = ReplayManager.instance.AddBlessingAttack(this,
                    (int)mAttackComponent.damageMax);
            }

            mCurHP = ReplayManager.instance.AddBlessingHP(this, (int)mCurHP);
            mTotalHP = ReplayManager.instance.AddBlessingHP(this, (int)mTotalHP);
        }
        else if (WOECamera.instance.activeSceneManager is BattleSceneManager)
        {
            // 攻击力
            if (mAttackComponent != null)
            {
                mAttackComponent.damage = BlessingItemManager.Instance.AddBlessingAttack(this, (int)mAttackComponent.damage);
                mAttackComponent.damageMax = BlessingItemManager.Instance.AddBlessingAttack(this, (int)mAttackComponent.damageMax);
            }

            // 最大生命值
            mCurHP = BlessingItemManager.Instance.AddBlessingHP(this, (int)mCurHP);
            mTotalHP = BlessingItemManager.Instance.AddBlessingHP(this, (int)mTotalHP);
        }
    }

    /// <summary>
    /// Refreshes only the visual level of mAnim; level data and config are untouched.
    /// </summary>
    public void SetLevelUp()
    {
        if (mAnim != null)
        {
            mAnim.SetLevel((int)mLevel);
        }
    }

    public virtual void Reset()
    {
        // Re-registers the same rectangles that Init does, so the building is occupied and
        // blocking again after being taken off the graphs.
        operateState = OperateState.Static;
        MapManager.instance.UpdateGraph(this, mBuildingRect, true);
        AStarPath.instance.UpdateGraph(mColliderRect, objectID, true);

        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, uID, uID, 0.0f);
    }

    // 获得攻击位置，该位置是建筑边缘的某一点
    public override Vector3 GetAttackPosition(WOEObject obj, MapPos startPos)
    {
        // 已经选定一个攻击方，直接返回上次保存的值
        if (startPos == MapPos.Null && mAttackerIDDict.ContainsKey(obj.uID) && mAttackerIDDict[obj.uID] != MapPos.Null)
        {
            // A cached point is reused only for lookups without an explicit start position, and
            // only when this attacker already has a non-null entry.
            return WOEUtility.MapPosToWorldPos(mAttackerIDDict[obj.uID], ObjectType.OT_Avatar);
        }

        // Distances are measured from startPos when one is given, otherwise from the attacker's
        // current avatar-grid cell.
        MapPos attackerPos = startPos == MapPos.Null ? WOEUtility.WorldPosToMapPos(obj.transform.position, ObjectType.OT_Avatar) : startPos;

        if (mInnerTargetPointList == null)
        {
            // 生成攻击位置列表，列表保存着所有建筑轮廓边缘上的点及其被攻击访问的次数
            mInnerTargetPointList = new List<TargetPoint>();
            FindTargetPoint(mInnerTargetPointList, mColliderRect.leftTop, mColliderRect.width, mColliderRect.height);

            // 如果占地面积是5x5，建筑的轮廓是3x3，那么外层轮廓是5x5
            if (mBuildingRect.width * 3 > mColliderRect.width && mBuildingRect.height * 3 > ColliderRect.height)
            {
                // 仅当 占地面积是5x5，建筑的轮廓是3x3 时，生成外层的攻击位置列表
                mOuterTargetPointList = new List<TargetPoint>();
                MapPos startPos2 = new MapPos(mColliderRect.leftTop);
                startPos2.x--;
                startPos2.y--;
                FindTargetPoint(mOuterTargetPointList, startPos2, mColliderRect.width + 2, mColliderRect.height + 2);
            }
        }

        // 获得的攻击位置要从潜在的攻击位置列表中选择
        if (mPotentialPointList == null)
        {
            mPotentialPointList = new List<TargetPoint>();
        }
        mPotentialPointList.Clear();

        // 在轮廓边缘上寻找离攻击者且能够寻路的最近点
        float sqrDist = float.PositiveInfinity;
        int idxInner = -1;
        for (int i = 0; i < mInnerTargetPointList.Count; i++)
        {
            float dist = WOEUtility.Distance(mInnerTargetPointList[i].pos, attackerPos);
            if (dist < sqrDist && AStarPath.instance.CanBeArrive(mInnerTargetPointList[i].pos))
            {
                idxInner = i;
                sqrDist = dist;
            }
        }
        mInnerTargetPointList[idxInner].weight = INNER_WEIGHT;
        mPotentialPointList.Add(mInnerTargetPointList[idxInner]);

        // 在轮廓外面一圈边缘上寻找离攻击者最近的点
        sqrDist = float.PositiveInfinity;
        int idxOuter = -1;
        if (mOuterTargetPointList != null)
        {
            for (int i = 0; i < mOuterTargetPointList.Count; i++)
            {
                float dist = WOEUtility.Distance(mOuterTargetPointList[i].pos, attackerPos);
                if (dist < sqrDist)
                {
                    idxOuter = i;
                    sqrDist = dist;
                }
            }
            mOuterTargetPointList[idxOuter].weight = OUTER_WEIGHT;
            mPotentialPointList.Add(mOuterTargetPointList[idxOuter]);
        }

        // 依次保存周围的可能的攻击位置
        for (int i = (mColliderWidth + mColliderHeight) / 4, j = 0; j < i; j++)
        {
            int idxL = idxInner - j - 1;
            int idxR = idxInner + j + 1;

            if (idxL < 0)
            {
                idxL = mInnerTargetPointList.Count + idxL;
            }
            if (idxR > mInnerTargetPointList.Count - 1)
            {
                idxR -= mInnerTargetPointList.Count;
            }
            if (AStarPath.instance.CanBeArrive(mInnerTargetPointList[idxL].pos))
            {
                // The weight grows with ring distance, so among equally used points the one
                // nearest the anchor sorts first.
                mInnerTargetPointList[idxL].weight = INNER_WEIGHT + j + 1;
                mPotentialPointList.Add(mInnerTargetPointList[idxL]);
            }
            if (AStarPath.instance.CanBeArrive(mInnerTargetPointList[idxR].pos))
            {
                mInnerTargetPointList[idxR].weight = INNER_WEIGHT + j + 1;
                mPotentialPointList.Add(mInnerTargetPointList[idxR]);
            }

            if (mOuterTargetPointList != null)
            {
                idxL = idxOuter - j - 1;
                idxR = idxOuter + j + 1;
                if (idxL < 0)
                {
                    idxL = mOuterTargetPointList.Count + idxL;
                }
                if (idxR > mOuterTargetPointList.Count - 1)
                {
                    idxR -= mOuterTargetPointList.Count;
                }

                mOuterTargetPointList[idxL].weight = OUTER_WEIGHT + j + 1;
                mPotentialPointList.Add(mOuterTargetPointList[idxL]);

                mOuterTargetPointList[idxR].weight = OUTER_WEIGHT + j + 1;
                mPotentialPointList.Add(mOuterTargetPointList[idxR]);
            }
        }

        // 进行排序，被攻击访问次数最小的目标点将作为最终的目标点
        mPotentialPointList.Sort(SortTargetPointNumCompare);
        if (startPos != MapPos.Null)
        {
            mPotentialPointList[0].num++;
            if (mAttackerIDDict.ContainsKey(obj.uID))
            {
                mAttackerIDDict[obj.uID] = mPotentialPointList[0].pos;
            }
        }
        return WOEUtility.MapPosToWorldPos(mPotentialPointList[0].pos, ObjectType.OT_Avatar);
    }

    public virtual MapPos GetBuildPosition(WOEObjectID objectID)
    {
        // Starts one column past the outline's right edge. Example: leftTop (30,30) with a 7x7
        // outline gives (37,30); workers get a random y in 30..37 (Range's upper int bound is
        // exclusive), farmers get 33, and anything else stays at 30.
        MapPos pos = mOldColliderRect.leftTop + new MapPos(mOldColliderRect.width, 0);
        if (objectID == WOEObjectID.AID_Worker)
        {
            pos.y += Random.Range(0, mOldColliderRect.height + 1);
        }
        else if (objectID == WOEObjectID.AID_Farmer)
        {
            pos.y += mOldColliderRect.height / 2;
        }

        return pos;
    }

    // 在 ChangeState(mCurState) 中被调用的状态化函数
    public virtual void StateUpgrade()
    {
        // The state is copied into the saved data, and flagged dirty, only in the build scene and
        // only when it actually differs.
        mCurState = WOEStateID.STATE_Upgrade;
        // 状态发生变化
        if (mBuildingData.buildingState != (int)mCurState)
        {
            if (WOECamera.instance.activeSceneManager is BuildSceneManager)
            {
                mBuildingData.buildingState = (int)mCurState;
                mDirty = true;
            }
        }

        if (mAnim != null)
        {
            mAnim.SetInUpdate();
        }

        if (WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            // 判断升级时间是否已经完成
            if (DalteRen.instance.GetServerTime() >= mBuildingData.updateEndTime)
            {
                bool manual = DalteRen.instance.isEditMode && this is WOENatural;
                if (manual)
                    this.InitWithPredefinedData();
                else
                    CompleteUpgrade();
            }
            else
            {
                if (mUpgradeBar == null)
                {
                    mUpgradeBar = gameObject.AddComponent<UpgradeBar>();
                }
                // Re-initialised on every upgrade entry, so the bar follows the current end time
                // and duration.
                mUpgradeBar.Init(mUIYOffset, mBuildingData.updateEndTime, mUpgradeTime);
            }
        }
    }

    // 在 ChangeState(mCurState) 中被调用的状态化函数
    public override void StateIdle()
    {
        // Like StateUpgrade, writes the state to saved data only in the build scene and only when
        // it changed.
        base.StateIdle();

        // 状态发生变化
        if (mBuildingData.buildingState != (int)mCurState)
        {
            if (WOECamera.instance.activeSceneManager is BuildSceneManager)
            {
                mBuildingData.buildingState = (int)mCurState;
                mDirty = true;
            }
        }

        if (mAnim != null)
        {
            mAnim.SetIdle();
        }
    }

    // 受到攻击时播放受击效果
    public override void StateAttacked(AttackMsg msg)
    {
        base.StateAttacked(msg);
        // Zero-damage hits still run the base handling but show no hit effect.
        if((int)msg.damage > 0)
            SetBuildHitEffect();
    }

    // 在 ChangeState(mCurState) 中被调用的状态化函数
    public override void StateDestory(int senderID)
    {
        // 在Record模式下，不会执行该函数，而是调用 StateReplayDestroy 函数
        if (InRecordEventMode)
        {
            return;
        }

        if (mAnim != null)
        {
            mAnim.SetDestory();
            mAnim.EffectDestory(mWidth);
        }

        // Both the occupancy map and the pathfinding graph are cleared before the base destroy
        // runs, so units can path through the ruins right away.
        MapManager.instance.UpdateGraph(this, mBuildingRect, false);
        AStarPath.instance.UpdateGraph(mColliderRect, objectID, false);
        base.StateDestory(senderID);

        HighLimitSceneManger sceneManager = WOECamera.instance.activeSceneManager as HighLimitSceneManger;
        if(sceneManager != null)
        {
            sceneManager.ObjectDestroyed(this);
        }
    }

    // 建造时的处理逻辑
    public virtual void Build(MapPos leftTopPos)
    {
        // 先保存客户端上一次的最终状态（停在悬停处）
        InitWithPredefinedData();

        operateState = OperateState.Moved;

        // The requested position is replaced by an empty spot of footprint size found by
        // MapManager, so the red branch below is reached only if that search returns an occupied
        // rect.
        leftTopPos = MapManager.instance.FindEmptyPos(leftTopPos, mWidth, mHeight);
        InitRect(leftTopPos);

        Vector3 pos = WOEUtility.LeftTopToBuildingPos(mBuildingRect);
        pos.y = yMoveOffset;
        transform.position = pos;

        if (mBuildOrNot == null)
        {
            mBuildOrNot = this.gameObject.AddComponent<BuildOrNot>();
        }
        // The BuildOrNot component is added once and re-initialised on each Build call; its
        // canBuild flag follows the occupancy result below.
        mBuildOrNot.Init(mUIYOffset);

        if (MapManager.instance.IsOccupancy(mBuildingRect))
        {
            if (movePlane != null)
                movePlane.GetComponent<Renderer>().material.color = Color.red;

            mBuildOrNot.canBuild = false;
        }
        else
        {
            if (movePlane != null)
                movePlane.GetComponent<Renderer>().material.color = Color.green;

            mBuildOrNot.canBuild = true;
        }

        if (mAnim != null)
        {
            // A building being placed is always shown at level 1, whatever mLevel holds.
            mAnim.SetLevel(1);
            mAnim.SetIdle();
        }

        CocGameManager.instance.commomUI.OnUnSelect();
        foreach (WOEObjectUI item in WOEObjectUI.uiHintList)
        {
            item.Hide();
        }
    }

    // 建造确定
    protected virtual void ConfirmBuild()
    {
        // Commits the placement: the old rects take the current leftTop (width and height are
        // already equal), so later Move/CancelMove pairs return here.
        operateState = OperateState.Static;

        mOldBuildingRect.leftTop = mBuildingRect.leftTop;
        mOldColliderRect.leftTop = mColliderRect.leftTop;

        WOECamera.instance.activeSceneManager.ConfirmCreateBuilding(this);

        // A new building starts in the Upgrade state with fresh BuildingData. Outside edit mode
        // its end time is server time plus build time, e.g. 1000 + 60 = 1060.
        mCurState = WOEStateID.STATE_Upgrade;
        mBuildingData = WOEUtility.GetBuildingData(objectID);
        mBuildingData.uniqueID = uID;
        mBuildingData.objectID = (int)objectID;
        mBuildingData.level = mLevel;
        mBuildingData.buildingState = (int)mCurState;
        mBuildingData.leftTopPos = WOEUtility.TwoDimenToOneDimen(mBuildingRect.leftTop, ObjectType.OT_Building);
        if (!DalteRen.instance.isEditMode)
        {
            mBuildingData.updateEndTime = ((int)DalteRen.instance.GetServerTime() + (int)mUpgradeTime);
        }
        mDirty = true;

        // The graphs are registered only at confirmation; while the building was being dragged,
        // neither occupancy nor pathfinding knew about it.
        MapManager.instance.UpdateGraph(this, mBuildingRect, true);
        AStarPath.instance.UpdateGraph(mColliderRect, objectID, true);
        
        if (mBuildOrNot != null)
            mBuildOrNot.Clear();

        if (mAnim != null)
        {
            mAnim.SetLevel((int)mLevel);
            mAnim.SetInUpdate();
        }

        foreach (WOEObjectUI item in WOEObjectUI.uiHintList)
        {
            item.Show();
        }
    }

    protected virtual void ConfirmBuildPost()
    {
        // Walls and traps are not auto-selected after placement; every other building is selected
        // and its operation bar refreshed.
        if (objectID != WOEObjectID.BID_Wall
            && !(this is TrapBase))
        {
            Select();

            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        }
    }

    // 建造取消
    protected virtual void CancelBuild()
    {
        operateState = OperateState.Static;

        if (mBuildOrNot != null)
            mBuildOrNot.Clear();

        // The building never reached the graphs during placement, so destroying the object is
        // enough.
        WOECamera.instance.activeSceneManager.DestroyObject(this);
        foreach (WOEObjectUI item in WOEObjectUI.uiHintList)
        {
            item.Show();
        }
    }

    // 设置升级计时器
    protected virtual void Upgrade()
    {
        // Sets only the end time; the state change and the bar come from StateUpgrade. Example:
        // server time 5000 plus 300 s gives 5300.
        mBuildingData.updateEndTime = ((int)DalteRen.instance.GetServerTime() + (int)mUpgradeTime);
        mDirty = true;
    }

    // 升级完成
    protected virtual void CompleteUpgrade()
    {
        // Ignored unless an upgrade is in progress, so a second call after completion cannot raise
        // the level twice.
        if (mCurState != WOEStateID.STATE_Upgrade)
        {
            return;
        }

        BuildSceneManager sceneManager = WOECamera.instance.buildSceneManager;
        sceneManager.MakeWorkerBackHut(this.uID);

        // Level rises by one before InitWithPredefinedData, so HP, cost and build time reload for
        // the new level and HP resets to the new maximum.
        mLevel = (CryptoIntVar)((int)mLevel + 1);
        mBuildingData.level = mLevel;

        mDirty = true;

        Sns.InstructionManager.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.CompleteUpgrade,
            objectID, (int)mLevel, uID, mUpgradeResource, 0);

        // Player experience is refreshed only when this building type grants some at the new
        // level.
        float exp = ArmoyTalentAssets.Instance.GetTowerValue(objectID, (int)mLevel);
        if(exp > 0)
        {
            PlayerManager.instance.Player.UpdateExp();
        }

        InitWithPredefinedData();

        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0.0f);

        if (mUpgradeBar != null)
        {
            mUpgradeBar.Clear();
        }

        // Panels are refreshed only if this building is the current selection; the info panel is
        // skipped during volume selection and the operation bar for walls.
        if (WOECamera.instance.activeSceneManager.Selected == gameObject)
        {
            if (mBriefInfo != null && !sceneManager.isSelectVol)
            {
                mBriefInfo.Init(mUIYOffset, mName, mLevel);
            }

            if (objectID != WOEObjectID.BID_Wall)
            {
                sceneManager.UpdateBuildingOperate();
            }
        }

        if (mAnim != null)
        {
            mAnim.SetLevel((int)mLevel);
            if (objectID != WOEObjectID.BID_Wall)
            {
                mAnim.EffectCompleteUpgrade(mWidth);
            }
        }

        WoeTut.WoeTutorialManager.Instance.SetBuildingMission(objectID, level);

    }

    // 取消升级
    protected virtual void CancelUpgrade()
    {
        if (mUpgradeBar != null)
        {
            mUpgradeBar.Clear();
        }

        BuildSceneManager sceneManager = WOECamera.instance.buildSceneManager;
        sceneManager.MakeWorkerBackHut(this.uID);

        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0.0f);

        // Level 0 means a building whose first construction was cancelled: its uID is queued for
        // deletion once, and the object is deselected and destroyed.
        if (mLevel == 0)
        {
            if (!PlayerManager.instance.Player.deleteBuildingList.Contains(uID))
                PlayerManager.instance.Player.deleteBuildingList.Add(uID);
            
            WOECamera.instance.buildSceneManager.Selected = null;
            WOECamera.instance.activeSceneManager.DestroyObject(this);
        }
    }

    // 选中
    public virtual void Select()
    {
        // 工作完成后、移动之前、选择期间
        if (operateState != OperateState.Moved)
        {
            operateState = OperateState.Selected;

            if (mBriefInfo == null)
            {
                mBriefInfo = this.gameObject.AddComponent<BriefInfo>();
            }
            mBriefInfo.Init(mUIYOffset, mName, mLevel);
        }

        CocMusicManager.instance.SelectAndPutSE(objectID);
    }

    // 取消选择
    public virtual void UnSelect()
    {
        print("UnSelect");
        operateState = OperateState.Static;

        if (mBriefInfo != null)
        {
            mBriefInfo.Clear();
        }
    }

    // 选中4格可以移动，向器中一个方向移动了一格，注意由于显示都是上下和左右成90度，坐标系也要变成上下和左右成90度
    protected virtual void Move(MapPos delta)
    {
        operateState = OperateState.Moved;

        // The delta is in building cells, and the outline moves three times as far in avatar
        // cells, e.g. (1,-1) moves the outline by (3,-3). The graphs are not touched here;
        // CompleteMove updates pathfinding.
        mBuildingRect.leftTop += delta;
        MapPos d = new MapPos(delta.x * 3, delta.y * 3);
        mColliderRect.leftTop += d;

        // The map y sign is flipped before converting to a world offset, so (1,-1) is converted as
        // (1,1).
        delta.y = -delta.y;
        Vector3 deltaPos = WOEUtility.DeltaMapPosToWorldPos(delta);

        transform.position += deltaPos;

        CheckBuildingOccupancyArea();
        foreach (WOEObjectUI item in WOEObjectUI.uiHintList)
        {
            item.Hide();
        }

        CocGameManager.instance.commomUI.showBuildingOperate = false;
    }

    // 取消移动，回到初始位置
    protected virtual void CancelMove()
    {
        operateState = OperateState.Static;

        // Restores the last committed position at the static height and puts both rects back; no
        // graph update is needed, because Move never changed the graphs.
        Vector3 pos = WOEUtility.LeftTopToBuildingPos(mOldBuildingRect);
        pos.y = yStaticOffset;

        transform.position = pos;

        mBuildingRect.leftTop = mOldBuildingRect.leftTop;
        mColliderRect.leftTop = mOldColliderRect.leftTop;

        foreach (WOEObjectUI item in WOEObjectUI.uiHintList)
        {
            item.Show();
        }

        CocGameManager.instance.commomUI.ResetBuildingOperate();
    }


    // 移动完成，并计算图数据，并判断这个位置有无被建筑物占用
    protected virtual void CompleteMove()
    {
        // Only a building that is actually being dragged can be put down; other states return at
        // once.
        if (operateState != OperateState.Moved)
        {
            return;
        }

        operateState = OperateState.SelectedAfterMoved;

        // The old outline is cleared from pathfinding before the new one is blocked, so
        // overlapping cells of the two positions end up blocked.
        AStarPath.instance.UpdateGraph(mOldColliderRect, objectID, false);
        AStarPath.instance.UpdateGraph(mColliderRect, objectID, true);

        // The old rects are updated before the NPC loop, so the Contain check below tests NPCs
        // against the new outline.
        mOldBuildingRect.leftTop = mBuildingRect.leftTop;
        mOldColliderRect.leftTop = mColliderRect.leftTop;

        mBuildingData.leftTopPos = WOEUtility.TwoDimenToOneDimen(mBuildingRect.leftTop, ObjectType.OT_Building);
        mDirty = true;

        if (mAnim != null)
        {
            mAnim.EffectPutDown(mWidth);
        }

        foreach (WOEObject item in WOECamera.instance.activeSceneManager.npcDict.Values)
        {
            MapPos npcPos = WOEUtility.WorldPosToMapPos(item.transform.position, ObjectType.OT_Avatar);
            // Active NPCs targeting this building that now stand inside it are moved to its build
            // position, and those that were walking are told they arrived. Walking NPCs outside
            // the outline re-seek the building from its new place.
            if (item.target == this && item.gameObject.activeSelf)
            {
                if (mOldColliderRect.Contain(npcPos))
                {
                    item.transform.position = WOEUtility.MapPosToWorldPos(GetBuildPosition(item.objectID), ObjectType.OT_Avatar);
                    if (item.State == WOEStateID.STATE_Move)
                    {
                        item.SendMessage("ArriveAtDestination", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (item.State == WOEStateID.STATE_Move)
                {
                    (item as WOEAvatar).TraceSeek(this);
                }
            }
        }


        // 重建建筑物区域的图数据
        BuildingAreaManager.instance.UpdateGraphBuild();

        CocMusicManager.instance.PlaySE("13-BuildPutDown");
        foreach (WOEObjectUI item in WOEObjectUI.uiHintList)
        {
            item.Show();
        }
        CocGameManager.instance.commomUI.showBuildingOperate = true;
    }

    // 初始设置建筑对象占的区域、轮廓（即进行碰撞检测的区域，这样可以模糊边缘）和轮廓的四个顶点位置
    protected void InitRect(MapPos leftTop)
    {
        // The outline is centered in the footprint in avatar cells. Example: width 3 and collider
        // width 7 give an offset of (9-7)/2 = 1, so x shifts by -0.5 + (0.5+1)/3 = 0 before the
        // grid conversion. Config center offsets are added afterwards.
        mBuildingRect = new MapRect(leftTop, mWidth, mHeight);

        // 建筑物位置：不包含矩形轮廓顶点，只包含射线打中的点
        Vector3 colliderPos = WOEUtility.MapPosToWorldPos(leftTop, ObjectType.OT_Building);
        colliderPos.x -= 0.5f;
        colliderPos.z += 0.5f;

        int colliderOffsetX = (mWidth * 3 - mColliderWidth) / 2;
        int colliderOffsetY = (mHeight * 3 - mColliderHeight) / 2;
        colliderPos.x += (0.5f + colliderOffsetX) * (0.5f / 1.5f);
        colliderPos.z -= (0.5f + colliderOffsetY) * (0.5f / 1.5f);

        MapPos colliderLeftTop = WOEUtility.WorldPosToMapPos(colliderPos, ObjectType.OT_Avatar);
        colliderLeftTop.x += mColliderCenterX;
        colliderLeftTop.y += mColliderCenterY;

        mColliderRect = new MapRect(colliderLeftTop, mColliderWidth, mColliderHeight);

        // Each call resets the committed rects to the new position, so callers that use InitRect
        // also commit it.
        mOldBuildingRect = new MapRect(mBuildingRect);
        mOldColliderRect = new MapRect(mColliderRect);

        // Corners go clockwise from the outline's leftTop in world space: +x, then -z. A 7-cell
        // width gives an x offset of (7-1)/3 = 2 units.
        float xOffset = (mColliderWidth - 1) * (0.5f / 1.5f);
        float zOffset = (mColliderHeight - 1) * (0.5f / 1.5f);

        colliderPos = WOEUtility.MapPosToWorldPos(colliderLeftTop, ObjectType.OT_Avatar);
        mCorners[0] = colliderPos;
        mCorners[1] = colliderPos + new Vector3(xOffset, 0.0f, 0.0f);
        mCorners[2] = colliderPos + new Vector3(xOffset, 0.0f, -zOffset);
        mCorners[3] = colliderPos + new Vector3(0.0f, 0.0f, -zOffset);
    }

    // 根据建筑对象的不同状态，设置不同的shader或其他属性
    protected void UpdateOperateState()
    {
        // The Y target defaults to the static height, and only the Moved case raises it. An early
        // return when there is no original material skips every visual change, including the
        // position.
        Vector3 pos = transform.position;
        pos.y = yStaticOffset;

        if (null == mOrginalMat)
            return;

        // With an Animator, the shared original material is edited in place. Without one, a
        // per-call copy is made, and any copy still assigned to the renderers from the previous
        // state is destroyed first, so copies do not pile up.
        if (null != this.mBuildAnim)
        {
            mSelectMat = this.mOrginalMat;
        }
        else
        {
            if (mCachedBuildRenderers.Count > 0 && mCachedBuildRenderers[0].sharedMaterial != mOrginalMat)
                Destroy(mCachedBuildRenderers[0].sharedMaterial);
            mSelectMat = new Material(mOrginalMat);
        }

        if (moveArrows != null)
        {
            // Arrows are hidden first; only the selected and moved cases turn them back on.
            moveArrows.gameObject.SetActive(false);
        }

        switch (mOperateState)
        {
            // 静态
            case OperateState.Static:
                if (movePlane != null)
                {
                    movePlane.gameObject.SetActive(false);
                }
                if (buildingBG != null)
                {
                    buildingBG.gameObject.SetActive(true);
                }

                if (null == this.mBuildAnim)
                {
                    foreach (Animation flickerAnim in flickerAnims)
                    {
                        flickerAnim.Stop();
                    }
                }

                for (int i = 0; i < mCachedBuildRenderers.Count; i++)
                {
                    mCachedBuildRenderers[i].sharedMaterial = mOrginalMat;
                }

                // Renderers return to the original material, whose shader is reset to the static
                // one. With an Animator the select material is the same object.
                mOrginalMat.shader = Shader.Find(StaticShaderName);
                this.PlayBuildAnim((int)AnimSk.Exit);

                break;
            // 已被选中（未进行移动）
            case OperateState.Selected:
                if (movePlane != null)
                {
                    movePlane.gameObject.SetActive(false);
                }

                bool showArrow = false;
                SceneManager sceneManager = WOECamera.instance.activeSceneManager;
                // Move arrows appear on plain selection only in the build and custom-map scenes.
                if (sceneManager is BuildSceneManager || sceneManager is CustomMapSceneManager)
                {
                    showArrow = true;
                }
                if (showArrow && null != this.moveArrows)
                {
                    moveArrows.gameObject.SetActive(true);
                }

                if (buildingBG != null)
                {
                    buildingBG.gameObject.SetActive(true);
                }

                {
                    mSelectMat.shader = Shader.Find(SelectShaderName);

                    for (int i = 0; i < mCachedBuildRenderers.Count; i++)
                    {
                        mCachedBuildRenderers[i].sharedMaterial = mSelectMat;
                    }
                }

                this.PlayBuildAnim((int)AnimSk.Scale);

                if (null == this.mBuildAnim)
                {
                    buildingRoot.GetComponent<Animation>().Play();
                    foreach (Animation flickerAnim in flickerAnims)
                    {
                        flickerAnim.Play();
                    }
                }

                break;
            // 已被选中（已进行移动）
            case OperateState.SelectedAfterMoved:
                if (movePlane != null)
                {
                    movePlane.gameObject.SetActive(false);
                }

                if (moveArrows != null)
                {
                    // While volume-selected, the arrows stay hidden in both the after-move and
                    // dragging states.
                    if (!mVolSelected)
                        moveArrows.gameObject.SetActive(true);
                }

                if (buildingBG != null)
                {
                    buildingBG.gameObject.SetActive(true);
                }

                {
                    mSelectMat.shader = Shader.Find(SelectShaderName);

                    for (int i = 0; i < mCachedBuildRenderers.Count; i++)
                    {
                        mCachedBuildRenderers[i].sharedMaterial = mSelectMat;
                    }
                }

                this.PlayBuildAnim((int)AnimSk.Selected);

                if (null == this.mBuildAnim)
                {
                    foreach (Animation flickerAnim in flickerAnims)
                    {
                        flickerAnim.Play();
                    }
                }
                break;
            // 正在移动建筑对象
            case OperateState.Moved:
                if (movePlane != null)
                {
                    movePlane.gameObject.SetActive(true);
                }
                if (moveArrows != null)
                {
                    if (!mVolSelected)
                        moveArrows.gameObject.SetActive(true);
                }
                if (buildingBG != null)
                {
                    buildingBG.gameObject.SetActive(false);
                }

                {
                    mSelectMat.shader = Shader.Find(MoveShaderName);

                    for (int i = 0; i < mCachedBuildRenderers.Count; i++)
                    {
                        mCachedBuildRenderers[i].sharedMaterial = mSelectMat;
                    }
                }

                this.PlayBuildAnim((int)AnimSk.Selected);

                if (null == this.mBuildAnim)
                {
                    foreach (Animation flickerAnim in flickerAnims)
                    {
                        flickerAnim.Play();
                        // Rewinding restarts each flicker from its first frame whenever dragging
                        // begins.
                        flickerAnim.Rewind();
                    }
                }

                // The dragged building sits at the move height, above the static height, so the
                // outline left at the old spot shows underneath.
                pos.y = yMoveOffset;
                break;
            default:
                break;
        }

        
        transform.position = pos;

        // A copy that no renderer ended up using (the Static case) is destroyed. mSelectMat is
        // then cleared, and the next state change creates a fresh copy.
        if (mSelectMat != mOrginalMat && (mCachedBuildRenderers.Count == 0 || mCachedBuildRenderers[0].sharedMaterial != mSelectMat))
            Destroy(mSelectMat);
        mSelectMat = null;
    }

    public void Aimed()
    {
        // The arrow component is added once and re-initialised at the UI height on every aim.
        if (mTargetArrow == null)
        {
            mTargetArrow = gameObject.AddComponent<TargetArrow>();
        }
        mTargetArrow.Init(mUIYOffset);
    }

    // 对随机在建筑四周边缘某个位置的攻击位置信息进行排序
    protected int SortTargetPointNumCompare(TargetPoint point1, TargetPoint point2)
    {
        // Points are ordered by num, then by weight. Example: num 0 with weight 102 sorts before
        // num 1 with weight 0.
        if (point1.num < point2.num)
        {
            return -1;
        }
        else if (point1.num > point2.num)
        {
            return 1;
        }
        else
        {
            // 等级值（权重）小的排前面
            if (point1.weight < point2.weight)
            {
                return -1;
            }
            else if (point1.weight > point2.weight)
            {
                return 1;
            }
        }
        return 0;
    }

    // 给建筑四周边缘的点进行排序，从左下角开始顺时针
    protected void FindTargetPoint(List<TargetPoint> list, MapPos startPos, int width, int height)
    {
        // Walks the rectangle's border as a closed ring: right along the top from startPos, down
        // the right side, left along the bottom, then up the left side, stopping before startPos.
        // That gives 2w+2h-4 points, 24 for 7x7, with list neighbours adjacent on the map.
        TargetPoint point = new TargetPoint(startPos);
        list.Add(point);

        for (int i = 1; i < width; i++)
        {
            MapPos pos = new MapPos(startPos);
            pos.x += i;
            point = new TargetPoint(pos);
            list.Add(point);
            if (i == width - 1)
            {
                startPos = pos;
            }
        }
        for (int i = 1; i < height; i++)
        {
            MapPos pos = new MapPos(startPos);
            pos.y += i;
            point = new TargetPoint(pos);
            list.Add(point);
            if (i == height - 1)
            {
                startPos = pos;
            }
        }
        for (int i = 1; i < width; i++)
        {
            MapPos pos = new MapPos(startPos);
            pos.x -= i;
            point = new TargetPoint(pos);
            list.Add(point);
            if (i == width - 1)
            {
                startPos = pos;
            }
        }
        for (int i = 1; i < height - 1; i++)
        {
            MapPos pos = new MapPos(startPos);
            pos.y -= i;
            point = new TargetPoint(pos);
            list.Add(point);
        }
    }

    // 受到攻击时震动
    protected void SetBuildHitEffect()
    {
        // Later hits within the 0.5 s window are ignored, and the coroutine below clears the flag.
        if (!inBuildHitEffect)
        {
            EffectManager.instance.EffectHitBuilding(this.transform.position);
            inBuildHitEffect = true;
            this.StartCoroutine(ClearBuildHitEffect(0.5f));
        }
    }

    // 延时清空
    IEnumerator ClearBuildHitEffect(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        inBuildHitEffect = false;
    }

    public virtual void Sell()
    {
    }

    // 根据服务器传来的消息，让建筑物显示销毁动画，并删除掉
    public override void StateReplayDestroy(WOEMessage msg)
    {
        // Same teardown as StateDestory, but this path is the one used in record mode, where
        // StateDestory returns early.
        if (mAnim != null)
        {
            mAnim.SetDestory();
            mAnim.EffectDestory(mWidth);
        }

        MapManager.instance.UpdateGraph(this, mBuildingRect, false);
        AStarPath.instance.UpdateGraph(mColliderRect, objectID, false);
        base.StateReplayDestroy(msg);

        HighLimitSceneManger sceneManager = WOECamera.instance.activeSceneManager as HighLimitSceneManger;
        if (sceneManager != null)
        {
            sceneManager.ObjectDestroyed(this);
        }
    }

    // 放置过程中检测占用区域是否与OccupancyMap中的有冲突
    public void CheckBuildingOccupancyArea()
    {
        // During volume selection the color follows mCanPutDown, which is set from outside; the
        // map is not queried and BuildOrNot is left alone.
        if (mVolSelected)
        {
            if (movePlane != null)
            {
                Color color = mCanPutDown ? Color.green : Color.red;
                movePlane.GetComponent<Renderer>().material.color = color;
            }
            return;
        }

        bool error = false;
        if (MapManager.instance.IsOccupancy(mBuildingRect))
        {
            if (movePlane != null)
                movePlane.GetComponent<Renderer>().material.color = Color.red;
            error = true;
        }
        else
        {
            if (movePlane != null)
                movePlane.GetComponent<Renderer>().material.color = Color.green;
        }

        if(mBuildOrNot != null)
        {
            mBuildOrNot.canBuild = !error;
        }
    }

    // 修改影响闪光的子状态
    protected virtual void SetAccState(bool isPlay)
    {
    }

    // 获取当前加速状态
    public int CurAccRatio
    {
        get
        {
            // 1 means no speed-up: there is no data, or the end time is not after server time.
            // Otherwise the ratio configured for this building's accelerate type is returned.
            if (AccData == null)
                return 1;
            if (AccData.endTime > DalteRen.instance.GetServerTime())
                return Conf.RatioAttribute.GetRatio(mAccType);
            return 1;
        }
    }

    // 获取某一时间的加速状态
    protected int GetAccRatio(int startTime)
    {
        if(AccData == null)
        {
            return 1;
        }

        // Strict comparison: when endTime equals startTime, this returns 1, while IsAccInTime
        // returns true for the same time.
        if(AccData.endTime > startTime)
        {
            return Conf.RatioAttribute.GetRatio(mAccType);
        }        

        return 1;
    }

    // 判断某一时间是否在加速时间段中
    protected bool IsAccInTime(int startTime)
    {
        if (AccData == null)
        {
            return false;
        }

        // An end time equal to the queried time still counts as inside the window.
        if (AccData.endTime < startTime)
        {
            return false;
        }

        return true;
    }

    // 判断当前时刻有没有加速产品效果
    protected bool HasAcc
    {
        get
        {
            if (AccData == null)
            {
                return false;
            }

            // Like IsAccInTime, but measured at the current server time.
            if (AccData.endTime < DalteRen.instance.GetServerTime())
            {
                return false;
            }

            return true;
        }
    }

    // 加速道具时效结束时上层结构不再调用PlayAccParticle，该函数防止view没有关闭
    protected void UpdateAccStatus()
    {
        int curTime = 0;
        // With no data the effect is switched off. While the end time lies ahead nothing happens,
        // and only a strictly earlier end time switches it off.
        if (AccData == null)
        {
            SetAccState(false);
            return;
        }
        curTime = (int)DalteRen.instance.GetServerTime();
        if(AccData.endTime > curTime)
        {
            return;
        }

        if (AccData.endTime < curTime)
        {
            SetAccState(false);
        }
    }

    // 使用时会自动加载
    private void LoadAccelerateItem()
    {
        // Skipped for types with no accelerate kind or no cost config at the current level.
        if (!CanAccelerate)
            return;

        Conf.AccelerateData data = null;
        // Barracks take their data from integrated training, and only in the build scene; every
        // other building looks up an item by uID.
        if (this is Barracks)
        {
            CocData.IntegratedTrainingData itemData = IntegratedTrainingManager.Instance.Data;
            SceneManager sceneManager = WOECamera.instance.activeSceneManager;
            if (sceneManager is BuildSceneManager && itemData != null)
                data = itemData.acc_data;
        }
        else
        {
            data = ProductiveManager.Instance.GetAccelerateItem(uID);
        }
        SetAccelerateData(data);
    }

    // 加速数据
    public virtual Conf.AccelerateData AccData
    {
        get { return mAccData; }
    }

    // 是否可以加速建筑
    public bool CanAccelerate
    {
        get {
            // Needs both an accelerate type and a cost config for that type at the current level.
            if (mAccType == Conf.ProType.None)
                return false;
            Conf.CostConf conf = Conf.BaseConf<Conf.ProductiveConfManager>.Instance.GetAccCostConfig(mAccType, level);
            if (conf == null)
                return false;
            return true;
        }
    }

    // 加速类型
    public Conf.ProType AccType { get { return mAccType; } }

    // 建筑获得加速道具或状态进入视野
    public virtual void SetAccelerateData(Conf.AccelerateData data)
    {
        // Types without an accelerate kind ignore incoming data entirely.
        if (mAccType == Conf.ProType.None)
            return;

        mAccData = data;
        // Hooks the data's change callback to SetAccState, so later changes to the item turn the
        // effect on or off, then turns it on right away.
        if (mAccData != null)
            mAccData.sDataChanged = SetAccState;
        SetAccState(true);
    }

    protected bool PlayAccParticle(ParticleSystem ps, bool isPlay)
    {
        int curTime = 0;
        // Toggles the particle system's parent object with the play flag. An expired item forces
        // it off, and the return value tells whether it is now playing.
        if (AccData == null)
        {
            ps.transform.parent.gameObject.SetActive(false);
            return false;
        }
        curTime = (int)DalteRen.instance.GetServerTime();
        if (AccData.endTime < curTime)
            isPlay = false;

        ps.transform.parent.gameObject.SetActive(isPlay);
        if (isPlay)
            ps.Play();
        else
            ps.Stop();
        return isPlay;
    }

    protected BuildSceneManager BuildMgr
    {
        get
        {
            // Null whenever the active scene is not the build scene.
            BuildSceneManager sceneManager = null;
            sceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
            return sceneManager;
        }
    }

    // （非客户端）详见BuildingOperate.cs
    public virtual int OperateCode
    {
        get
        {
            // The base building offers only the info operation; subclasses add more flags.
            int code = 0;
            // 信息
            code |= BuildingOperate.Type.OPERATE_Info;

            return code;
        }
    }

    // 在现有code基础上清除标志
    protected int ClearOperateCode(int code, int cBit)
    {
        // OR then XOR clears the bit whether or not it was set, e.g. 0b101 with bit 0b100 gives
        // 0b001, and 0b001 also gives 0b001.
        code |= (cBit);
        int out_code = code ^ cBit;
        return out_code;
    }

    // 升级相关（非客户端）
    protected int UpgradeCode
    {
        get
        {
            // 升级过程图标
            int code = 0;
            // While upgrading: Cancel unless the upgrade resource is diamonds, FinishNow always,
            // and MoreUpgrades when at least one configured time item is held.
            if (State == WOEStateID.STATE_Upgrade)
            {
                // 取消
                if(upgradeResource != Resource.RESOURCE_Diamond)
                    code |= BuildingOperate.Type.OPERATE_Cancel;

                // 加速
                code |= BuildingOperate.Type.OPERATE_FinishNow;

                // 加速道具(时间包)
                Conf.GameplayConfManager.BuildAccTimeConf conf = Conf.BaseConf<Conf.GameplayConfManager>.Instance
                .GetConfig<Conf.GameplayConfManager.BuildAccTimeConf>();
                foreach (string key in conf.ItemCodes)
                {
                    if (ItemDataManager.Instance.getLeftNumber(key) > 0)
                    {
                        code |= BuildingOperate.Type.OPERATE_MoreUpgrades;
                        break;
                    }
                }
            }

            // 升级按钮
            else
            {
                int maxLevel = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetMaxLevel(objectID);
                int twallow = Conf.BaseConf<Conf.TownLimitedConfManager>.Instance.GetBuildingMaxUpgradeLevel(objectID);
                // Upgrade is offered below the building's max level and up to the town limit
                // inclusive. With max 10 and limit 5, level 5 can still upgrade but level 6
                // cannot.
                if (level < maxLevel && level <= twallow)
                {
                    code |= BuildingOperate.Type.OPERATE_Upgrade;
                } 
            }

            return code;
        }
    }

    // 建筑描述
    public virtual string Intro
    {
        get
        {
            // The key combines a fixed prefix with objectID, so each building type has its own
            // text entry.
            return Conf.LangMappingKeys.GetString("INTRO_" + this.objectID);
        }
    }

    // 由于权限变化，建筑位置要重置一下（有占用标志）（有禁忌时）
    public virtual void ReplacedBuildPosition()
    {
        // Repeats Init's placement from saved data, but with no occupancy check, and then
        // re-registers both graphs.
        InitRect(WOEUtility.OneDimenToTwoDimen(this.BuildingData.leftTopPos, ObjectType.OT_Building));

        Vector3 pos = WOEUtility.LeftTopToBuildingPos(mBuildingRect);
        pos.y = yMoveOffset;
        transform.position = pos;

        operateState = OperateState.Static;
        MapManager.instance.UpdateGraph(this, mBuildingRect, true);
        AStarPath.instance.UpdateGraph(mColliderRect, objectID, true);

        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, uID, uID, 0.0f);
    }

    enum AnimSk
    {
        /// <summary>
        /// Each value is written as an integer into the Animator's anim parameter by PlayBuildAnim.
        /// </summary>
        Idle = 0,
        Scale = 1,                  // 信息窗口触发
        Selected = 2,               // 保持移动状态
        Froze = 3,                  // 移动建筑物
        Exit = 5,                   // 退出
        Show = 10
    }

    // 建筑的操作状态
    public enum OperateState
    {
        /// <summary>
        /// None is the default value, so the first assignment of any real state triggers a visual
        /// update.
        /// </summary>
        None = 0,
        Static = 1,
        Selected = 2,
        SelectedAfterMoved = 3,
        Moved = 4
    }

    public void PlayBuildAnim(int sk)
    {
        // The Animator is looked up lazily and cached; buildings without one silently ignore the
        // call.
        if (null == this.mBuildAnim)
        {
            this.mBuildAnim = this.GetComponent<Animator>();
        }

        if (null == this.mBuildAnim)
            return;

        mBuildAnim.SetInteger(cArgAnim, sk);
    }

    public void PlayBuildAnim(string aName)
    {
        if (null == this.mBuildAnim)
        {
            this.mBuildAnim = this.GetComponent<Animator>();
        }

        if (null == this.mBuildAnim)
            return;

        // Plays an Animator state directly by name instead of going through the anim parameter.
        mBuildAnim.Play(aName);
    }

    public void StopAnim()
    {
        if (null == this.mBuildAnim)
            return;
    }

    public void SetFrozeAnim()
    {
        // Changes the shader on the original material itself, which every cached renderer showing
        // it shares.
        if (null != mOrginalMat)
            mOrginalMat.shader = Shader.Find(MoveShaderName);
        this.PlayBuildAnim((int)AnimSk.Froze);
    }
    public void StopFrozeAnim()
    {
        // Restores the static shader on the shared material and sends the animator the exit value.
        if (null != mOrginalMat)
            mOrginalMat.shader = Shader.Find(StaticShaderName);

        this.PlayBuildAnim((int)AnimSk.Exit);
    }

    // 获取建筑的静态表数据
    public virtual Conf.BuildingConf BuildConf
    {
        get
        {
            return mBldConf;
        }
    }

    // 获取建筑升级的静态表数据
    public virtual Conf.BuildingUpgradeConf BuildUpgradeConf
    {
        get
        {
            return mBldUpConf;
        }
    }

    // 建造飞建所需
    public void RefreshUpgradeBar()
    {
        // Adds the bar if missing and re-initialises it from the saved end time and the current
        // upgrade duration.
        if (null == this.mUpgradeBar)
        {
            this.mUpgradeBar = this.gameObject.AddComponent<UpgradeBar>();
        }
        this.mUpgradeBar.Init(mUIYOffset, mBuildingData.updateEndTime, mUpgradeTime);
    }


    public void PlayFastBuildCfx()
    {
        // Plays the fast-build effect at the building position, passing the footprint width.
        EffectManager.instance.EffectFastBuild(this.transform.position, mWidth);
    }
}
