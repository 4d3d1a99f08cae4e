/*
 * Shared behaviour for trap buildings. Outside the build and custom-map scenes they stay hidden
 * with colliders off; they are revealed when they attack and destroy themselves once the attack
 * completes. In the build scene, confirming a placement can chain straight into placing another
 * trap of the same ID while the town limit allows. The last placement direction is kept in static
 * fields shared by all traps. Selling goes through the build scene manager, logs the sale, queues
 * the uID for deletion and removes the object.
 */
using System.Collections.Generic;
using UnityEngine;
using Gof;

public class TrapBase : Defence
{
    /// <summary>
    /// True while a chain of placements started by ConfirmBuild is in progress; while it is true,
    /// Build does not reset the direction.
    /// </summary>
    protected static bool mContinuousBuild;

	public TrapBase()
	{
	}

    /// <summary>
    /// Passed by reference to ContinuousBuild so each placement in a chain can update it. Build
    /// outside a chain and Move both reset it to None.
    /// </summary>
    protected static Direct mLastDirect = Direct.None;

    public bool stealth
    {
        get
        {
            // stealth reads and writes the active flag of buildingRoot directly, so true means the
            // trap's visuals are shown.
            return this.buildingRoot.gameObject.activeSelf;
        }
        set
        {
            this.buildingRoot.gameObject.SetActive(value);
        }
    }
    protected override void Awake()
    {
        base.Awake();

        this.attackRanageBG = base.transform.FindChild("AttackRangeRoot");

        this.mAttackComponent = base.GetComponent<AttackComponent>();
        this.mAttackComponent.Init(this, AttackComponent.AttackType.Fight);
    }

	protected override void Start()
	{
        base.Start();

        bool isbuildandcustom = false;
        

        SceneManager sm = WOECamera.instance.activeSceneManager;
        if (sm is BuildSceneManager || sm is CustomMapSceneManager)
        {
            isbuildandcustom = true;
        }

        // Outside building scenes the trap is hidden, and its background and building colliders
        // are switched off.
        if (isbuildandcustom == false)
        {
            this.stealth = false;
            this.buildingBG.GetComponent<Collider>().enabled = false;
            if (buildingCollider != null)
            {
                this.buildingCollider.GetComponent<Collider>().enabled = false;
            }
        }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.TrapConf mBuildingConf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(this.objectID) as Conf.TrapConf;
        // The config entry for this objectID must be a TrapConf; otherwise the as-cast yields null
        // and the field access throws.
        this.mAttackComponent.immunityID = mBuildingConf.CnfImmunityIDs;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
    }
    public override void Build(MapPos leftTop)
    {
        base.Build(leftTop);
        if (mContinuousBuild == false)
        {
            mLastDirect = Direct.None;
        }
    }

    protected override void CompleteUpgrade()
    {
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, this.uID, this.uID, 0f);
    }

    protected override void ConfirmBuild()
	{
        base.ConfirmBuild();

        // 무한건설
        Conf.BuildingCountConf conf = Conf.BaseConf<Conf.TownLimitedConfManager>.Instance.GetData(this.objectID);

        Dictionary<WOEObjectID, int> checkDicCount = WOECamera.instance.activeSceneManager.GetBuildingOverview();
        WOEObjectID dicIndex = objectID;
        // IDs whose name contains "_Time" are looked up under the ID 50 lower. The overview
        // dictionary must hold that key, or the indexer throws.
        if (dicIndex.ToString().Contains("_Time"))
        {
            dicIndex -= 50;
        }
        // Edit mode ignores the limit. For example, with a limit of 5 and 4 placed, another
        // placement starts; at 5 the chain ends and lastestBuilding is cleared.
        if (checkDicCount[dicIndex] < conf.Count || DalteRen.instance.isEditMode == true)
        {
            mContinuousBuild = true;
            WOECamera.instance.buildSceneManager.ContinuousBuild(this.objectID, this.mBuildingRect,ref mLastDirect);
        }
        else
        {
            // UI 초기화
            mContinuousBuild = false;
            WOECamera.instance.buildSceneManager.lastestBuilding = null;
        }
    }

    protected override void Move(MapPos delta)
    {
        base.Move(delta);
        mLastDirect = Direct.None;
    }

    public override void Sell()
    {
        int newLv = this.level;

        // The value returned here is passed on to BuildingDeal when the gold and food check is on.
        // sellPrice is overridden below to 0, so 0 is the amount passed and logged.
        CryptoIntVar restore = WOECamera.instance.buildSceneManager.ChangeResource(mUpgradeResource, sellPrice);

        Sns.InstructionManager.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.Sell, objectID, newLv, uID, upgradeResource, -(int)sellPrice);
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood == true)
        {
            DalteRen.instance.BuildingDeal((int)objectID, newLv, mUpgradeResource,  (int)restore);
        }

        if (this.mBriefInfo != null)
        {
            this.mBriefInfo.Clear();
        }

        // The uID is added to the player's delete list at most once.
        if (PlayerManager.instance.Player.deleteBuildingList.Contains(this.uID) == false)
        {
            PlayerManager.instance.Player.deleteBuildingList.Add(this.uID);

        }

        // The trap is deselected and the operate panel refreshed before the object is destroyed.
        if ((WOECamera.instance.activeSceneManager.Selected == this.gameObject))
        {
            WOECamera.instance.buildSceneManager.Selected = null;
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        }
        WOECamera.instance.activeSceneManager.DestroyObject(this);
        StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.Sell, this.objectID.ToString(), this.upgradeResource, (int)sellPrice, newLv.ToString());
    }

    public override CryptoIntVar sellPrice
    {
        get
        {
            return 0;
        }
    }

  
    public override void StateAttack()
    {
        this.stealth = true;
        base.StateAttack();
    }
    
    protected override bool AttackCompleteDelegate()
    {
        // Only in battle is the trap added to the opponent's delete list. In every scene it is
        // then destroyed and true is returned.
        if (WOECamera.instance.activeSceneManager is BattleSceneManager)
        {
            if (PlayerManager.instance.Opponent.deleteBuildingList.Contains(this.uID) == false)
            {
                PlayerManager.instance.Opponent.deleteBuildingList.Add(this.uID);
            }
        }

        WOECamera.instance.activeSceneManager.DestroyObject(this);
        return true;
    }

    public override int OperateCode
    {
        get
        {
            int mode = 0;

            mode = base.OperateCode;
            if (null == BuildMgr)
            { // 리플레이 시 
                return mode;
            }


            // Info and Sell are added to the base flags only when BuildMgr exists.
            mode |= BuildingOperate.Type.OPERATE_Info;
            mode |= BuildingOperate.Type.OPERATE_Sell;

            return mode;
        }
    }
}
