/*
 * Turns the object to face the WOECamera camera, re-aiming only on the first fixed step or when
 * the object's or camera's position changed since the last step.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	private Vector3 mPrePos = new Vector3();
	private Vector3 mPreCamPos = new Vector3();
	private bool mLooked = false;

	void FixedUpdate(){
		var wpos = transform.TransformPoint(Vector3.zero);
		var camPos = WOECamera.instance.camera.transform.position;
		if (!mLooked || !wpos.Equals(mPrePos) || !camPos.Equals(mPreCamPos)) {
			transform.LookAt (WOECamera.instance.camera.transform);
			mLooked = true;
		}
		mPreCamPos = camPos;
		mPrePos = new Vector3 (wpos.x, wpos.y, wpos.z);
	}
}
