/*
 * Countdown bar over an object in the build scene, with a hero icon, a fill slider and a time
 * label. Init stores the end time and total duration and caches the widgets on first use. Each
 * Update recomputes the seconds left from server time and refreshes the slider and label, and
 * leftTime and timeText expose those values. Clear drops the cached widgets so the next Init finds
 * them again.
 */
using UnityEngine;

public class CallBar : WOEObjectUI
{
    protected UISprite mIcon;
	protected UISlider mSlider;
	protected UILabel mTime;
	
	protected int mLeftTime;
	
	protected int mTotalTime;

	protected int mEndTime;
	
	public int leftTime
	{
		get
		{
			return mLeftTime;
		}
	}

	public string timeText
	{
		get
		{
			string ret = string.Empty;
			if (mTime != null)
			{
				ret = mTime.text;
			}
			return ret;
		}
	}
	
	public void Init(float yOffset, int callEndTime, int callTime, WOEObjectID objectID)
	{
		if (WOECamera.instance.activeSceneManager is BuildSceneManager == false)
		{
			return;
		}

		mYOffset = yOffset;
	
		mEndTime = callEndTime;
		
		mTotalTime = callTime;
		
		if (mObjectUI == null)
		{
			InitObjectUI(ObjectUIType.CallBar);
		}

		mActiveNextFrame = true;
		
		if (mIcon == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("IconRoot/Icon");
			mIcon = t.GetComponent<UISprite>();
		}

        Conf.HeroConf heroConf = Conf.BaseConf<Conf.HeroConfManager>.Instance.GetData(objectID);

        mIcon.spriteName = heroConf.name;
        mIcon.MakePixelPerfect();

		if (mSlider == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Progress Bar");
			mSlider = t.GetComponent<UISlider>();
		}
		
		if (mTime == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Time");
			mTime = t.GetComponent<UILabel>();
		}
	}
	
	protected void Update()
	{
        base.Update();

		if (mObjectUI == null)
		{
			return;
		}
		
		mLeftTime = mEndTime - (int)DalteRen.instance.GetServerTime();
		
		// Example: end 1000, server time 940 and total 300 leave 60 seconds and a fill of 1 -
		// 60/300 = 0.8; past the end time leftTime goes negative and the fill passes 1.
		mSlider.sliderValue = 1.0f - (float)mLeftTime / mTotalTime;
		
		string time = WOEUtility.ConvertToString(mLeftTime);
		
		mTime.text = time;
	}
	
	public override void Clear()
	{
		base.Clear();
		
		mIcon = null;
		
		mSlider = null;
		
		mTime = null;
	}
}
