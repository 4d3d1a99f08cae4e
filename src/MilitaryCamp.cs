/*
 * Keeps a camp's stored troops as entries of avatar id and count in the building data, and shows
 * them as Army objects standing on cells around the building. UpdateMovePosList builds the cells
 * they may occupy, GetArmyPosition picks one of them at random, and CreateArmyOnCamp spawns one
 * Army per counted unit. CreateArmy and DestroyArmy change the count and the scene objects
 * together. Donation happens in two steps: PreDestroyArmy lowers a count and records the entry,
 * then RecalculateDonateArmy restores the count or removes a soldier depending on the result code.
 * Capacity comes from configuration by level, and the full flag drives the "full" hint.
 */
using System.Collections.Generic;

public class MilitaryCamp : WOEBuilding
{
	protected MilitaryCampData			militaryCampData;
	protected CryptoIntVar				mHousingSpace;
	
	public List<ArmyData>				militaryList 		{get{ return militaryCampData.militaryList;}} 
	public int							housingSpace 		{get{ return (int)mHousingSpace;}}
	/// <summary>
	/// Sums count times configured space for each entry. For example, 5 units of space 2 and 1 unit
	/// of space 5 give 15.
	/// </summary>
	public int							curHoused			
	{
		get
		{
			int usedSpace = 0;
			foreach(ArmyData data in militaryList)
			{
				Conf.AvatarConf avatarConf = Conf.AvatarConfManager.Instance.GetConf((WOEObjectID)data.avatar_id);
				usedSpace += data.num * avatarConf.housingSpace;
			}			
			return usedSpace; 
		}
	}
	
	protected List<Army> mAvatarList;

	protected OperateHint mOperateHint;
	
	protected bool mFull;
	public bool full
	{
		get{return mFull;}
		// The value is stored in every scene, but the hint changes only in the build scene. While
		// upgrading, the hint component is created but not shown.
		set
		{ 
			mFull = value;
			
			if(!(WOECamera.instance.activeSceneManager is BuildSceneManager))
			{
				return;
			}
			
			if(mFull)
			{
				if(mOperateHint == null)
				{
					mOperateHint = this.gameObject.AddComponent<OperateHint>();
				}
				if(mCurState != WOEStateID.STATE_Upgrade)
				{
					mOperateHint.Init(mUIYOffset,"OH_FULL");
				}
			}
			else
			{
				if(mOperateHint != null)
				{
					mOperateHint.Clear();
				}
			}
		}
	}
	//游戏逻辑用列表
	protected List<MapPos> mMovePosList;
	//临时些记录的删除对象，用于捐赠兵时更新状态
	private ArmyData mDelData;

	protected override void Awake ()
	{
		base.Awake ();
		mMovePosList = new List<MapPos>();
		mHousingSpace = 0;
	}
	
	//角色被回收时调用
	public override void Clear ()
	{
		base.Clear ();
		
		//清空操作提示
		if(mOperateHint != null)
		{
			mOperateHint.Clear();
		}
		
		if(mAvatarList != null)
		{
			mAvatarList.Clear();
		}
	}
	
	//对象重设时，进行角色的属性的初始化
	public override void Reset ()
	{
		base.Reset ();
		
		// In the HighLimitSceneManger scene no stand positions are built and no soldiers are
		// spawned.
		if(!(WOECamera.instance.activeSceneManager is HighLimitSceneManger))
		{
			UpdateMovePosList();
			CreateArmyOnCamp();
		}
	}
	
	protected override void InitWithPredefinedData()
	{
		base.InitWithPredefinedData();
		
		Conf.MilitaryCampConf conf = Conf.BuildingConfManager.Instance.militaryCamp;
		// The level is clamped to the table: a level above the last entry reads the last one, and
		// level 0 reads entry 0.
		int levelIndex = UnityEngine.Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
		mHousingSpace = conf.upgradeData[levelIndex].housingSpace;
	}
	
	public override void Init (ObjectData data)
	{
		base.Init (data);
		
		militaryCampData = mBuildingData as MilitaryCampData;  
		if(!(WOECamera.instance.activeSceneManager is HighLimitSceneManger))
		{
			UpdateMovePosList();
			CreateArmyOnCamp();
		}
	}

	public override UnityEngine.Vector3 GetAttackPosition(WOEObject obj, MapPos startPos)
	{
		if (WOECamera.instance.activeSceneManager is HighLimitSceneManger)
		{
			return base.GetAttackPosition(obj, startPos);
		}

		// Outside that scene, attackers aim at a random soldier position next to the camp instead
		// of the building itself.
		return WOEUtility.MapPosToWorldPos(GetArmyPosition(), ObjectType.OT_Avatar);
	}
	
	protected override void ConfirmBuild ()
	{
		base.ConfirmBuild ();
		
		militaryCampData = mBuildingData as MilitaryCampData;  
		
		// Only positions are refreshed when the build is confirmed; no soldiers are created here.
		if(!(WOECamera.instance.activeSceneManager is HighLimitSceneManger))
		{
			UpdateMovePosList();
		}
	}
	
