/*
 * Base for custom effect parts driven by BaseParticleControl. Play clears the stop flag and, when
 * stopTime is positive, starts a coroutine that calls Stop after that many seconds.
 */
using UnityEngine;
using System.Collections;

public class BaseParticleScript : MonoBehaviour{

	protected bool isStop = false;

	public float stopTime=-1;

	public virtual void Play(){
		isStop = false;
		if (stopTime > 0) {
			StartCoroutine (WaitAndStop());
		}
	}

	public virtual void Stop() {
		isStop = true;
	}

	IEnumerator WaitAndStop(){
		yield return new WaitForSeconds(stopTime);
		Stop ();
	}

	public virtual void Pause() {
		isStop = true;
	}

	public virtual void Init(){
		
	}
	public virtual void Close(){
		Stop ();
	}
}
