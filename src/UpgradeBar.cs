/*
 * Shows an upgrade countdown above a building in the build scene, with a slider and a time label
 * computed each frame from a fixed end time against server time. When the time runs out, it sends
 * a CompleteUpgrade message to the object's components and clamps the time left to zero. This
 * repeats on each frame where the computed time is zero or less.
 */
using System;
using UnityEngine;

public class UpgradeBar : WOEObjectUI
{
	protected UISlider mSlider;
	protected UILabel mTime;
	protected int mLeftTime;
	protected int mTotalTime;
	protected int mEndTime;
	
	public int leftTime{
		get
		{
			return mLeftTime;
		}
	}
	
	public UpgradeBar()
	{
	}
	
	public void Init( float yOffset, int upgradeEndTime, int upgradeTime  )
	{
		if(!( WOECamera.instance.activeSceneManager is BuildSceneManager))
			return;
		
		mYOffset = yOffset ;
		mEndTime = upgradeEndTime;
		mTotalTime = upgradeTime;
		
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.UpgradeBar );
		}
		
		mActiveNextFrame = true ;
		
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
		
		mLeftTime = mEndTime - (int)DalteRen.instance.GetServerTime();
		
		// Example: a 60-second upgrade with 15 seconds left gives a fill of 0.75.
		mSlider.sliderValue = 1f - (float)mLeftTime / (float)mTotalTime;
		
		string time = WOEUtility.ConvertToString( mLeftTime );
		
		mTime.text = time;
		//complete this upgrade
		if( mLeftTime <= 0 )
		{
			gameObject.SendMessage("CompleteUpgrade");
			
			mLeftTime = 0 ;
		}
	}
	
	public override void Clear ()
	{
		base.Clear();
		
		mSlider = null;
		mTime = null;
	}
}
