/*
 * Forwards TowerAnim state changes to an AnimControl and toggles the attack effect sprites. Attack
 * turns the effects on and routes AnimControl's attack and completion callbacks to the TowerAnim
 * delegates. Idle, destroy and update states switch AnimControl back to idle, hide and stop each
 * effect animator, then call the base implementation.
 */
using UnityEngine;

public class BallistaAnim : TowerAnim {

    public AnimControl attackAnimControl;

    public void Start()
    {
        // Attack animations use the random-round control mode, set once at Start.
        attackAnimControl.animControlType = AnimationControlType.RandomRound;
    }

    public void SetDirect(Vector3 dir)
    {
        attackAnimControl.DirectChange(dir);
    }

    public override void SetAttack()
    {
        // The attack action's completion time follows the tower's cooldown and is set before
        // ActionChange starts the action.
        attackAnimControl.AttackActionCompleteTime = AttackCoolDownTime;
        attackAnimControl.ActionChange(AnimationType.Attack, false);
        attackAnimControl.attackActionDelegate = AnimationEventAttack;
        attackAnimControl.attackCompleteDelegate = AnimationEventComplete;

        for (int i = 0; i < AttackEffect.Length; ++i)
            AttackEffect[i].gameObject.SetActive(true);

        base.SetAttack();
    }

    void AnimationEventComplete()
    {
        // The null check lets the event fire when no listener is attached.
        if (attackCompleteDelegate != null)
            attackCompleteDelegate();
    }

    void AnimationEventAttack()
    {
        if (attackActionDelegate != null)
            attackActionDelegate();
    }

    public override void SetIdle()
    {
        attackAnimControl.ActionChange(AnimationType.Idle, false);

        for (int i = 0; i < AttackEffect.Length; ++i)
        {
            AttackEffect[i].gameObject.SetActive(false);
            GetAnimatorBySprite(AttackEffect[i]).Stop();
        }
        base.SetIdle();
    }

    public override void SetDestory()
    {
        tk2dSpriteAnimator attackAnimator = null;

        attackAnimControl.ActionChange(AnimationType.Idle, false);

        for (int i = 0; i < AttackEffect.Length; ++i)
        {
            AttackEffect[i].gameObject.SetActive(false);
            attackAnimator = GetAnimatorBySprite(AttackEffect[i]);
            attackAnimator.Stop();
        }
        base.SetDestory();
    }

    public override void SetInUpdate()
    {
        tk2dSpriteAnimator attackAnimator = null;

        attackAnimControl.ActionChange(AnimationType.Idle, false);

        for (int i = 0; i < AttackEffect.Length; ++i)
        {
            AttackEffect[i].gameObject.SetActive(false);
            attackAnimator = GetAnimatorBySprite(AttackEffect[i]);
            attackAnimator.Stop();
        }
        base.SetInUpdate();
    }

    public override void SetLevel(int level)
    {
        // The base level is set first, then AnimControl receives the same level.
        base.SetLevel(level);
        attackAnimControl.LevelChange(level);
    }
}
