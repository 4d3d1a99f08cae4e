/*
 * Shows a training countdown above a building in the build scene, with the army icon, a progress
 * slider and a time label. Elapsed server time since mStartTime is multiplied by the building's
 * acceleration ratio, so the countdown runs faster when that ratio is above one. When the time
 * left reaches zero, Update calls CompleteTrain on a TrainingBuilding on the same object, if there
 * is one, and clamps the value to zero. ReinitEndTime restarts the count from a new remaining
 * time.
 */
using UnityEngine;

using Conf;

public class TrainingBar : WOEObjectUI
{
	protected UISprite mIcon;
	protected UISlider mSlider;
	protected UILabel mTime;
	protected int mLeftTime;
	protected int mTotalTime;
	protected int mEndTime;
	protected WOEBuilding mBuilding;
	
	protected int mStartTime;
	
	/**
	 * 训练已经完成的部分占总时间的比例，用来外部判断训练时间是否可以被重设
	 */
	public float sliderValue {
		get 
		{
			float result = 0f;
			if(mSlider != null)
			{
				result = mSlider.sliderValue;
			}
			return result;
		}
	}
	
	/**
	 * 剩余时间的显示，用于外部比较，如果相同就不刷新了
	 */
	public string timeText {
		get
		{
			string time = string.Empty;
			if(mTime != null)
			{
				time = mTime.text;
			}
			return time;
		}
	}
	
	/**
	 * 返回已经训练完成的时间
	 */
	public int trainedTime{
		get
		{
			// Example: 100 total with 30 left gives 70.
			return mTotalTime - mLeftTime;
		}
	}
	
	public TrainingBar()
	{
	}
	
	public void Init( float yOffset, int leftTime, int trainingTime, WOEObjectID objectID )
	{
		if(!( WOECamera.instance.activeSceneManager is BuildSceneManager))
			return;
		
		Conf.AvatarConf avatarConf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf( objectID );
		
		Init (yOffset, leftTime, trainingTime, avatarConf.name);
	}
	
	public void Init( float yOffset, int leftTime, int trainingTime, string armyName )
	{
		if(!( WOECamera.instance.activeSceneManager is BuildSceneManager))
			return;	
		
		mYOffset = yOffset ;
		mStartTime = (int)DalteRen.instance.GetServerTime();
		mEndTime = (int)DalteRen.instance.GetServerTime() + leftTime;
		mTotalTime = trainingTime;
		
		// Update reads CurAccRatio from this component, so the object needs a WOEBuilding.
		mBuilding = gameObject.GetComponent<WOEBuilding>();
		
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.TrainingBar );
		}
		
		mActiveNextFrame = true ;
		
		if( mIcon == null )
		{
			Transform t = mObjectUI.ui.transform.FindChild("IconRoot/Icon");
			mIcon = t.GetComponent<UISprite>();
		}
		
		mIcon.spriteName = armyName;
		
		mIcon.MakePixelPerfect();
		
		if( mSlider == null )
		{
			Transform t = mObjectUI.ui.transform.FindChild("Progress Bar");
			mSlider = t.GetComponent<UISlider>();
		}
		
		if(mTime == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Time");
			mTime = t.GetComponent<UILabel>();
		}
	}
	
	protected void Update()
	{
		base.Update();
		
		if (mObjectUI == null) {
			return;
		}
		
		int now = (int)DalteRen.instance.GetServerTime();
		
		// Example: leftTime 100 set at the start, 10 seconds elapsed and ratio 2 give a timeDelta
		// of 20; end minus start is 100, so 80 seconds are left.
		int timeDelta = (now - mStartTime) * mBuilding.CurAccRatio;
		
		mLeftTime = mEndTime - ( mStartTime + timeDelta );
		
		mSlider.sliderValue = 1f - (float)mLeftTime / (float)mTotalTime;
		
		string time = WOEUtility.ConvertToString( mLeftTime );
		
		mTime.text = time;
		//complete this training
		if( mLeftTime <= 0 )
		{
			TrainingBuilding building = gameObject.GetComponent<TrainingBuilding>();
			if(building != null)
			{
				building.CompleteTrain();
			}
			
			mLeftTime = 0 ;
		}
	}
	
	public override void Clear ()
	{
		base.Clear();
		
		mIcon = null;
		mSlider = null;
		mTime = null;
	}
	
	/**
	 * 重置剩余时间，主要是顺刷时使用
	 */
	public void ReinitEndTime( int leftTime )
	{
		// Restarting from the current time drops the elapsed time counted so far, so later Updates
		// measure accelerated time only from this point.
		int curTime = DalteRen.instance.GetIntServerTime();
		
		mStartTime = curTime;
		
		mEndTime = curTime + leftTime;
	}
}
