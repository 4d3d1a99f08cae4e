using UnityEngine;
using System.Collections.Generic;

// 训练士兵的建筑（兵营、黑铁兵营）：按顺序训练队列（BarracksData.trainList）中的士兵，
// 每训练完一个就送到离出生点最近的军营；军营放不下时队列暂停（buffered），有空位时继续
public class TrainingBuilding : WOEBuilding
{
    // 训练完成时是否在线（离线完成的士兵直接出现在军营中）
    public enum TrainState
    {
        Online,
        Offline,
    }

    protected BarracksData mBarracksData;
    protected TrainingBar mTrainingBar;
    protected CryptoIntVar mUnitProduction;
    protected WOEBarrackType mBarrackType = WOEBarrackType.Normal;

    protected List<WOEObjectID> mAvailableList = new List<WOEObjectID>();
    protected List<WOEObjectID> mUnavailableList = new List<WOEObjectID>();

    public BarracksData trainingBuildingData
    {
        get { return mBarracksData; }
    }

    public TrainingBar trainingBar
    {
        get { return mTrainingBar; }
    }

    // 训练队列的容量（人口）
    public int unitProduction
    {
        get { return mUnitProduction; }
    }

    // 可训练和等级不够的兵种
    public List<WOEObjectID> availableList
    {
        get { return mAvailableList; }
    }

    public List<WOEObjectID> unavailableList
    {
        get { return mUnavailableList; }
    }

    // 训练完成的士兵从建筑右侧中间出来
    public MapPos birthPoint
    {
        get
        {
            return mOldColliderRect.leftTop + new MapPos(mColliderWidth, mColliderHeight / 2);
        }
    }

    // 队列中士兵占的人口
    public int curUnitNum
    {
        get
        {
            int num = 0;
            if (mBarracksData == null)
            {
                return num;
            }
            foreach (ArmyData data in mBarracksData.trainList)
            {
                Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf((WOEObjectID)data.avatar_id);
                num += (int)conf.housingSpace * data.num;
            }
            return num;
        }
    }

    // 训练完队列剩余的时间（秒）
    public int totalTime
    {
        get
        {
            int time = 0;
            if (mBarracksData == null || mBarracksData.trainList.Count == 0)
            {
                return time;
            }
            for (int i = 0; i < mBarracksData.trainList.Count; i++)
            {
                ArmyData data = mBarracksData.trainList[i];
                time += GetTrainingTime((WOEObjectID)data.avatar_id) * data.num;
            }
            if (!mBarracksData.buffered)
            {
                int passTime = ((int)DalteRen.instance.GetServerTime() - mBarracksData.trainStartTime) * CurAccRatio;
                int firstTime = GetTrainingTime((WOEObjectID)mBarracksData.trainList[0].avatar_id);
                time -= Mathf.Clamp(passTime, 0, firstTime);
            }
            return time;
        }
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mBarracksData = mBuildingData as BarracksData;
        InitArmyList();
    }

    // 场景中的军营都建好后，送出离线期间训练完成的士兵，继续训练（只在自己的村庄中）
    protected override void Start()
    {
        base.Start();
        if (mBarracksData != null && mCurState != WOEStateID.STATE_Upgrade
            && WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            CompleteOfflineTrain();
            StartTrain();
        }
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        mBarracksData = mBuildingData as BarracksData;
    }

    public override void Clear()
    {
        base.Clear();
        if (mTrainingBar != null)
        {
            mTrainingBar.Clear();
        }
    }

    // 本建筑的等级能训练的兵种
    protected void InitArmyList()
    {
        mAvailableList.Clear();
        mUnavailableList.Clear();
        foreach (Conf.ShopItemBaseConf it in Conf.BaseConf<Conf.ShopItemConfManager>.Instance.cnf_avatars)
        {
            if (it.enable <= 0)
            {
                continue;
            }
            Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(it.m_Id);
            if (conf.barrackType != mBarrackType)
            {
                continue;
            }
            if (mLevel >= conf.barrackLevel)
            {
                mAvailableList.Add(it.m_Id);
            }
            else
            {
                mUnavailableList.Add(it.m_Id);
            }
        }
    }

    protected int GetTrainingTime(WOEObjectID objectID)
    {
        Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(objectID);
        return conf.trainingTime;
    }

    // 加入训练队列，相同兵种连续排在队尾时合并
    public void Train(WOEObjectID objectID)
    {
        List<ArmyData> trainList = mBarracksData.trainList;
        if (trainList.Count > 0 && trainList[trainList.Count - 1].avatar_id == (int)objectID)
        {
            trainList[trainList.Count - 1].num++;
        }
        else
        {
            ArmyData data = new ArmyData();
            data.avatar_id = (int)objectID;
            data.level = PlayerManager.instance.Player.GetSoldierLevel(objectID);
            data.num = 1;
            trainList.Add(data);
        }
        mDirty = true;

        if (trainList.Count == 1 && trainList[0].num == 1)
        {
            mBarracksData.trainStartTime = (int)DalteRen.instance.GetServerTime();
            mBarracksData.buffered = false;
            StartTrain();
        }
    }

