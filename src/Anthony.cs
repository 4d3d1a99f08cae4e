/*
 * A melee hero that, when not friendly, summons a random army through its SupportCall skill on any
 * attack while the skill is available. In a hero dungeon the skill is switched off after that, and
 * a hit effect plays on every attack.
 */
using UnityEngine;
using Conf;

[RequireComponent(typeof(SupportCall))]
public class Anthony : Hero
{
    private SupportCall mSupportCall;
    private HeroName mHeroName;

    public Anthony() : base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        mSupportCall = mSkill as SupportCall;
    }

    public override void StateAttack()
    {
        base.StateAttack();
		if (!friend) {
			if (mSupportCall.Availbale) {
                useSkill = true;
                mSupportCall.CallRandomArmy();
			}
            BattleSceneManager bsm = WOECamera.instance.activeSceneManager as BattleSceneManager;
            if (null != bsm && bsm.InHeroDungeon)
            {
                // This runs whether or not the skill fired on this attack.
                mSupportCall.SetAvailable(false);
            }
		}
        EffectManager.instance.HeroHitEffect(transform.position, objectID);
    }




}
