/*
 * Projectile spawned by Shockwave_01. Each physics step it advances along the skill's direction
 * and hits every enemy within range that it has not hit before. On crossing the map border it
 * stops moving, and it is destroyed once its trail has died.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShockwaveBall : MonoBehaviour
{
	public ParticleSystem trail;

	[SerializeField]
	protected int mAttackValue;

	[SerializeField]
	protected float mAttackRange;

	[SerializeField]
	protected float mSpeed;

	[SerializeField]
	protected Vector3 mDir;

	protected Dictionary<int, int> mAttackedList;
	
	protected MapPos mMapPos;

	protected Hero mHero;

	protected bool mEnterBorder;

	/// <summary>
	/// Copies the skill's stats, so the skill's direction must already be set; Shockwave_01.Trigger
	/// sets it just before spawning the ball.
	/// </summary>
	public void Init(Hero hero, Shockwave_01 skill)
	{
		this.mHero = hero;
		this.mAttackValue = skill.attackValue;
		this.mAttackRange = skill.attackRange;
		this.mSpeed = skill.speed; 
		this.mDir = skill.dir;

		this.mAttackedList = new Dictionary<int, int>();
		this.mEnterBorder = false;
	}

	void FixedUpdate()
	{

		//Release or Move
		if (this.mEnterBorder)
		{
			return;
		}

		this.transform.position += this.mDir * this.mSpeed * Time.deltaTime;
		
		this.mMapPos = WOEUtility.WorldPosToMapPos(this.transform.position, ObjectType.OT_Building);
		if (!MapManager.instance.CheckMapBorder(this.mMapPos))
		{
			this.mEnterBorder = true;
			GetComponent<ParticleSystem>().Stop();
			return;
		}

		//Damage
		List<WOEObject> tempList = WOECamera.instance.activeSceneManager.GetAreaAttackTargetList(this.mHero, this.transform.position, this.mAttackRange);
		
		foreach (WOEObject attackTarget in tempList)
		{
			// A target stays in this list for the ball's whole life, so one ball never damages the
			// same enemy twice.
			if (this.mAttackedList.ContainsKey(attackTarget.uID))
			{
				continue;
			}

			MessageRouter.instance.SendAttackMessage(this.mAttackValue, attackTarget.uID, this.mHero.uID);
			this.mAttackedList.Add(attackTarget.uID, attackTarget.uID);
		}
	}

	void LateUpdate()
	{
		// Destroys the ball only after the border stop, and only once the trail has no live
		// particles left.
		if(!this.trail.IsAlive() && this.mEnterBorder)
		{
			Destroy(this.gameObject);
		}
	}
}
