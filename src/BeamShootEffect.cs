/*
 * Draws a timed beam from this object to its target and applies the hit once the timer runs out.
 * Shoot records owner and target in the base, then _Shoot resets the timer and effects.
 * FixedUpdate redraws the line each step, returns the object to the pool if the target is gone or
 * destroyed, and calls Hit once when the time is up.
 */
using UnityEngine;

public class BeamShootEffect : WOEShootEffectBase
{
	public LineRenderer lineRenderer;
	public float beamLength = float.PositiveInfinity;
	public float duration = 0.7f;
	
	private Transform sEffectT;
	private float mDuration;
	
	public override void Shoot(WOEObject owner)
	{
		base.Shoot(owner);
		_Shoot();
	}
	
	public override void Shoot(WOEObject owner, WOEObject target)
	{
		base.Shoot(owner, target);
		_Shoot();
	}
	
	void _Shoot() {
		mDuration = duration;
		
		if (shootEffect != null) {
			sEffectT = ObjectPoolManager.Spawn (shootEffect, transform.position, Quaternion.identity).transform;
		}
		
		if (mOwner is HellTower) {
			EffectManager.instance.HitEffect(mTarget.transform.position, WOEObjectID.BID_HellTower);
		} else {
			EffectManager.instance.HitEffect(mTarget.transform.position, WOEObjectID.BID_JupiterStatue);
		}
		
		if (lineRenderer != null) {
			// Both ends start at the origin, so no stale line shows until the first FixedUpdate
			// places them.
			lineRenderer.SetPosition(0, Vector3.zero);
			lineRenderer.SetPosition(1, Vector3.zero);
		}
	}
	
	void FixedUpdate() {
		if (mTarget == null || mTarget.State == WOEStateID.STATE_Destroy) {
			ObjectPoolManager.Unspawn(gameObject);
			return;
		}
		
		if (mDuration <= 0) {
			if (!mHitted) {
				Hit();
			}
		} else {
			if (sEffectT != null) {
				sEffectT.position = transform.position;
			}
			mDuration -= Time.deltaTime;
			if (lineRenderer != null) {
				lineRenderer.SetPosition(0, transform.position);
				
				Vector3 targetPos = mTarget.transform.position;
				float currentDist = Vector3.Distance(transform.position, targetPos);
				if (beamLength >= currentDist) {
					lineRenderer.SetPosition(1, targetPos);
				} else {
					Ray ray = new Ray(transform.position, targetPos - transform.position);
					lineRenderer.SetPosition(1, ray.GetPoint(beamLength));
				}
			}
		}
	}
}
