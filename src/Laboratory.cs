/*
 * Tracks one research job per laboratory: the building data stores whether research is running,
 * which object is being researched and the server time at which it ends, while a progress bar and
 * an idle hint are added as components when first needed. StartResearch takes the duration from
 * configuration at the soldier's current level and sets the end time from server time. Init and
 * Reset call CheckResearchState, which either finishes research whose end time has passed or
 * rebuilds the bar. An upgrade pushes the end time out, and completing or cancelling it pulls the
 * end time back through ContinueResearch. CompleteResearch raises the soldier level by one and
 * refreshes matching armies in the scene.
 */
using System.Collections.Generic;

public class Laboratory : WOEBuilding
{
	protected LaboratoryData mLaboratoryData;
	protected ResearchBar mResearchBar;
	protected OperateHint mOperateHint;		//操作提示
	
	protected WOEObjectID mResearchID;
	
	public bool isResearch { get { return mLaboratoryData.isResearch; } }
	public WOEObjectID researchID { get {return mResearchID;} }
	
	/// <summary>
	/// Zero when no bar has been created yet, for example before any research was started on this
	/// instance.
	/// </summary>
	public int researchLeftTime
	{
		get 
		{ 
			int leftTime = 0;
			if(mResearchBar != null)
			{
				leftTime = mResearchBar.leftTime;
			}
			return leftTime; 
		}
	}
	
	public string researchLeftTimeText
	{
		get 
		{ 
			string leftTime = string.Empty;
			if(mResearchBar != null)
			{
				leftTime = mResearchBar.timeText; 
			}
			return leftTime; 
		}
	}
	
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	//角色被回收时调用
	public override void Clear ()
	{
		base.Clear ();
		
		//清空研究条
		if(mResearchBar != null)
		{
			mResearchBar.Clear();
		}	
		
		//清空操作提示
		if(mOperateHint != null)
		{
			mOperateHint.Clear();
		}
	}
	
	//对象生成时，进行角色的初始化
	public override void Init (ObjectData data)
	{
		base.Init (data);
		
		mLaboratoryData = this.mBuildingData as LaboratoryData;  
		
		// Must be set before CheckResearchState, which reads mResearchID to look up the duration
		// when it rebuilds the bar.
		mResearchID = (WOEObjectID)mLaboratoryData.researchID;
		
		CheckResearchState();
	}
	
	//对象重设时，进行角色的属性的初始化
	public override void Reset ()
	{
		base.Reset ();
		
		CheckResearchState();
	}
	
	protected override void ConfirmBuild()
	{
		base.ConfirmBuild();
		mLaboratoryData = this.mBuildingData as LaboratoryData; 
	}
	
	//角色升级
	protected override void Upgrade()
	{
		//如果正在研究，则顺延时间
		if(mLaboratoryData.isResearch)
		{
			// Research is frozen while upgrading: the end time moves out by the full upgrade time,
			// and the bar and hint are removed so neither shows during the upgrade.
			mLaboratoryData.researchEndTime += mUpgradeTime;
			
			//清空研究条
			if(mResearchBar != null)
			{
				mResearchBar.Clear();
			}
			
			//研究提示
			if(mOperateHint != null)
			{
				mOperateHint.Clear();
			}
		}
		base.Upgrade();
	}
	
	protected override void CompleteUpgrade ()
	{
		base.CompleteUpgrade ();
		
		//更新成神之路的进度
		PlayerManager.instance.achievements[10].CurrentValue = (int)mLevel;
		PlayerManager.instance.achievements[10].isDirty = true;	
		CocGameManager.instance.buildUI.CheckAchievemnet();
		
		if(mLevel == 1)
		{	
			PlayerManager.instance.UpdateRecAchievements(new int[]{26}, false);
		}
		
		//继续研究
		ContinueResearch();
		CocMusicManager.instance.PlaySE("09-buildingFinish");
	}
	
	protected override void CancelUpgrade()
	{	
		base.CancelUpgrade();
		// Cancelling gives back the unused part of the extension added in Upgrade, through
		// ContinueResearch.
		ContinueResearch();
	}
	
