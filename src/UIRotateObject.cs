using UnityEngine;


public class UIRotateObject : MonoBehaviour
{
	public Transform target;
	public Vector3 scale = Vector3.one;

	/// <summary>
	/// Dragging turns the target by the horizontal drag distance times scale on each axis; vertical
	/// drag is ignored.
	/// </summary>
	void OnDrag( Vector2 delta )
	{
		if( null == target )
		{
			return;
		}
		target.localEulerAngles -= delta.x * scale;
	}
}
