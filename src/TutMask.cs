/*
 * Frames a rectangular hole by placing four bar transforms at its edges. ApplyOperateMask takes
 * the hole from a BoxCollider, converts it into the local space of the camera that renders that
 * layer, then shows the mask and calls UpdateMask.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class TutMask : MonoBehaviour 
{
	public Transform m_Left;
	public Transform m_Right;
	public Transform m_Top;
	public Transform m_Bottom;

	[NonSerialized] public Transform mTransform;

	public void ShowMask()
	{
		gameObject.SetActive(true);
	}

	public void HideMask()
	{
		gameObject.SetActive(false);
	}

	public void ApplyOperateMask(BoxCollider c)
	{
		GameObject obj = c.gameObject;
		Camera cam = NGUITools.FindCameraForLayer(obj.layer);
		var camTransform = cam.transform;
		var t = c.transform;
		var pos = t.localPosition;
		var scale = t.localScale;
		var center = c.center;
		var size = c.size;
		var localToWorld = t.localToWorldMatrix;
		var worldToLocal = camTransform.worldToLocalMatrix;

		center.z = 0.0f;
		center = localToWorld.MultiplyPoint3x4(center);
		center = worldToLocal.MultiplyPoint3x4(center);

		// Depth is dropped, the size is shrunk to 95%, and it is then scaled by the matrix
		// diagonals only, so any rotation is ignored.
		size.z = 0.0f;
		size.x *= 0.95f;
		size.y *= 0.95f;
		size = TransformScale(ref localToWorld, size);
		size = TransformScale(ref worldToLocal, size);

		ShowMask();
		UpdateMask(center, size);
	}

	public void UpdateMask(Vector2 center, Vector2 size)
	{
		if(mTransform==null)
		{
			mTransform = transform;
		}

		mTransform.localPosition = center;

		// For example, size (200, 100) puts the left and right bars at x ±100 and the top and
		// bottom bars at y ±50, each 210 wide.
		var half = size * 0.5f;

		m_Left.localPosition = new Vector3(-half.x, 0, 0);
		m_Right.localPosition = new Vector3(half.x, 0, 0);

		m_Top.localPosition = new Vector3(0, half.y, 0);
		m_Bottom.localPosition = new Vector3(0, -half.y, 0);

		m_Top.localScale = new Vector3(size.x + 10, 9999, 1);
		m_Bottom.localScale = new Vector3(size.x + 10, 9999, 1);
	}

	public void MaskAll()
	{
		ShowMask();
		// A 1 by 0 hole leaves almost nothing uncovered.
		UpdateMask(Vector2.zero, new Vector2(1, 0));
	}

	private Vector3 TransformScale(ref Matrix4x4 mx, Vector3 vec)
	{
		return new Vector3(mx.m00 * vec.x, mx.m11 * vec.y, mx.m22 * vec.z);
	}
}
