/*
 * Singleton that owns the loaded IntegratedTrainingData and advances training over time. Data
 * arrives through GetTrainingQueueEvent and goes back through UploadTrainingQueueEvent while
 * IsDirty is set; a failed upload sets the flag again. UpdateTraining is the tick entry: in
 * Offline state it replays the elapsed server time over the queue, and in Training state it checks
 * whether the head unit has finished. Each finished unit goes to a camp through
 * BuildSceneManager.CompleteTrain or, if refused, into the complete list. trainStartTime is the
 * shared clock that StartTrain sets. Changed ArmyData entries and the data object are collected
 * and notified once at the end of each UpdateTraining.
 */
using System;
using System.Collections.Generic;
using Sns;
using Gof;
using CocData;
using UnityEngine;
using Conf;

public class IntegratedTrainingManager {

    private IntegratedTrainingManager() { }
    static IntegratedTrainingManager sInstance = null;
    public static IntegratedTrainingManager Instance {
        get {
            if (sInstance == null) {
                sInstance = new IntegratedTrainingManager();
            }
            return sInstance;
        }
    }

    public const string cServerKey = "trainingQueue";
	IntegratedTrainingData	mData;
    public IntegratedTrainingData Data
	{
		get
		{
			return mData;
		}
	}

	Action<IntegratedTrainingData>	mDlg;
	/// <summary>
	/// Only the most recent callback is kept; OnTrainingQueueReceived calls it with null on failure
	/// or with the loaded data on success.
	/// </summary>
	public void LoadTrainingData(Action<IntegratedTrainingData> dlg)
	{
		mDlg = dlg;
		Sns.GetTrainingQueueEvent snsEvent = new Sns.GetTrainingQueueEvent();
		snsEvent.SetSnsDlg(OnTrainingQueueReceived);
		NSSnsProxy.Instance.addToSendQueue(snsEvent);
	}

	/// <summary>
	/// Pending UI refresh entries are dropped so that ArmyData from the previous data object is not
	/// notified.
	/// </summary>
	public void LoadTrainingData(IntegratedTrainingData tdt)
	{
		mData = tdt;
        mUiDatas = new List<ArmyData>();
        mUiAlias = null;
	}

	/// <summary>
	/// The flag is cleared before sending so that edits made during the request mark the data dirty
	/// again; OnUploadQueueReceived sets it back if the upload fails.
	/// </summary>
	public void UploadTrainingData()
	{
		if(null == mData || !mData.IsDirty)
		{
			return;
		}


		mData.IsDirty = false;
		Sns.UploadTrainingQueueEvent snsEvent = new Sns.UploadTrainingQueueEvent();
		snsEvent.SetDatas(mData);
		snsEvent.SetSnsDlg(OnUploadQueueReceived);
		NSSnsProxy.Instance.addToSendQueue(snsEvent);
	}
	void OnTrainingQueueReceived(NSSnsEvent evt)
	{
		Sns.GetTrainingQueueEvent sns_event = evt as Sns.GetTrainingQueueEvent;
		if(ServerCode.Success != sns_event.code)
		{
			if(null != mDlg)
			{
				mDlg(null);
			}

			return;
		}

		//load data
		LoadTrainingData(sns_event.TrainingData);

		//handle
		if(null != mDlg)
		{
			mDlg(mData);
		}
	}
	void OnUploadQueueReceived(NSSnsEvent evt)
	{
		Sns.UploadTrainingQueueEvent snsEvent = evt as Sns.UploadTrainingQueueEvent;
		if(ServerCode.Success != snsEvent.code)
		{
			if(null != mData)
			{
				// Setting the flag back makes the next UploadTrainingData resend the whole queue.
				mData.IsDirty = true;
			}
		}
	}


	//Acceleration


	//paid for use acc
	Action<int>	evtOperateInfo;
	/// <summary>
	/// The callback is stored after the request is queued and runs only on a successful reply; on
	/// failure it stays stored until the next purchase replaces it.
	/// </summary>
	public void PurchaseTrainAccelerateTime(ProType type, Action<int> callEvt)
	{
		SnsGameManager.instance.BindAllSendData();

		Sns.PurchaseTrainAccelerateEvent snsEvent = new Sns.PurchaseTrainAccelerateEvent();
		snsEvent.SetData((int)type);
		snsEvent.SetSnsDlg(OnAccDataReceived);
		NSSnsProxy.Instance.addToSendQueue(snsEvent);

		evtOperateInfo = callEvt;
	}

