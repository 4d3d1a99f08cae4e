/*
 * Wall segment building that picks its sprite direction from the walls on the four neighbouring
 * map cells and refreshes those neighbours whenever it is built, moved or confirmed. Two static
 * fields shared by all walls carry a continuous-build chain from one confirmed wall to the next
 * until a build is cancelled, a wall is moved or the count limit is reached. On destruction it
 * flags the armies aiming at walls so they seek again, and it frees the wall cell in the path
 * grid. It also plays timed balefire effects, either a direction-specific sprite animation or a
 * particle system, whose colour, offset and clip depend on the wall level.
 */
using UnityEngine;
using System.Collections;
using Conf;
using System.Collections.Generic;
using Algorithm;
/// <summary>
/// Wall
/// </summary>
public class Wall : WOEBuilding
{
	private WallAnim mWallAnim;

    /// <summary>
    /// Shared by every Wall: the direction of the running continuous-build chain, passed by ref to
    /// the build scene manager and reset to None when the chain ends.
    /// </summary>
    private static Direct mLastDirect = 0;
    private static bool mContinuousBuild = false;
    public bool isIgnoreByTrajan = false;
    public tk2dSpriteAnimator[] tk2dAnimBalefiles;
    public ParticleSystem cfxBalefire;
    public Vector3 orgPos = Vector3.zero;
    public List<Color> balefireColors;
    /// <summary>
    /// Counts of wall neighbours along x (cells x-1, x+1) and y (cells y-1, y+1), filled by
    /// CalculateCorners and read by Corners.
    /// </summary>
    private int xNum = 0;
    private int yNum = 0;
    public List<Vector3> offsets;
    /// <summary>
    /// Direction set by the last InitWallDirect; CancelMove restores it and StartBalefire picks its
    /// effect from it.
    /// </summary>
    private WallDirect mOldDirect;

    private Material mOrgFireMat;
    private static Material sCyanFireMat;

    /// <summary>
    /// Read through GameplayConfManager in StateDestory; a value above zero switches on each
    /// option.
    /// </summary>
    public class TrojansCnf
    {
        public int FixedTrojansChangedTarget = 0;
        public int DontChangeOtherTrojansTarget = 0;
    }
	
    protected override void Awake()
    {
        base.Awake();
        mWallAnim = mAnim as WallAnim;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        UpdateCurWallDirect();

        isIgnoreByTrajan = false;

        SetBaleFireMaterials();
    }

    public override void StateDestory(int senderID)
    {
        if (InRecordEventMode)
        {
            return;
        }

        // Stopping coroutines here also cancels any pending StopBalefire.
        base.StopAllCoroutines();

        SceneManager scene = WOECamera.instance.activeSceneManager;
        scene.CulAllWallNode();

        // When trojans may cross walls, the wall's cell in the path grid is set to 0 once the wall
        // falls.
        if (BFSManager.Instance.CrossConf.canTrojanCrossWall > 0)
        {
            MapPos pos = BuildingRect.leftTop;
            BFSManager.Instance.SetMapData(pos.x, pos.y, 0);
        }

        mAttackerList.Clear();
        List<WOEAvatar> avatars = WOECamera.instance.activeSceneManager.GetArmyList();
        for (int i = 0; i < avatars.Count; i++)
        {
            WOEAvatar avatar = avatars[i];
            bool isIgnore = false;
            TrojansCnf conf = GameplayConfManager.Instance.GetConfig<TrojansCnf>();
			
			conf.FixedTrojansChangedTarget = -1;
			
            if(conf.FixedTrojansChangedTarget > 0)
            {
                if(avatar.objectID == WOEObjectID.AID_BombTrojans
                   && (avatar.target == null || avatar.target.State == WOEStateID.STATE_Destroy))
                {
                    isIgnore = true;
                }
                else
                {
                    isIgnore = avatar.State != WOEStateID.STATE_Destroy && 
                           avatar.target != null &&
                           avatar.target.objectID == WOEObjectID.BID_Wall &&
                           !(avatar.objectID == WOEObjectID.AID_BombTrojans);
                }
            }
            else 
            {
                // An avatar is flagged when it is alive and targets any wall, except the bomb
                // trojan whose uID matches the sender that destroyed this wall.
                isIgnore = avatar.State != WOEStateID.STATE_Destroy && 
                       avatar.target != null &&
                       avatar.target.objectID == WOEObjectID.BID_Wall &&
                       !(avatar.objectID == WOEObjectID.AID_BombTrojans  && avatar.uID == senderID);
            }
            
            // With this option on, a bomb trojan aiming at a different wall keeps its target and
            // is not flagged.
            if(conf.DontChangeOtherTrojansTarget > 0 && isIgnore && avatar.objectID == WOEObjectID.AID_BombTrojans
               && this != avatar.target)
            {
                isIgnore = false;
            }
            
            if (isIgnore)
            {
                // Flagged avatars are marked to re-seek and collected before the base destroy
                // runs.
                avatar.mReseekCauseWallDestory = true;
                mAttackerList.Add(avatar);
            }
        }

        base.StateDestory(senderID);

        BattleSceneManager sceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        if (sceneManager != null)
        {
            // count trojan.
            WOEObject destroyer = sceneManager.GetObjectFromID(senderID, false);
            if (destroyer != null && destroyer.objectID == WOEObjectID.AID_BombTrojans)
            {
                // Achievement entry 18 is counted only in a battle scene and only when the
                // destroyer is a bomb trojan.
                PlayerManager.instance.achievements[18].CurrentValue += 1;
                PlayerManager.instance.achievements[18].isDirty = true;
            }
        }
    }
	
