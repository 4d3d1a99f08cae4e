/*
 * Drives one pooled skill effect. Awake gathers its child particle systems, helper scripts and
 * animators. InitAndStart attaches the effect to a target and calls StartPlay. FixedUpdate then
 * counts up to clearTime before it stops the effect, hands it back to SkillEffectManager's pool
 * and dispatches SkillEvent.OVER. Pause, Play and Stop reach every gathered part, while Open and
 * Close only switch emission on NeedCloseList and init or close the scripts. Listeners live in a
 * dispatcher created in Awake and released in OnDestroy.
 */
using UnityEngine;
using IxleRia;

public class BaseParticleControl : MonoBehaviour {

	public delegate void onCompleteDelegate ();
	public bool local = true;
	protected bool isStop = true;
	public bool isAlways;
	public UnityEngine.ParticleSystem[] NeedCloseList;

	public float completeTime = 0.5f;
	float completeTimeCount = -1;

	public float currSpeed = 1.0f;
	protected UnityEngine.ParticleSystem[] ParticleArr;

	protected BaseParticleScript[] PScriptArr;

	protected UnityEngine.Animator[] Animators;

	protected bool isInit = false;

	protected bool toBeClear = false;

	public float clearTime = 0;

	protected float clearTimeCount = 0;

	public onCompleteDelegate onComplete;

	protected virtual void Start() {

	}

	UnityEngine.Animator[] animators;

	protected virtual void Awake() {
		mDispatcher = new NewEventDispatcher();
		ParticleArr = base.gameObject.GetComponentsInChildren<UnityEngine.ParticleSystem> (true);
		PScriptArr = base.gameObject.GetComponentsInChildren<BaseParticleScript> (true);
		

		// An empty NeedCloseList from the inspector means every child particle system, inactive
		// ones included, has its emission switched by Open and Close and is rescaled by SetSpeed.
		if (NeedCloseList == null || NeedCloseList.Length == 0) {
			NeedCloseList = base.gameObject.GetComponentsInChildren<UnityEngine.ParticleSystem> (true);
		}

		completeTimeCount = -1;

		// This lookup omits the includeInactive flag, so animators on inactive children are not
		// paused, played or sped up by this control.
		animators = base.gameObject.GetComponentsInChildren<Animator> ();

	}

	public virtual void SetAttr() {

		isInit = true;
	}

	public virtual void InitAndStart(Transform target) {
		// Local effects become children of the target, or of a Hero's animated transform when one
		// is present. Non-local effects are only placed at the target's world position under its
		// parent, so they stay where they were put when the target moves.
		if (local) {
			if(target.GetComponent<Hero>()!=null){

				transform.SetParent(target.GetComponent<Hero>().anim.transform);
			}else{
				transform.SetParent(target);
			}
			transform.localScale = Vector3.one;
			transform.localPosition = Vector3.zero;
			transform.rotation = new Quaternion();
		} else {
			transform.SetParent(target.parent);
			transform.localScale = Vector3.one;
			transform.position = target.position;
		}

		StartPlay ();
	}

	public virtual void InitAndStart(Transform target,Vector3 pos) {
		if (local) {
			if (target.GetComponent<Hero> () != null) {
				transform.SetParent (target.GetComponent<Hero> ().anim.transform);
			} else {
				transform.SetParent (target);
			}
		
			transform.rotation = new Quaternion ();
		} else {
			transform.SetParent(target.parent);
		}
		// pos is a local position relative to whichever parent was chosen above.
		transform.localPosition = pos;
		transform.localScale = Vector3.one;
		StartPlay ();
	}

	public virtual void InitAndStart(GameObject obj){
		InitAndStart (obj.transform);
	}

	public virtual void StartPlay() {
		Open ();
		Play ();
		// This rearms the clear countdown but keeps clearTime, so the inspector value or the one
		// from the last Clear call applies.
		toBeClear = true;
		clearTimeCount = 0;
		completeTimeCount = 0;
	
	}

