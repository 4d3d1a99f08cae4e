/*
 * Runs login steps one at a time. LoginTask holds a weight (processMax) and a progress value
 * (curProcess), and reports completion through the callback stored by StartTask. LoginTaskManager
 * keeps an ordered list and starts one task. When that task finishes, the manager calls the
 * external per-task callback and waits 0.1 seconds before starting the next. Pause and Resume gate
 * that step, and percent sums progress against weights. Most subclasses register an NSSnsProxy
 * listener, request data and finish when an event of their type arrives; the rest finish from a
 * manager's load callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DalsaVan;
using CocData;
using IxleRia;
using CocUI;
using Sett = Conf.GameSettingsConfManager;

public class LoginTask
{
	/// <summary>
	/// processMax is this task's weight in LoginTaskManager.percent. curProcess starts at 0 and
	/// jumps to processMax when the task finishes.
	/// </summary>
	public LoginTask(float processMax = 1)
	{
		mProcessMax = processMax;
		mCurProcess = 0;
	}
	
	public virtual void Destroy()
	{	
	}	
	
	/// <summary>
	/// Overrides must call this first. TaskFinished invokes the stored callback, so finishing
	/// before StartTask would invoke a null delegate and throw.
	/// </summary>
	public virtual void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		onTaskFinish = callback;
	}
	
	/// <summary>
	/// Called every frame by LoginTaskManager.Update while this task is current; empty unless
	/// overridden.
	/// </summary>
	public virtual void Update () {}
	
	LoginTaskManager.OnTaskFinish onTaskFinish;	
	protected float mCurProcess;
	protected float mProcessMax = 1;
	public float processMax
	{
		get{ return mProcessMax;}
	}
	public float curProcess
	{
		get{ return mCurProcess;}
	}

	protected virtual void TaskFinished()
	{
		// Progress is set to full before reporting, so percent already counts this task when the
		// manager's callbacks run.
		mCurProcess = mProcessMax;
		onTaskFinish(this);
	}
}

///////////////////////////////////////////////////

public class LoginTaskManager : MonoBehaviour
{	
	public delegate void OnAllTasksFinish();
	public delegate void OnTaskFinish(LoginTask loginTask);
	
	OnAllTasksFinish onAllTasksFinish;
	/// <summary>
	/// Called for each finished task before the next one is scheduled; LoginModeEx uses it to
	/// inspect results and pause the chain.
	/// </summary>
	public OnTaskFinish onTaskFinish;
	
	List<LoginTask> listTask;
	/// <summary>
	/// Index of the next task to start, not of the running one.
	/// </summary>
	int curIndex;
	LoginTask curTask;
    /// <summary>
    /// Checked only by RunNext; it does not stop the task that is already running.
    /// </summary>
    bool isPaused;

    static LoginTaskManager _instance = null;
    /// <summary>
    /// Created through UISingletonManager on first access and cached afterwards.
    /// </summary>
    public static LoginTaskManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = UISingletonManager.Instance.Singleton<LoginTaskManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Must run before AddTask because it creates the list. StopAllCoroutines cancels any
    /// DelayRunNext left from an earlier run, which would otherwise start the new list early.
    /// </summary>
    public void Init( OnAllTasksFinish onAllFinish = null, OnTaskFinish onOneFinish = null)
    {   
		StopAllCoroutines();
        onAllTasksFinish = onAllFinish;
        onTaskFinish = onOneFinish;
        listTask = new List<LoginTask>();
        curIndex = 0;
        isPaused = false;
    }
	
	/// <summary>
	/// Destroys every task and drops the list and both callbacks. Afterwards percent returns 0, and
	/// AddTask fails until Init is called again.
	/// </summary>
	public void Clear()
	{
		StopAllCoroutines();
		if (null != listTask)
		{
			foreach(LoginTask task in listTask)
			{
				task.Destroy();
			}
			listTask = null;
		}
        
		onAllTasksFinish = null;
		onTaskFinish = null;
	}
	
    public void Pause()
    {
        isPaused = true;
    }

    /// <summary>
    /// Does nothing unless paused. Otherwise it starts the next task immediately, with no
    /// 0.1-second delay.
    /// </summary>
    public void Resume()
    {
        if (isPaused)
        {
            isPaused = false;
            RunNext();
        }
    }

    /// <summary>
    /// Forwards the frame tick to the running task; curTask is null between finishing one task and
    /// starting the next.
    /// </summary>
    new public void Update()
    {
        if (null != curTask)
            curTask.Update();
    }
	
    public void AddTask(LoginTask task)
    {
        listTask.Add(task);
    }
    
	public void RunTasks()
    {
        // start from index = 0;
        RunNext();
    }

    /// <summary>
    /// With three tasks, successive calls start indices 0, 1 and 2. The fourth call finds curIndex
    /// 3 and reports that all are finished. An empty list reports completion on the first call.
    /// </summary>
    void RunNext()
    {
        if (isPaused)
            return;

        if (curIndex >= listTask.Count)
        {
            if (null != onAllTasksFinish)
                onAllTasksFinish();
            return;
        }
		
        curTask = listTask[curIndex++];
        curTask.StartTask(OnOneTaskFinish);
    }

    void OnOneTaskFinish(LoginTask loginTask)
    {
		// Keeps at most one pending DelayRunNext, so a task that reports twice cannot schedule two
		// steps.
		StopAllCoroutines();
		
        if (null != onTaskFinish)
            onTaskFinish(loginTask);
		
        curTask = null;
		StartCoroutine(DelayRunNext());
    }
	
	IEnumerator DelayRunNext()
	{
		// The next task starts 0.1 seconds later, even when a task finishes inside its own
		// StartTask.
		yield return new WaitForSeconds(0.1f);
		RunNext();
	}
	
	public LoginTask currentTask
	{
		get
		{
			return curTask;
		}
	}
	
    /// <summary>
    /// count sums the weights and allCount sums the progress. For example, weights 1, 1, 1 and 5
    /// with the first three finished give 3 / 8 = 0.375. A weight total of zero or less becomes 1
    /// to avoid dividing by zero.
    /// </summary>
    public float percent
    {
        get
        {
			float perc = 0;
			float count = 0;
			float allCount = 0;
			if (null != listTask)
			{
				foreach (LoginTask task in listTask)
				{
					count += task.processMax;
					allCount += task.curProcess;
				}
				
				if (count <= 0)
					count = 1;
			
                perc = allCount/count;
			}
            return perc;
        }
    }
}

///////////////////////////////////////////////////
public class TaskCreateSocket : LoginTask
{
	public TaskCreateSocket(float processMax = 1) : base(processMax)
	{	
	}
	
	public override void Destroy()
	{
		if (NSSnsProxy.IsCreated)
			NSSnsProxy.Instance.removeListener(this);
		base.Destroy();
	}
	
	/// <summary>
	/// Listens for GetServerTSEvent and calls DalteRen.instance.GetLoginServerTime to trigger it.
	/// On arrival the server time is passed to SetServerTime and the task finishes.
	/// </summary>
	public override void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		base.StartTask(callback);	
		
		// Add Listener
		NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(recv);
		
		// Send
		DalteRen.instance.GetLoginServerTime();
	}
	
	/// <summary>
	/// Returns true for every event. Only a GetServerTSEvent finishes the task.
	/// </summary>
	public bool snsReceived(object evt) 
	{
		if (evt is GetServerTSEvent) 
		{
			GetServerTSEvent getSerTSEvt = evt as GetServerTSEvent;
			getSerTSEvt.getData();
			DalteRen.instance.SetServerTime(getSerTSEvt.server_time);
			
			TaskFinished();
		}
		
		return true;
	}
}

public class TaskDTLogin : LoginTask
{
	public TaskDTLogin(float processMax = 1) : base(processMax)
	{	
	}
	
	public override void Destroy()
	{
		if (NSSnsProxy.IsCreated)
			NSSnsProxy.Instance.removeListener(this);
		base.Destroy();
	}
	
	public override void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		base.StartTask(callback);	
		
		// The static IsLogined flag is set before the request is queued.
		DTLoginEvent.IsLogined = true;
		
		// Add Listener
		NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(recv);
		
		// Send
		DTLoginEvent dt = new DTLoginEvent();
		dt.setData();
		NSSnsProxy.Instance.addToSendQueue(dt);
	}
	
	public bool snsReceived(object evt) 
	{
		if (evt is DTLoginEvent) 
		{
			// The event is kept so LoginModeEx.OnTaskFinish can read its result and cache u and t
			// through DTLoingEvt.
			mDTLoginEvt = (evt as DTLoginEvent);
			TaskFinished();
		}
		
		return true;
	}
	DTLoginEvent mDTLoginEvt;
	public DTLoginEvent DTLoingEvt
	{	
		get 
		{ 
			return mDTLoginEvt;
		}
	}
}

public class TaskGetServerUT : LoginTask
{
	public TaskGetServerUT(float processMax = 1) : base(processMax)
	{	
	}
	
	public override void Destroy()
	{
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
		base.Destroy();
	}
	
	public override void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		base.StartTask(callback);	
		
		// Add Listener
		NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(recv);
		
		// Send
		GetServerUTEvent evt = new GetServerUTEvent();
		// Builds the validation value from what LoginModeEx cached from TaskDTLogin. It needs that
		// task earlier in the same chain and LoginModeEx.sInstance assigned.
		evt.setData(GameAuthentication.GetValidateValue(LoginModeEx.sInstance.CachedPhpU, LoginModeEx.sInstance.CachedPhpT));
				
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	public bool snsReceived(object evt) 
	{
		if (evt is GetServerUTEvent) 
		{
			// Stored unparsed; LoginModeEx.OnTaskFinish calls getData on it to decide whether to
			// pause.
			mGetServerUTEvt = (evt as GetServerUTEvent);
			TaskFinished();
		}
		
		return true;
	}
	
	GetServerUTEvent mGetServerUTEvt;
	public GetServerUTEvent GetServerUIEvt
	{
		get
		{
			return mGetServerUTEvt;
		}
	}
}

public class TaskGetVirtualServers : LoginTask
{
	public TaskGetVirtualServers(float processMax = 1) : base(processMax)
	{	
	}
	
	public override void Destroy()
	{
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
		base.Destroy();
	}
	
	public override void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		base.StartTask(callback);	
		
		// Add Listener
		NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(recv);
		
		// Send		
		GetVirtualServersEvent evt = new GetVirtualServersEvent();
		evt.setData();				
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	public bool snsReceived(object evt) 
	{
		if (evt is GetVirtualServersEvent) 
		{
			mVSEvent = (evt as GetVirtualServersEvent);
			// getData has already been called when LoginModeEx hands VSEvent to the
			// server-selection panel.
			mVSEvent.getData();
			TaskFinished();
		}
		
		return true;
	}
    public GetVirtualServersEvent VSEvent
    {
        get
        {
            return mVSEvent;
        }
    }
    GetVirtualServersEvent mVSEvent;
}

public class TaskGetRoleVar : LoginTask
{
	public TaskGetRoleVar(float processMax = 1) : base(processMax)
	{	
	}
	
	public override void Destroy()
	{
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
		base.Destroy();
	}
	
	public override void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		base.StartTask(callback);	
		
		// Add Listener
		NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(recv);
		
		// Send		
		GetRoleVatEvent evt = new GetRoleVatEvent();
		evt.setData(true);
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	public bool snsReceived(object evt) 
	{
		if (evt is GetRoleVatEvent) 
		{
			GetRoleVatEvent getRoleVarEvt = evt as GetRoleVatEvent;
			getRoleVarEvt.getData();
			// When the AntiCheatGuaji setting is on, RecordCheckInfo runs after the role data is
			// read and before the task finishes.
			if (Sett.Instance.AntiCheatGuaji) //反增加经验
			{
				DalteRen.instance.RecordCheckInfo();
			}
			TaskFinished();
		}
		
		return true;
	}
}

public class TaskGetUpwardConfig : LoginTask
{
	/// <summary>
	/// Default weight 2, so it counts twice as much as a weight-1 task in percent.
	/// </summary>
	public TaskGetUpwardConfig(float processMax = 2) : base(processMax)
	{	
	}
	
	public override void Destroy()
	{
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
		base.Destroy();
	}
	
	public override void StartTask(LoginTaskManager.OnTaskFinish callback)
	{
		base.StartTask(callback);	
		
		// Add Listener
		NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(recv);
		
		// Send		
		GetUpwardConfigEvent evt = new GetUpwardConfigEvent();
		NSSnsProxy.Instance.addToSendQueue(evt);
	}
	
	public bool snsReceived(object evt) 
	{
		if (evt is GetUpwardConfigEvent) 
		{
			GetUpwardConfigEvent getRoleVarEvt = evt as GetUpwardConfigEvent;
            // The received ladder configuration replaces the player manager's list and is sorted
            // in place before finishing.
            PlayerManager.instance.mLadderCfg = getRoleVarEvt.Data;
            PlayerManager.instance.mLadderCfg.Sort();
			if (Sett.Instance.AntiCheatGuaji) //反增加经验
			{
				DalteRen.instance.RecordCheckInfo();
			}
			TaskFinished();
		}
		
		return true;
	}
}


public class TaskGetProfileData : LoginTask
{
    public TaskGetProfileData(float processMax = 1) : base(processMax)
    {
    }

    public override void Destroy()
    {
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Add Listener
        NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(recv);

        // Send		
		SendGetProfileEvent evt = new SendGetProfileEvent();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public bool snsReceived(object evt)
    {
        if (evt is SendGetProfileEvent)
        {
            SendGetProfileEvent profileEvt = evt as SendGetProfileEvent;
            SendGetProfileEvent.GetProfileData data = profileEvt.Data;
            // Only code 0 copies the avatar, frame and title fields to the player. Any other code
            // still finishes the task and leaves those fields unchanged.
            if (data.code == 0)
            {
          
                PlayerManager.instance.Player.avatar = data.avatar;
                PlayerManager.instance.Player.avatar_frame = data.avatar_frame;
                PlayerManager.instance.Player.avatar_title = data.avatar_title;
                PlayerManager.instance.Player.str_avatar_title = data.title;
            }
            TaskFinished();
        }

        return true;
    }
}

public class TaskGetItems : LoginTask
{
    public TaskGetItems(float processMax = 1)
        : base(processMax)
    {
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Uses a completion callback instead of a proxy listener, so there is nothing to remove in
        // Destroy.
        ItemDataManager.Instance.getItemsFromServerByUID(PlayerManager.instance.Player.GUID, onLoadItemComplete);
    }

    void onLoadItemComplete(int val)
    {
        // The item data is assigned to the player whatever value the callback receives.
        PlayerManager.instance.Player.itemData = ItemDataManager.Instance.SelfData;
        TaskFinished();
    }
}

public class TaskGetAllMissions : LoginTask
{
    public TaskGetAllMissions(float processMax = 1) : base(processMax)
    {
    }

    public override void Destroy()
    {
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Add Listener
        NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(recv);

        // Send		
        GetAllMissionsEvent evt = new GetAllMissionsEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public bool snsReceived(object evt)
    {
        if (evt is GetAllMissionsEvent)
        {
            GetAllMissionsEvent getDataEev = evt as GetAllMissionsEvent;
            // getData is called on the response before finishing; nothing else is stored here.
            getDataEev.getData();            
            TaskFinished();
        }

        return true;
    }
}

public class TaskGetAllNewerMissions : LoginTask
{
    public TaskGetAllNewerMissions(float processMax = 1)
        : base(processMax)
    {
    }

    public override void Destroy()
    {
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Add Listener
        NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(recv);

        // Send		
        GetAllNewerMissionsEvent evt = new GetAllNewerMissionsEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public bool snsReceived(object evt)
    {
        if (evt is GetAllNewerMissionsEvent)
        {
            GetAllNewerMissionsEvent getDataEev = evt as GetAllNewerMissionsEvent;

            // Same pattern as TaskGetAllMissions: getData is called, then the task finishes.
            getDataEev.getData();
			
            TaskFinished();
        }

        return true;
    }
}

public class TaskGetAllBuildData : LoginTask
{
	public TaskGetAllBuildData(float processMax = 1) : base(processMax)
	{
	}
	
    public override void Destroy()
    {
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Add Listener
        NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(recv);

        // Send		
        GetAllBuildDataEvent evt = new GetAllBuildDataEvent();
        evt.setData(true);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public bool snsReceived(object evt)
    {
        if (evt is GetAllBuildDataEvent)
        {
            GetAllBuildDataEvent getBuildEvt = evt as GetAllBuildDataEvent;
            getBuildEvt.getData();

            // The response's build data is converted by ToLocalBuildFormat and stored on the
            // player before the task finishes.
            PlayerManager.instance.Player.BuildData = DalteRen.instance.ToLocalBuildFormat(getBuildEvt.build_data);
            
            TaskFinished();
        }

        return true;
    }
}


public class TaskGetChallengeData : LoginTask
{
    public TaskGetChallengeData(float processMax = 1) : base(processMax)
    {
    }

    public override void Destroy()
    {
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Add Listener
        NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(recv);

        // Send		
        new EmpireChallengeEvents.GetChallengeData();
    }

    public bool snsReceived(object evt)
    {
        // Finishes on any GetChallengeData event received while listening; the event built in
        // StartTask is not kept.
        if (evt is EmpireChallengeEvents.GetChallengeData)
        {
            TaskFinished();
        }

        return true;
    }
}

public class TaskGetAccelerateItems : LoginTask
{
    public TaskGetAccelerateItems(float processMax = 1) : base(processMax)
    {
    }
    
    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        ProductiveManager.Instance.GetAccelerateItemsFromServer(LoadAccelerateItems);
    }
    
    void LoadAccelerateItems(int code)
    {
        // Finishes whatever code the load reports.
        TaskFinished();
    }
}

namespace WoePet
{

    public class TaskGetUserPets : LoginTask
    {
        /// <summary>
        /// The weight is fixed at 1; unlike the other tasks, the constructor takes no argument.
        /// </summary>
        public TaskGetUserPets()
            : base(1f)
        {
        }

        public override void StartTask(LoginTaskManager.OnTaskFinish callback)
        {
            base.StartTask(callback);

            PetManager.Instance.LoadPetData(PlayerManager.instance.Player.GUID, OnUserPetsReceived);
        }

        private void OnUserPetsReceived(UserPets dt)
        {
            // The received pet data is not used here; the task only reports completion.
            TaskFinished();
        }

    }
}


public class TaskGetTrainingQueueEvent : LoginTask
{
    /// <summary>
    /// Default weight 10, the largest default among these tasks.
    /// </summary>
    public TaskGetTrainingQueueEvent(float processMax = 10) : base(processMax)
    {
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        IntegratedTrainingManager.Instance.LoadTrainingData(OnTrainDataReceived);

    }
    void OnTrainDataReceived(IntegratedTrainingData dt)
    { 
        TaskFinished();
    }

}



public class TaskLoadAvatarAsset : LoginTask
{
    public TaskLoadAvatarAsset(float processMax = 2)
        : base(processMax)
    {
    }

    public override void Destroy()
    {     
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {       
        base.StartTask(callback);

        // TaskFinished is the load callback, so this task's progress stays at 0 until the asset
        // bundle load reports back.
        LoadPrefabManager.instance.LoadAssetBundle(LoadPrefabManager.PlayerAvatarName, TaskFinished);

    }
   
}

public class TaskGetSinglePlayData : LoginTask
{
  public TaskGetSinglePlayData(float processMax = 2) : base(processMax)
  {
  }

  public override void Destroy()
  {
      if (NSSnsProxy.IsCreated)
          NSSnsProxy.Instance.removeListener(this);
      base.Destroy();
  }

  public override void StartTask(LoginTaskManager.OnTaskFinish callback)
  {
      base.StartTask(callback);
      new SinglePlayEvents.RequestAllData();
      NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
      NSSnsProxy.Instance.addListener(recv);
        
  }

  public bool snsReceived(object evt)
  {
      if (evt is SinglePlayEvents.RequestAllData)
      {
          // Finishes on any RequestAllData event received while listening.
          TaskFinished();
      }

      return true;
  }
}

public class TaskGetBleesingData : LoginTask
{
    public TaskGetBleesingData(float processMax = 2) : base(processMax)
    {
    }

    public override void Destroy()
    {        
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);
        // TaskFinished is the completion callback, so the task ends when the bag data load reports
        // back.
        BlessingItemManager.Instance.GetPlayerBagInConfig(TaskFinished);


    }

   
}

public class TaskGetBlessingConf : LoginTask
{
    public TaskGetBlessingConf(float processMax = 1) : base(processMax)
    {
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // When the feature is not open, the task finishes inside StartTask. The manager still
        // waits 0.1 seconds before the next task.
        if (BlessingItemManager.Instance.IsOpen)
        {
            Conf.BaseConf<Conf.BleesingConfigManager>.Instance.LoadAssets(DalteRen.instance, TaskFinished);
        }
        else
        {
            TaskFinished();
        }
    }

    void OnBlessingCategoryComplete()
    {
        mCurProcess++;

        Conf.BaseConf<Conf.CnfBlessingManager>.Instance.LoadAssets(DalteRen.instance, OnBlessingComplete);
    }

    void OnBlessingComplete()
    {
        mCurProcess++;

        Conf.BaseConf<Conf.CnfBlessingExpManager>.Instance.LoadAssets(DalteRen.instance, OnBlessingExpComplete);
    }

    void OnBlessingExpComplete()
    {
        mCurProcess++;

        Conf.BaseConf<Conf.CnfBlessingPriceManager>.Instance.LoadAssets(DalteRen.instance, OnBlessingPriceComplete);
    }

    void OnBlessingPriceComplete()
    {
        TaskFinished();
    }

}
