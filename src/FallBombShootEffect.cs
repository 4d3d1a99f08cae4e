/*
 * Drops a bomb straight toward the target's attack height, one physics step at a time. _Shoot
 * fixes the end point at the start's x and z and faces it; FixedUpdate moves forward at
 * FallBombWeight units per second and calls Hit once the bomb passes below that height.
 */
using UnityEngine;

public class FallBombShootEffect : WOEShootEffectBase
{
	Vector3 mTargetPos;
	
	public float FallBombWeight = 0.1f;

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
		Vector3 currentPos = transform.position;
		mTargetPos = new Vector3(currentPos.x, mTarget.GetAttackPosition(mOwner, MapPos.Null).y, currentPos.z);
		transform.LookAt(mTargetPos);
		if (shootEffect != null) {
			ObjectPoolManager.Spawn (shootEffect, transform.position, Quaternion.identity);
		}
	}
	
	void FixedUpdate() {
		if (mHitted) return;
		
		Vector3 currentPos = transform.position;
		if (currentPos.y < mTargetPos.y && !mHitted)
		{
			Hit();
		}
		float curSpeed = FallBombWeight;
		transform.Translate(Vector3.forward * curSpeed * Time.deltaTime);
	}
}
