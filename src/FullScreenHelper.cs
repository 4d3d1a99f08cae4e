/*
 * Resizes its object once, sized from the nearest UIRoot's active height and the screen aspect.
 * Fullscreen stretches it over the whole screen; FixedSize scales the UITexture uniformly to fit;
 * None changes nothing. Awake sets the flag, and the first Update applies the mode and disables
 * the component, so it does not repeat unless Awake runs again.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FullScreenHelper : MonoBehaviour 
{
	public enum ImgMode
	{
		None,
		Fullscreen,
		FixedSize
	}
	UIRoot mUIRoot = null;
	public ImgMode mode;

	bool bNeedUpdate = false;
	
	// Use this for initialization
	void Awake () 
	{
		enabled = true;
		bNeedUpdate = true;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bNeedUpdate)
		{	
			bNeedUpdate = false;
			if(mode == ImgMode.Fullscreen)
			{
				SetFullScreenSize();
			}
			else if(mode == ImgMode.FixedSize)
			{
				SetFixedSize();
			}
			enabled = false;
		}
	}

	public void SetFullScreenSize()
	{
		float height = TopUIRoot.activeHeight;
		
		// Width follows the screen aspect: active height 640 on a 1920x1080 screen gives about
		// 1137.8, so the scale becomes about 1139.8 by 642.
		float width = height/Screen.height * Screen.width;
		width += 2;
		height += 2;
		
		transform.localScale = new Vector3(width, height, 1.0f);
	}

	public void SetFixedSize()
	{
		var texture = gameObject.GetComponent<UITexture>();
		if(null == texture || null == texture.mainTexture)
		{
			// Without a texture, nothing is scaled.
			return;
		}
		var orgSize = Vector3.one;
		orgSize.x = texture.mainTexture.width * texture.uvRect.width;
		orgSize.y = texture.mainTexture.height * texture.uvRect.height;
		var activeSize = this.ActiveSize;
		var scaleSize = Vector3.one;
		scaleSize.x = activeSize.x / orgSize.x;
		scaleSize.y = activeSize.y / orgSize.y;
		// Uses the smaller ratio on both axes so the texture fits without distortion: 512x256 into
		// 1136x640 gives ratios 2.22 and 2.5, so the result is 1136x568.
		if(scaleSize.x > scaleSize.y)
		{
			scaleSize.x = scaleSize.y;
		}
		else
		{
			scaleSize.y = scaleSize.x;
		}
		transform.localScale = Vector3.Scale(orgSize, scaleSize);
	}
	
	UIRoot TopUIRoot
	{
		get{
			if(null == mUIRoot)
			{
				// Walks up from this object and stops at the first UIRoot found, caching it.
				for(Transform trans = this.transform; null != trans && null == mUIRoot; trans = trans.parent)
				{
					mUIRoot = trans.GetComponent<UIRoot>();
				}
			}
			
			return mUIRoot;
		}
	}
	
	Vector3 ActiveSize
	{
		get
		{
			var size = Vector3.one;
			size.y = TopUIRoot.activeHeight;
			size.x = size.y/Screen.height * Screen.width;
			return size;
		}
	}
}
