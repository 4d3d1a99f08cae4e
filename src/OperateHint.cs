/*
 * Shows a hint label above an object in the build scene and registers it in the shared hint list,
 * guarded the same way as CollectResource against other scenes and repeat registration.
 */
using UnityEngine;

public class OperateHint : WOEObjectUI
{
	protected UILabelEx mNameLabel;
	
	public void Init( float yOffset, string content )
	{
		if(!(WOECamera.instance.activeSceneManager is BuildSceneManager)
			|| sUIHintList.Contains(this))
			return;
		
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.OperateHint );
		}
		
		if(!WOECamera.instance.activeSceneManager.createBuildingFromUI)
		{
			mActiveNextFrame = true ;
		}
		
		mYOffset = yOffset ;
		
		if(mNameLabel == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Name");
			mNameLabel = t.GetComponent<UILabelEx>();
		}
		
		// The literal "!!!" is shown as plain text, and any other content is used as a
		// localization id for the label; content must not be null here.
		if(content.Equals("!!!"))
		{
			mNameLabel.text = content ;
		}
		else
		{
			mNameLabel.localizationId = content ;
		}
		
		sUIHintList.Add( this );
	}
	
	protected override void UpdateWorldPos()
	{
		mPos = transform.position;
		mPos.y += mYOffset + 0.5f ;
	}
	
	public override void Clear ()
	{
		if(sUIHintList.Contains( this ))
		{
			sUIHintList.Remove( this );
		}
		
		base.Clear ();
		
		mNameLabel = null;
	}
}
