/*
 * Each late update projects two world markers through the source camera and fits this camera's
 * viewport rect and orthographic size to the screen box between them.
 */
using UnityEngine;

/// <summary>
/// Camera-based viewport can be used to view things rendered by other cameras in UI space.
/// You would attach this script to a UI panel, and attach another camera to the same object
/// (which would render into the world).
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	// Use this for initialization
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right marker gives the rect's origin: on a
			// 1000x500 screen with tl (100,400) and br (300,100) the rect is x 0.1, y 0.2, w 0.2,
			// h 0.6.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scaling by the rect height keeps world units the same size as in a full-height view.
			float ortho = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != ortho) mCam.orthographicSize = ortho;
		}
	}
}