	protected override void CompleteUpgrade ()
	{
		base.CompleteUpgrade ();
		
		BuildSceneManager manager = WOECamera.instance.activeSceneManager as BuildSceneManager;
		if(manager != null)
		{
			manager.BoardcastMoreSpaceToBarracks();
			manager.InitMilitaryCampHint();
		}

		//Schedule event
		PlayerManager.instance.UpdateRecAchievements(new int[]{24},
		                                              new int[]{2}, objectID);

        if (mLevel == 1) // 解锁兵营
		{
			PlayerManager.instance.UpdateRecAchievements(new int[]{18}, false);
		}

        CocData.IntegratedTrainingData itd = IntegratedTrainingManager.Instance.Data;
        if (itd != null)
        {
            // Soldier capacity changes with the camp level, so integrated-training space totals
            // are worked out again.
            itd.CalculateSoldierSpaces();
        }
	}
	
	public override void Select ()
	{
		base.Select ();

		if(mOperateHint != null)
		{
			mOperateHint.Clear();
		}
		
		if(mAvatarList == null)
			return;
		
		foreach(WOEObject army in mAvatarList)
		{
			if(army.State == WOEStateID.STATE_Idle)
			{
				(army as Army).PlayStandByAnim();
			}
		}
	}
	
	public override void UnSelect ()
	{
		base.UnSelect ();
		if(mFull)
		{
			if(mOperateHint == null)
			{
				mOperateHint = this.gameObject.AddComponent<OperateHint>();
			}
			if(mCurState != WOEStateID.STATE_Upgrade)
			{
				mOperateHint.Init(mUIYOffset,"OH_FULL");
			}
		}
	}
	
