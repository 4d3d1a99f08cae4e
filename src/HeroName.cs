/*
 * Shows a name label above an object. The label sits 0.5 higher while a visible HealthBar is on
 * the same object, so the two widgets do not share one height.
 */
using UnityEngine;


public class HeroName : WOEObjectUI {
	protected UILabelEx mNameLabel;
	
	public void Init(float yOffset, string name ) {
		if (mObjectUI == null) {
			InitObjectUI(ObjectUIType.HeroName);
		}
		
		mActiveNextFrame = true ;
		
		mYOffset = yOffset ;
		
		if(mNameLabel == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Name");
			mNameLabel = t.GetComponent<UILabelEx>();
		}
		
		mNameLabel.text = name ;		
	}
	
	protected  override void UpdateWorldPos() {
		mPos = transform.position ;
		HealthBar hb = GetComponent<HealthBar>();
		if(hb!=null && hb.active)
			mPos.y += mYOffset +0.5f;
		else
			mPos.y += mYOffset;
	}
	
	public override void Clear() {
		base.Clear();
		
		mNameLabel = null ;
	}
}
