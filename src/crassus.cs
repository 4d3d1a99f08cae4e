/*
 * Melee hero initialised with a Fight attack at the anim's attack point and idle times 3 to 6.
 */
using UnityEngine;
using Conf;

public class Crassus : Hero
{
    public Crassus()
        :
        base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        mIdleTimeMin = 3;
        mIdleTimeMax = 6;
    }
}
