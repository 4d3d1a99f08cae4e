using UnityEngine;
using System.Collections.Generic;

// 魔法工厂：按顺序训练队列（AlchemyData.trainList）中的法术，训练完成的法术存放在工厂中（AlchemyList），
// 存放的总数不超过容量 housingSpace
public class AlchemyFactory : WOEBuilding
{
    protected AlchemyData mAlchemyData;
    protected TrainingBar mTrainingBar;
    protected CryptoIntVar mHousingSpace;

    // 已完成的法术
    public List<ArmyData> AlchemyList
    {
        get { return mAlchemyData.alchemyList; }
    }

    public int housingSpace
    {
        get { return mHousingSpace; }
    }

    // 已完成的法术占用的容量
    public int curHoursed
    {
        get { return CountUnits(mAlchemyData.alchemyList); }
    }

    public int CompleteUnitNum
    {
        get { return curHoursed; }
    }

    // 训练队列中的法术数
    public int curUnitNum
    {
        get { return CountUnits(mAlchemyData.trainList); }
    }

    // 训练完队列剩余的时间（秒）
    public int totalTime
    {
        get
        {
            int time = 0;
            foreach (ArmyData data in mAlchemyData.trainList)
            {
                time += GetTrainingTime((WOEObjectID)data.avatar_id) * data.num;
            }
            if (mAlchemyData.trainList.Count > 0 && !mAlchemyData.buffered)
            {
                int passTime = ((int)DalteRen.instance.GetServerTime() - mAlchemyData.trainStartTime) * CurAccRatio;
                time -= Mathf.Clamp(passTime, 0, GetTrainingTime((WOEObjectID)mAlchemyData.trainList[0].avatar_id));
            }
            return time;
        }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.AlchemyConf conf = mBldConf as Conf.AlchemyConf;
        int level = Mathf.Clamp((int)mLevel, 0, conf.upgradeData.Count - 1);
        mHousingSpace = conf.upgradeData[level].housingSpace;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAlchemyData = mBuildingData as AlchemyData;
        if (mCurState != WOEStateID.STATE_Upgrade && WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            UpdateTrain();
            StartTrain();
        }
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        mAlchemyData = mBuildingData as AlchemyData;
    }

    public override void Clear()
    {
        base.Clear();
        if (mTrainingBar != null)
        {
            mTrainingBar.Clear();
        }
    }

    protected int CountUnits(List<ArmyData> list)
    {
        int num = 0;
        foreach (ArmyData data in list)
        {
            num += data.num;
        }
        return num;
    }

    protected int GetTrainingTime(WOEObjectID objectID)
    {
        return Conf.MagicConfManager.Instance.GetData(objectID).trainingTime;
    }

    // 容量已满，或该法术已达到可存放的上限
    public bool IsArmyFull(WOEObjectID objectID, Conf.MagicBaseConf data)
    {
        if (curUnitNum + curHoursed + 1 > housingSpace)
        {
            return true;
        }
        if (data.maxBuild > 0)
        {
            int count = 0;
            foreach (ArmyData army in mAlchemyData.trainList)
            {
                if (army.avatar_id == (int)objectID) count += army.num;
            }
            foreach (ArmyData army in mAlchemyData.alchemyList)
            {
                if (army.avatar_id == (int)objectID) count += army.num;
            }
            if (count >= data.maxBuild)
            {
                return true;
            }
        }
        return false;
    }

    public void Train(WOEObjectID objectID)
    {
        List<ArmyData> trainList = mAlchemyData.trainList;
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
            mAlchemyData.trainStartTime = (int)DalteRen.instance.GetServerTime();
            StartTrain();
        }
    }

    public void CancelTrain(WOEObjectID objectID)
    {
        List<ArmyData> trainList = mAlchemyData.trainList;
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
                    mAlchemyData.trainStartTime = (int)DalteRen.instance.GetServerTime();
                    StartTrain();
                }
            }
            mDirty = true;
            return;
        }
    }

    // 使用（销毁）一个已完成的法术
    public void DestroyMagic(WOEObjectID objectID)
    {
        List<ArmyData> list = mAlchemyData.alchemyList;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].avatar_id != (int)objectID)
            {
                continue;
            }
            list[i].num--;
            if (list[i].num <= 0)
            {
                list.RemoveAt(i);
            }
            mDirty = true;
            break;
        }
    }

    protected void StartTrain()
    {
        if (mAlchemyData.trainList.Count == 0)
        {
            if (mTrainingBar != null)
            {
                mTrainingBar.Clear();
            }
            return;
        }

        int trainingTime = GetTrainingTime((WOEObjectID)mAlchemyData.trainList[0].avatar_id);
        int passTime = ((int)DalteRen.instance.GetServerTime() - mAlchemyData.trainStartTime) * CurAccRatio;
        if (mTrainingBar == null)
        {
            mTrainingBar = gameObject.AddComponent<TrainingBar>();
        }
        mTrainingBar.Init(mUIYOffset, Mathf.Max(0, trainingTime - passTime), trainingTime,
            Conf.MagicConfManager.Instance.GetData((WOEObjectID)mAlchemyData.trainList[0].avatar_id).name);
    }

    // 队首的法术训练完成，放入工厂
    protected void CompleteOne(int startTime)
    {
        ArmyData data = mAlchemyData.trainList[0];
        data.num--;
        if (data.num <= 0)
        {
            mAlchemyData.trainList.RemoveAt(0);
        }

        ArmyData magic = null;
        foreach (ArmyData army in mAlchemyData.alchemyList)
        {
            if (army.avatar_id == data.avatar_id)
            {
                magic = army;
                break;
            }
        }
        if (magic == null)
        {
            magic = new ArmyData(data);
            magic.num = 0;
            mAlchemyData.alchemyList.Add(magic);
        }
        magic.num++;

        mAlchemyData.trainStartTime = startTime;
        mDirty = true;
    }

    // 按时间完成队列中已训练好的法术
    protected void UpdateTrain()
    {
        if (mAlchemyData == null)
        {
            return;
        }
        int curTime = (int)DalteRen.instance.GetServerTime();
        bool completed = false;
        while (mAlchemyData.trainList.Count > 0)
        {
            int trainingTime = GetTrainingTime((WOEObjectID)mAlchemyData.trainList[0].avatar_id);
            int endTime = mAlchemyData.trainStartTime + Mathf.CeilToInt((float)trainingTime / GetAccRatio(mAlchemyData.trainStartTime));
            if (endTime > curTime)
            {
                break;
            }
            CompleteOne(endTime);
            completed = true;
        }
        if (completed)
        {
            StartTrain();
        }
    }

    // 立即完成队列中所有的法术
    public void TrainFinishNow()
    {
        int curTime = (int)DalteRen.instance.GetServerTime();
        while (mAlchemyData.trainList.Count > 0)
        {
            CompleteOne(curTime);
        }
        StartTrain();
    }

    protected void Update()
    {
        if (mCurState != WOEStateID.STATE_Upgrade && WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            UpdateTrain();
        }
    }
}
