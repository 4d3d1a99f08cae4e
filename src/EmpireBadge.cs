/*
 * Places a pooled badge sprite, picked by sprite name, under an object and always schedules it to
 * appear. Init adds 1 to yOffset and UpdateWorldPos subtracts 3.8, so the badge sits 2.8 below the
 * object's position plus yOffset.
 */
using UnityEngine;

public class EmpireBadge : WOEObjectUI
{
	protected UISprite mEmpireBadge = null;
	
	public void Init( float yOffset, string spriteName )
	{
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.EmpireBadge );
		}
		
		mActiveNextFrame = true ;
		
		mYOffset = yOffset + 1f ;
		
		if( mEmpireBadge == null )
			mEmpireBadge = mObjectUI.ui.GetComponent<UISprite>();
		
		mEmpireBadge.spriteName = spriteName;
	}
	
	
	protected override void UpdateWorldPos()
	{
		mPos = transform.position ;
		mPos.y += mYOffset -3.8f;
	}
	
	public override void Clear ()
	{
		base.Clear();
		
		mEmpireBadge = null ;
	}
}