	void OnAccDataReceived(NSSnsEvent evt)
	{
		Sns.PurchaseTrainAccelerateEvent snsEvent = evt as Sns.PurchaseTrainAccelerateEvent;
		if(null == snsEvent || ServerCode.Success != snsEvent.code)
		{
			return;
		}
		IntegratedTrainingData played = mData;
		if(null == played)
		{
			return;
		}

		PlayerManager.instance.Player.InitGem(snsEvent.LeftGem);

		// The new acceleration is stored on the data, so GetAccRatio and GetTrainingTime use it,
		// and it is then pushed to the barracks buildings.
		played.acc_data = snsEvent.Data;
		//Modify transferring time for all training building;
		SetBarracksAccData();

		if(null != evtOperateInfo)
		{
			// One-shot: the callback is cleared after its single call.
			evtOperateInfo(snsEvent.CodeErr);
			evtOperateInfo = null;
		}
	}



    //data manager
    public void SetCompleteArmyDataToTop(ArmyData dt)
    {
        IntegratedTrainingData played = mData;
        if (null == played)
        {
            return;
        }

        if (false == played.completeTrainList.Contains(dt))
        {
            return;
        }

        if (played.completeTrainList.Count > 0 && dt == played.completeTrainList[0])
        {
            return;
        }

        played.completeTrainList.Remove(dt);
        played.completeTrainList.Insert(0, dt);
        this.mUiAlias = played;
        played.IsDirty = true;
    }

    public void SetBarracksAccData()
    {
        IntegratedTrainingData played = mData;
        if (null == played || null == played.acc_data)
        {
            return;
        }

        SceneManager smr = WOECamera.instance.activeSceneManager;
        if (!(smr is BuildSceneManager))
        {
            return;
        }

        BuildSceneManager bm = smr as BuildSceneManager;
        // Only BID_Barracks buildings receive the acceleration here, and each must cast to
        // Barracks.
        List<WOEObject> lsbarrack = bm.GetBuilding(WOEObjectID.BID_Barracks);
        foreach (Barracks item in lsbarrack)
        {
            item.SetAccelerateData(played.acc_data);
        }
    }
    /// <summary>
    /// Uses the acceleration factor only if the boost is still active at startTime; the base time,
    /// the factor and acc_data are passed to ProductiveManager.GetTrainTime, whose result is the
    /// time one unit takes from startTime. mData must not be null.
    /// </summary>
    int GetTrainingTime(Conf.AvatarConf preData, int startTime)
    {
        int ratio = 1;
        int prepatime = 0;
        IntegratedTrainingData played = mData;
        if (null != played.acc_data && played.acc_data.endTime > startTime)
        {
            ratio = played.acc_data.factor;
        }
		int tmpID = (int)preData.id;
		IntegratedTrainingData.CArmyRef	tRef = played.GetCArmyConf(preData.id);
		int tTiem = tRef.TrainingTime;
		prepatime = ProductiveManager.Instance.GetTrainTime(startTime, tTiem, ratio, played.acc_data);
        return prepatime;
    }

