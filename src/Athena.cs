/*
 * Initialises a ranged hero: a Shoot attack at the anim's attack point, the skill held as Aurora,
 * and idle times 3 to 6.
 */
using UnityEngine;
using Conf;


[RequireComponent(typeof(Aurora))]
public class Athena : Hero
{
    private Aurora mAurora;

    public Athena() : base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
        mAurora = mSkill as Aurora;
        mIdleTimeMin = 3;
        mIdleTimeMax = 6;
    }
}
