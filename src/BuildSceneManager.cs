using Conf;
using CustomAttributes;
using Gof;
using Inv;
using DalsaVan;
using Sns;
using UnityEngine;
using WoeTut;
using CocUI;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using System.Linq;
using CocData;
using System;
using System.Text;

public class BuildSceneManager : LowLimitSceneManager
{
    #region members

    #region hut精灵查找

    private Hut mCheapestHut;

    #endregion

    private WOEBuilding mLastestBuilding;

    public WOEBuilding lastestBuilding
    {
        get { return mLastestBuilding; }
        set { mLastestBuilding = value; }
    }

    private int mCachedLetterCount;

    public int CachedLetterCount
    {
        get { return mCachedLetterCount; }
        set { mCachedLetterCount = value; }
    }

    private List<WOEBuilding> mSelectVolList;

    public List<WOEBuilding> selectVolList
    {
        get { return mSelectVolList; }
    }

    public bool isSelectVol
    {
        get { return mSelectVolList != null && mSelectVolList.Count > 0; }
    }

    private List<WOEBuilding> mMulUpgradeList;

    private WOEBuilding mLastVolSelected;

    private CryptoIntVar mMulUpgradeCost = 0;

    private List<ObjectData> mHeroes;

    private bool mIsLoadedLocalMap;

    private int mPerFrameNum;

    private IntegratedTrainingUI mTrainUi;

    private MagicTrainingUI mMagicUi;

    private WOEObjectID mTrainID = WOEObjectID.ID_None;

    #endregion

    /// <summary>
    /// 本地地图的建筑分多少帧摆放完成
    /// </summary>
    public int MaxCreateFrames = 20;

    private WOEObjectID RecoverHeroID;

	private Vault vault;

    public static protocol.s2c.Scmd10008 sAddictionCmd = null;
    
    private bool hasShowUnlockArchTip = false;

    private bool hasShowAntiCheatUI = false;

    private AntiCheatUI antiCheatUI;

    public void CheckVipShipVisable()
    {
        bool visable = PlayerManager.instance.IsVipShipOnline;

        if (visable)
        {
            vipShip.SetActive(true);
        }
        else
        {
            vipShip.SetActive(false);
        }
    }

