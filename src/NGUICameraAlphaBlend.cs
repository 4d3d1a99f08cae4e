/*
 * Redirects this object's camera into a screen-sized render texture and shows that texture full
 * screen through m_GUITexture, so the Alpha setter can fade the camera's output. OnDestroy unbinds
 * the camera and GUITexture before releasing the texture.
 */
using UnityEngine;

public class NGUICameraAlphaBlend : MonoBehaviour
{
	public GUITexture m_GUITexture;

	Camera mCamera;
	RenderTexture mRenderTexture;

	void Start()
	{
		// create tempareture RT
		if(mRenderTexture==null)
		{
			mRenderTexture = new RenderTexture(Screen.width, Screen.height, 24);
			mRenderTexture.isPowerOfTwo = false;
			mRenderTexture.Create();
		}
		
		// Bind camera to RT
		mCamera = GetComponent<Camera>();
		mCamera.enabled = true;
		mCamera.targetTexture = mRenderTexture;
		
		// Bind RT to GUITexture
		m_GUITexture.enabled = true;
		m_GUITexture.texture = mRenderTexture;
		m_GUITexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}

	void OnDestroy()
	{
		if(mCamera!=null)
			mCamera.targetTexture = null;

		if(m_GUITexture!=null)
			m_GUITexture.texture = null;
		
		if(mRenderTexture!=null)
			mRenderTexture.Release();
		mRenderTexture = null;
	}

	public float Alpha
	{
		// Example: Alpha 1 gives a mid-grey tint with alpha 0.5, and Alpha 0 makes the texture
		// fully transparent.
		set{ m_GUITexture.color = new Color(0.5f, 0.5f, 0.5f, value * 0.5f); } 
	}
}
