/*
 * Pops up a coloured count label at a given world point. The label rises and fades over about one
 * second, then clears itself and returns its widget to the pool.
 */
using UnityEngine;

public class ResourceCount : WOEObjectUI
{
	private const float OFFEST_HEIGHT = 60f;	
	private const float ALPHA_TIME = 0.8f;
	
	protected UILabel mCountLabel;
	
	protected Resource mResource;
	
	protected float mTime;
	
	protected Vector3 mOrginPos;
	
	public ResourceCount()
	{
	}
	
	public void Init( float yOffset, Resource resource, int count, Vector3 pos )
	{
		if(!(WOECamera.instance.activeSceneManager is BuildSceneManager))
			return;
		
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.ResourceCount );
		}
		
		mActiveNextFrame = true;
		
		mTime = 0 ;
		
		mYOffset = yOffset ;
		
		mResource = resource ;
		
		mOrginPos = pos;
		
		if(mCountLabel == null)
		{
			mCountLabel = mObjectUI.ui.transform.FindChild("Label").GetComponent<UILabel>() ;
		}
		
		if(resource == Resource.RESOURCE_Gold)
		{
			mCountLabel.color = Color.yellow;
		}
		else if(resource == Resource.RESOURCE_Food)
		{
			mCountLabel.color = Color.white;
		}
		else if(resource == Resource.RESOURCE_Iron)
		{
			mCountLabel.color = Color.white;
		}
		else
		{
			mCountLabel.color = new Color(202/255f, 193/255f, 0);
		}
		
		mCountLabel.text = count.ToString();
	}
	
	protected override void UpdateWorldPos()
	{
		mPos = mOrginPos ;
		mPos.y += mYOffset + 1.5f;
	}
	
	protected void Update()
	{
		base.Update();
		
		if (mObjectUI == null) {
			return;
		}
		
		// mTime is clamped to 0..1, so it lands exactly on 1 and the equality test below then
		// fires.
		mTime += Time.deltaTime;
		
		mTime = Mathf.Clamp(mTime, 0, 1f);
		
		// The base Update resets the position to the projected point each frame, and this offset
		// is then added on top, so the label's lift above that point grows with mTime up to 60
		// units scaled by the camera ratio.
		Vector3 delta = Vector3.Lerp(Vector3.zero, new Vector3(0, OFFEST_HEIGHT, 0), mTime);
		
		mObjectUI.ui.transform.localPosition += delta * WOECamera.instance.GetOrthographicSizeRatio();
		
		if(mTime > ALPHA_TIME)
		{
			// Alpha fades linearly over the last 0.2 of the second: at mTime 0.9 it is 1 - 0.1/0.2
			// = 0.5.
			mCountLabel.alpha = 1f * (1f - (mTime - ALPHA_TIME) / (1f-ALPHA_TIME));
		}
		
		if(Mathf.Abs( mTime - 1f ) < Mathf.Epsilon)
		{
			Clear();
		}
	}
	
	public override void Clear ()
	{
		base.Clear();
		
		if(mCountLabel != null)
		{
			mCountLabel.text = string.Empty;
			mCountLabel = null;
		}
	}
}
