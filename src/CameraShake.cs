/*
 * Coroutine that moves the local x position along a sine wave for a number of cycles, shrinking
 * the amplitude after each cycle and ending at the local origin.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	public bool isShaking;
	public float startingShakeDistance = 0.8f;
	public float decreasePercentage = 0.5f;
	public float shakeSpeed = 55.0f;
	public int numberOfShakes= 3;
	public IEnumerator Shake(int times)
	{
		float hitTime = Time.realtimeSinceStartup;
		int shake = numberOfShakes;
		if(times != -1)
			shake = times;
		
		float shakeDistance = startingShakeDistance;
		isShaking = true;
		
		while (shake!=0)
		{
			float timer = (Time.realtimeSinceStartup - hitTime) * (shakeSpeed);
			Vector3 pos = transform.localPosition;
			pos.x += Mathf.Sin(timer) * shakeDistance;
			transform.localPosition = pos;
			// A cycle ends once timer passes 2π. With the default 0.8 distance and 0.5 factor, the
			// amplitudes are 0.8, 0.4 and 0.2. A times value of -1 uses numberOfShakes instead.
			if( timer > 6.28318548f ){
			hitTime = Time.realtimeSinceStartup;
				shakeDistance *= decreasePercentage;
				shake--;
			}
			yield return null;
		};
		transform.localPosition = Vector3.zero;
		isShaking = false;
	}

}
