/*
 * A natural map obstacle cleared through the building upgrade flow. InitWithPredefinedData maps
 * the clearing cost and time onto the upgrade fields. When clearing ends, CompleteUpgrade picks
 * one of two configured loot resources at random and grants double the count. It also bumps an
 * achievement, sends the worker back, shows the loot and removes the object, then logs the result.
 * CancelUpgrade sends the worker back without loot. ForceDestroy clears the UI, queues the uID for
 * deletion and asks the scene manager to destroy the object.
 */
using UnityEngine;
using Sns;

public class WOENatural : WOEBuilding
{
	protected override void InitWithPredefinedData ()
	{
		Conf.NaturalConf cnf = Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance.GetNaturalData (objectID);
		mName = cnf.name;
		mUIYOffset = cnf.uiYOffset;
		mWidth = cnf.buildingWidth;
		mHeight = cnf.buildingHeight;
		mColliderWidth = cnf.colliderWidth;
		mColliderHeight = cnf.colliderHeight;
		mUpgradeResource = cnf.clearResource;
		mUpgradeCost = cnf.clearCost;
		// The clearing time comes from hours, minutes and seconds, with zero days.
		mUpgradeTime = WOEUtility.ConvertToSec (0, cnf.clearTimeHour, cnf.clearTimeMinute, cnf.clearTimeSecond);
		// The obstacle can only be moved in edit mode.
		mCanMove = DalteRen.instance.isEditMode ? true : false;
	}

	protected override void CompleteUpgrade ()
	{
		// Read before ForceDestroy so the log calls at the end use the level from before removal.
		int mPlayerLevel = level;
		Resource lootType = Resource.Gold;
		int lootCount = 0;
		float randomQual = Random.value;

		NaturalManager.NaturalLimitedConf limitedCnf = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<NaturalManager.NaturalLimitedConf> ();

		Conf.NaturalConf naturalConf = Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance.GetNaturalData (objectID);

		// The config gives a percent. For example, 30 becomes 0.3, so a roll of 0.3 or lower picks
		// the first loot resource.
		float qualVal = limitedCnf.naturalLootRes1Prob;
		qualVal /= 100f;
		if (randomQual <= qualVal) {
			lootType = naturalConf.lootResource1;
			lootCount = naturalConf.lootCount1;
		} else {
			lootType = naturalConf.lootResource2;
			lootCount = naturalConf.lootCount2;
		}

		//这个等效与“×2” ！！！！不要改。
		lootCount = lootCount * 2;

		// The value returned here is passed on to BuildingDeal when HasCheckGoldFood is set.
		CryptoIntVar loot = WOECamera.instance.buildSceneManager.ChangeResource (lootType, lootCount);
		if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood) {
			DalteRen.instance.BuildingDeal (objectID.GetHashCode (), level, lootType, loot);
		}
		int cnt = Mathf.CeilToInt (lootCount / 500f);

		PlayerManager.instance.achievements [12].CurrentValue++;;
		PlayerManager.instance.achievements [12].isDirty = true;
		CocGameManager.instance.buildUI.CheckAchievemnet ();

		// The worker is sent back before the obstacle is destroyed.
		WOECamera.instance.buildSceneManager.MakeWorkerBackHut (uID);

		NaturalManager.instance.ShowLootResource (mUIYOffset, lootType, lootCount, transform.position);
		ForceDestroy ();

		StatisticsLog.instance.useResource (StatisticsLog.USE_RESOURCE_WHERE_LIST.LootNatural, objectID.ToString (), lootType, lootCount, mPlayerLevel.ToString (), true);
		// The amount is passed negated, unlike the positive amount given to useResource.
		Gof.Singleton<InstructionManager>.Instance.AddBuildOrUpgradeInst (StatisticsLog.USE_RESOURCE_WHERE_LIST.LootNatural, objectID, mPlayerLevel, uID, lootType, -lootCount);
	}

	protected override void CancelUpgrade ()
	{
		// Clears the progress bar, if any, before the worker returns.
		if (mUpgradeBar != null) {
			mUpgradeBar.Clear ();
		}
		WOECamera.instance.buildSceneManager.MakeWorkerBackHut (uID);
		
		MessageRouter.instance.SendMessage (WOEMessageID.MSG_ChangeState, uID, uID, 0f);
	}

	public void ForceDestroy ()
	{
		MessageRouter.instance.SendMessage (WOEMessageID.MSG_ChangeState, uID, uID, 0f);

		if (mUpgradeBar != null) {
			mUpgradeBar.Clear ();
		}

		if (mBriefInfo != null) {
			mBriefInfo.Clear ();
		}
	
		// Adds the uID only once, even if this runs more than once.
		if (!PlayerManager.instance.Player.deleteBuildingList.Contains (uID))
			PlayerManager.instance.Player.deleteBuildingList.Add (uID);
		// If this obstacle is selected, selection is cleared and the operation panel refreshed, so
		// nothing still points at the removed object.
		if (WOECamera.instance.activeSceneManager.Selected == gameObject) {
			WOECamera.instance.buildSceneManager.Selected = null;
			WOECamera.instance.buildSceneManager.UpdateBuildingOperate ();
		}
		
		WOECamera.instance.activeSceneManager.DestroyObject (this);
	}

	public override int OperateCode {
		get {
			int opCode = base.OperateCode;
			// With no BuildMgr, only the base operations are offered.
			if (null == BuildMgr) {
				return opCode;
			}
			// While clearing, Cancel and FinishNow are added. Otherwise Remove is added, which
			// starts clearing.
			if (State == WOEStateID.STATE_Upgrade) {
				opCode |= BuildingOperate.Type.OPERATE_Cancel;
				opCode |= BuildingOperate.Type.OPERATE_FinishNow;
			} else {
				opCode |= BuildingOperate.Type.OPERATE_Remove;
			}
			return opCode;
		}
	}
}
