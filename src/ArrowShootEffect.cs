/*
 * Moves one fired shot toward its target in a coroutine picked by the type field. Each Shoot
 * overload lets the base record owner and target, then _Shoot starts one of four routines: a
 * straight drop, an arcing bomb, a pitched projectile or a timed beam drawn with a LineRenderer.
 * The three moving routines run each frame until the base's hit flag is set, calling Hit when
 * close enough; the beam calls Hit after its timer. Awake caches the transform that every routine
 * moves.
 */
using System.Collections;
using UnityEngine;

public class ArrowShootEffect : WOEShootEffectBase
{
	public _ShootEffectType		type;
	
	private Transform shootPoint;
	
	private GameObject thisObj;
	private Transform thisT;
	
	public float duration = 0f;
	public bool continousDamage = false;
	public LineRenderer lineRenderer;
	public float beamLength = float.PositiveInfinity;
	
	public float FallBombWeight = 0.1f;
	
	public float BombSpeed = 3f;
	
	public float ProjectileSpeed = 10f;
	public float maxShootRange = 10f;
	public float maxShootAngle = 20f;
	
	public static readonly Quaternion sPlaneSelfRotation = Quaternion.Euler(0f, 90f, 90f);

	void Awake()
	{
		thisObj = base.gameObject;
	thisT = base.transform;
	}
	
	void Start() {
	}
	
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
	
	/// <summary>
	/// A type with no branch here starts nothing, so the shot neither moves nor hits.
	/// </summary>
	public void _Shoot() {
		if (type == _ShootEffectType.Projectile) {
			StartCoroutine (ProjectileRoutine());
		} else if (type == _ShootEffectType.Bomb) {
			StartCoroutine (BombRoutine());
		} else if (type == _ShootEffectType.FallBomb) {
			StartCoroutine (FallBombRoutine());
		} else if (type == _ShootEffectType.Beam) {
			StartCoroutine (BeamRoutine());
		}
	}
	
	IEnumerator FallBombRoutine() {
		Vector3 startPos = thisT.position;
		// The start x and z are kept and only the target's attack height is taken, so the drop is
		// vertical.
		Vector3 targetPos = new Vector3(startPos.x, mTarget.GetAttackPosition(mOwner, MapPos.Null).y, startPos.z);
		thisT.LookAt(targetPos);
		if (shootEffect != null)
		{
			ObjectPoolManager.Spawn(shootEffect, thisT.position, Quaternion.identity);
		}
		while (!mHitted) {
			Vector3 currentPos = thisT.position;
			
			if (currentPos.y < targetPos.y && !mHitted)
			{
				Hit();
			}
			float curSpeed = FallBombWeight;
			// The speed is a constant FallBombWeight units per second along the facing set by
			// LookAt; 0.1 covers one unit in ten seconds.
			thisT.Translate(Vector3.forward * curSpeed * Time.deltaTime);
			yield return null;
		}
	}
	
	IEnumerator BombRoutine() {
		// Griffin owners aim at the target's attack position, and all other owners aim at its
		// transform position.
		Vector3 targetPos = mOwner is Griffin ? mTarget.GetAttackPosition(mOwner, MapPos.Null) : mTarget.transform.position;
		
		thisT.LookAt(mTarget.transform);
		
		Vector3 startPos = thisT.position;
		float iniRotX = -80;
		
		if (shootEffect != null)
		{
			ObjectPoolManager.Spawn(shootEffect, thisT.position, Quaternion.identity);
		}
		// Speed scales with distance: BombSpeed 3 over 20 units gives 6 units per second, rising
		// to 7.8 near the target through the lerp below.
		float shotBombSpeed = BombSpeed * (Vector3.Distance(startPos, targetPos) / 10f);
		while (!mHitted) {
			 Vector3 currentPos = thisT.position;
			// Progress uses ground distance only, so invR runs from about 0 at launch to 1 above
			// the target.
			currentPos.y = targetPos.y;
			float currentDist = Vector3.Distance(currentPos, targetPos);
			float realDist = Vector3.Distance(thisT.position, targetPos);
			if (realDist < 0.25 && !mHitted)
			{
				Hit();
			}
			
			float totalDist = Vector3.Distance(startPos, targetPos);
			float invR = 1.0f - currentDist / totalDist;
			
			Quaternion wantedRotation = Quaternion.LookRotation(targetPos - thisT.position);
			// Pitch starts at -80 degrees, steeply upward, and blends toward aiming straight at
			// the target as invR grows, which bends the path into an arc.
			float rotX = Mathf.LerpAngle(iniRotX, wantedRotation.eulerAngles.x, invR);
			
			float curSpeed = Mathf.Lerp(shotBombSpeed, 1.3f * shotBombSpeed, invR);
			thisT.rotation = Quaternion.Euler(rotX, wantedRotation.eulerAngles.y, wantedRotation.eulerAngles.z);
			// Steering is set first because Translate moves along local forward, and the step is
			// capped at the remaining distance so the bomb cannot overshoot.
			thisT.Translate(Vector3.forward * Mathf.Min(curSpeed * Time.deltaTime, realDist));
			
			// Only the look changes here: the next frame rebuilds steering from scratch, so this
			// rotation built from WOECamera.s_VectorBack and the travel direction never affects
			// movement.
			thisT.rotation = Quaternion.LookRotation(WOECamera.s_VectorBack, thisT.forward) * sPlaneSelfRotation;
			yield return null;
		}
	}
	
