/*
 * Draws a pooled slider above a target that shows current over total hit points, and for enemies
 * it also shows a guild banner icon. UpdateHP sets the fill and stamps the time. Update hides the
 * bar once two seconds pass without an update, unless a badge sprite is held. The colour comes
 * from a shared config that is read once.
 */
using UnityEngine;

public class HealthBar : WOEObjectUI
{
	protected UISlider mSlider;
	protected UISprite mEmpireBadge = null;
	protected float mTotalHP;
	
	protected float lastUpdateHPTime ;
	
	const float SHOW_TIME = 2f ;
	
	protected Transform mBadgeRoot;
	
	protected bool mIsFriend;
	
	protected bool mIsBuilding;
	protected WOEObject mTgt;
	
	/// <summary>
	/// The first Init loads this and all bars share it; SetHealthBarColor reads it, so it must be
	/// loaded before that method runs.
	/// </summary>
	static BarConf sBarCnf = null;
	
	static Color EnemyColor = new Color(255/255f,238/255f,102/255f);
	
	#region class BarCnf
	public class BarConf
	{
		public int show_diff_hp_colors;
	}
	#endregion
	
	
	public void Init(WOEObject tgt, float yOffset, int totalHP , bool friend = true, bool isBuilding = false )
	{
		if (null == sBarCnf)
		{
			sBarCnf = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetConfig<BarConf>();
		}
		
		mIsFriend = friend;
		mIsBuilding = isBuilding;
		
		if (mObjectUI == null)
		{
			InitObjectUI(ObjectUIType.HealthBar);
		}
		
		mYOffset = yOffset ;
		
		mTotalHP = totalHP ;
		
		if ( mSlider == null )
		{
			mSlider = mObjectUI.ui.GetComponent<UISlider>();
			SetHealthBarColor();
		}
		
		// Only enemy bars take a badge, so friendly bars keep mEmpireBadge null and Update can
		// hide them; a friendly bar only appears after its first UpdateHP.
		if(!friend)
		{
			if( mEmpireBadge == null )
			{
				mBadgeRoot = mObjectUI.ui.transform.Find("IconRoot");
				mBadgeRoot.gameObject.SetActive(true);
				Transform t = mBadgeRoot.Find("Icon");
				mEmpireBadge = t.GetComponent<UISprite>();
			}
			
			bool hasGuild = PlayerManager.instance.Opponent.GuildInfo.HasGuild;
			
			mEmpireBadge.gameObject.SetActive(hasGuild);
			
			if(hasGuild)
			{
				mEmpireBadge.spriteName = "ES" + PlayerManager.instance.Opponent.GuildInfo.BannerId ;
			}
			
			
			if( !mActiveNextFrame )
			mActiveNextFrame = true ;
		}
		
		mTgt = tgt;
	}
	
	public void UpdateHP(int curHP)
	{
		UpdateHP(curHP, (int)mTotalHP);
	}
	
	public void UpdateHP(int curHp, int totalHp)
	{
		if( !mActiveNextFrame )
			mActiveNextFrame = true ;
		
		if ( null == mSlider )
		{
			mSlider = mObjectUI.ui.GetComponent<UISlider>();
			SetHealthBarColor();
		}
		
		// Example: 30 of 120 HP gives a fill of 0.25.
		mSlider.sliderValue = (float)curHp / (float)totalHp ;
		
		lastUpdateHPTime = Time.time ;
	}
	
	protected override void Update ()
	{
		base.Update();
		
		if( (Time.time - lastUpdateHPTime) > SHOW_TIME )
		{
			if( mObjectUI != null && mEmpireBadge == null )
			{
				mObjectUI.ui.SetActive(false);
			}
		}
	}
	
	public override void Clear ()
	{
		base.Clear();
		
		mSlider = null;
		
		if( mBadgeRoot != null )
		{
			mBadgeRoot.gameObject.SetActive(false);
		}
		
		mEmpireBadge = null ;
	}
	
	private void SetHealthBarColor()
	{
		Color color = Color.green;
		// Green is the default; when the setting is above zero, buildings and enemies both use the
		// yellow EnemyColor.
		if (sBarCnf.show_diff_hp_colors > 0)
		{
			if (mIsBuilding || !mIsFriend)
			{
				color = EnemyColor;
			}
		}
		UIWidget sliderFgWidget = mSlider.foreground.GetComponent<UIWidget>();
		sliderFgWidget.color = color;
	}
}