    /// <summary>
    /// Time until the queue fills the free camp room: units are taken in order, each one's housing
    /// is subtracted from the free space, and each unit that still fits adds its time. Example:
    /// free 10; head Archers (housing 1, 3 left, 5s left on the current one, 20s each) and then 2
    /// Giants (housing 5, 120s): 5+20+20=45 with 7 free, the first Giant gives 165 with 2 free, the
    /// second overflows, so the result is 165.
    /// </summary>
    public int GetCampQueueTrainTime()
    {
        var played = mData;
        if (null == played || played.trainList.Count <= 0)
        {
            return 0;
        }

        int totalAcc = played.totalCampSpacing - played.occupiedCampSpacing;
        WOEObjectID curAid = (WOEObjectID)played.trainList[0].avatar_id;
        IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(curAid);
        int barCount = cRef.barrackCount;

        int curLftTime = played.trainList[0].leftTime;
        int curTrainTime = cRef.TrainingTime;
        int leftTime = 0;

        totalAcc -= cRef.armyCfg.housingSpace;
        if (totalAcc >= 0)
        {
            leftTime += curLftTime;
        }
        else
        {
            return leftTime;
        }

        for (int i = 0; i < played.trainList.Count; ++i)
        {
            curAid = (WOEObjectID)played.trainList[i].avatar_id;
            cRef = played.GetCArmyConf(curAid);
            barCount = cRef.barrackCount;

            curTrainTime = cRef.TrainingTime;
            int trainNum = played.trainList[i].num;

            // The head's current unit was already counted through its leftTime above.
            if (i == 0) { trainNum--; }
            if (trainNum <= 0)
            {
                continue;
            }

            while (trainNum > 0)
            {
                totalAcc -= cRef.armyCfg.housingSpace;
                if (totalAcc >= 0)
                {
                    leftTime += curTrainTime;
                }
                else
                {
                    return leftTime;
                }
                --trainNum;
            }
        }

        return leftTime;
    }

	/// <summary>
	/// Same walk without the camp limit: the head's leftTime plus num × training time for every
	/// remaining unit. With the example above the result is 5 + 2×20 + 2×120 = 285.
	/// </summary>
	public int	GetQueueTrainTime()
	{
        IntegratedTrainingData played = mData;
        if (null == played || played.trainList.Count <= 0)
        {
            return 0;
        }

        WOEObjectID curAid = (WOEObjectID)played.trainList[0].avatar_id;
        IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(curAid);
        int barCount = cRef.barrackCount;

        int curLftTime = played.trainList[0].leftTime;
        int curTrainTime = cRef.TrainingTime;
        int leftTime = curLftTime;

        for (int i = 0; i < played.trainList.Count; ++i)
        {
            curAid = (WOEObjectID)played.trainList[i].avatar_id;
            cRef = played.GetCArmyConf(curAid);
            barCount = cRef.barrackCount;

            curTrainTime = cRef.TrainingTime;
            int trainNum = played.trainList[i].num;

            if (i == 0) { trainNum--; }
            if (trainNum <= 0)
            {
                continue;
            }

            leftTime += trainNum * curTrainTime;
        }
        return leftTime;
	}


	
	//training settings
	enum	TrainingSK
	{
		None,
		Offline,
		Training,
		Done
	};
	TrainingSK mState;

	//training logic, offline. all the trained are in complete queue. 
	//1. check training time. if all train complete, move training queue to completed queque
	//2. if not complete, calculate trained number, 
	//3. move trained Armys to camp !!! AddCompleteArmyToCamp
	public void	IntegratedTrainOffline()
	{
        BuildSceneManager bmr = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (null == bmr)
        {
            return;
        }

        // mData must be loaded; only the scene manager is checked above.
        IntegratedTrainingData played = mData;

        //Transferring army list from complete queue to military camp
		AddCompleteArmyToCamp();

        List<ArmyData> trainList = played.trainList;
		if(played.trainList.Count == 0)
		{
			RemoveZeroTrainData(played.completeTrainList);
			RemoveZeroTrainData(played.trainList);

			mState = TrainingSK.Done;
			return;
		}

		
		WOEObjectID aid = WOEObjectID.AID_Archer;
		// stime moves forward unit by unit from the stored start time, and each unit whose finish
		// time is not after servTime is completed.
		int servTime = DalteRen.instance.GetIntServerTime();
		int stime = played.trainStartTime;
		int leftTime = 0;
		bool bSetLeftTime = false; 

		//calculate complete queue which can be moved to military camp       

		for (int i = 0; i < trainList.Count; ++i)
		{
			ArmyData aRef = trainList[i];
			aid = (WOEObjectID)aRef.avatar_id;
			
			IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(aid);
			MapPos birthPoint = played.normalBirthPoint;
			if(null != cRef && cRef.armyCfg.barrackType == WOEBarrackType.BlackIron)
			{
				birthPoint = played.darkBirthPoint;
			}

			while (aRef.num > 0)
			{
				int tTime = cRef.TrainingTime;
				
				int trainingTime = GetTrainingTime(cRef.armyCfg, stime);
				int checkTime = stime + trainingTime;
				if (servTime < checkTime)
				{
					// The remainder is based on the unaccelerated CArmyRef time. Example: start
					// 100, 30s per unit, servTime 170: units finish at 130 and 160, the third
					// would end at 190, so leftTime = 30 − (170 − 160) = 20.
					leftTime = tTime - (servTime - stime);
					bSetLeftTime = true;
					break;
				}
				else
				{
					stime = checkTime;
					--aRef.num;
                    // aRef stays in the list even at zero, so index i stays valid; empty entries
                    // are pruned only after the loop.
                    AddRefreshArmyData(aRef);
                    if (aRef.num <= 0)
                    {
                        mUiAlias = played;
                    }
					played.IsDirty = true;
					if (bmr.CompleteTrain(aid, birthPoint, TrainingBuilding.TrainState.Offline))
					{
						// Recomputed so the stored totals include the unit just placed.
						played.CalculateSoldierSpaces();
					}
					else
					{
						// A unit the camps refuse is parked in the complete list and still counts
						// as trained.
						AddArmyToCompleteList(aid);
					}
				}
			}

			if (bSetLeftTime)
			{
				break;
			}
		}
		//update complete list
		RemoveZeroTrainData(played.completeTrainList);
		RemoveZeroTrainData(played.trainList);

		if (trainList.Count > 0)
		{
			aid = (WOEObjectID)trainList[0].avatar_id;

			// Back-dates the clock so the partly trained head keeps its progress. In the example,
			// now − (30 − 20) gives 10 seconds already elapsed.
			StartTrain(leftTime, true, aid);
			mState = TrainingSK.Training;
		}
		else
		{
			mState = TrainingSK.Done;
		}
	}