	public virtual void FixedUpdate() {
		if (isStop) {
			return;
		}
		// isAlways effects never end through this path and must be ended with EndParticle.
		if (!isAlways) {
			if (toBeClear) {
				// With the default clearTime of 0, the effect ends on the first fixed step after
				// StartPlay. With Clear(2) and a 0.02 s fixed step, it ends after about 100 steps.
				// While Pause has set isStop, the countdown does not advance.
				if (clearTimeCount >= clearTime) {
					Stop ();
					Close ();
					toBeClear = false;

					SkillEffectManager.Instance.AddToPool (this);

					DispatchEvent (new SkillEvent (SkillEvent.OVER, this));
				}
				clearTimeCount += Time.fixedDeltaTime;
			}

		}
	}

	public virtual void Pause() {
		isStop = true;
		foreach (var particle in ParticleArr) {
			particle.Pause (true);
		}
		foreach (var particle in PScriptArr) {
			particle.Pause ();
		}
		foreach (var particle in animators) {
			particle.speed = 0;
		}
	}

	public virtual void Play() {
		isStop = false;
		foreach (var particle in ParticleArr) {
			particle.Play (true);
		}
		foreach (var particle in PScriptArr) {
			particle.Play ();
		}

		foreach (var particle in animators) {
			particle.speed = currSpeed;
		}
	}

	public virtual void Stop() {
		isStop = true;
		foreach (var particle in PScriptArr) {
			particle.Stop ();
		}
		foreach (var particle in ParticleArr) {
			particle.Stop (true);
		}
		foreach (var particle in animators) {
			particle.speed = 0;
			// Rebind resets each animator to its default state, so the next Play starts the
			// animation from the beginning.
			particle.Rebind();
		}
	}

	public virtual void Close() {
		foreach (var particle in NeedCloseList) {
			// Turning emission off stops new particles, but particles already alive finish their
			// lifetime.
			particle.enableEmission = false;
		}
		foreach (var particle in PScriptArr) {
			particle.Close ();
		}
	}

	public virtual void Open() {
		foreach (var worldParticle in NeedCloseList) {
			worldParticle.enableEmission = true;
		}
		foreach (var object2 in PScriptArr) {
			object2.Init ();
		}
	}

	public virtual void Clear(float t = 0) {
		toBeClear = true;
		clearTime = t;
		clearTimeCount = 0;
	}

	public virtual void SetSpeed(float v) {
		if (currSpeed == v) {
			return;
		}
		// The factor is relative to the current speed, so calls compose. Going from 1 to 2 turns a
		// 1.0 s startLifetime into 0.5, and going back to 1 divides by 0.5 and restores 1.0.
		// Animators get v directly rather than the factor.
		float times = v / currSpeed;
		foreach (var particle in NeedCloseList) {
			particle.startLifetime = particle.startLifetime / times;
			particle.startDelay = particle.startDelay / times;
		}
		foreach (var particle in animators) {
			particle.speed = v;
		}
		currSpeed = v;
	}


	public virtual void EndParticle() {
		Stop ();
		Close ();
		// Ends the effect like the timed path in FixedUpdate, but no OVER event is dispatched.
		toBeClear = false;
		SkillEffectManager.Instance.AddToPool (this);
	}

	public virtual void Destroy() {
		GameObject.Destroy (gameObject);
	}

	public virtual void Destroy(float t) {
		GameObject.Destroy (gameObject, t);
	}

	protected virtual void OnDestroy() {
		if (mDispatcher != null) {
			mDispatcher.Destroy ();
			mDispatcher = null;
		}
	}



	private NewEventDispatcher mDispatcher;
	public void DispatchEvent(SkillEvent evt){
		mDispatcher.DispatchEvent (evt);
	}
	public void AddEventListener(string type,NewEventDispatcher.NewEventDelegate listener){
		this.mDispatcher.AddEventListener (type, listener);
	}
	public void RemoveEventListener(string type,NewEventDispatcher.NewEventDelegate listener){
		mDispatcher.RemoveEventListener (type, listener);
	}
	public void RemoveEventListeners(string type){
		mDispatcher.RemoveEventListeners (type);
	}
	public void RemoveEventListeners(){
		mDispatcher.RemoveEventListeners ();
	}
}