	//开始研究
	public void StartResearch(WOEObjectID objectID)
	{
		mResearchID = objectID;
		
		//取得配置文件中，兵种升级的总时间
		int preLevel = PlayerManager.instance.Player.GetSoldierLevel(mResearchID);
		int researchTime = 0;
		// IDs from 801 to 898 are read from the magic upgrade table keyed by level. All other IDs
		// index the avatar upgrade list at preLevel - 1, so level 1 reads entry 0.
		if((int)objectID > 800 &&
		   (int)objectID < 899)
		{
			Conf.MagicUpgradeConf conf = Conf.MagicConfManager.Instance.GetUpgradeData(mResearchID, preLevel);
			researchTime = WOEUtility.ConvertToSec(conf.upgradeTimeDay, conf.upgradeTimeHour, conf.upgradeTimeMinute, 0);
		}
		else
		{
			Conf.AvatarUpgradeConfig conf = Conf.AvatarConfManager.Instance.GetConf(mResearchID).upgradeData[preLevel - 1];
			researchTime = WOEUtility.ConvertToSec(conf.upgradeTimeDay, conf.upgradeTimeHour, conf.upgradeTimeMinute, 0);
		}
		
		mLaboratoryData.isResearch = true;
		mLaboratoryData.researchID = (int)objectID;
		// Only the end time is stored; the total duration is passed to the bar separately so it
		// can show progress.
		mLaboratoryData.researchEndTime = (int)DalteRen.instance.GetServerTime() + researchTime;
		mDirty = true;
		
		if(mResearchBar == null)
		{
			mResearchBar = this.gameObject.AddComponent<ResearchBar>();
		}
		mResearchBar.Init(mUIYOffset, mLaboratoryData.researchEndTime, researchTime, mResearchID);
		
		(mAnim as ProductAnim).SetProdect();
		WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
	}
	
	//完成研究
	public void CompleteResearch()
	{
		//清空研究条
		if(mResearchBar != null)
		{
			mResearchBar.Clear();
		}	
		
		//实例化研究提示
		if(operateState == OperateState.Static)
		{
			if(mOperateHint == null)
			{
				mOperateHint = this.gameObject.AddComponent<OperateHint>();
			}
			mOperateHint.Init(mUIYOffset,"OH_RESEARCH");
		}
		
		WOEObjectID aid = (WOEObjectID)mLaboratoryData.researchID;
		int preLv = PlayerManager.instance.Player.GetSoldierLevel(aid);
		WoeArmyMaterialsUtil.Instance.FreeAvatarMaterial(aid, preLv);

		// Read before AddSoldierLevel so the cost logged is the one for the level being left.
		Resource useRes = GetResearchResource(researchID, preLv);

		//升级士兵
		int curLv = PlayerManager.instance.Player.AddSoldierLevel(aid, 1);

        Gof.Singleton<WoeTut.WoeTutorialManager>.Instance.SetResearchMission((WOEObjectID)mLaboratoryData.researchID, curLv);

		//结束研究
		mLaboratoryData.isResearch = false;

		mDirty = true;
		
		//停止研究动画
		(mAnim as ProductAnim).SetIdle();

        //log
		Gof.Singleton<Sns.InstructionManager>.Instance.AddResearchInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.CompleteResearch,
			objectID, uID, researchID, (int)mLevel, curLv, useRes, 0);

		//更新界面上的兵种属性和读取的材料

		if ((int)aid > 800 &&
		   (int)aid < 899)
			return;

		// Re-read after the increment, so preLv now holds the new level used for the scene armies
		// and prefabs.
		preLv = PlayerManager.instance.Player.GetSoldierLevel(aid);

		List<WOEAvatar> aList = WOECamera.instance.activeSceneManager.GetArmyList();
		foreach (WOEAvatar army in aList)
		{
			if (army.objectID == aid)
			{
				army.level = preLv;
				(army as Army).LevelChange(preLv);
			}
		}
		