    // 从队列中取消一个该兵种（从队尾开始找）
    public void CancelTrain(WOEObjectID objectID)
    {
        List<ArmyData> trainList = mBarracksData.trainList;
        for (int i = trainList.Count - 1; i >= 0; i--)
        {
            if (trainList[i].avatar_id != (int)objectID)
            {
                continue;
            }
            trainList[i].num--;
            if (trainList[i].num <= 0)
            {
                trainList.RemoveAt(i);
                if (i == 0)
                {
                    // 正在训练的被取消，下一个从现在开始
                    mBarracksData.trainStartTime = (int)DalteRen.instance.GetServerTime();
                    StartTrain();
                }
            }
            mDirty = true;
            return;
        }
    }

    // 开始训练队首的士兵，显示训练条
    protected void StartTrain()
    {
        if (mBarracksData.trainList.Count == 0 || mBarracksData.buffered)
        {
            if (mTrainingBar != null)
            {
                mTrainingBar.Clear();
            }
            return;
        }

        WOEObjectID objectID = (WOEObjectID)mBarracksData.trainList[0].avatar_id;
        int trainingTime = GetTrainingTime(objectID);
        int passTime = ((int)DalteRen.instance.GetServerTime() - mBarracksData.trainStartTime) * CurAccRatio;
        int leftTime = Mathf.Max(0, trainingTime - passTime);

        if (mTrainingBar == null)
        {
            mTrainingBar = gameObject.AddComponent<TrainingBar>();
        }
        mTrainingBar.Init(mUIYOffset, leftTime, trainingTime, objectID);
    }

    // 队首的士兵训练完成（训练条走完时调用）
    public void CompleteTrain()
    {
        if (mBarracksData.trainList.Count == 0 || mBarracksData.buffered)
        {
            return;
        }
        if (CompleteOne(TrainState.Online, (int)DalteRen.instance.GetServerTime()))
        {
            StartTrain();
            CocGameManager.instance.realTrainUI.OnCompleteTrain(this);
        }
        else if (mTrainingBar != null)
        {
            mTrainingBar.Clear();
        }
    }

    // 送出队首的一个士兵；军营放不下时队列暂停
    protected bool CompleteOne(TrainState state, int startTime)
    {
        ArmyData data = mBarracksData.trainList[0];
        WOEObjectID objectID = (WOEObjectID)data.avatar_id;
        if (!WOECamera.instance.buildSceneManager.CompleteTrain(objectID, birthPoint, state))
        {
            mBarracksData.buffered = true;
            mDirty = true;
            return false;
        }

        data.num--;
        if (data.num <= 0)
        {
            mBarracksData.trainList.RemoveAt(0);
        }
        mBarracksData.buffered = false;
        mBarracksData.trainStartTime = startTime;
        mDirty = true;
        return true;
    }

    // 离线期间已训练完成的士兵
    protected void CompleteOfflineTrain()
    {
        if (mBarracksData.buffered)
        {
            return;
        }
        int curTime = (int)DalteRen.instance.GetServerTime();
        while (mBarracksData.trainList.Count > 0)
        {
            int trainingTime = GetTrainingTime((WOEObjectID)mBarracksData.trainList[0].avatar_id);
            int endTime = mBarracksData.trainStartTime + Mathf.CeilToInt((float)trainingTime / GetAccRatio(mBarracksData.trainStartTime));
            if (endTime > curTime || !CompleteOne(TrainState.Offline, endTime))
            {
                break;
            }
        }
    }

    // 军营有了空位，继续暂停的队列
    public void CheckTrainBuffer()
    {
        if (mBarracksData == null || !mBarracksData.buffered || mBarracksData.trainList.Count == 0)
        {
            return;
        }
        mBarracksData.buffered = false;
        if (CompleteOne(TrainState.Online, (int)DalteRen.instance.GetServerTime()))
        {
            StartTrain();
            CocGameManager.instance.realTrainUI.OnCompleteTrain(this);
        }
    }

    // 立即完成：依次送出队列中的士兵，直到军营放不下
    public void TrainFinishNow()
    {
        mBarracksData.buffered = false;
        while (mBarracksData.trainList.Count > 0)
        {
            if (!CompleteOne(TrainState.Online, (int)DalteRen.instance.GetServerTime()))
            {
                break;
            }
        }
        StartTrain();
    }

    // 升级期间停止训练，升级完成后继续
    public override void StateUpgrade()
    {
        base.StateUpgrade();
        if (mTrainingBar != null)
        {
            mTrainingBar.Clear();
        }
    }

    protected override void CompleteUpgrade()
    {
        bool upgrading = mCurState == WOEStateID.STATE_Upgrade;
        base.CompleteUpgrade();
        if (upgrading)
        {
            InitArmyList();
            mBarracksData.trainStartTime = (int)DalteRen.instance.GetServerTime();
            StartTrain();
        }
    }

    // 操作按钮：升级
    public override int OperateCode
    {
        get
        {
            int code = base.OperateCode;
            if (null == BuildMgr)
                return code;

            code |= UpgradeCode;
            code |= BuildingOperate.Type.OPERATE_Train;
            return code;
        }
    }
}