    public override void Enter()
    {
        base.Enter();

        root.gameObject.SetActive(true);

        CheckVipShipVisable();

        var buildings = GetBuildingList();
        foreach (var building in buildings)
        {
            building.Reset();

            refUID_Building = refUID_Building < building.uID ? building.uID : refUID_Building;
        }

#if !STRESSTEST
        if (!DalteRen.instance.isEditMode)
        {
            AssignResourceToStorages(Resource.RESOURCE_Gold, mPlayerData.GetGold(), true);
            AssignResourceToStorages(Resource.RESOURCE_Food, mPlayerData.GetFood(), true);
            AssignResourceToStorages(Resource.RESOURCE_Iron, mPlayerData.GetIron(), true);
        }
#endif
        InitMilitaryCampHint();

        foreach (WOEObject natural in mDictNpc.Values)
        {
            if (natural.objectID == WOEObjectID.AID_Farmer)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, natural.uID, natural.uID, 0f);
            }
        }

        CloudFadeUI.instance.FadeOut();
        DalsaVan.VirtualSceneSimulator.Instance.InEWarMap = false;
        IxleRia.WoeLuaProxy.Instance.EnterBuildMode();

        PlayAccelerateEffects();

        int integrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (integrateNum > 0 && IntegratedTrainingManager.Instance.Data != null)
        {
            IntegratedTrainingManager.Instance.IntegratedTrainOffline();
            IntegratedTrainingManager.Instance.SetBarracksAccData();
        }
        // 重新摆放本地地图的建筑
        ReplacedBuildings();
    }

    public override void Exit()
    {
        CancelBuild();

        if (isSelectVol)
        {
            foreach (WOEBuilding wb in mSelectVolList)
            {
                wb.SendMessage("CancelMove");
            }
            EndVolSelect();
        }

        if (mSelected != null)
        {
            mSelected.SendMessage("CancelMove");
        }

        UnSelect();

        List<WOEBuilding> bldList = GetBuildingList();
        bldList.ForEach(building => building.Clear());

        mHeroes = new List<ObjectData>();
        foreach (WOEBuilding bld in bldList)
        {
            if (!(bld is RallyPoint))
                continue;
            RallyPoint rp = bld as RallyPoint;
            RallyData rd = new RallyData(bld.BuildingData, (int)rp.heroID);
            mHeroes.Add(rd);
        }

        ClearHelper(mDictArmy);
        ClearHelper(mDictEnemyArmy);
        ClearHelper(mDictRallyPoint);
        AStarPath.instance.Clear();
        MapManager.instance.Clear();
        MessageRouter.instance.Clear();
        BuildingAreaManager.instance.Clear();
        root.gameObject.SetActive(false);
        WOEUtility.FreeArmyMat();
        NaturalManager.instance.Clear();
    }

    public void ClearInEditMode()
    {
        Clear();
    }

    public override void OnCreate(List<ObjectData> initData)
    {
        base.OnCreate(initData);

        mPlayerData.UpdateExp();
        mPlayerData.InitLevel();

        mPlayerData.InitGoldMax(GetResourceNumMax(Resource.RESOURCE_Gold));
        mPlayerData.InitFoodMax(GetResourceNumMax(Resource.RESOURCE_Food));
        mPlayerData.InitIronMax(GetResourceNumMax(Resource.RESOURCE_Iron));

        if (mPlayerData.GetGold() > mPlayerData.GetGoldMax() || mPlayerData.GetGold() < 0)
        {
            int nInitGold = Mathf.Clamp(mPlayerData.GetGold(),0,mPlayerData.GetGoldMax());
            mPlayerData.SetGold(nInitGold);
        }
        if (mPlayerData.GetFood() > mPlayerData.GetFoodMax() || mPlayerData.GetFood() < 0)
        {
            int nInitFood = Mathf.Clamp(mPlayerData.GetFood(),0,mPlayerData.GetFoodMax());
            mPlayerData.SetFood(nInitFood);
        }
        if (mPlayerData.GetIron() > mPlayerData.GetIronMax() || mPlayerData.GetIron() < 0)
        {
            int nInitIron = Mathf.Clamp(mPlayerData.GetIron(),0,mPlayerData.GetIronMax());
            mPlayerData.SetIron(nInitIron);
        }

        AssignResourceToStorages(Resource.RESOURCE_Gold, mPlayerData.GetGold(), true);
        AssignResourceToStorages(Resource.RESOURCE_Food, mPlayerData.GetFood(), true);
        AssignResourceToStorages(Resource.RESOURCE_Iron, mPlayerData.GetIron(), true);

        UpdateWorkerNum();
        InitMilitaryCampHint();

        if (!DalteRen.instance.isEditMode)
        {
            NaturalManager.instance.RespawnNatural(mDictNatural.Count);
        }

        // 统计玩家建造的字母数量
        mCachedLetterCount = 0;
        foreach (KeyValuePair<int, WOEObject> kvp in mDictDecoration)
        {
            if (WOEUtility.IsLetterDecoration(kvp.Value.objectID))
            {
                ++mCachedLetterCount;
            }
        }

        CheckVipShipVisable();

        var player = PlayerManager.instance.Player;

        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id)
        {
            case PlatformConfig.SITE_ID.YI_JIE:
            case PlatformConfig.SITE_ID.Yijie_Fennetix_01:
                NordaNor.YijieAdapter yijieAdapter = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
                if (null != yijieAdapter)
                {
                    yijieAdapter.CocSetRoleData();
                    yijieAdapter.CocEnterServer();
                }
                break;

            case PlatformConfig.SITE_ID.E_333_Offical:
                {
                    if (CocUIUtility.sUseYijieSdkForE333)
                    {
                        E333Proxy.Instance.setRoleData(player.roleName, player.GetLevel().ToString(),
                            player.SERVER_ID.ToString(), player.SERVER_NAME);
                    }
                }
                break;
		    case PlatformConfig.SITE_ID.UC:
			    {
					UCProxy.Instance.setRoleData(player.roleName, player.GetLevel().ToString(), 
					                                 player.SERVER_ID.ToString(), player.SERVER_NAME);
			  
				}
			    break;
            default:
                break;
        }
        IxleRia.LuaWoeStateManager.Instance.Init();
        IxleRia.LuaWoeStateManager.Instance.EnterBuildMode();
    }

    protected override void RevertBuilding()
    {
        if (!isSelectVol)
        {
            base.RevertBuilding();
        }
        else
        {
            foreach (WOEBuilding wb in mSelectVolList)
            {
                wb.SendMessage("CancelMove");
                MapManager.instance.UpdateGraph( wb, wb.OldBuildingRect, true);
            }
            EndVolSelect();
        }
    }

    public override void OnContinuePress(GameObject obj, Vector3 hitPos)
    {
        if (mSelected == null)
            OnPress(obj, hitPos);

    }

    public override void OnPress(GameObject obj, Vector3 hitPos)
    {
        if (mCreateBuildingFromUI)
            return;

        if (!isSelectVol)
        {
            OnPress_Single(obj);
        }
        else
        {
            OnPress_Vol(obj);
        }
    }

    protected void OnPress_Single(GameObject obj)
    {
        if (obj == null)
            return;
        if (mSelected == null)
		{			
			if (obj.layer != LayerMask.NameToLayer("Ground"))
            {
                Select(obj);
            }
        }
        else
        {
            var bld = mSelected.GetComponent<WOEBuilding>();
            
            if (obj.layer == LayerMask.NameToLayer("Ground"))
            {
                if(bld.operateState == WOEBuilding.OperateState.Moved)
                {
                    mSelected.SendMessage("CancelMove");

                    MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, true);
                }
                
                UnSelect();
            }
            else if (mSelected == obj)
            {
                if (bld.operateState != WOEBuilding.OperateState.Moved)
                    UnSelect();
            }
            else
            {
                if (bld.operateState == WOEBuilding.OperateState.Moved)
                {
                    mSelected.SendMessage("CancelMove");

                    MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, true);
                }

                UnSelect();

                Select(obj);
            }

        }
    }

    protected void OnPress_Vol(GameObject obj)
    {
        if (obj == null)
            return;

        if (obj.layer == LayerMask.NameToLayer("Ground"))
        {
            foreach (WOEBuilding wb in mSelectVolList)
            {
                wb.SendMessage("CancelMove");
                MapManager.instance.UpdateGraph(wb, wb.OldBuildingRect, true);
            }
            mSelected = null;
            EndVolSelect();
            UpdateBuildingOperate();
        }
        else
        {
            WOEBuilding testedBld = obj.GetComponent<WOEBuilding>();

            if (mSelected != obj && testedBld != null)
            {
                foreach (WOEBuilding wb in mSelectVolList)
                {
                    wb.SendMessage("CancelMove");
                    MapManager.instance.UpdateGraph(wb, wb.OldBuildingRect, true);
                }

                EndVolSelect();

                Select(obj);
            }
        }
    }

    public override void OnRelease()
    {
        if (mCreateBuildingFromUI)
            return;

        if (!isSelectVol)
        {
            OnRelease_Single();
        }
        else
        {
            OnRelease_Vol();
        }
    }

    protected void OnRelease_Single()
    {
        if (mSelected == null)
            return;

        var bld = mSelected.GetComponent<WOEBuilding>();    

        if (bld != null && bld is WOEVipShip)
            return;

        if(bld != null && !MapManager.instance.IsOccupancy(bld.BuildingRect))
        {
            MapManager.instance.UpdateGraph(bld, bld.BuildingRect, true);

            mSelected.SendMessage("CompleteMove");
        }
    }

    protected void OnRelease_Vol()
    {
        if (mSelected == null)
            return;

        foreach (WOEBuilding wb in mSelectVolList)
        {
            if (MapManager.instance.IsOccupancy(wb.BuildingRect))
                return;
        }

        foreach (WOEBuilding wb in mSelectVolList)
        {
            MapManager.instance.UpdateGraph(wb, wb.BuildingRect, true);

            wb.SendMessage("CompleteMove");
            wb.SendMessage("UnSelect");
        }

        EndVolSelect();
        Select(mSelected);
    }

    public override bool OnDrag(GameObject obj, Vector3 hitPos)
    {
        bool isDrag = false;

        if (!isSelectVol)
        {
            isDrag = OnDrag_Single(obj, hitPos);
        }
        else
        {
            isDrag = OnDrag_Vol(obj, hitPos);
        }

        return isDrag;
    }

    protected bool OnDrag_Single(GameObject obj, Vector3 hitPos)
    {
        if (mSelected == null || mSelected != obj)
            return false;

        WOEBuilding bld = mSelected.GetComponent<WOEBuilding>();

        if (false == bld.canMove)
            return false;
        if (!(bld.operateState == WOEBuilding.OperateState.Moved))
            MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, false); //must update graph befor bld.position changed, otherwise collect graph nodes would be wrong.

        MapPos cur = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        MapPos delta = cur - mOrginalSelectPos;
        mSelected.SendMessage("Move", delta);

        mOrginalSelectPos = cur;

        return true;
    }

    protected bool OnDrag_Vol(GameObject obj, Vector3 hitPos)
    {
        if (obj == null || obj.layer == LayerMask.NameToLayer("Ground"))
            return false;

        if (mSelected != obj)
            mSelected = obj;

        WOEBuilding tmpBld = obj.GetComponent<WOEBuilding>();
        if (tmpBld == null || !mSelectVolList.Contains(tmpBld))
            return false;

        bool canPutDown = true;
        foreach (WOEBuilding wb in mSelectVolList)
        {
            if (MapManager.instance.IsOccupancy(wb.BuildingRect))
            {
                canPutDown = false;
            }
        }

        MapPos cur = WOEUtility.WorldPosToMapPos(hitPos, ObjectType.OT_Building);
        MapPos delta = cur - mOrginalSelectPos;
        foreach (WOEBuilding wb in mSelectVolList)
        {
            if (false == wb.canMove)
                return false;

            wb.SendMessage("Move", new MapPos(delta));
            wb.canPutDown = canPutDown;
        }
        mOrginalSelectPos = cur;

        return true;
    }

    private void StartVolSelect()
    {
        foreach (WOEBuilding wb in mSelectVolList)
        {
            wb.volSelected = true;

            MapManager.instance.UpdateGraph(wb, wb.OldBuildingRect, false); //must update graph befor bld.position changed, otherwise collect graph nodes would be wrong.
        }

        mSelected = null;

        UpdateBuildingOperate();
    }

    private void EndVolSelect()
    {
        foreach (WOEBuilding wb in mSelectVolList)
        {
            wb.volSelected = false;
        }
        mSelectVolList.Clear();
        mMulUpgradeList.Clear();
    }

    public void SelectVolBuilding(WOEBuilding selectBuilding)
    {
        mLastVolSelected = selectBuilding;

        if (mSelectVolList == null)
        {
            mSelectVolList = new List<WOEBuilding>();
        }

        mSelectVolList.Clear();
        mSelectVolList.Add(selectBuilding);

        var xBuildings = new List<WOEBuilding>();
        var yBuildings = new List<WOEBuilding>();

        SearchVolBuilding(selectBuilding, xBuildings, yBuildings);

        if (xBuildings.Count > yBuildings.Count)
        {
            mSelectVolList.AddRange(xBuildings);
        }
        else
        {
            mSelectVolList.AddRange(yBuildings);
        }

        UpdateMulUpgradeList();

        StartVolSelect();
    }

    private void UpdateMulUpgradeList()
    {
        if (mMulUpgradeList == null)
        {
            mMulUpgradeList = new List<WOEBuilding>();
        }

        mMulUpgradeList.Clear();

        foreach (WOEBuilding wb in mSelectVolList)
        {
            BuildingConfManager confMgr = BuildingConfManager.Instance;
            int maxLevel = confMgr.GetMaxLevel(wb.objectID);

            var upgradeData = confMgr.GetUpgradeData(wb.objectID, wb.level);

            int townCenterLevelLimit = upgradeData.townCenterLevel;



            if (wb.level < maxLevel && townCenter.level >= townCenterLevelLimit)
            {
                mMulUpgradeList.Add(wb);
            }
        }
    }

    // 搜索结果记录在 xList 或 yList 中
    private void SearchVolBuilding(WOEBuilding building, List<WOEBuilding> xList, List<WOEBuilding> yList)
    {
        MapPos startPos = building.BuildingRect.leftTop;

        MapPos pos = new MapPos(startPos);
        while (true)
        {
            --pos.x;
            if (!CheckVolBuilding(building.objectID, pos, xList))
            {
                break;
            }
        }

        pos = new MapPos(startPos);
        while (true)
        {
            ++pos.x;
            if (!CheckVolBuilding(building.objectID, pos, xList))
            {
                break;
            }
        }

        pos = new MapPos(startPos);
        while (true)
        {
            --pos.y;
            if (!CheckVolBuilding(building.objectID, pos, yList))
                break;
        }

        pos = new MapPos(startPos);
        while (true)
        {
            ++pos.y;
            if (!CheckVolBuilding(building.objectID, pos, yList))
                break;
        }
    }

    private bool CheckVolBuilding(WOEObjectID objectID, MapPos pos, List<WOEBuilding> list)
    {
        if (!MapManager.instance.CheckBuildingBorder(pos))
        {
            return false;
        }

        WOEBuilding building = MapManager.instance.arrayMap[pos.x, pos.y];

        // 以下情况也需要判断
        //     建筑为空，建筑类型不一致
        if (building == null || building.objectID != objectID)
        {
            return false;
        }

        // 建筑在多选列表中已经存在
        if (!list.Contains(building))
        {
            list.Add(building);
        }

        return true;
    }

    /// <summary>
    /// 进行建造，主要是对资源的检查
    /// </summary>
    public void Build()
    {
        Debug.Log("mSelected=" + mSelected);
        if (mSelected == null)
            return;
        WOEBuilding building = mSelected.GetComponent<WOEBuilding>();

        if (DalteRen.instance.isEditMode)
        {
            mSelected.SendMessage("ConfirmBuild");
            mSelected.SendMessage("ConfirmBuildPost");

            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, building.uID, building.uID, 0.0f);
            return;
        }

        if (HasEnoughResource(building.upgradeResource, -building.upgradeCost))
        {
            if (0 == building.upgradeTime && building.objectID != WOEObjectID.BID_Wall)
            {
                if (building.upgradeResource == Resource.RESOURCE_Diamond)
                {
                    CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmBuild(building));
                    if (building.objectID == WOEObjectID.BID_Hut)
                    {
                        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.BuyHut, Resource.RESOURCE_Diamond.ToString(), building.upgradeCost.ToString());
                    }
                    else
                    {
                        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.LuxuryBuildings, Resource.RESOURCE_Diamond.ToString(), building.upgradeCost.ToString());
                    }
                }
                else
                {
                    CryptoIntVar realChangeCnt = ChangeResource(building.upgradeResource, -building.upgradeCost);

                    if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                    {
                        DalteRen.instance.BuildingDeal(building.objectID.GetHashCode(), building.level, building.upgradeResource, (int)realChangeCnt);
                    }

                    ConfirmBuild(building);
                }
            }
            else
            {
                Hut idleHut = null;
                RequestHut(ref idleHut);

                if (idleHut != null)
                {
                    if (building.upgradeResource == Resource.RESOURCE_Diamond)
                    {
                        CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmBuild(building, idleHut));
                    }
                    else
                    {
                        CryptoIntVar realChangeCnt = ChangeResource(building.upgradeResource, -building.upgradeCost);
                        

                        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                        {
                            DalteRen.instance.BuildingDeal(building.objectID.GetHashCode(), building.level, building.upgradeResource, (int)realChangeCnt);
                        }

                        ConfirmBuild(building, idleHut);
                    }
                }
                else if (mCheapestHut != null)
                {
                    int sec = WOEUtility.ConvertTimeToGem(mCheapestHut.upgradeBuilding.upgradeLeftTime);
                    CocGameManager.instance.gemPrompUI.FreeUpBuilder(sec);
                }
            }
        }
        else
        {
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            mEventType = GemEventType.Build;
        }
    }

    //建造建筑在开始时候的确认
    public void ConfirmBuild(WOEBuilding building, Hut idleHut = null)
    {
        if (building != null)
        {
            Resource upgradeResource = building.upgradeResource;
            int upgradeCost = building.upgradeCost;
            int next_level = building.level + 1;
            building.SendMessage("ConfirmBuild");
            building.SendMessage("ConfirmBuildPost");
            Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildInst(building.objectID, next_level,
                        building.uID, building.upgradeResource, building.upgradeCost);
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, building.uID, building.uID, 0.0f);
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.CreateBuilding, building.objectID.ToString(), next_level.ToString());
            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.BuyBuilding, building.objectID.ToString(),
                        upgradeResource, upgradeCost, next_level.ToString(), false, null);
        }
        if (idleHut != null)
        {
            idleHut.SendWorker(building);
        }
    }

    public void CancelBuild()
    {
        if (mCreateBuildingFromUI && mSelected != null)
        {
            mSelected.SendMessage("CancelBuild");
            mSelected = null;
            mCreateBuildingFromUI = false;
        }
    }

    public void Repair()
    {
        if (mSelected == null)
            return;

        CryptoIntVar repairCost = 0;
        WOEBuilding building = null;

        building = mSelected.GetComponent<WOEBuilding>();
        repairCost = building.upgradeCost / 2;

        if (HasEnoughResource(building.upgradeResource, -(int)repairCost))
        {
            Resource repairRes = building.upgradeResource;
            int repairLevel = building.level;
            int repairCost2 = (int)repairCost;

            mSelected.SendMessage("Recover");
            CryptoIntVar realChangeCnt = ChangeResource(building.upgradeResource, -repairCost2);

            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
                DalteRen.instance.BuildingDeal(building.objectID.GetHashCode(), building.level, building.upgradeResource, (int)realChangeCnt);
            }
            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.Repair, building.objectID.ToString(), repairRes, repairCost2, repairLevel.ToString(), false, null);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.Repair, building.objectID, repairLevel,
                    building.uID, repairRes, repairCost2);
        }
        else
        {
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            mEventType = GemEventType.Repair;
        }
    }

    public List<TrapTime> GetNeedRepairTrap()
    {
        List<TrapTime> trapTimes = new List<TrapTime>();
        foreach (WOEObject trap in mDictTrap.Values)
        {
            TrapTime trapTime = trap as TrapTime;
            if (trapTime != null && !(trapTime.effective))
                trapTimes.Add(trapTime);
        }

        return trapTimes;
    }


    public int RepairAllCost()
    {
        int cost = 0;
        foreach (TrapTime trapTime in GetNeedRepairTrap())
        {
            if (trapTime.upgradeResource == Resource.RESOURCE_Diamond)
                cost += trapTime.upgradeCost;
            else if (trapTime.upgradeResource == Resource.RESOURCE_Iron)
                cost += WOEUtility.ConvertResourceIronToGem(trapTime.upgradeCost);
            else
                cost += WOEUtility.ConvertResourceToGem(trapTime.upgradeCost);
        }
        cost /= 2;
        return cost;
    }

    public void RepairAll()
    {
        int needGem = RepairAllCost();

        if (HasEnoughResource(Resource.RESOURCE_Diamond, -needGem))
        {
            foreach (TrapTime trapTime in GetNeedRepairTrap())
            {
                trapTime.Recover();

                Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.Repair, trapTime.objectID, trapTime.level,
                    trapTime.uID, trapTime.upgradeResource, trapTime.upgradeCost / 2);
            }
            ChangeResource(Resource.RESOURCE_Diamond, -needGem);
        }
        else
        {
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            mEventType = GemEventType.RepairAll;
        }
    }

    // Upgrade有两个功能，一个是升级单个建筑，一个是升级多个建筑（即Wall）
    public void Upgrade()
    {
        if (mMulUpgradeList == null || mMulUpgradeList.Count == 0)
        {
            Upgrade_Single();
        }
        else
        {
            Upgrade_Vol();
        }
    }

    private void Upgrade_Single()
    {
        if (mSelected == null)
        {
            return;
        }

        WOEBuilding building = mSelected.GetComponent<WOEBuilding>();

        if (HasEnoughResource(building.upgradeResource, -building.upgradeCost))
        {
            Hut idleHut = null;
            bool isGift = false;

            //如果建筑升级需要建造者的话，搜索空闲建造者
            if (building.objectID == WOEObjectID.BID_Gift)
            {
                isGift = true;
            }
            else
            {
                RequestHut(ref idleHut);
            }

            if (isGift || null != idleHut)
            {
                if (building.upgradeResource == Resource.RESOURCE_Diamond)
                {
                    CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUpgrade(building, idleHut));
                }
                else
                {
                    ConfirmUpgradeBulding(idleHut, building);
                }
            }
            else if (mCheapestHut != null)
            {

                int minute = WOEUtility.ConvertTimeToGem(mCheapestHut.upgradeBuilding.upgradeLeftTime);
                CocGameManager.instance.gemPrompUI.FreeUpBuilder(minute);
            }
        }
        else
        {
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            mEventType = GemEventType.Upgrade;
        }
    }

    /// <summary>
    /// 确认建筑升级
    /// </summary>
    /// <param name="idleHut"></param>
    /// <param name="building"></param>
    private void ConfirmUpgradeBulding(Hut idleHut, WOEBuilding building)
    {
        int nCost = building.upgradeCost;
        Resource resource = building.upgradeResource;
        int next_level = building.level + 1;

        mSelected.SendMessage("Upgrade");
        Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.UpgradeBuilding, building.objectID, next_level,
                    building.uID, resource, nCost);
        CryptoIntVar realChangeCnt = ChangeResource(building.upgradeResource, -building.upgradeCost);
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
        {
            DalteRen.instance.BuildingDeal(building.objectID.GetHashCode(), building.level, building.upgradeResource, (int)realChangeCnt);
        }

        if (null != idleHut)
        {
            idleHut.SendWorker(building);
        }

        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, building.uID, building.uID, 0f);
        UpdateBuildingOperate();

        if (building.objectID == WOEObjectID.BID_Wall)
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.UpgradeWall, building.objectID.ToString(), "lv:" + building.level.ToString());
        }
        else
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.UpgradeBuilding, building.objectID.ToString(), building.level.ToString());
        }

        StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.UpgradeBuilding, building.objectID.ToString(), resource, nCost, next_level.ToString(), false, null);
        
    }

    private void Upgrade_Vol()
    {
        if (HasEnoughResource(mMulUpgradeList[0].upgradeResource, -(int)mMulUpgradeCost))
        {
            Hut idleHut = null;
            RequestHut(ref idleHut);

            if (idleHut != null)
            {
                WOEBuilding building = mMulUpgradeList[0];
                int next_level = building.level + 1;

                Resource resource = mMulUpgradeList[0].upgradeResource;
                int cost = (int)mMulUpgradeCost;
                ChangeResource(mMulUpgradeList[0].upgradeResource, -(int)mMulUpgradeCost);
                foreach (WOEBuilding wb in mMulUpgradeList)
                {
                    if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                    {
                        DalteRen.instance.BuildingDeal(wb.objectID.GetHashCode(), wb.level, wb.upgradeResource, -wb.upgradeCost);
                    }
                    Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.UpgradeBuilding, 
                        wb.objectID, wb.level, wb.uID, wb.upgradeResource, wb.upgradeCost);

                    wb.SendMessage("Upgrade");

                    idleHut.SendWorker(wb);

                    MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, wb.uID, wb.uID, 0f);
                }

                UpdateMulUpgradeList();
                UpdateBuildingOperate();

                FlurryManager.Instance.LogEvent(FlurryManager.FEvent.UpgradeWall, WOEObjectID.BID_Wall.ToString(), "num:" + mMulUpgradeList.Count);
                StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.UpgradeBuildingMul, building.objectID.ToString(), resource, cost,
                    next_level.ToString(), false, "&" + StatisticsLog.TARGET_GROUP_ID + "=" + mMulUpgradeList.Count);
            }
            else if (mCheapestHut != null)
            {
                int minute = WOEUtility.ConvertTimeToGem(mCheapestHut.upgradeBuilding.upgradeLeftTime);
                CocGameManager.instance.gemPrompUI.FreeUpBuilder(minute);
            }
        }
        else
        {
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            mEventType = GemEventType.Upgrade;
        }

    }

    //取消升级，返还一半的升级资源
    public void CancelUpgrade()
    {
        if (mSelected == null)
        {
            return;
        }

        var building = mSelected.GetComponent<WOEBuilding>();
        if (building.State != WOEStateID.STATE_Upgrade)
            return;

        CryptoIntVar realChangeCnt = ChangeResource(building.upgradeResource, building.upgradeCost / 2);
        var oldLevel = (building.level + 1).ToString();

        var upgradeResource = building.upgradeResource;
        var backUpgradeCost = building.upgradeCost / 2;
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
        {
            DalteRen.instance.BuildingDeal(building.objectID.GetHashCode(), building.level, building.upgradeResource, (int)realChangeCnt);
        }
        mSelected.SendMessage("CancelUpgrade");
        UpdateBuildingOperate();

		StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelUpgrade, building.objectID.ToString(), upgradeResource, backUpgradeCost, oldLevel, true, null);
        Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelUpgrade, building.objectID, building.level + 1,
                    building.uID, upgradeResource, -backUpgradeCost);
    }

    public void Collect()
    {
        if (mSelected == null)
        {
            return;
        }

        var resCollector = mSelected.GetComponent<ResourceCollector>();
        var vault = mSelected.GetComponent<Vault>();
        if (resCollector != null)
        {
            resCollector.Collect();
        }
        else if (vault != null)
        {
            vault.Collect();
        }
        else
        {
            return;
        }

    }

    public void Sell()
    {
        if (mSelected == null)
            return;
        mSelected.SendMessage("Sell", SendMessageOptions.DontRequireReceiver);
    }

    //点击兵营训练部队图标后调用
    public void Train(WOEObjectID objectID)
    {
        if (mSelected == null)
            return;

        if (objectID > (WOEObjectID)800 && objectID < (WOEObjectID)899)
        {
            var alchemyFactory = mSelected.GetComponent<AlchemyFactory>();
            if (alchemyFactory == null)
                return;

            int magicLevel = mPlayerData.GetSoldierLevel(objectID);
            MagicBaseConf data = MagicConfManager.Instance.GetData(objectID);
            MagicUpgradeConf upgradeData = MagicConfManager.Instance.GetUpgradeData(objectID, magicLevel);
            int needCost = (int)upgradeData.trainingCost;
            Resource resourceType = upgradeData.trainingResource;

            if (alchemyFactory.IsArmyFull(objectID, data))
                return;

            if (HasEnoughResource(resourceType, -needCost))
            {
                alchemyFactory.Train(objectID);
                CryptoIntVar realChangeCnt = ChangeResource(resourceType, -needCost);

                StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainMagic,
                        objectID.ToString(), resourceType, needCost, magicLevel.ToString(), false, null);

                Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainMagic, alchemyFactory.objectID, alchemyFactory.uID,
                    objectID, alchemyFactory.level, magicLevel, resourceType, needCost, true);

			
            }
            else
            {
                mTrainID = objectID;
                mEventType = GemEventType.Train;
                gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            }
        }
        else
        {
            var barracks = mSelected.GetComponent<TrainingBuilding>();
            if (barracks == null)
                return;

            var avatarConfig = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
            int soldierLevel = mPlayerData.GetSoldierLevel(objectID);
            int needCost = (int)avatarConfig.upgradeData[soldierLevel - 1].trainingCost;
            Resource resourceType = avatarConfig.upgradeData[soldierLevel - 1].trainingResource;

            if (HasEnoughResource(resourceType, -needCost))
            {
                barracks.Train(objectID);
                CryptoIntVar realChangeCnt = ChangeResource(resourceType, -needCost);

                if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                {
                    DalteRen.instance.SoldierDeal((int)avatarConfig.id, soldierLevel, resourceType, (int)realChangeCnt);
                }

                StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainArmy,
                        objectID.ToString(), resourceType, needCost, soldierLevel.ToString(), false, null);

                Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainArmy, barracks.objectID, barracks.uID,
                    objectID, barracks.level, soldierLevel, resourceType, needCost, true);
            }
            else
            {
                mTrainID = objectID;
                mEventType = GemEventType.Train;
                gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            }
        }
    }

    /// <summary>
    /// 取消训练士兵
    /// </summary>
    /// <param name="objectID"></param>
    public void CancelTrain(WOEObjectID objectID)
    {
        if (mSelected == null)
            return;

        if (objectID > (WOEObjectID)800 && objectID < (WOEObjectID)899)
        {
            var alchemyFactory = mSelected.GetComponent<AlchemyFactory>();
            if (alchemyFactory == null)
                return;
            alchemyFactory.CancelTrain(objectID);
            int magicLevel = mPlayerData.GetSoldierLevel(objectID);
            MagicUpgradeConf upgradeData = MagicConfManager.Instance.GetUpgradeData(objectID, magicLevel);
            CryptoIntVar needCost = upgradeData.trainingCost;
            Resource resourceType = upgradeData.trainingResource;

            CryptoIntVar backCost = (CryptoIntVar)((int)needCost / 2);

            ChangeResource(resourceType, backCost);

            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelMagic,
                        objectID.ToString(), resourceType, (int)backCost, magicLevel.ToString(), true, null);

            Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelMagic, alchemyFactory.objectID, alchemyFactory.uID,
                objectID, alchemyFactory.level, magicLevel, resourceType, -(int)backCost, true);
        }
        else
        {
            var barracks = mSelected.GetComponent<TrainingBuilding>();
            if (barracks == null)
                return;        
            barracks.CancelTrain(objectID);
            var avatarConfig = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
            int soldierLevel = mPlayerData.GetSoldierLevel(objectID);

            CryptoIntVar needCost = avatarConfig.upgradeData[soldierLevel - 1].trainingCost;
            Resource resourceType = avatarConfig.upgradeData[soldierLevel - 1].trainingResource;

            CryptoIntVar realChangeCnt = ChangeResource(resourceType, needCost);

            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
                DalteRen.instance.SoldierDeal((int)avatarConfig.id, soldierLevel, resourceType, (int)realChangeCnt);
            }

            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelArmy,
                        objectID.ToString(), resourceType, (int)needCost, soldierLevel.ToString(), true, null);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelArmy, barracks.objectID, barracks.uID,
                objectID, barracks.level, soldierLevel, resourceType, -(int)needCost, true);
        }
    }

    /// <summary>
    /// 士兵训练结束时调用，把军队分配到离出生点最近的兵营。
    /// 离线训练完成时，出生点改为兵营内的位置。
    /// </summary>
    /// <returns>没有兵营或兵营空间不足时返回false</returns>
    public bool CompleteTrain(WOEObjectID objectID, MapPos birthPos, TrainingBuilding.TrainState state)
    {
        var exMilitaryCampList = militaryCampList;
        if (exMilitaryCampList.Count == 0)
        {
            return false;
        }
        int allCurHoused = 0;
        int allTotalHousingSpace = 0;
        float maxMatchDist = float.PositiveInfinity; // 空位足够容纳当前兵种的兵营的最近距离
        float maxMatchDist2 = float.PositiveInfinity; // 仅有部分空位的兵营的最近距离
        MilitaryCamp maxRestMilitaryCamp = null;
        MilitaryCamp maxRestMilitaryCamp2 = null;

        var avatarConfig = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);

        //选择离出生点最近的兵营，作为放兵的兵营
        foreach (var camp in exMilitaryCampList)
        {
            allCurHoused += camp.curHoused;
            allTotalHousingSpace += camp.housingSpace;

            int rest = camp.housingSpace - camp.curHoused;

            float dist = WOEUtility.Distance(birthPos, camp.OldBuildingCenter);
            if (rest >= (int)avatarConfig.housingSpace)
            {
                if (dist < maxMatchDist)
                {
                    maxRestMilitaryCamp = camp;
                    maxMatchDist = dist;
                }
            }
            else if (rest != 0)
            {
                if (dist < maxMatchDist2)
                {
                    maxRestMilitaryCamp2 = camp;
                    maxMatchDist2 = dist;
                }
            }
        }

        bool ret = false;
        if (allTotalHousingSpace - allCurHoused >= (int)avatarConfig.housingSpace)
        {
            // 在离创建位置最近兵营内创建军队，如果没有合适的兵营，则在可用兵营中创建
            MilitaryCamp tg = maxRestMilitaryCamp != null ? maxRestMilitaryCamp : maxRestMilitaryCamp2;
            if (state == TrainingBuilding.TrainState.Offline)
                birthPos = tg.GetArmyPosition();
            tg.CreateArmy(objectID, birthPos);

            ret = true;
        }
        InitMilitaryCampHint();

        if (ret && objectID == WOEObjectID.AID_Footman)
        {
            PlayerManager.instance.achievements[14].CurrentValue++;
            PlayerManager.instance.achievements[14].isDirty = true;

            CocGameManager.instance.buildUI.CheckAchievemnet();
        }

        allCurHoused += (int)avatarConfig.housingSpace;
        
        Gof.Singleton<WoeTutorialManager>.Instance.SetTrainMission(allCurHoused);
        return ret;
    }

    public void Research(WOEObjectID objectID)
    {
        if (mSelected == null)
            return;

        var laboratory = mSelected.GetComponent<Laboratory>();
        if (laboratory == null)
            return;

        int soldierLevel = mPlayerData.GetSoldierLevel(objectID);
        CryptoIntVar needCost = 0;
        int id = 0;
        Resource resourceType;

        if (objectID > (WOEObjectID)800 && objectID < (WOEObjectID)899)
        {
            var magicConf = MagicConfManager.Instance;
            MagicBaseConf data = magicConf.GetData(objectID);
            MagicUpgradeConf upgradeData = magicConf.GetUpgradeData(objectID, soldierLevel);

            id = data.id;
            needCost = upgradeData.upgradeCost;
            resourceType = upgradeData.upgradeResource;
        }
        else
        {
            var avatarConfig = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
            needCost = avatarConfig.upgradeData[soldierLevel - 1].upgradeCost;
            id = (int)avatarConfig.id;
            resourceType = avatarConfig.upgradeData[soldierLevel - 1].upgradeResource;
        }

        if (HasEnoughResource(resourceType, -(int)needCost))
        {
            if (resourceType == Resource.RESOURCE_Diamond)
            {
                CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CCResearch(objectID, (int)needCost, laboratory, id, soldierLevel), LangMappingKeys.WM_USEDIAMOND, false);
            }
            else
            {
                CryptoIntVar realChangeCnt = ChangeResource(resourceType, -(int)needCost);
                if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                {
                    DalteRen.instance.ResearchDeal(id, soldierLevel, resourceType, (int)realChangeCnt);
                }

                FlurryManager.Instance.LogEvent(FlurryManager.FEvent.UpgradeArmy, objectID.ToString(), (soldierLevel + 1).ToString() + ",cost:" + needCost);
				StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.Research,
				                                    objectID.ToString(), resourceType, (int)needCost, (soldierLevel + 1).ToString(), false, null);

                Gof.Singleton<Sns.InstructionManager>.Instance.AddResearchInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Research, laboratory.objectID, laboratory.uID,
                    objectID, laboratory.level, soldierLevel + 1, resourceType, (int)needCost);

                laboratory.StartResearch(objectID);
            }
        }
        else
        {
            mTrainID = objectID;
            mEventType = GemEventType.Research;
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
        }
    }

    public void FinishNow_Upgrade()
    {
        if (mSelected == null)
        {
            return;
        }

        var building = mSelected.GetComponent<WOEBuilding>();

        int gem = WOEUtility.ConvertTimeToGem(building.upgradeLeftTime);
        if (mPlayerData.GetGem() >= gem)
        {
            CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUseDiamond_Upgrade(gem, building));
        }
        else
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
	
    }

    public void FinishNow_Train(WOEBuilding currBuilding)
    {
        if (mSelected == null)
            return;
        if (currBuilding == null)
            return;
        int gem;
        if (null != currBuilding as TrainingBuilding)
        {
            int nIntegrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
            if (nIntegrateNum > 0)
            {
                int nTimeCount = IntegratedTrainingManager.Instance.GetCampQueueTrainTime();
                gem = WOEUtility.ConvertTrainTimeToGemEx(nTimeCount);
            }
            else
                gem = WOEUtility.ConvertTrainTimeToGem((currBuilding as TrainingBuilding).totalTime);
        }
        else
            gem = WOEUtility.ConvertTrainTimeToGem((currBuilding as AlchemyFactory).totalTime);
        if (mPlayerData.GetGem() >= gem)
        {
            CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUseDiamond_Train(gem, currBuilding));
        }
        else
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
    }

    public void FinishNow_Research()
    {
        if (mSelected == null)
        {
            return;
        }

        var laboratory = mSelected.GetComponent<Laboratory>();

        if (laboratory == null)
        {
            return;
        }

        int gem = WOEUtility.ConvertTimeToGem(laboratory.researchLeftTime);
        if (mPlayerData.GetGem() >= gem)
        {
            CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new CConfirmUseDiamond_Research(gem, laboratory));
        }
        else
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
    }

    public void FreeUpBuilder()
    {
        if (mCheapestHut == null || mCheapestHut.upgradeBuildingID == 0 ||
            mCheapestHut.upgradeBuilding.State != WOEStateID.STATE_Upgrade)
            return;
        WOEBuilding building = mCheapestHut.upgradeBuilding;
        int gem = WOEUtility.ConvertTimeToGem(building.upgradeLeftTime);
        if (mPlayerData.GetGem() >= gem)
        {
            ChangeResource(Resource.RESOURCE_Diamond, -gem);
			StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.FreeUpBuilder, building.objectID.ToString(), gem, building.level.ToString(), null);

            Gof.Singleton<Sns.InstructionManager>.Instance.AddAccelerateInstEx(
                StatisticsLog.USE_RESOURCE_WHERE_LIST.AccelerateUpgrade, building.objectID, building.uID, building.level, WOEObjectID.ID_None, -1, Resource.RESOURCE_Diamond, gem);

            building.SendMessage("CompleteUpgrade");
        }
        else
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
    }

    public void RecoverHeroHP(WOEObjectID objectID)
    {
        Shrine shrine = WOECamera.instance.buildSceneManager.shrine;
        if (shrine == null)
        {
            return;
        }

        HeroState heroState = null;
        if (shrine.heroStateDict.TryGetValue(objectID, out heroState))
        {
            int gem = WOEUtility.ConvertTrainTimeToGem(heroState.recoverTime);
            if (mPlayerData.GetGem() >= gem)
            {
                ChangeResource(Resource.RESOURCE_Diamond, -gem);
                StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.RecoverHeroHP, objectID.ToString(), gem, null, null);
				Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.RecoveryHero, shrine.objectID, shrine.uID,
                    objectID, -1, heroState.recoverTime, Resource.RESOURCE_Diamond, gem, true);

                shrine.SendMessage("CompleteRecoverHero", objectID);
            }
            else
            {
                CocGameManager.instance.gemPrompUI.EnterGemShop();
            }
        }
    }

    public void RecoverHeroHPByItem(WOEObjectID objectID)
    {
        Shrine shrine = WOECamera.instance.buildSceneManager.shrine;
        if (shrine == null)
        {
            return;
        }

        HeroState heroState = null;
        if (shrine.heroStateDict.TryGetValue(objectID, out heroState))
        {
            ItemDataManager itemManager = ItemDataManager.Instance;
            Conf.AlchemyNewConf itemConf = Conf.BaseConf<Conf.ItemConfManager>.Instance.cnf_item_alchemies[0];
            string itemCode = itemConf.item_code;
            int itemNum = itemManager.getLeftNumber(itemCode);
            if (itemNum > 0)
            {
                List<Inv.Item> liItem = itemManager.getSameItemsByCode(null, itemCode, 0, 0);
                Inv.Item item = null;
                foreach (Inv.Item i in liItem)
                {
                    if (i != null && i.stack > 0)
                    {
                        item = i;
                        break;
                    }
                }

                shrine.RecoverHeroSomeTime(objectID, (int)itemConf.recoverTime);

                InvUseItemEvent req = null;
                req = new InvUseItemEvent();
                req.setTargetAndGuid(InvUseItemEvent.ToWhat.Hero, objectID.GetHashCode(), item.item_guid);
                NSSnsProxy.Instance.addToSendQueue(req);
            }
        }
    }

    public void RecoverHeroHPByVipItem(WOEObjectID objectID)
    {
        Shrine shrine = WOECamera.instance.buildSceneManager.shrine;
        if (shrine == null)
        {
            return;
        }

        HeroState heroState = null;
        if (shrine.heroStateDict.TryGetValue(objectID, out heroState))
        {
            VipHeroRecoveryEvent req = new VipHeroRecoveryEvent();
            req.setData((int)objectID);
            NSSnsProxy.Instance.addToSendQueue(req);
        }
    }

	// 沿当前方向连续建造，并记录最近创建的建筑
    public void ContinuousBuild(WOEObjectID objectID, MapRect rect, ref Direct direct)
    {
        MapPos part0 = new MapPos(rect.leftTop);
        MapPos part1 = new MapPos(rect.leftTop.x + rect.width, rect.leftTop.y);
        MapPos part2 = new MapPos(rect.leftTop.x - rect.width, rect.leftTop.y);
        MapPos part3 = new MapPos(rect.leftTop.x, rect.leftTop.y - rect.height);
        MapPos part4 = new MapPos(rect.leftTop.x, rect.leftTop.y + rect.height);

        WOEBuilding building1 = MapManager.instance.arrayMap[part1.x, part1.y];
        WOEBuilding building2 = MapManager.instance.arrayMap[part2.x, part2.y];
        WOEBuilding building3 = MapManager.instance.arrayMap[part3.x, part3.y];
        WOEBuilding building4 = MapManager.instance.arrayMap[part4.x, part4.y];

        if (direct == Direct.None)
        {
            if (building2 != null && building2.objectID == objectID && building1 == null)
            {
                direct = Direct.Down;
            }
            else if (building1 != null && building1.objectID == objectID && building2 == null)
            {
                direct = Direct.Up;
            }
            else if (building4 != null && building4.objectID == objectID && building3 == null)
            {
                direct = Direct.Right;
            }
            else if (building3 != null && building3.objectID == objectID && building4 == null)
            {
                direct = Direct.Left;
            }
        }

        switch (direct)
        {
            case Direct.Down:
                part0 = part1;
                break;
            case Direct.Up:
                part0 = part2;
                break;
            case Direct.Right:
                part0 = part3;
                break;
            case Direct.Left:
                part0 = part4;
                break;
            default:
                break;
        }
        if (MapManager.instance.IsOccupancy(new MapRect(part0, rect.width, rect.height)))// 目标位置已被占用时改换方向
        {
            if (direct == Direct.Up || direct == Direct.Down)
            {
                if (!MapManager.instance.IsOccupancy(new MapRect(part3, rect.width, rect.height)))
                {
                    part0 = part3;
                    direct = Direct.Right;
                }
                else if (!MapManager.instance.IsOccupancy(new MapRect(part4, rect.width, rect.height)))
                {
                    part0 = part4;
                    direct = Direct.Left;
                }
            }
            else if (direct == Direct.Left || direct == Direct.Right)
            {
                if (!MapManager.instance.IsOccupancy(new MapRect(part1, rect.width, rect.height)))
                {
                    part0 = part1;
                    direct = Direct.Down;
                }
                else if (!MapManager.instance.IsOccupancy(new MapRect(part2, rect.width, rect.height)))
                {
                    part0 = part2;
                    direct = Direct.Up;
                }
            }
            else
            {
                if (!MapManager.instance.IsOccupancy(new MapRect(part1, rect.width, rect.height)))
                {
                    part0 = part1;
                    direct = Direct.Down;
                }
                else if (!MapManager.instance.IsOccupancy(new MapRect(part2, rect.width, rect.height)))
                {
                    part0 = part2;
                    direct = Direct.Up;
                }
                else if (!MapManager.instance.IsOccupancy(new MapRect(part3, rect.width, rect.height)))
                {
                    part0 = part3;
                    direct = Direct.Right;
                }
                else if (!MapManager.instance.IsOccupancy(new MapRect(part4, rect.width, rect.height)))
                {
                    part0 = part4;
                    direct = Direct.Left;
                }
            }
        }
        WOEObject bdm = OnCreate(objectID, part0);

        mLastestBuilding = bdm as WOEBuilding;

    }
    /// <summary>
    /// 进行匹配--
    /// </summary>
    /// 
    public override void FindOpponent()
    {
        CryptoIntVar matchCost = WOEUtility.GetMatchCost(mPlayerData.GetTownCenterLevel());
        if (HasEnoughResource(Resource.RESOURCE_Gold, -(int)matchCost))
        {
            CryptoIntVar realChangeCnt = ChangeResource(Resource.RESOURCE_Gold, -(int)matchCost);
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
                DalteRen.instance.FindOpponentCost(mPlayerData.GetTownCenterLevel(), (int)realChangeCnt);
            }
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = CocGameManager.instance.battleChooseUI.CloudFadeInEnd;

            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.FindOpponent, "FindOpponent", Resource.RESOURCE_Gold, (int)matchCost, null, false, null);

            Gof.Singleton<Sns.InstructionManager>.Instance.AddSearchInst(Resource.RESOURCE_Gold, (int)matchCost);
        }
        else
        {
            gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
            mEventType = GemEventType.FindOpponent;
        }
    }

    public int GetResourceNumMax(Resource resource)
    {
        int resourceNumMax = 0;

        WOEObjectID resourceStorage = WOEObjectID.ID_None;
        if (resource == Resource.RESOURCE_Gold)
            resourceStorage = WOEObjectID.BID_GoldStorage;

        else if (resource == Resource.RESOURCE_Food)
            resourceStorage = WOEObjectID.BID_Barn;

        else if (resource == Resource.RESOURCE_Iron)
            resourceStorage = WOEObjectID.BID_IronStorage;


        foreach (KeyValuePair<int, WOEObject> kvp in mDictResource)
        {
            if (kvp.Value.objectID == resourceStorage)
            {
                resourceNumMax += (kvp.Value as ResourceGarage).totalStorageCapacity;
            }
        }

        // 加上大本营自身的容量
        if (resource == Resource.RESOURCE_Gold)
        {
            resourceNumMax += townCenter.maxStoredGold;
        }
        else if (resource == Resource.RESOURCE_Food)
        {
            resourceNumMax += townCenter.maxStoredFood;
        }

        return resourceNumMax;
    }

    public bool HasEnoughResource(Resource resource, int num)
    {
        bool sufficient = true;
        if (resource == Resource.RESOURCE_Gold && mPlayerData.GetGold() + num < 0)
        {

            if (Mathf.Abs(num) > mPlayerData.GetGoldMax())
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.GetString("SCM_BUILDMOREGOLD"));
            }
            else
            {
                int balanceGold = Mathf.Abs(mPlayerData.GetGold() + num);
                int goldToGem = WOEUtility.ConvertResourceToGem(balanceGold);
                CocGameManager.instance.gemPrompUI.NeedMoreRes(resource, balanceGold, goldToGem);
            }
            sufficient = false;
        }
        else if (resource == Resource.RESOURCE_Food && mPlayerData.GetFood() + num < 0)
        {
            if (Mathf.Abs(num) > mPlayerData.GetFoodMax())
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.GetString("SCM_BUILDMOREBARN"));
            }
            else
            {
                int balanceFood = Mathf.Abs(mPlayerData.GetFood() + num);
                int foodToGem = WOEUtility.ConvertResourceToGem(balanceFood);
                CocGameManager.instance.gemPrompUI.NeedMoreRes(resource, balanceFood, foodToGem);
            }
            sufficient = false;
        }
        else if (resource == Resource.RESOURCE_Iron && mPlayerData.GetIron() + num < 0)
        {
            if (Mathf.Abs(num) > mPlayerData.GetIronMax())
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.GetString("SCM_BUILDMOREIRON"));
            }
            else
            {
                int balanceIron = Mathf.Abs(mPlayerData.GetIron() + num);
                int ironToGem = WOEUtility.ConvertResourceIronToGem(balanceIron);
                WOECamera.instance.buildSceneManager.AttachExchangeEvent();
                CocGameManager.instance.gemPrompUI.NeedMoreRes(resource, balanceIron, ironToGem);
            }
            sufficient = false;
        }
        else if (resource == Resource.RESOURCE_Diamond && mPlayerData.GetGem() + num < 0)
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
            sufficient = false;
        }
        else if (resource == Resource.RESOURCE_WarPoints && mPlayerData.GetWarPoints() + num < 0)
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.GetString("IST_WARPOINTS_LACK"));
            sufficient = false;
        }
        return sufficient;
    }


    public CryptoIntVar ChangeResource(Resource resource, CryptoIntVar num)
    {
        CryptoIntVar realChangeCnt = num;

        switch (resource)
        {
            case Resource.RESOURCE_Diamond:
                mPlayerData.AddGem(num);
                break;
            case Resource.RESOURCE_Gold:
                if (mPlayerData.GetGold() + num > mPlayerData.GetGoldMax())
                {
                    num = mPlayerData.GetGoldMax() - mPlayerData.GetGold();
                    realChangeCnt = num;
                }

                mPlayerData.AddGold(num);
                if (WOECamera.instance.activeSceneManager is BuildSceneManager)
                {
                    AssignResourceToStorages(resource, mPlayerData.GetGold(), true);
                }
                break;
            case Resource.RESOURCE_Food:
                if (mPlayerData.GetFood() + num > mPlayerData.GetFoodMax())
                {
                    num = mPlayerData.GetFoodMax() - mPlayerData.GetFood();
                    realChangeCnt = num;
                }

                mPlayerData.AddFood(num);
                if (WOECamera.instance.activeSceneManager is BuildSceneManager)
                {
                    AssignResourceToStorages(resource, mPlayerData.GetFood(), true);
                }
                break;
            case Resource.RESOURCE_Iron:
                if (mPlayerData.GetIron() + num > mPlayerData.GetIronMax())
                {
                    num = mPlayerData.GetIronMax() - mPlayerData.GetIron();
                    realChangeCnt = num;
                }

                mPlayerData.AddIron(num);
                if (WOECamera.instance.activeSceneManager is BuildSceneManager)
                {
                    AssignResourceToStorages(resource, mPlayerData.GetIron(), true);
                }
                break;
            case Resource.RESOURCE_WarPoints:
                mPlayerData.AddWarPoints(num);
                break;
            default:
                break;
        }

        return (realChangeCnt);
    }


    public void ChangeVaultCapacity(Resource resource, int num)
    {
        if (vault == null)
        {
            var vaultLi = GetBuilding(WOEObjectID.BID_Vault);
            if (vaultLi.Count > 0)
            {
                vault = vaultLi[0] as Vault;
            }
        }

        if (vault == null)
        {
            return;
        }

        if (vault.storageResource != resource || num >= 0)
        {
            return;
        }

        int oldvault = vault.curStorageCapacity;
        if (oldvault <= 0)
        {
            return;
        }

        oldvault += num;
        if (oldvault < 0)
        {
            oldvault = 0;
        }

        mPlayerData.SetVaultCapacity(oldvault);
    }

    public int GetVaultCapacity()
    {
        if (vault == null)
        {
            var vaultLi = GetBuilding(WOEObjectID.BID_Vault);
            if (vaultLi.Count > 0)
            {
                vault = vaultLi[0] as Vault;
            }
        }

        if (vault != null)
        {
            return vault.curStorageCapacity;
        }
        return 0;
    }
    /// <summary>
    /// 销毁兵营中的一个军队
    /// </summary>
    /// <param name="objectID"></param>
    public void DestroyArmy(WOEObjectID objectID)
    {
        // 销毁第一个符合条件的兵营内部的军队
        var exMilitaryCampList = militaryCampList;
        foreach (var camp in exMilitaryCampList)
        {
            if (camp.DestroyArmy(objectID))
            {
                break;
            }
        }

        foreach (var camp in exMilitaryCampList)
        {
            camp.full = false;
        }
    }

    /// <summary>
    /// 销毁当前法术
    /// </summary>
    /// <param name="objectID"></param>
    public void DestoryMagic(WOEObjectID objectID)
    {
        if (alchemyFactory)
        {
            alchemyFactory.DestroyMagic(objectID);
        }
    }

    // 接收捐赠的部队
    public void RecvDonatedArmy(ArmyData data)
    {
        if (null == empireCastle)
        {
            if (null == EmpireCastle.mMilitaryBuf)
                EmpireCastle.mMilitaryBuf = new List<ArmyData>();
            EmpireCastle.mMilitaryBuf.Add(data);
        }
        else
        {
            empireCastle.GetArmy(data);
        }
    }

	public Barracks GetHighestLevelBarrack()
	{
		int n = 0;
		Barracks result = null;
		foreach(var pair in mDictOther) {
			if(pair.Value.objectID == WOEObjectID.BID_Barracks && pair.Value.level > n) {
				n = pair.Value.level;
				result = pair.Value as Barracks;
			}
		}

		return result;
	}

	public AlchemyFactory GetHighestLevelAlchemyFactory()
	{
		int n = 0;
		AlchemyFactory result = null;
		foreach(var pair in mDictOther) {
			if(pair.Value.objectID == WOEObjectID.BID_AlchemyFactory && pair.Value.level > n) {
				n = pair.Value.level;
				result = pair.Value as AlchemyFactory;
			}
		}
		
		return result;
	}

    public DarkOilFactory GetHighestLevelDarkOilFactory()
    {
        int n = 0;
        DarkOilFactory result = null;
        foreach (var pair in mDictOther)
        {
            if (pair.Value.objectID == WOEObjectID.BID_DarkOilFactory && pair.Value.level > n)
            {
                n = pair.Value.level;
                result = pair.Value as DarkOilFactory;
            }
        }

        return result;
    }

	public void BoardcastMoreSpaceToBarracks() {
		foreach(var pair in mDictOther) {
			if(pair.Value.objectID == WOEObjectID.BID_Barracks) {
				(pair.Value as Barracks).CheckTrainBuffer();
            }
            else if (pair.Value.objectID == WOEObjectID.BID_DarkOilFactory)
            {
                (pair.Value as DarkOilFactory).CheckTrainBuffer();
            }
		}
	}

    public void InitMilitaryCampHint()
    {
        int allCurHoused = 0;
        int allTotalHousingSpace = 0;

        var exMilitaryCampList = militaryCampList;
        foreach (var camp in exMilitaryCampList)
        {
            allCurHoused += camp.curHoused;
            allTotalHousingSpace += camp.housingSpace;
        }

        bool full = false;
        if (allCurHoused == allTotalHousingSpace)
        {
            full = true;
        }

        foreach (var camp in exMilitaryCampList)
        {
            camp.full = full;
        }
    }

    public override void UpdateBuildingOperate()
    {
        if (DalteRen.instance.isEditMode)
        {
            return;
        }

        int operateCode = 0;
        WOEBuilding selectedBuilding = null;

        if (mSelectVolList != null && mSelectVolList.Count > 0)
        {
            operateCode |= BuildingOperate.Type.OPERATE_MulRotate;
        }

        if (mMulUpgradeList != null && mMulUpgradeList.Count != 0)
        {
            operateCode |= BuildingOperate.Type.OPERATE_MulUpgrade;

            selectedBuilding = new WOEBuilding();
            selectedBuilding.upgradeResource = mMulUpgradeList[0].upgradeResource;

            mMulUpgradeCost = 0;
            foreach (WOEBuilding wb in mMulUpgradeList)
            {
                mMulUpgradeCost = (int)mMulUpgradeCost + wb.upgradeCost;
            }
            selectedBuilding.upgradeCost = (int)mMulUpgradeCost;
        }
        else if (mSelected != null && !isSelectVol)
        {
            selectedBuilding = mSelected.GetComponent<WOEBuilding>();
            if (null != selectedBuilding)
            {
                operateCode = selectedBuilding.OperateCode;
            }
        }

        CocGameManager.instance.commomUI.OnSelect(operateCode, selectedBuilding);
    }

    public void UpdateWorkerNum()
    {
        int idleHutNum = 0;
        int totalHutNum = 0;

        totalHutNum = mDictHut.Count;

        foreach (WOEObject building in mDictHut.Values)
        {
            Hut hut = (Hut)building;
            if (hut.isIdle)
            {
                ++idleHutNum;
            }
        }

        CocGameManager.instance.buildUI.UpdateWorkerNum(idleHutNum, totalHutNum);
    }

    protected override void EventGemExchangeRes(Resource resource, CryptoIntVar gemNum, CryptoIntVar resourceNum)
    {
        if (mPlayerData.GetGem() >= (int)gemNum)
        {
            ChangeResource(Resource.RESOURCE_Diamond, -(int)gemNum);
            CryptoIntVar realChangeCnt = ChangeResource(resource, resourceNum);

            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
                DalteRen.instance.ShopGot(resource, (int)realChangeCnt);
            }

            CocGameManager.instance.gemPrompUI.OnClickClose();

            int level = 0;
            switch (mEventType)
            {
                case GemEventType.Build:
                    if (mSelected != null)
                    {
                        
                        var building = mSelected.GetComponent<WOEBuilding>();

                        StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Building,
                            resource, (int)resourceNum, building.objectID.ToString(), (int)gemNum, (building.level + 1).ToString());
                        Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.BuyBuilding, (int)gemNum, building.objectID, building.uID, building.upgradeResource, (int)resourceNum);
                    }
                    Build();
                    break;
                case GemEventType.Upgrade:
                    if (mMulUpgradeList == null || mMulUpgradeList.Count == 0)
                    {
                        if (mSelected != null)
                        {
                            var building = mSelected.GetComponent<WOEBuilding>();
                            StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Upgrade,
                            resource, (int)resourceNum, building.objectID.ToString(), (int)gemNum, (building.level+1).ToString());
                            Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.UpgradeBuilding, (int)gemNum, building.objectID, 
                                building.uID, building.upgradeResource, (int)resourceNum);
                        }
                    }
                    else
                    {
                        string mulLv = string.Empty;
                        foreach (WOEBuilding wb in mMulUpgradeList)
                        {
                            mulLv = mulLv == string.Empty ? string.Empty : mulLv + "|";
                            mulLv +=   wb.level;
                        }
                        StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Upgrade,
                            resource, (int)resourceNum, mMulUpgradeList[0].objectID.ToString() + "-" +
                            mMulUpgradeList.Count, (int)gemNum, mulLv);
                        Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.UpgradeBuilding, (int)gemNum, mMulUpgradeList[0].objectID,
                                                                                                    -1, resource, (int)resourceNum);
                    }
                    Upgrade();
                    break;
                case GemEventType.Train:
                    level = mPlayerData.GetSoldierLevel(mTrainID);
                    StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Train,
                        resource, (int)resourceNum, mTrainID.ToString(), (int)gemNum, level.ToString());

                    Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainArmy, (int)gemNum, mTrainID,
                        -1, resource, (int)resourceNum);

                    int nIntegrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
                    if (mTrainID > (WOEObjectID)800 && mTrainID < (WOEObjectID)899)
                    {
                        if (nIntegrateNum > 0)
                        {
                            if (null != mMagicUi)
                            {
                                mMagicUi.OnTrain(mTrainID);
                                mMagicUi = null;
                            }
                        }
                        else
                            CocGameManager.instance.magicTrainUI.OnTrain(mTrainID);
                    }
                    else
                    {
                        if (nIntegrateNum > 0)
                        {
                            if (null != mTrainUi)
                            {
                                mTrainUi.Train(mTrainID);
                                mTrainUi = null;
                            }
                        }
                        else
                            CocGameManager.instance.realTrainUI.OnTrain(mTrainID);
                    }

                    mTrainID = WOEObjectID.ID_None;
                    break;
                case GemEventType.Research:
                    level = mPlayerData.GetSoldierLevel(mTrainID);
                    StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Research,
                            resource, (int)resourceNum, mTrainID.ToString(), (int)gemNum, (level + 1).ToString());
                    Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Research, (int)gemNum, mTrainID,
                        -1, resource, (int)resourceNum);
                    Research(mTrainID);
                    mTrainID = WOEObjectID.ID_None;
                    break;
                case GemEventType.FindOpponent:
                    StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.FindOpponent,
                            resource, (int)resourceNum, StatisticsLog.PAY_D_RES_TYPE.FindOpponent.ToString(), (int)gemNum, string.Empty);
                    Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.FindOpponent, (int)gemNum, WOEObjectID.ID_None,
                                                    -1, resource, (int)resourceNum);
                     FindOpponent();
                    break;
                case GemEventType.Repair:
                    if (mSelected != null)
                    {
                        var building = mSelected.GetComponent<WOEBuilding>();
                        StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Repair,
                                                              resource, (int)resourceNum, building.ToString(), (int)gemNum, building.level.ToString());
                        Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Repair, (int)gemNum, 
                            building.objectID, building.uID, resource, (int)resourceNum);
                    }
                    Repair();
                    break;
                case GemEventType.RepairAll:
                    StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.RepairAll,
                        resource, (int)resourceNum, string.Empty, (int)gemNum, string.Empty);
                    Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Repair, (int)gemNum, WOEObjectID.ID_None,
                        -100, resource, (int)resourceNum);
                    RepairAll();
                    break;
                default:
                    StatisticsLog.instance.payDiamondBuyExchangeRes(StatisticsLog.PAY_D_RES_TYPE.Unknown,
                                                            resource, (int)resourceNum, string.Empty, (int)gemNum, string.Empty);
                    Gof.Singleton<Sns.InstructionManager>.Instance.AddExchangeInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Repair, (int)gemNum, WOEObjectID.ID_None,
                        -200, resource, (int)resourceNum); 
                    break;
            }

            if (null != CocGameManager.instance.ShopUI && CocGameManager.instance.ShopUI.activeSelf)
            {
                ShopUI sp = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
                sp.ReInitOtherCardsResource();
            }
        }
        else
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
    }

    public void OnServerGemExchangeResReceived(NSSnsEvent evt)
    {
        ExchangeResEvent realEvt = evt as ExchangeResEvent;
        if (realEvt == null)
            return;

        var evtData = realEvt.Data;
        if (evtData.code == 0)
        {
            PlayerManager.instance.Player.SyncServerData(evtData.res);

            CocGameManager.instance.gemPrompUI.OnClickClose();

            switch (mEventType)
            {
                case GemEventType.Build:
                    Build();
                    break;
                case GemEventType.Upgrade:
                    Upgrade();
                    break;
                case GemEventType.Train:
                    if (mTrainID > (WOEObjectID)800 && mTrainID < (WOEObjectID)899 )
                    {
                        CocGameManager.instance.magicTrainUI.OnTrain(mTrainID);
                    }
                    else
                    {
                        CocGameManager.instance.realTrainUI.OnTrain(mTrainID);
                    }
                    mTrainID = WOEObjectID.ID_None;
                    break;
                case GemEventType.Research:
                    Research(mTrainID);
                    mTrainID = WOEObjectID.ID_None;
                    break;
                case GemEventType.FindOpponent:
                    FindOpponent();
                    break;
                case GemEventType.Repair:
                    Repair();
                    break;
                case GemEventType.RepairAll:
                    RepairAll();
                    break;
                default: break;
            }
        }
        else if (evtData.code == -1)
        {
            CocGameManager.instance.gemPrompUI.EnterGemShop();
        }
    }

    public void MakeWorkerBackHut(int uid)
    {
        foreach (WOEObject wo in mDictHut.Values)
        {
            Hut hut = wo as Hut;
            if (hut.upgradeBuildingID == uid)
            {
                hut.ReceiveWorker();
                return;
            }
        }
    }

    /// <summary>
    /// 请求空闲建造者，没有空闲时记录最快完工的建造者
    /// </summary>
    /// <param name="idleHut"></param>
    private void RequestHut(ref Hut idleHut)
    {
        mCheapestHut = null;
        int minLeftTime = int.MaxValue;
        foreach (WOEObject hut in mDictHut.Values)
        {
            Hut pHut = hut as Hut;
            if (pHut == null)
                continue;

            if (pHut.isIdle)
            {
                idleHut = pHut;
                break;
            }
            else
            {
                if (pHut.upgradeBuilding.upgradeLeftTime < minLeftTime)
                {
                    mCheapestHut = pHut;
                    minLeftTime = pHut.upgradeBuilding.upgradeLeftTime;
                }
            }
        }
    }

    void Update()
    {
        if (DalteRen.isInResetMode)
            return;
        if (!(WOECamera.instance.activeSceneManager is BuildSceneManager))
            return;

        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AntiCheatGuaji)
        {
            checkAntiCheat();
        }
        
        checkUnlockArch();
        CheckAddiction();

        int nIntegrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (nIntegrateNum > 0)
            IntegratedTrainingManager.Instance.UpdateTraining();
    }

    private void checkUnlockArch()
    {
        if (hasShowUnlockArchTip) return;

        if (SnsGameManager.instance.popUis == null ||
            SnsGameManager.instance.popUis.Count <= 0 ||
            SnsGameManager.instance.popUis[0] != SnsGameManager.PopSk.Arch
        )
        {
            return;
        }

        var arch = GetBuilding(WOEObjectID.BID_Arch);
        if (null != arch && arch.Count > 0)
        {
            hasShowUnlockArchTip = true;
            return;
        }


        var townCenter = GetBuilding(WOEObjectID.BID_TownCenter);
        int tcLv = townCenter[0].level;
        if (tcLv < PlayerManager.instance.Player.UnlockWorldWarLevel)return;



        //check war point
        int wp = PlayerManager.instance.Player.GetWarPoints();
        var archGoldCost = (BuildingConfManager.Instance.GetData(WOEObjectID.BID_Arch)) as ArchConf;
        int cost = (int)archGoldCost.upgradeData[0].buildCost;
        if (wp >= cost)
        {
            hasShowUnlockArchTip = true;
            TutRoot.sInstance.StartUnlockArcEnd();

            AnnounceLog annLog = (CocGameManager.instance.AnnounceUI.GetComponent<AnnounceLog>());
            if (null != annLog)
            {
                annLog.Hide();
            }
            CocGameManager.instance.FastLogUI.SetActive(false);
            SnsGameManager.instance.popUis.Remove(SnsGameManager.PopSk.Arch);
        }
    }

    private void checkAntiCheat()
    {
        if (!hasShowAntiCheatUI)
        {
            AntiCheatUI.AntiCheatConf config = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetConfig<AntiCheatUI.AntiCheatConf>();
            string guid = PlayerManager.instance.Player.GUID;
            int startCheckTime = PlayerPrefs.GetInt(guid + "startCheckTime");
            int serverTime = (int)DalteRen.instance.GetServerTime();
            int differvalTime = serverTime - startCheckTime;
            if (differvalTime >= config.checkTimeInterval)
            {
                int canAttackedTimeCount = PlayerPrefs.GetInt(guid + "canAttackedTimeCount");
                if (canAttackedTimeCount <= config.canAttackedTime)
                {
                    hasShowAntiCheatUI = true;
                    int antiCheatUiShowTimes = PlayerPrefs.GetInt(guid + "antiCheatUiShowTimes");
                    antiCheatUiShowTimes++;
                    PlayerPrefs.SetInt(guid + "antiCheatUiShowTimes", antiCheatUiShowTimes);
                    if (antiCheatUiShowTimes > config.uiPopTimes)
                    {
                        PlayerPrefs.SetInt(guid + "startCheckTime", serverTime);
                        PlayerPrefs.SetInt(guid + "canAttackedTimeCount", 0);
                        PlayerPrefs.SetInt(guid + "antiCheatUiShowTimes", 0);
                        //弹出次数已超过上限，请求服务器踢下线
                        SocketMessageCenter.instance.SendKickUser();
                    }
                    else
                    {
                        antiCheatUI = GameObject.Instantiate(PrefabAssets.Instance.prefabAntiCheatUI) as AntiCheatUI;
                        GameObject popUIPar = GameObject.Find("PopUI");
                        Transform aPar = popUIPar.transform.GetChild(0).transform.GetChild(0).transform;
                        antiCheatUI.transform.parent = aPar;
                        antiCheatUI.transform.localPosition = Vector3.zero;
                        antiCheatUI.transform.localScale = Vector3.one;
                        antiCheatUI.Open();
                    }
                    
                }
                else
                {
                    PlayerPrefs.SetInt(guid + "startCheckTime", serverTime);
                    PlayerPrefs.SetInt(guid + "canAttackedTimeCount", 0);
                    PlayerPrefs.SetInt(guid + "antiCheatUiShowTimes", 0);
                }
            }
        }
    }

    public void delAntiCheatUI()
    {
        if (antiCheatUI != null)
        {
            GameObject.DestroyObject(antiCheatUI.gameObject);
            antiCheatUI = null;
            hasShowAntiCheatUI = false;
        }
    }

    /// <summary>
    /// 旋转选中的城墙
    /// </summary>
    public void RotateSelectedWalls()
    {
        int xDis = 0;
        int yDis = 0;
        MapPos deltaPos = null;
        foreach (WOEBuilding wb in mSelectVolList)
        {
            if (wb == mLastVolSelected)
            {
                continue;
            }
            deltaPos = new MapPos();
            xDis =  wb.BuildingRect.leftTop.x- mLastVolSelected.BuildingRect.leftTop.x  ;
            yDis = wb.BuildingRect.leftTop.y - mLastVolSelected.BuildingRect.leftTop.y ;
            if (xDis != 0)
            {
                deltaPos.x = -xDis ;
                deltaPos.y = xDis ;
            }
            else if (yDis != 0)
            {
                deltaPos.x = yDis ;
                deltaPos.y = -yDis ;
            }   
            wb.volSelected = true;
            wb.SendMessage("Move", deltaPos);
        }
        UpdateMovingWallsDirect(mSelectVolList);
    }
    /// <summary>
    /// 更新城墙方向。角度的改变
    /// </summary>
    /// <param name="walls"> 城墙列表</param>
    private void UpdateMovingWallsDirect(List<WOEBuilding> walls)
    {
        WallDirect directType = WallDirect.DirLE ; 
        if (walls.Count <= 1)
        {
            return;
        }
        if (walls[0].BuildingRect.leftTop.x == walls[1].BuildingRect.leftTop.x)
        {
            directType = WallDirect.DirRE;
        }

        bool canPutDown = true;
        foreach (WOEBuilding wb in mSelectVolList)
        {
            if (MapManager.instance.IsOccupancy(wb.BuildingRect))
            {
                canPutDown = false;
            }
        }

        foreach (Wall wall in walls)
        {
            wall.canPutDown = canPutDown;
            wall.UpdateDirect(directType);
            wall.CheckBuildingOccupancyArea();
        }
    }

    public void AttachExchangeEvent()
    {
        gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
    }

    public override void LateOnCreate()
    {
        base.LateOnCreate();
        // 从本地读取VipDicts数据
        VipManager.Instance.ReadVipData();

        UISplashAndTitle.Close();
        IxleRia.WoeLuaProxy.Instance.CreateBuildScene();
        DalteRen.instance.CreateRequestSocket();

        // 整合训练：结算离线训练
        int nIntegrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (nIntegrateNum > 0)
        {
            var integrateData = IntegratedTrainingManager.Instance.Data;
            if (integrateData != null)
            {
                integrateData.InitRuntimeDatas();
                IntegratedTrainingManager.Instance.SetBarracksAccData();
                IntegratedTrainingManager.Instance.IntegratedTrainOffline();
            }
        }

        nIntegrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("HasNewTutorial");
        if (nIntegrateNum > 0)
        {
            //use new tuto
            var UIAchievmentTip = CocGameManager.instance.buildUI.achievementTip;

            Transform baseTransform =  UIAchievmentTip.transform.parent;
            baseTransform.gameObject.SetActive(false);

            Gof.Singleton<WoeTutorialManager>.Instance.InitTutorials();
            WoeTutorialSkeletonUI.Open<WoeTutorialSkeletonUI>(Gof.Singleton<WoeTutorialManager>.Instance.Data, "WoeTutorialSkeletonUI",baseTransform.parent);
        }

    }

    private void CheckAddiction()
    {
        float delayTime = 0;
        string str = string.Empty;
        if (sAddictionCmd == null)
        {
            return;
        }
        
        ProcessingMask.Hide();
        DalteRen.instance.CloseSocket();
        NSSnsProxy.Instance.clearQueue();
        Pvp.ChallengeManager.Instance.Clear();

        AntiCheatUI.AntiCheatConf config = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetConfig<AntiCheatUI.AntiCheatConf>();
        delayTime = config.warningTime;
        str = string.Format(Conf.LangMappingKeys.WM_AddictionHint, WOEUtility.ConvertToString(sAddictionCmd.a_restTime));
        sAddictionCmd = null;
        DalteRen.instance.dialogUI.InitSimple(ForceCloseGame, str);
        StartCoroutine(DelayClose(delayTime));

    }

    IEnumerator DelayClose(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        ForceCloseGame(true);
    }

    private void ForceCloseGame(bool immediate)
    {
        if (immediate)
        {
            DalteRen.GameQuit(true);
        }
    }

    public void CancelSelect()
    {
        WOEBuilding building = null;
        if (null != mSelected)
        {
            building = mSelected.GetComponent<WOEBuilding>();
            if (null != building)
            {
                if (building.operateState == WOEBuilding.OperateState.Moved)
                {
                    mSelected.SendMessage("CancelMove");

                    MapManager.instance.UpdateGraph(building, building.OldBuildingRect, true);
                }
            }

            //取消建造
            CancelBuild();

            UnSelect();
        }

        if (mSelectVolList != null)
        {
            foreach (WOEBuilding wb in mSelectVolList)
            {
                wb.SendMessage("CancelMove");
                MapManager.instance.UpdateGraph(wb, wb.OldBuildingRect, true);
            }
        }
    }
    /// <summary>
    /// 选择同一直线上与所选建筑同等级的建筑
    /// </summary>
    /// <param name="selectBuilding"></param>
    public void SelectSameLevelVolBuilding(WOEBuilding selectBuilding)
    {
        mLastVolSelected = selectBuilding;

        if (mSelectVolList == null)
        {
            mSelectVolList = new List<WOEBuilding>();
        }

        mSelectVolList.Clear();
        mSelectVolList.Add(selectBuilding);

        var xBuildings = new List<WOEBuilding>();
        var yBuildings = new List<WOEBuilding>();

        SearchVolBuilding(selectBuilding, xBuildings, yBuildings);

        var retBuilding = xBuildings;
        if (xBuildings.Count <= yBuildings.Count)
        {
            retBuilding = yBuildings;
        }

        for (int i = 0; i < retBuilding.Count; ++i)
        {
            if (retBuilding[i].level == selectBuilding.level)
            {
                mSelectVolList.Add(retBuilding[i]);
            }
        }

        UpdateMulUpgradeList();

        StartVolSelect();
    }

    [NoToLua]
    public List<ObjectData> RallyHeroes
    {
        get { return mHeroes; }
    }

    [NoToLua]
    public void ApplyLocalMap()
    {
        mIsLoadedLocalMap = true;
        List<WOEBuilding> allBuildings = GetBuildingList();
        mPerFrameNum = allBuildings.Count / MaxCreateFrames;
    }

    [NoToLua]
    public void ReplacedBuildings()
    {
        if (!mIsLoadedLocalMap)
            return;

        MapManager.instance.Clear();
        StartCoroutine(AynscSetBuildingPosition(0.03f));
    }

    public MilitaryCamp PredeletedArmy(WOEObjectID aid)
    {
        var exMilitaryCampList = militaryCampList;
        foreach (var camp in exMilitaryCampList)
        {
            if (camp.PreDestroyArmy(aid))
            {
                return camp;
            }
        }
        return null;
    }

    // 分帧摆放建筑：先摆放普通建筑，再摆放自然物和礼物建筑，被占用时另找空位，找不到则销毁
    private IEnumerator AynscSetBuildingPosition(float delay)
    {
        List<WOEBuilding> allBlds = GetBuildingList();
        Vector3 hidePos = new Vector3(0f, 10000f, 0f);
        foreach (WOEBuilding bld in allBlds)
        {
            bld.transform.position = hidePos;
        }

        int placedCount = 0;
        foreach (WOEBuilding bld in allBlds)
        {
            if (bld is WOENatural)
                continue;

            bld.ReplacedBuildPosition();
            if (++placedCount >= mPerFrameNum)
            {
                placedCount = 0;
                yield return new WaitForSeconds(delay);
            }
        }

        foreach (WOEBuilding bld in allBlds)
        {
            WOENatural natural = bld as WOENatural;
            IxleRia.LuaGiftBuilding gift = bld as IxleRia.LuaGiftBuilding;
            if (natural == null && gift == null)
                continue;

            if (MapManager.instance.IsOccupancy(bld.BuildingRect))
            {
                MapPos emptyPos = MapManager.instance.FindEmptyPos(bld.BuildingRect.leftTop, bld.BuildingRect.width, bld.BuildingRect.height);
                if (emptyPos.x < 0 && emptyPos.y < 0)
                {
                    if (natural != null)
                        natural.ForceDestroy();
                    if (gift != null)
                        gift.ForceDestroy();
                    continue;
                }

                bld.BuildingData.leftTopPos = WOEUtility.TwoDimenToOneDimen(emptyPos, ObjectType.OT_Building);
                bld.Dirty = true;
            }

            bld.ReplacedBuildPosition();
            if (++placedCount >= mPerFrameNum)
            {
                placedCount = 0;
                yield return new WaitForSeconds(delay);
            }
        }

        AdjustWallDirections();
        mIsLoadedLocalMap = false;
    }

    private void AdjustWallDirections()
    {
        foreach (WOEBuilding bld in GetBuildingList())
        {
            Wall wall = bld as Wall;
            if (wall != null)
            {
                wall.InitWallDirect();
            }
        }
    }

    public override void AttachHomeStateMachine(WOEObject tgt)
    {
        AttachStateMachine(tgt);
    }

    public override void AddBuildToDict(WOEBuilding bld)
    {
        mDictOther.Add(bld.BuildingData.uniqueID, bld);
    }

    public void PlayAccelerateEffects()
    {
        foreach (WOEBuilding bld in GetBuildingList())
        {
            if (bld.AccData != null)
            {
                bld.AccData.Notify();
            }
        }
    }

    public void DoFinishNow_Train(WOEBuilding bld)
    {
        int nIntegrateNum = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        TrainingBuilding trainingBuilding = bld as TrainingBuilding;
        if (trainingBuilding != null)
        {
            if (nIntegrateNum > 0)
            {
                if (null != mTrainUi)
                {
                    mTrainUi.DoFinishNow_Train();
                }
            }
            else
            {
                trainingBuilding.TrainFinishNow();
                CocGameManager.instance.realTrainUI.OnCompleteTrain(trainingBuilding);
            }
        }
        else
        {
            if (nIntegrateNum > 0)
            {
                if (null != mMagicUi)
                {
                    mMagicUi.DoFinishNow_Train();
                    mMagicUi = null;
                }
            }
            else
            {
                AlchemyFactory factory = bld as AlchemyFactory;
                factory.TrainFinishNow();
                CocGameManager.instance.magicTrainUI.OnCompleteTrain(factory);
            }
        }
    }

    public void SetTrainExchangeResDlg(IntegratedTrainingUI ui, WOEObjectID aid)
    {
        mTrainUi = ui;
        mTrainID = aid;
        mEventType = GemEventType.Train;
        gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
    }

    public void SetTrainExchangeResDlg(MagicTrainingUI ui, WOEObjectID aid)
    {
        mMagicUi = ui;
        mTrainID = aid;
        mEventType = GemEventType.Train;
        gemExchangeResDelegate = new SceneManager.GemExchangeResDelegate(EventGemExchangeRes);
    }

    public override GameObject Selected
    {
        get { return base.Selected; }
        set
        {
            if (value != mSelected)
            {
                UnSelect();
            }
            base.Selected = value;
        }
    }

    private class CConfirmBuild : GemPromptBox.IConfirmUseDiamond
    {
        private WOEBuilding mBuilding;
        private Hut mIdleHut;

        public CConfirmBuild(WOEBuilding building)
        {
            mBuilding = building;
        }

        public CConfirmBuild(WOEBuilding building, Hut idleHut)
        {
            mBuilding = building;
            mIdleHut = idleHut;
        }

        public void Confirm()
        {
            int diamond = (int)payDiamondCount;
            WOECamera.instance.buildSceneManager.ConfirmBuild(mBuilding, mIdleHut);
            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.BuyGemBuilding, mBuilding.objectID.ToString(), diamond, null, null);
        }

        public CryptoIntVar payDiamondCount
        {
            get { return (CryptoIntVar)mBuilding.upgradeCost; }
        }
    }

    [PayByServerInterface]
    private class CConfirmUpgrade : GemPromptBox.IConfirmUseDiamond
    {
        private WOEBuilding mBuilding;
        private Hut mIdleHut;

        public CConfirmUpgrade(WOEBuilding building, Hut idleHut)
        {
            mBuilding = building;
            mIdleHut = idleHut;
        }

        public void Confirm()
        {
            int diamond = (int)payDiamondCount;
            WOECamera.instance.buildSceneManager.ConfirmUpgradeBulding(mIdleHut, mBuilding);
            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.UpgradeGemBuilding, mBuilding.objectID.ToString(), diamond, mBuilding.level.ToString(), null);
        }

        public CryptoIntVar payDiamondCount
        {
            get { return (CryptoIntVar)mBuilding.upgradeCost; }
        }
    }

    [PayByServerInterface]
    private class CCResearch : GemPromptBox.IConfirmUseDiamond
    {
        private WOEObjectID mOBjectId;
        private Laboratory mLab;
        private int mId;
        private int mLevel;
        private CryptoIntVar mCostDimond = 0;

        public CCResearch(WOEObjectID objectId, int costDimond, Laboratory lab, int id, int level)
        {
            mOBjectId = objectId;
            mCostDimond = costDimond;
            mLab = lab;
            mId = id;
            mLevel = level;
        }

        public void Confirm()
        {
            BuildSceneManager manager = WOECamera.instance.buildSceneManager;
            CryptoIntVar realChangeCnt = manager.ChangeResource(Resource.RESOURCE_Diamond, -(int)mCostDimond);
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
                DalteRen.instance.ResearchDeal(mId, mLevel, Resource.RESOURCE_Diamond, (int)realChangeCnt);
            }
            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.Research, mOBjectId.ToString(), (int)payDiamondCount, mLevel.ToString(), null);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddResearchInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Research, mLab.objectID, mLab.uID,
                mOBjectId, mLab.level, mLevel, Resource.RESOURCE_Diamond, (int)payDiamondCount);
            mLab.StartResearch(mOBjectId);
        }

        public CryptoIntVar payDiamondCount
        {
            get { return mCostDimond; }
        }
    }

    private class CConfirmUseDiamond_Upgrade : GemPromptBox.IConfirmUseDiamond
    {
        private WOEBuilding mBuilding;
        private CryptoIntVar mCount = 0;

        internal CConfirmUseDiamond_Upgrade(int count, WOEBuilding building)
        {
            mCount = count;
            mBuilding = building;
        }

        public void Confirm()
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.AccelerateBuilding, mBuilding.objectID.ToString(), mCount.ToString());
            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.AccelerateBuilding, mBuilding.objectID.ToString(), (int)mCount, mBuilding.level.ToString(), null);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddAccelerateInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.AccelerateUpgrade, mBuilding.objectID, mBuilding.uID,
                mBuilding.level, WOEObjectID.ID_None, -1, Resource.RESOURCE_Diamond, (int)mCount);
            mBuilding.SendMessage("CompleteUpgrade");
        }

        public CryptoIntVar payDiamondCount
        {
            get { return mCount; }
        }
    }

    private class CConfirmUseDiamond_Train : GemPromptBox.IConfirmUseDiamond
    {
        private WOEBuilding mBuilding;
        private CryptoIntVar mCount = 0;

        internal CConfirmUseDiamond_Train(int count, WOEBuilding building)
        {
            mCount = count;
            mBuilding = building;
        }

        public void Confirm()
        {
            List<ArmyData> trainList;
            if (mBuilding is TrainingBuilding)
            {
                trainList = (mBuilding as TrainingBuilding).trainingBuildingData.trainList;
            }
            else
            {
                trainList = (mBuilding.BuildingData as AlchemyData).trainList;
            }
            string armyDesc = listMesg(trainList);

            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.AccelerateArmy, mBuilding.objectID.ToString(), mCount.ToString());
            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.AccelerateArmy, armyDesc, (int)mCount, null, null);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddAccelerateInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.AccelerateArmy, mBuilding.objectID, mBuilding.uID,
                mBuilding.level, WOEObjectID.ID_None, -1, Resource.RESOURCE_Diamond, (int)mCount);
            WOECamera.instance.buildSceneManager.DoFinishNow_Train(mBuilding);
        }

        // 生成 "兵种-等级-数量|兵种-等级-数量" 形式的描述
        private string listMesg(List<ArmyData> trainList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ArmyData army in trainList)
            {
                WOEObjectID avatarId = (WOEObjectID)army.avatar_id;
                int soldierLevel = PlayerManager.instance.Player.GetSoldierLevel(avatarId);
                if (sb.Length > 0)
                    sb.Append("|");
                sb.Append(avatarId.ToString()).Append("-").Append(soldierLevel).Append("-").Append(army.num);
            }
            return sb.ToString();
        }

        public CryptoIntVar payDiamondCount
        {
            get { return mCount; }
        }
    }

    private class CConfirmUseDiamond_Research : GemPromptBox.IConfirmUseDiamond
    {
        private Laboratory mBuilding;
        private CryptoIntVar mCount = 0;

        internal CConfirmUseDiamond_Research(int count, Laboratory building)
        {
            mCount = count;
            mBuilding = building;
        }

        public void Confirm()
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.AccelerateResearch, mBuilding.objectID.ToString(), mCount.ToString());
            int researchLevel = PlayerManager.instance.Player.GetSoldierLevel(mBuilding.researchID);
            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.AccelerateResearch, mBuilding.researchID.ToString(), (int)mCount, researchLevel.ToString(), null);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddAccelerateInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.AccelerateResearch, mBuilding.objectID, mBuilding.uID,
                mBuilding.level, mBuilding.researchID, researchLevel, Resource.RESOURCE_Diamond, (int)mCount);
            mBuilding.CompleteResearch();
        }

        public CryptoIntVar payDiamondCount
        {
            get { return mCount; }
        }
    }
}
