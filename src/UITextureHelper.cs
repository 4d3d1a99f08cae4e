/*
 * Loads a named texture into the attached NGUI texture on Awake, then sizes it to the screen.
 * Before loading, a server-configured background may replace the name, and while the game is in
 * review a review texture name may replace it. Load asks the loader asynchronously, and
 * SetTextureAsync assigns the result, switches the shader when needClip is set, and applies the
 * sizing mode. LoadOld does the same steps synchronously. OnDestroy clears the texture references
 * and asks the loader to unload the texture by name.
 */
using UnityEngine;

[RequireComponent( typeof( UITexture ) )]
public class UITextureHelper : MonoBehaviour
{
	public string texName = string.Empty;
	public bool bServerControl = false;

	public bool needClip = false;

	public string inReviewTexName = string.Empty;

	private UIRoot mUIRoot = null;
	public enum ImgMode
	{
		None,

		Fullscreen,
		FixedSize,
	}
	public ImgMode mode = ImgMode.None;

	private UITexture mTgtTex = null;

	void Awake()
	{
		if( bServerControl )
		{
			ServerConfig svCf = AssetsHelper.Instance.SvConfig;
			// Both empty and null server values keep the inspector name.
			if( svCf.BG_Current != string.Empty && svCf.BG_Current != null )
			{
				texName = svCf.BG_Current;
			}		
		}

		Load();
	}

	void InReviewInit()
	{
		if( IxleRia.WoeLuaProxy.Instance.InReview == false )
		{
			return;
		}
		// An empty review name keeps the current name.
		if( !string.IsNullOrEmpty( inReviewTexName ) )
		{
			texName = inReviewTexName;		
		}
	}

	public void Load()
	{
		InReviewInit();
		mTgtTex = gameObject.GetComponent<UITexture>();
		// A texture that is already present is kept, and no load is requested, so the sizing mode
		// is not applied either.
		if ( null != mTgtTex.mainTexture )
		{
			return;
		}
		//异步加载
		LoadResourceUI.instance.GetTexAsync( texName, SetTextureAsync );
	}

	public void LoadOld()
	{
		mTgtTex = gameObject.GetComponent<UITexture>();
		if ( null != mTgtTex.mainTexture )
		{
			return;
		}

		Texture tex = LoadResourceUI.instance.GetTex( texName );
		if ( null == tex )
		{
			return;
		}

		mTgtTex = gameObject.GetComponent<UITexture>();
		mTgtTex.mainTexture = tex;
		if( needClip )
		{
			mTgtTex.shader = Shader.Find( "Unlit/Transparent Colored" );		
		}

		if ( mode == ImgMode.None )
		{

		}
		else if ( mode == ImgMode.Fullscreen )
		{
			this.SetFullScreenSize();
		}
		else if ( mode == ImgMode.FixedSize )
		{
			SetFixedSize();
		}
	}

	void SetTextureAsync( Texture tex )
	{
		// A null result leaves the widget untouched.
		if ( null == tex )
		{
			return;
		}
		mTgtTex = gameObject.GetComponent<UITexture>();
		mTgtTex.mainTexture = tex;
		if( needClip )
		{
			mTgtTex.shader = Shader.Find( "Unlit/Transparent Colored" );		
		}
		
		if ( mode == ImgMode.None )
		{
			
		}
		else if ( mode == ImgMode.Fullscreen )
		{
			this.SetFullScreenSize();
		}
		else if ( mode == ImgMode.FixedSize )
		{
			SetFixedSize();
		}
	}

	public void Unload()
	{
		if ( null == mTgtTex )
		{
			return;
		}
		
		// While the loader reports it is not created, nothing is cleared or unloaded.
		if( !LoadResourceUI.IsCreated)
		{
			return;
		}

		// The widget and its material both drop their texture references before the loader
		// releases the texture by name.
		if ( null != mTgtTex.material )
        {
            mTgtTex.mainTexture = null;
            mTgtTex.material.mainTexture = null;
            LoadResourceUI.instance.UnloadTex(texName);
        }
	}

	void OnDestroy()
	{
		Unload();
	}

	public void SetFullScreenSize()
	{

		float height = TopUIRoot.activeHeight;
		// Width follows the screen aspect at the root's active height. Example: active height 640
		// on a 1136x640 screen gives width 1136, and adding 2 to each side gives a scale of 1138
		// by 642.
		float Width = height / Screen.height * Screen.width;

		Width += 2;
		height += 2f;

		this.transform.localScale = new Vector3( Width, height, 1f );
	}
	
	public void SetFixedSize()
	{
		//按比例尽量的放大图片
		UITexture uiTex = base.GetComponent<UITexture>();
		if( null == uiTex || null == uiTex.mainTexture )
		{
			return;
		}
		
		Vector3 org = Vector3.one;
		// The original size is the visible part of the texture: its pixel size times the uv rect's
		// width and height.
		org.x = uiTex.mainTexture.width * uiTex.uvRect.width;
		org.y = uiTex.mainTexture.height * uiTex.uvRect.height;
		
		Vector3 deltaSize = ActiveSize;

		//scale
		Vector3 scale = Vector3.one;
		scale.x = deltaSize.x / org.x;
		scale.y = deltaSize.y / org.y;
		// The smaller of the two ratios is used on both axes, so the image keeps its aspect and
		// fits inside the screen. Example: a 512x256 texture on 1136x640 gives ratios 2.22 and
		// 2.5; 2.22 wins, and the image becomes 1136x568.
		if( scale.x > scale.y )
		{
			scale.x = scale.y;
		}
		else
		{
			scale.y = scale.x;
		}
		
		this.transform.localScale = Vector3.Scale( org, scale );
	}

	private UIRoot TopUIRoot
	{
		get
		{
			if ( null == mUIRoot )
			{
				// Walks up through the parents until a UIRoot is found and caches it. If no UIRoot
				// is found, the cache stays null and the search repeats on the next access.
				for ( Transform t = this.transform; ( null != t ) && ( null == mUIRoot ); t = t.parent )
				{
					mUIRoot = t.GetComponent<UIRoot>();
				}
			}
			return mUIRoot;
		}
	}

	private Vector3 ActiveSize
	{
		get
		{
			Vector3 s = Vector3.one;
			s.y = TopUIRoot.activeHeight;
			// Same aspect rule as SetFullScreenSize, but without the extra 2 units.
			s.x = s.y / Screen.height * Screen.width;
			return s;
		}
	}
}