	IEnumerator ProjectileRoutine() {
		Vector3 targetPos = mOwner is Griffin ? mTarget.GetAttackPosition(mOwner, MapPos.Null) : mTarget.transform.position;
		
		thisT.LookAt(mTarget.transform);
		
		// Launch pitch grows with range: 5 units away with range 10 and angle 20 gives 10 degrees,
		// applied as -10 about local x, which tilts the shot upward.
		float angle = Mathf.Min(1f, Vector3.Distance(transform.position, targetPos) / this.maxShootRange) * this.maxShootAngle;
		thisT.rotation = thisT.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0, 0);
		
		Vector3 startPos = thisT.position;
		// This is read after the tilt, so -10 comes back as 350; LerpAngle takes the short way
		// between such wrapped values.
		float iniRotX = thisT.rotation.eulerAngles.x;
		
		if (shootEffect != null)
		{
			ObjectPoolManager.Spawn(shootEffect, thisT.position, Quaternion.identity);
		}
		while (!mHitted) {
			float currentDist = Vector3.Distance(thisT.position, targetPos);
			if (currentDist < 0.25 && !mHitted)
			{
				Hit();
			}
			
			float totalDist = Vector3.Distance(startPos, targetPos);
			float invR = 1.0f - currentDist / totalDist;
			
			Quaternion wantedRotation = Quaternion.LookRotation(targetPos - thisT.position);
			float rotX = Mathf.LerpAngle(iniRotX, wantedRotation.eulerAngles.x, invR);
			thisT.rotation = Quaternion.Euler(rotX, wantedRotation.eulerAngles.y, wantedRotation.eulerAngles.z);
			thisT.Translate(Vector3.forward * Mathf.Min(ProjectileSpeed * Time.deltaTime, currentDist));
			
			thisT.rotation = Quaternion.LookRotation(WOECamera.s_VectorBack, thisT.forward) * sPlaneSelfRotation;
			yield return null;
		}
	}
	
	IEnumerator BeamRoutine() {
		Vector3 targetPos = mOwner is Griffin ? mTarget.GetAttackPosition(mOwner, MapPos.Null) : mTarget.transform.position;
		
		// 持续时间
		float tempDuration = 0.7f;
		
		Transform sEffectT = null;
		if (shootEffect != null) {
			sEffectT = ObjectPoolManager.Spawn (shootEffect, thisT.position, Quaternion.identity).transform;
		}
		
		// The hit effect plays at the target as soon as the beam starts, always with the
		// JupiterStatue id.
		EffectManager.instance.HitEffect(targetPos, WOEObjectID.BID_JupiterStatue);
		
		while (tempDuration > 0)
		{
			if (shootPoint != null) {
				thisT.position = shootPoint.position;
			}
			if (sEffectT != null) {
				sEffectT.position = thisT.position;
			}
			tempDuration -= Time.deltaTime;
			
			if (lineRenderer != null)
			{
				lineRenderer.SetPosition(0, thisT.position);
				float currentDist = Vector3.Distance(thisT.position, targetPos);
				if (beamLength >= currentDist)
				{
					lineRenderer.SetPosition(1, targetPos);
				}
				else
				{
					Ray ray = new Ray(thisT.position, targetPos - thisT.position);
					lineRenderer.SetPosition(1, ray.GetPoint(beamLength));
				}
			}
			
			// A lost target returns this object to the pool, and leaving by this break still
			// reaches the Hit below unless continousDamage is set.
			if (mTarget == null)
			{
				ObjectPoolManager.Unspawn(gameObject);
				break;
			}
			yield return null;
		}
		if (!continousDamage)
		{
			Hit();
		}
	}
}