	public override void Build(MapPos leftTop)
	{
		base.Build(leftTop);
		if (mWallAnim != null) {
			mWallAnim.SetDirect(WallDirect.Center);
		}

        // Outside a continuous chain, a fresh build starts with no carried direction.
        if (!mContinuousBuild)
        {
            mLastDirect = Direct.None;  // 连续建造结束
        }
	}

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        // Refreshes this wall's direction and its four neighbours now that the placement is final.
        UpdateCurWallDirect();

        BuildingCountConf count = TownLimitedConfManager.Instance.GetData(objectID);
        Dictionary<WOEObjectID, int> bldCnt = WOECamera.instance.activeSceneManager.GetBuildingOverview();

        // The chain continues while the placed count of this type is below its town limit, or
        // always in edit mode; the build scene manager may update mLastDirect through the ref.
        if(bldCnt[objectID] < count.Count || DalteRen.instance.isEditMode)
        {
            mContinuousBuild = true;    // 允许连续建造墙
            WOECamera.instance.buildSceneManager.ContinuousBuild(objectID, mBuildingRect, ref mLastDirect);
        }
        else
        {
            mContinuousBuild = false;
            WOECamera.instance.buildSceneManager.lastestBuilding = null;
        }
    }

    protected override void CancelBuild()
    {
        // Cancelling ends the chain for every wall, since the flag is static.
        mContinuousBuild = false;
        WOECamera.instance.buildSceneManager.lastestBuilding = null;
        base.CancelBuild();
    }

    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();

        // Reaching level 1 updates the listed achievements.
        if(mLevel == 1)
        {
            PlayerManager.instance.UpdateRecAchievements(new int[] {28, 36, 46, 59, 67}, false);
        }

        // The balefire colour and glow clip depend on level, so they are reapplied after each
        // upgrade.
        SetBaleFireMaterials();
    }

    // 移动的时候取消连续建造墙
    protected override void Move(MapPos delta)
    {
        base.Move(delta);
        // A moved wall cannot continue the build chain, so the carried direction is dropped.
        mLastDirect = Direct.None;
    }

    // 完成移动之后更新墙的方向
    protected override void CompleteMove()
    {
        // Runs before base.CompleteMove: refreshes the new position and its neighbours, then the
        // neighbours around mOldBuildingRect, which lost a connection.
        UpdateCurAndOldWallDirect();
        base.CompleteMove();
    }

    /// <summary>
    /// Init Wall Direct
    /// </summary>
    public void InitWallDirect()
    {
        // Walls without a WallAnim have no direction to set and skip the corner count too.
        if (mWallAnim == null)
        {
            return;
        }

        WallDirect direct = WallDirect.Center;

        // Left Wall
        MapPos leftwall = new MapPos(mBuildingRect.leftTop);
        leftwall.x--;
        WOEBuilding leftObj = MapManager.instance.arrayMap[leftwall.x, leftwall.y];

        // A wall at x-1 gives DirL and a wall at y-1 gives DirR; both together give DirRL.
        if (MapManager.instance.CheckBuildingBorder(leftwall)
            && leftObj != null && leftObj.objectID == WOEObjectID.BID_Wall)
        {
            direct = WallDirect.DirL;
        }


        // Right Wall
        MapPos rightwall = new MapPos(mBuildingRect.leftTop);
        rightwall.y--;
        WOEBuilding rightObj = MapManager.instance.arrayMap[rightwall.x, rightwall.y];

        if (MapManager.instance.CheckBuildingBorder(rightwall)
            && rightObj != null && rightObj.objectID == WOEObjectID.BID_Wall)
        {
            if (direct == WallDirect.DirL)
            {
                direct = WallDirect.DirRL;
            }
            else
            {
                direct = WallDirect.DirR;
            }
        }

        bool isBottom = false;
        MapPos dbottomMap = new MapPos(mBuildingRect.leftTop);
        dbottomMap.x++;
        // The cell at x+1 counts as the bottom neighbour and y+1 as the top neighbour.
        WOEBuilding bottomObj = MapManager.instance.arrayMap[dbottomMap.x,dbottomMap.y];

        // check if the wall's bottom neighbor is a wall or not
        if (MapManager.instance.CheckBuildingBorder(dbottomMap)
            && bottomObj != null && bottomObj.objectID == WOEObjectID.BID_Wall)
        {
            isBottom = true;
        }

        bool isTop = false;
        MapPos dTopMap = new MapPos(mBuildingRect.leftTop);
        dTopMap.y++;
        WOEBuilding topObj = MapManager.instance.arrayMap[dTopMap.x,dTopMap.y];
        // check if the wall's top neighbor is a wall or not
        if (MapManager.instance.CheckBuildingBorder(dTopMap)
            && topObj != null && topObj.objectID == WOEObjectID.BID_Wall)
        {
            isTop = true;
        }

        // Example: a level-3 wall with level-3 walls at x-1 and x+1 and none at y+1 becomes DirLE.
        // A neighbour of level 0 also counts as matching.
        if (direct == WallDirect.DirL && isBottom && !isTop)
        {
            if (level == leftObj.level || leftObj.level == 0)
            {
                if (level == bottomObj.level || bottomObj.level == 0)
                {
                    direct = WallDirect.DirLE;
                }
            }
        }

        // Mirror case: DirR with a wall above (y+1) and none below (x+1) becomes DirRE when the
        // neighbour levels match or are 0.
        if (direct == WallDirect.DirR && isTop && !isBottom)
        {
            if (level == rightObj.level || rightObj.level == 0)
            {
                if (level == topObj.level || topObj.level == 0)
                {
                    direct = WallDirect.DirRE;
                }
            }
        }

        // Stored so CancelMove can restore it and StartBalefire can choose its effect.
        mOldDirect = direct;

        mWallAnim.SetDirect(direct);
        CalculateCorners();
    }

    /// <summary>
    /// Update Current Wall Direct
    /// </summary>
    private void UpdateCurWallDirect()
    {
        InitWallDirect();

        // Neighbours only rerun InitWallDirect, which never calls UpdateSurround, so the refresh
        // stops after one ring.
        UpdateSurround(mBuildingRect.leftTop);
    }

    /// <summary>
    /// Update Current Direct And OldDirect
    /// </summary>
    private void UpdateCurAndOldWallDirect()
    {
        UpdateCurWallDirect();

        UpdateSurround(mOldBuildingRect.leftTop);
    }

    /// <summary>
    /// Refreshes the four orthogonal neighbours of the given cell.
    /// </summary>
    private void UpdateSurround(MapPos pos)
    {
        UpdateSurround(pos, Direct.Right);
        UpdateSurround(pos, Direct.Down);

        UpdateSurround(pos, Direct.Up);
        UpdateSurround(pos, Direct.Left);
    }

    private void UpdateSurround(MapPos leftTop, Direct direct)
    {
        // Offsets: Up y-1, Down y+1, Left x-1, Right x+1. The border check comes before the map is
        // indexed.
        MapPos map = new MapPos(leftTop);

        switch (direct)
        {
            case Direct.Up:
                map.y--;
                break;

            case Direct.Down:
                map.y++;
                break;

            case Direct.Left:
                map.x--;
                break;

            case Direct.Right:
                map.x++;
                break;
        }

        if (!MapManager.instance.CheckBuildingBorder(map))
        {
            return;
        }

        WOEBuilding building = MapManager.instance.arrayMap[map.x, map.y];

        if (building != null && building.objectID == WOEObjectID.BID_Wall)
        {
            (building as Wall).InitWallDirect();
        }
    }

    public override void StateReplayDestroy(WOEMessage msg)
    {
        mAttackerList.Clear();
        List<WOEAvatar> avatars = WOECamera.instance.activeSceneManager.GetArmyList();
        for (int i = 0; i < avatars.Count; i++)
        {
            WOEAvatar avatar = avatars[i];
            // In replay every bomb trojan is skipped; other live avatars targeting a wall are
            // flagged to re-seek.
            if (avatar.objectID == WOEObjectID.AID_BombTrojans)
            {
                continue;
            }

            if (avatar.State != WOEStateID.STATE_Destroy &&
                  avatar.target != null &&
                  avatar.target.objectID == WOEObjectID.BID_Wall)
            {
                if (avatar.objectID != WOEObjectID.AID_BombTrojans || avatar.uID != msg.sender)
                {
                    avatar.mReseekCauseWallDestory = true;
                    mAttackerList.Add(avatar);
                }
            }
        }

        if (BFSManager.Instance.CrossConf.canTrojanCrossWall > 0)
        {
            MapPos pos = BuildingRect.leftTop;
            BFSManager.Instance.SetMapData(pos.x, pos.y, 0);
        }
        base.StateReplayDestroy(msg);
    }

    protected override void CancelMove()
    {
        base.CancelMove();
        // Puts back the sprite direction stored by the last InitWallDirect.
        mWallAnim.SetDirect(mOldDirect);
    }

    public void UpdateDirect(WallDirect dir)
    {
        mWallAnim.SetDirect(dir);
    }

    public override int OperateCode
    {
        get
        {
            int ret = base.OperateCode;

            if (null == BuildMgr)
                return ret;

            // Upgrade and both selection operations are offered only when a build manager exists.
            ret |= UpgradeCode;
            ret |= BuildingOperate.Type.OPERATE_SelectVol;
            ret |= BuildingOperate.Type.OPERATE_SelectLvVol;


            return ret;
        }
    }

    public bool StartTorch(float duration)
    {
        // Only walls with exactly one x and one y wall neighbour (Corners 1) show the torch.
        if (Corners != 1)
        {
            return false;
        }
        // Coroutines cannot start on an inactive object, so the effects are just hidden.
        if (!isActiveAndEnabled)
        {
            ClearBalefire();
            return false;
        }
        
        // Cancels any earlier StopBalefire so a new effect is not cut short by it.
        base.StopAllCoroutines();
        
        SetBaleFireOffset();
        
        cfxBalefire.gameObject.SetActive(true);
        cfxBalefire.Play();
        
        //stop balefire..
        StartCoroutine(StopBalefire(duration));
        return true;
    }

    public bool StartBalefire(float duration, float lastScale)
    {
        // Destroyed walls, live or in replay, show no effect.
        if (State == WOEStateID.STATE_Destroy || State == WOEStateID.STATE_ReplayDestroy)
        {
            // 墙被破坏的时候,那么不产生特效1
            return false;
        }

        int dir = -1;
        // DirRE uses animator 0, DirLE uses animator 1; any other direction falls back to the
        // particle system.
        if (mOldDirect == WallDirect.DirRE) // 水平向右下方的墙
        {
            dir = 0;
        }
        else if (mOldDirect == WallDirect.DirLE) // 水平向左下方的墙
        {
            dir = 1;
        }

        if (!isActiveAndEnabled)
        {
            return false;
        }

        base.StopAllCoroutines();

        float ts = lastScale;
        if (dir >= 0)
        {
            tk2dSpriteAnimator ani = tk2dAnimBalefiles[dir];
            tk2dSpriteAnimationClip clip = ani.DefaultClip;
            ani.gameObject.SetActive(true);
            
            // Sets fps to frame count / lastScale, so the clip plays once over lastScale seconds.
            // Example: 10 frames and lastScale 2 give 5 fps.
            ani.ClipFps = 1f / (ts / ani.DefaultClip.frames.Length);
            ani.StopAndResetFrame();
            ani.Play(clip, 0f, ani.ClipFps);
        }
        else
        {
            SetBaleFireOffset();
            
            cfxBalefire.gameObject.SetActive(true);
            cfxBalefire.Play();
        }


        //stop balefire..
        StartCoroutine(StopBalefire(ts));

        return true;
    }
	
	private IEnumerator StopBalefire(float duration)
	{
	    yield return new WaitForSeconds(duration);
		ClearBalefire();
	}

    private void CalculateCorners()
    {
        // The counts are rebuilt from zero on each call, so repeated calls do not accumulate.
        xNum = 0;
        yNum = 0;

        MapPos mapPos = new MapPos(mBuildingRect.leftTop);
        mapPos.x -= 1;

        WOEBuilding obj = MapManager.instance.arrayMap[mapPos.x, mapPos.y];
        if (obj is Wall)
        {
            xNum++;
        }

        mapPos = new MapPos(mBuildingRect.leftTop);
        mapPos.x += 1;
        
        obj = MapManager.instance.arrayMap[mapPos.x, mapPos.y];
        if (obj is Wall)
        {
            xNum++;
        }

        mapPos = new MapPos(mBuildingRect.leftTop);
        mapPos.y -= 1;
        
        obj = MapManager.instance.arrayMap[mapPos.x, mapPos.y];
        if (obj is Wall)
        {
            yNum++;
        }

        mapPos = new MapPos(mBuildingRect.leftTop);
        mapPos.y += 1;
        
        obj = MapManager.instance.arrayMap[mapPos.x, mapPos.y];
        if (obj is Wall)
        {
            yNum++;
        }
    }

    private void SetBaleFireOffset()
    {
        // Levels 0 and 1 both use offsets[0]; without a matching offset the position stays
        // unchanged.
        int lv = this.level - 1;

        lv = lv < 0 ? 0 : lv;
        if (offsets != null && offsets.Count > lv)
        {
            cfxBalefire.transform.localPosition = orgPos + offsets[lv];
        }
    }

    public int Corners
    {
        // One neighbour on each axis (an L bend) gives 1, one on one axis and two on the other (a
        // T) gives 2, two on both (a cross) gives 4, and any other shape gives 0.
        get
        {
            if (xNum == 1 && yNum == 1)
            {
                return 1;
            }
            else if (xNum == 1 && yNum == 2)
            {
                return 2;
            }
            else if (xNum == 2 && yNum == 1)
            {
                return 2;
            }
            else if (xNum == 2 && yNum == 2)
            {
                return 4;
            }
            else
            {
                return 0;
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
        StopAllCoroutines();
    }
    private void ClearBalefire()
    {
        //stop balefire..
        base.StopAllCoroutines();
        
        foreach(tk2dSpriteAnimator ani in tk2dAnimBalefiles)
        {
            ani.gameObject.SetActive(false);
        }
        cfxBalefire.gameObject.SetActive(false);
    }

    private void SetBaleFireMaterials()
    {
        // The colour index is level-1 clamped at 0; a level beyond the colour list keeps the
        // current colour.
        int lv = level - 1;
        if (lv < 0)
            lv = 0;

        if (lv < balefireColors.Count)
        {
            cfxBalefire.startColor = balefireColors[lv];
        }
        
        int WallIndex = level;
        string clipName = "Wall{0}glow";
        // The clip name uses the raw level, e.g. level 3 gives "Wall3glow". Animators without that
        // clip keep their current default clip.
        string dirClipName = string.Format(clipName, WallIndex);
        foreach (tk2dSpriteAnimator ani in tk2dAnimBalefiles)
        {
            int clipId = ani.GetClipIdByName(dirClipName);
            if (clipId != -1)
            {
                ani.DefaultClipId = clipId;
            }
        }
    }
}