	protected override void CompleteMove ()
	{
		base.CompleteMove ();
		
		//移动结束后重设士兵的所在位置
		UpdateMovePosList();
		
		if(mAvatarList == null)
			return;
		
		// Soldiers already on a walkable cell have their pending delayed messages dropped and go
		// back to seeking. Garrison soldiers stuck on a blocked cell are placed on a new random
		// camp position and set idle. Any others are left alone.
		foreach(Army avatar in mAvatarList)
		{
			MapPos pos = WOEUtility.WorldPosToMapPos((avatar as WOEObject).transform.position, ObjectType.OT_Avatar);

			if(AStarPath.instance.IsWalkable(pos))
			{
				MessageRouter.instance.RemoveDelayedMessage(avatar.uID);
				MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek,avatar.uID,avatar.uID);
			}
			else if(avatar.armyType == ArmyType.Garrison)
			{
                MessageRouter.instance.RemoveDelayedMessage(avatar.uID);
                avatar.transform.position = WOEUtility.MapPosToWorldPos(GetArmyPosition(), ObjectType.OT_Avatar);
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, avatar.uID, avatar.uID);
			}
		}
	}
	
	//创建新的士兵，界面层调用，传入uid，和位置和血量和朝向
	public void CreateArmy(WOEObjectID objectID,MapPos pos)
	{
		// The soldier uses the player's current level for that type and is tied to this camp by
		// uID.
		AvatarData	avatarData	= new AvatarData(	objectID,
													PlayerManager.instance.Player.GetSoldierLevel(objectID),
													pos,
													true);
		WOEObject	avatar = WOECamera.instance.activeSceneManager.OnCreate(avatarData);
		if(avatar != null)
		{
			if(mAvatarList == null)
			{
				mAvatarList = new List<Army>();
			}
            Army ar = avatar as Army;
            if (ar == null)
            {
                return;
            }
            ar.campID = uID;
            mAvatarList.Add(ar);
			MessageRouter.instance.SendMessage (WOEMessageID.MSG_RESERVED_Enter, avatar.uID, avatar.uID);
		}
		
		// The count changes even when no scene object was created. Every matching entry is
		// incremented, and a new entry starts at count 1.
		bool found = false;
		for(int index = 0; index < militaryList.Count; ++index)
		{
			if(militaryList[index].avatar_id == (int)objectID)
			{
				militaryList[index].num ++;
				found = true;
			}
		}
		if(!found)
		{
			ArmyData	armyData	= new ArmyData();
			armyData.avatar_id						= (int)objectID;
			armyData.level							= 0;
			armyData.num							= 1;
			
			militaryList.Add(armyData);
		}
		
		mDirty = true;
	}
	
	//销毁士兵
	public bool DestroyArmy(WOEObjectID objectID)
	{
		// Only the first matching entry goes down by one and is removed once it reaches zero. One
		// matching scene soldier is then removed as well.
		bool found = false;
		for(int index = 0; index < militaryList.Count; ++index)
		{
			if(militaryList[index].avatar_id == (int)objectID)
			{
				militaryList[index].num --;
				if(militaryList[index].num == 0)
				{
					militaryList.RemoveAt(index);
				}
				mDirty = true;
				found = true;
				break;
			}
		}
		
		if(found == true)
		{	
			//移除士兵
			RemoveArmyGameObject(objectID);
		}
		
		return found;
	}
	
	/// <summary>
	/// Acts only in the build scene. The first Army with a matching id is taken from the list,
	/// marked destroyed and deactivated, not destroyed.
	/// </summary>
	private void RemoveArmyGameObject(WOEObjectID aid)
	{
		BuildSceneManager buildManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
		if(null != buildManager)
		{
			buildManager.BoardcastMoreSpaceToBarracks();
			Army obj = null;

			foreach (Army army in mAvatarList)
			{
				if (army.objectID == aid)
				{
					obj = army;
					break;
				}
			}

			if (obj != null)
			{
				mAvatarList.Remove(obj);
				obj.State = WOEStateID.STATE_Destroy;
				obj.gameObject.SetActive(false);
			}
		}
	}
	
	//随机获取士兵的位置
	public MapPos GetArmyPosition()
	{
		// Picks uniformly, since the integer Range excludes its upper bound. The list must not be
		// empty.
		int index = UnityEngine.Random.Range(0, mMovePosList.Count);
		
		return mMovePosList[index];
	}
	
	//更新士兵可移动的空间
	private void UpdateMovePosList()
	{
		mMovePosList.Clear();

        UnityEngine.Vector3 worldPos = WOEUtility.MapPosToWorldPos(mOldBuildingRect.leftTop, ObjectType.OT_Building);
        // 向左上方略微挪移一点，因为筑墙者是以左下角为参考点的，在坐标转换之后会在边界的交点处出现两点属于两河两区域内
        worldPos.x -= 0.3333333333f;
        worldPos.z += 0.3333333333f;
        MapPos pos = WOEUtility.WorldPosToMapPos(worldPos, ObjectType.OT_Avatar);
        //非创建建筑模式下，建筑的长宽均放大3倍
        int width = mBuildingRect.width * 3;
        int height = mBuildingRect.height * 3;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                MapPos tempPos = pos + new MapPos(x, y);

                //不属于被建筑占用的范围
                if (!mOldColliderRect.Contain(tempPos))
                {
                    mMovePosList.Add(tempPos);
                }
            }
        }
	}
	
	//在营地创建现有数值的军队
	private void CreateArmyOnCamp()
	{
        SceneManager mgr = WOECamera.instance.activeSceneManager;
        // A friend scene that is an EWar map gets no soldiers. The build scene uses the player's
        // soldier levels, and every other scene uses the opponent's.
        if (mgr is FriendSceneManager)
        {
            if (DalsaVan.VirtualSceneSimulator.Instance.InEWarMap)
            {
                return;
            }
        }
        int count = militaryList.Count;
        for(int index = 0; index < count; ++index)
        {
            ArmyData	armyData	= militaryList[index];
            
            for(int num = 0; num < armyData.num; ++num)
            {
				WOEObjectID avatarId = (WOEObjectID)armyData.avatar_id;
                PlayerData player = mgr is BuildSceneManager ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
				AvatarData avatarData	= new AvatarData(	avatarId,
				                                         	player.GetSoldierLevel(avatarId),
															GetArmyPosition(),
															true);
				WOEObject	avatar = WOECamera.instance.activeSceneManager.OnCreate(avatarData);
				if(avatar != null)
				{
					if(mAvatarList == null)
					{
						mAvatarList = new List<Army>();
					}
                    Army ar = avatar as Army;
                    if (ar == null)
                    {
                        continue;
                    }
                    ar.campID = uID;
                    mAvatarList.Add(ar);
					MessageRouter.instance.SendMessage (WOEMessageID.MSG_RESERVED_Enter, avatar.uID, avatar.uID);
				}
			} 
		}
	}
	
	public override int OperateCode
	{
		get
		{
			int code = 0;
			code = base.OperateCode;

			if(null == BuildMgr)
				return code;
			
			code |= UpgradeCode;
			return code;
		}
	}

	//--------------------------------------------------
	// 士兵的捐赠是先把角色的数据从建筑数据中移除，
	// 如果捐赠成功，直接删除角色，如果捐赠不成功，
	// 再把角色数据重新添加到建筑中。
	// 传入名称：士兵数量减一
	//--------------------------------------------------
	public bool PreDestroyArmy(WOEObjectID objectID)
	{
		for (int index = 0; index < militaryList.Count; index++)
		{
			if (militaryList[index].avatar_id == (int)objectID)
			{
				mDelData = militaryList[index];
				mDelData.num--;
				return true;
			}
		}
		
		return false;
	}

    public void RecalculateDonateArmy(int code)
    {
        // Does nothing unless PreDestroyArmy has recorded an entry. A nonzero code undoes the
        // decrement. Code 0 drops an emptied entry, marks the data dirty and removes one matching
        // soldier from the scene.
        if (mDelData == null)
        {
            return;
        }
		
		//捐赠失败
		if (code != 0)
		{
			mDelData.num++;
		}
		//捐赠成功
		else
		{
			WOEObjectID aid = (WOEObjectID)mDelData.avatar_id;

			//检查该种士兵的数量是否够用
			if (mDelData.num <= 0)
			{
				militaryList.Remove(mDelData);
			}

			Dirty = true;

			//移除该种士兵
			RemoveArmyGameObject(aid);
		}
    }
}
