using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	private Vector3 mPrePos = new Vector3();

	void FixedUpdate(){
		var wpos = transform.TransformPoint(Vector3.zero);
		if (!wpos.Equals(mPrePos)) {
			transform.LookAt (WOECamera.instance.camera.transform);
		}
		mPrePos = new Vector3 (wpos.x, wpos.y, wpos.z);
	}
}