	//step1 calculate number can be moved to camp
	public void AddCompleteArmyToCamp()
	{
		//validate input
		IntegratedTrainingData played = mData;
        if (null == played.completeTrainList || played.completeTrainList.Count <= 0)
        {
            return;
        }

        BuildSceneManager bmr = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (null == bmr)
        {
            return;
        }

        bool bMove = false;
        for (int i = 0; i < played.completeTrainList.Count; ++i)
        {
            bool bBreak = false;
            ArmyData aRef = played.completeTrainList[i];

            WOEObjectID aid = (WOEObjectID)aRef.avatar_id;
            MapPos birthPoint = played.normalBirthPoint;
            IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(aid);
            if (null != cRef && cRef.armyCfg.barrackType == WOEBarrackType.BlackIron)
            {
                birthPoint = played.darkBirthPoint;
            }

            while (aRef.num > 0)
            {
                if (!bmr.CompleteTrain(aid, birthPoint, TrainingBuilding.TrainState.Offline))
                {
                    bBreak = true;
                    break;
                }
                else
                {
                    //setting bmove to tell upper call if listchanged
                    bMove = true;
                    --aRef.num;
                    AddRefreshArmyData(aRef);
                    played.CalculateSoldierSpaces();
                    this.mUiAlias = played;
                    played.IsDirty = true;
                    InstructionManager.Instance.AddTrainInstEx
                    (StatisticsLog.USE_RESOURCE_WHERE_LIST.MoveTrainedArmy,
                        WOEObjectID.ID_None,
                        -1,
                        aid,
                        -1,
                        aRef.level,
                        Resource.RESOURCE_Food,
                        0,
                        true);
                }
            }
            if (bBreak)
            {
                break;
            }
        }
        if (bMove)
        {
            RemoveZeroTrainData(played.completeTrainList);
        }
    }

    /// <summary>
    /// curId only acts as a guard against ID_None and is then replaced by the head's id. With
    /// leftTime 0 the head starts a full unit now. Otherwise the start is back-dated: trainTime 30,
    /// leftTime 20, now 500 gives 490. With bForce false and a nonzero leftTime, the start time is
    /// left unchanged.
    /// </summary>
    public void StartTrain(int leftTime, bool bForce, WOEObjectID curId)
	{
		int	curTime = 0;
		int trainTime = 0;
		IntegratedTrainingData played = mData;
        if (null == played.trainList || played.trainList.Count <= 0)
        {
            return;
        }
		if (curId != WOEObjectID.ID_None)
		{
			curTime = DalteRen.instance.GetIntServerTime();
			curId = (WOEObjectID)played.trainList[0].avatar_id;
			IntegratedTrainingData.CArmyRef	cRef = played.GetCArmyConf(curId);
            int aid = (int)curId;
            trainTime = cRef.TrainingTime;
            if (bForce || leftTime == 0)
			{
				if (leftTime == 0)
				{
					leftTime = trainTime;
				}

				played.trainStartTime = (curTime - (trainTime - leftTime));
			}
		}
	}


