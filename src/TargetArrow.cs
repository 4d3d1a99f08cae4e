/*
 * Shows a pooled animated arrow above an object. The animation is registered and reset only when a
 * widget is first taken, and the height offset is 40% of yOffset.
 */
using UnityEngine;

public class TargetArrow : WOEObjectUI {
	
	private UISpriteAnimationEx mAnim;
	
	public void Init(float yOffset) {
		if (mObjectUI == null) {
			InitObjectUI(ObjectUIType.TargetArrow);
			
			//显示动画
			Transform gameObj = mObjectUI.ui.transform.GetChild(0);
			mAnim = gameObj.GetComponent<UISpriteAnimationEx>();
			if(mAnim != null)
			{
				mAnim.RegisterOwner( this );
				mAnim.Reset();
			}
		}
		
		mActiveNextFrame = true;
		mYOffset = yOffset * 0.4f;
	}
}
