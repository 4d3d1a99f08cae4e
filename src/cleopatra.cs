/*
 * Ranged hero setup: a Shoot attack at the anim's attack point, the skill held as FlashStorm, and
 * idle times 3 to 6.
 */
using UnityEngine;
using Conf;


[RequireComponent(typeof(FlashStorm))]
public class Cleopatra : Hero
{
    private FlashStorm mAurora;

    public Cleopatra() : base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
        mAurora = mSkill as FlashStorm;
        mIdleTimeMin = 3; 
        mIdleTimeMax = 6;
    }
}