	//single put, train single quened
	//1. add to complete queue
	//2. check if left space is enough, if so, move to camp, else keep in complete queue
	public void CompleteTrain()
	{
        IntegratedTrainingData played = mData;
        BuildSceneManager bmr = WOECamera.instance.activeSceneManager as BuildSceneManager; ;

        WOEObjectID aid = WOEObjectID.ID_None;
		if (played.trainList.Count <= 0)
		{
			return;
		}
		aid = (WOEObjectID)played.trainList[0].avatar_id;
		MapPos birthPoint = played.normalBirthPoint;
		IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(aid);
		if(null != cRef && cRef.armyCfg.barrackType == WOEBarrackType.BlackIron)
		{
			birthPoint = played.darkBirthPoint;
		}

		bool bToCamp = null != bmr && bmr.CompleteTrain(aid, birthPoint, TrainingBuilding.TrainState.Online);
		if (bToCamp)
		{
		}
		else
        {
            AddArmyToCompleteList(aid);
        }
        
        --played.trainList[0].num;
        AddRefreshArmyData(played.trainList[0]);
		RemoveZeroTrainData(played.trainList);
		played.CalculateSoldierSpaces();

        this.mUiAlias = played;
        played.IsDirty = true;

		AddCompleteInstruction(cRef, bToCamp);
	}

	//driven by user
	public void	TrainFinishNow()
	{
		BuildSceneManager bmr = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (null == bmr)
		{
			return;
		}
		IntegratedTrainingData played = mData;
		int init_camp_space = played.totalCampSpacing - played.occupiedCampSpacing;
		foreach (ArmyData aRef in played.trainList)
		{
			WOEObjectID aid = (WOEObjectID)aRef.avatar_id;
			
			MapPos birthPoint = played.normalBirthPoint;
			IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(aid);
			if(null != cRef && cRef.armyCfg.barrackType == WOEBarrackType.BlackIron)
			{
				birthPoint = played.darkBirthPoint;
			}

			while(aRef.num > 0)
			{
				init_camp_space -= cRef.armyCfg.housingSpace;
                //init_camp_space是上个循环左剩余的可用兵营空间 cRef.armyCfg.housingSpace单个军队拥有的兵营空间
				if(init_camp_space < 0)
				{
					break;
				}

				bool bResult = bmr.CompleteTrain(aid, birthPoint, TrainingBuilding.TrainState.Online);
				if(!bResult)
				{
					AddArmyToCompleteList(aid);
				}

				--aRef.num;
				AddRefreshArmyData(aRef);

				AddCompleteInstruction(cRef, bResult);
			}
			
			if(init_camp_space < 0)
			{
				break;
			}
		}

		RemoveZeroTrainData(played.completeTrainList);
		RemoveZeroTrainData(played.trainList);
		played.CalculateSoldierSpaces();

        this.mUiAlias = played;
        played.IsDirty = true;

		//here we can define next train state
		if(played.trainList.Count > 0)
		{
			mState = TrainingSK.Training;
		}
		else
		{
			mState = TrainingSK.Done;
		}
	}