		UpdateSoldierMaterials(aid, preLv);
	}
	
	public override void Select ()
	{
		base.Select ();
		
		if(mOperateHint != null)
		{
			mOperateHint.Clear();
		}
	}
	
	public override void UnSelect ()
	{
		base.UnSelect ();
		
		// The hint is shown again only if it was already created and the lab is neither
		// researching nor upgrading.
		if(mOperateHint != null && mLaboratoryData != null)
		{
            //如果没在研究
            if (!mLaboratoryData.isResearch && mCurState != WOEStateID.STATE_Upgrade)
			{
				mOperateHint.Init(mUIYOffset,"OH_RESEARCH");
			}
		}
	}
	
	//侦测当前是否在研究，以及是否需要补充研究时间
	private void CheckResearchState()
	{
		//仅造建筑界面
		if( !(WOECamera.instance.activeSceneManager is BuildSceneManager) || 
			mCurState == WOEStateID.STATE_Upgrade)
		{
			return;
		}
		
		if(mLaboratoryData.isResearch)
		{
			//如果研究继续完成
			if(DalteRen.instance.GetServerTime() >= mLaboratoryData.researchEndTime)
			{
				CompleteResearch();
			}
			//否则继续研究
			else
			{
				//继续研究条
				if(mResearchBar == null)
				{
					mResearchBar = this.gameObject.AddComponent<ResearchBar>();
				}
				
				int preLevel = PlayerManager.instance.Player.GetSoldierLevel(mResearchID);
				int researchTime = 0;
				if((int)mResearchID > 800 &&
				   (int)mResearchID < 899)
				{
					Conf.MagicUpgradeConf conf = Conf.MagicConfManager.Instance.GetUpgradeData(mResearchID, preLevel);
					researchTime = WOEUtility.ConvertToSec(conf.upgradeTimeDay, conf.upgradeTimeHour, conf.upgradeTimeMinute, 0);
				}
				else
				{
					Conf.AvatarUpgradeConfig conf = Conf.AvatarConfManager.Instance.GetConf(mResearchID).upgradeData[preLevel - 1];
					researchTime = WOEUtility.ConvertToSec(conf.upgradeTimeDay, conf.upgradeTimeHour, conf.upgradeTimeMinute, 0);
				}
				
				mResearchBar.Init(mUIYOffset, mLaboratoryData.researchEndTime, researchTime, mResearchID);
			}
		}
		//否则，判断是否需要显示研究提示
		else if(operateState == OperateState.Static)
		{
			//实例化研究提示
			if(mOperateHint == null)
			{
				mOperateHint = this.gameObject.AddComponent<OperateHint>();
			}
			mOperateHint.Init(mUIYOffset,"OH_RESEARCH");
		}
	}
	
	//正在研究时随着战网时间减少的处理
	private void ContinueResearch()
	{
		//只有正在研究的时候才处理
		if(!mLaboratoryData.isResearch)
		{
			return;
		}
		
		//计算应该减少的时间
		int serverTime = (int)DalteRen.instance.GetServerTime();

        int deltaValue = (int)mBuildingData.updateEndTime - serverTime;
        if (deltaValue < 0)
        {
            deltaValue = 0;
        }
        mLaboratoryData.researchEndTime -= deltaValue;
		
		mDirty = true;
		
		//刷新状态
		CheckResearchState();
	}

	private void UpdateSoldierMaterials(WOEObjectID aid, int upLv)
	{
		BuildSceneManager manager = WOECamera.instance.activeSceneManager as BuildSceneManager;
		if (null == manager) return;

        List<WOEAvatar> armyList = manager.GetArmyList();
        foreach (WOEAvatar army in armyList)
        {
            if (aid == army.objectID)
            {
                WOEUtility.GetArmyPrefab(aid, upLv);
            }
        }
	}

	private Resource GetResearchResource(WOEObjectID aid, int lv)
	{
		Resource resource;

		if ((int)aid > 800 &&
		   (int)aid < 899)
		{
			Conf.MagicConfManager manager = Conf.MagicConfManager.Instance;
			Conf.MagicBaseConf baseConf = manager.GetData(aid);
			Conf.MagicUpgradeConf upConf = manager.GetUpgradeData(aid, lv);

			resource = upConf.upgradeResource;
		}
		else
		{
			Conf.AvatarConf conf = Conf.AvatarConfManager.Instance.GetConf(aid);
			resource = conf.upgradeData[lv - 1].upgradeResource;
		}

		return resource;
	}
	
	/// <summary>
	/// When a build manager exists, upgrade flags are added. Upgrade is then taken out while
	/// research runs, and research is offered whenever the building is not upgrading.
	/// </summary>
	public override int OperateCode
	{
		get {
			int code = 0;
			code = base.OperateCode;
			
			if(null == BuildMgr)
				return code;
				
			code |= UpgradeCode;
			
			//如果正在研究，屏蔽掉升级
			if(isResearch)
			{
				code = ClearOperateCode(code, BuildingOperate.Type.OPERATE_Upgrade);
			}
			
			if(State!=WOEStateID.STATE_Upgrade)
				code |= BuildingOperate.Type.OPERATE_Research;
			
			return code;
		}		
	}
}
