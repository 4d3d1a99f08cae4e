/*
 * Shows a research countdown above a building in the build scene: an icon for the researched
 * object, a progress slider and a time label, all refreshed each frame from server time against a
 * fixed end time. When the time left is zero or below, Update calls CompleteResearch on a
 * Laboratory on the same object, if there is one. It does this on each frame where that holds.
 */
using UnityEngine;

public class ResearchBar : WOEObjectUI
{
	protected UISprite mIcon;
	protected UISlider mSlider;
	protected UILabel mTime;
	protected int mLeftTime;
	protected int mTotalTime;
	protected int mEndTime;
	
	public int leftTime{
		get{
			return mLeftTime;
		}
	}
	
	public string timeText{
		get{
			string timeText = string.Empty;
			if(mTime != null)
			{
				timeText = mTime.text;
			}
			return timeText;
		}
	}
	
	public ResearchBar()
	{
	}
	
	public void Init( float yOffset, int researchEndTime, int researchTime, WOEObjectID objectID )
	{
		if(!( WOECamera.instance.activeSceneManager is BuildSceneManager))
			return;
		
		mYOffset = yOffset ;
		mEndTime = researchEndTime;
		mTotalTime = researchTime;
		
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.ResearchBar );
		}
		
		mActiveNextFrame = true ;
		
		if( mIcon == null )
		{
			Transform t = mObjectUI.ui.transform.FindChild("IconRoot/Icon");
			mIcon = t.GetComponent<UISprite>();
		}
		
		// Ids from 801 to 898 are looked up in the magic config and all others in the avatar
		// config; for example, 850 takes its sprite name from the magic entry.
		if((int)objectID > 800  && (int)objectID < 899)
		{
			Conf.MagicBaseConf magicConf = Conf.BaseConf<Conf.MagicConfManager>.Instance.GetData( objectID );
			mIcon.spriteName = magicConf.name;
		}
		else
		{
			Conf.AvatarConf avatarConf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf( objectID );
			mIcon.spriteName = avatarConf.name;
		}
		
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
	
	protected override void Update()
	{
		base.Update();
		
		if (mObjectUI == null) {
			return;
		}
		
		mLeftTime = mEndTime - (int)DalteRen.instance.GetServerTime();
		
		// Example: a 100-second research with 25 seconds left gives 1 - 25/100 = 0.75.
		mSlider.sliderValue = 1f - (float)mLeftTime / (float)mTotalTime;
		
		string time = WOEUtility.ConvertToString( mLeftTime );
		
		mTime.text = time;
		
		//complete this research
		if( mLeftTime <= 0 )
		{
			Laboratory lab = gameObject.GetComponent<Laboratory>();
			if(lab != null)
			{
				lab.CompleteResearch();
			}
		}
	}
	
	public override void Clear ()
	{
		base.Clear();
		
		mIcon = null;
		mSlider = null;
		mTime = null;
	}
}
