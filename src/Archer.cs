/*
 * Army unit that sets up a ranged Shoot attack from its animation's attack point.
 */
using UnityEngine;

public class Archer : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
    }

	public Archer ()
	{
  }
}
