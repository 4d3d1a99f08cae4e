/*
 * Shows a bomb-hit effect at the trap's position after the base attack runs.
 */
using UnityEngine;

public class Bomb : TrapBase
{
	public override void AttackDelegate ()
	{
		base.AttackDelegate ();
		EffectManager.instance.EffectBombHit (transform.position);
	}
}
