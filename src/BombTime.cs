/*
 * Shows a bomb-hit effect at this timed trap's position after the base attack runs.
 */
using UnityEngine;

public class BombTime : TrapTime
{
	public override void AttackDelegate ()
	{
		base.AttackDelegate ();
		EffectManager.instance.EffectBombHit (transform.position);
	}
}