	/// <summary>
	/// The soldier level is floored at 1 so that upgradeData[level - 1] never uses a negative
	/// index. Example: level 3 reads upgradeData[2] for the cost and resource.
	/// </summary>
	void AddCompleteInstruction(IntegratedTrainingData.CArmyRef tRef, bool moveToCamp)
	{
		//+upgrade check
		WOEObjectID aid =  tRef.armyCfg.id;
		int level = PlayerManager.instance.Player.GetSoldierLevel(aid);
		if(level < 1)
		{
			level = 1;
		}
		Resource costType = tRef.armyCfg.upgradeData[level - 1].trainingResource;
		int trainCost = tRef.armyCfg.upgradeData[level - 1].trainingCost;
		if(moveToCamp)
		{
			InstructionManager.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.CompleteTrainArmy, WOEObjectID.ID_None, -1, aid, 0, level, costType, trainCost, true);
		}
		else
		{
			InstructionManager.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainedArmyToCompleteList, WOEObjectID.ID_None, -1, aid, 0, level, costType, trainCost, true);
		}
	}

	void RemoveZeroTrainData(List<ArmyData> srcLst)
	{
		// Walks backwards so removing an entry does not skip the one after it.
		for (int i = srcLst.Count - 1; i >= 0; --i)
		{
			ArmyData aRef = srcLst[i];
			if (aRef.num <= 0)
			{
				srcLst.Remove(aRef);
			}
		}
	}

	/// <summary>
	/// Adds one unit to the matching tail entry or to a new entry; a new entry changes the list
	/// shape, so the whole data object is scheduled for notification.
	/// </summary>
	void AddArmyToCompleteList(WOEObjectID aid)
	{
		IntegratedTrainingData played = mData;
		ArmyData aRef = GetArmyDataFromList(played.completeTrainList, aid);
		if(aRef.num <= 0)
		{
			this.mUiAlias = played;
		}
		++aRef.num;

        AddRefreshArmyData(aRef);
	}

	/// <summary>
	/// Only the last entry is checked, so consecutive requests for one avatar merge, but a request
	/// after a different avatar appends a new entry. Example: [Archer, Giant] plus Archer gives
	/// [Archer, Giant, Archer]. New entries start with num 0.
	/// </summary>
	ArmyData GetArmyDataFromList(List<ArmyData> srcLst, WOEObjectID aid)
	{
		int i = srcLst.Count - 1;
		int taid = (int)aid;
		ArmyData aReferal = null;
		if(i >= 0)
		{
			aReferal = srcLst[i];
		}

		if(null != aReferal && taid == aReferal.avatar_id)
		{
			return aReferal;
		}

		aReferal = new ArmyData();
		aReferal.avatar_id = taid;
		aReferal.level = (CryptoIntVar)0;
		srcLst.Add(aReferal);
		return aReferal;
	}

	void CheckTrainingState()
	{
		IntegratedTrainingData played = mData;

        //validate training queue
        if (null == played || played.trainList.Count <= 0)
        {
            mState = TrainingSK.Done;
            return;
        }

        ArmyData aRef = played.trainList[0];
        WOEObjectID curAid = (WOEObjectID)aRef.avatar_id;

        //have to take training barrack into count by follow several lines  
        int barCount = 1;

        // cRef is dereferenced on the next line, before the null check below.
        IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(curAid);
        int aid = (int)cRef.armyCfg.id;

        if (null != cRef)
        {
            barCount = cRef.barrackCount;
        }

        // Computes the time from config and barrack count directly, with the same inputs that
        // CArmyRef.CalculateTrainingTime uses.
        int trainTime = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetTrainingTime(aid, barCount);

        int curTime = (int)DalteRen.instance.GetServerTime();
        int startTime = played.trainStartTime;
        int preLeftTime = curTime - startTime;
        int ratio = played.GetAccRatio(curTime);
        // The ratio at the current time scales the whole elapsed span. Example: trainTime 60,
        // start 1000, now 1020, ratio 2 gives 40 elapsed and leftTime 20.
        preLeftTime *= ratio;

        aRef.leftTime = (trainTime - preLeftTime);
        if (aRef.leftTime <= 0)
        {
            try
            {
                CompleteTrain();
            }
            catch (Exception e)
            {
                Debug.LogError("CompleteTrain + " + e.Message);
            }
            finally
            {
                // Runs even if CompleteTrain throws, so the clock restarts for the next head unit.
                SetFinishedTrainingState();
            }
        }
    }

	/// <summary>
	/// The next head starts a full unit from now (StartTrain with 0), so any time past the previous
	/// unit's finish is dropped.
	/// </summary>
	void SetFinishedTrainingState()
	{
        IntegratedTrainingData played = mData;
		if(null == played)
		{
			return;
		}

		if(played.trainList.Count > 0)
		{
			WOEObjectID id = (WOEObjectID)played.trainList[0].avatar_id;
			StartTrain(0,true,id);
        }
		else
		{
			mState = TrainingSK.Done;
        }
    }	

	//UI support
	public void AddArmyToTrainList(WOEObjectID aid)
	{
		//validate input
		IntegratedTrainingData played = mData;
		if(null == played)
		{
			return;
		}

		ArmyData aReferal = GetArmyDataFromList(played.trainList, aid);

		if(aReferal.num <= 0)
		{
			this.mUiAlias = played;
		}
		// The entry count is raised before any clock start, so StartTrain sees a non-empty queue.
		++aReferal.num;

        AddRefreshArmyData(aReferal);
		played.IsDirty = true;

		// The clock is started only when idle, so adding units to a running queue does not reset
		// the head's progress.
		if(mState == TrainingSK.None || mState == TrainingSK.Done)	//done means before, all setted, when startup, all completed, then new train in, turn to state training
		{
			StartTrain(0, true, aid);
			mState = TrainingSK.Training;
		}
	}

	/// <summary>
	/// Removes one unit from an entry. If the entry empties and it was the head, the clock restarts
	/// now so the next head begins a full unit.
	/// </summary>
	public void RemoveTrainArmy(ArmyData dt)
	{
		//validate input
		IntegratedTrainingData played = mData;
		if(null == played || null == played.trainList)
		{
			return;
		}

		--dt.num;
        AddRefreshArmyData(dt);
		if(dt.num <= 0)
		{
			//save space
			bool bHead = played.trainList.Count > 0 && played.trainList[0] == dt;
			RemoveZeroTrainData(played.trainList);
			RemoveZeroTrainData(played.completeTrainList);

			if (bHead)
			{
				played.trainStartTime = DalteRen.instance.GetIntServerTime();
			}
			this.mUiAlias = played;
		}
		played.IsDirty = true;

//		begin remove all training
		if(played.trainList.Count <= 0)
		{
			mState = TrainingSK.Done;
		}
	}

	public bool IsArmyUnlock(WOEObjectID aid)
	{
		IntegratedTrainingData played = mData;
		if(null == played)
		{
			return false;
		}

		// Requires mAvailableList to have been filled by CalculateBarrackCounts.
		if(played.mAvailableList.Contains(aid))
		{
			return true;
		}

		return false;
	}

	public bool IsArmyCanTrain(WOEObjectID id)
	{
		IntegratedTrainingData played = mData;
		IntegratedTrainingData.CArmyRef cRef = played.GetCArmyConf(id);
		int training = played.trainingSpacing + played.occupiedCampSpacing + cRef.armyCfg.housingSpace;
		// Because trainingTotalSpacing equals totalCampSpacing, the limit is twice the camp
		// capacity. Example: camp 20, occupied 8, queued 10, new unit 5 gives 23 against 40, so
		// the unit can train.
		int total = played.trainingTotalSpacing + played.totalCampSpacing;
		if(training > total)
		{
			return false;
		}
		return true;
	}

	//UI Support
	List<ArmyData>	mUiDatas;
	void	AddRefreshArmyData(ArmyData dt)
	{
		if(null == mUiDatas)
		{
			mUiDatas = new List<ArmyData>();
		}

		// Each entry is recorded once, however many times it changes in a tick.
		if(!mUiDatas.Contains(dt))
		{
			mUiDatas.Add(dt);
		}
	}
    IntegratedTrainingData mUiAlias = null;
	/// <summary>
	/// Notifies every changed entry and then the data object once, and clears both so each change
	/// fires only once.
	/// </summary>
	void	RefreshUis()
	{
        if (null != mUiDatas && mUiDatas.Count > 0)
        {
            for (int i = 0; i < mUiDatas.Count; ++i)
            {
                mUiDatas[i].Notify();
            }
            mUiDatas.Clear();
        }

        if (null != mUiAlias)
        {
            mUiAlias.Notify();
            mUiAlias = null;
        }
	}

	//+training
	public void UpdateTraining()
	{
		// Without loaded data the tick does nothing, and no UI refresh happens.
		if(null == mData)
		{
			return;
		}

		switch(mState)
		{
		case TrainingSK.None:
			break;
		case TrainingSK.Offline:
			IntegratedTrainOffline();
			break;
		case TrainingSK.Training:
			CheckTrainingState();
			break;
		case TrainingSK.Done:
			break;
		default:
			break;
		}

        //auto refresh ui
        RefreshUis();
    }
}
