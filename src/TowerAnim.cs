/*
 * Attack tower animation. SetAttack enters attack mode, and FixedUpdate then starts another attack
 * each time AttackCoolDownTime passes. An attack replays the AttackEffect clips, whose animation
 * events call attackActionDelegate, or calls that delegate directly when there are no effect
 * sprites. Switching to idle, upgrade or destroyed stops the effects and clears the attack flag.
 */
using UnityEngine;


/// <summary>
/// 所有攻击塔都继承这个类
/// </summary>
public class TowerAnim : ObjectAnim
{
	public delegate void AttackActionDelegate();
	public AttackActionDelegate attackActionDelegate = null;

	public delegate bool AttackCompleteDelegate();
	public AttackCompleteDelegate attackCompleteDelegate = null;

	public tk2dBaseSprite[] AttackEffect;

	/// <summary>
	/// 攻击频率
	/// </summary>
	public float AttackCoolDownTime = 1.0f;

	private bool inAttack = false;
	/// <summary>
	/// Seconds since the last attack; reset on each attack and by SetAttack.
	/// </summary>
	private float time = 0.0f;

	void FixedUpdate()
	{
		if (inAttack)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			time += Time.deltaTime;
			if (time > AttackCoolDownTime)
			{
				bool attackComplete = false;
				if (attackCompleteDelegate != null)
				{
					attackComplete = attackCompleteDelegate();
				}
				// When the completion callback returns true no new attack starts, but the tower
				// stays in attack mode and the timer still resets.
				if (!attackComplete)
				{
					NextAttck();
				}
				time = 0.0f;
			}
		}
	}

	/// <summary>
	/// 进入攻击状态
	/// </summary>
	public virtual void SetAttack()
	{
		tk2dSpriteAnimator anim = null;
		// Repeat calls while attacking are ignored, so the first attack and the timer reset happen
		// only once.
		if (inAttack)
			return;
		inAttack = true;
		for (int i = 0; i < IdleEffectList.Length; i++)
		{
			IdleEffectList[i].gameObject.SetActive(false);
		}
		if (AttackEffect.Length > 0)
		{
			for (int i = 0; i < AttackEffect.Length; i++)
			{
				AttackEffect[i].gameObject.SetActive(true);
				anim = GetAnimatorBySprite(AttackEffect[i]);
				anim.Stop();
				anim.Play();
				anim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
				anim.AnimationEventTriggered = AnimationEventAttack;
				// Sets the clip speed so one pass lasts the cooldown: 8 frames with a 1 s cooldown
				// gives 8 fps.
				anim.ClipFps = 1.0f / (AttackCoolDownTime / anim.CurrentClip.frames.Length);
			}
		}
		else if (attackActionDelegate != null)
		{
			attackActionDelegate();
		}
		time = 0.0f;
	}

	private void NextAttck()
	{
		tk2dSpriteAnimator anim = null;
		if (AttackEffect.Length > 0)
		{
			for (int i = 0; i < AttackEffect.Length; i++)
			{
				AttackEffect[i].gameObject.SetActive(true);
				anim = GetAnimatorBySprite(AttackEffect[i]);
				anim.Stop();
				anim.Play();
				anim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
				anim.AnimationEventTriggered = AnimationEventAttack;
				anim.ClipFps = 1.0f / (AttackCoolDownTime / anim.CurrentClip.frames.Length);
			}
		}
		else if (attackActionDelegate != null)
		{
			attackActionDelegate();
		}
	}

	private void AnimationEventAttack(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int frame)
	{
		// Events that arrive after the tower has left attack mode are ignored.
		if (inAttack && attackActionDelegate != null)
		{
			attackActionDelegate();
		}
	}

	public override void SetIdle()
	{
		for (int i = 0; i < AttackEffect.Length; i++)
		{
			AttackEffect[i].gameObject.SetActive(false);
			GetAnimatorBySprite(AttackEffect[i]).Stop();
		}

		base.SetIdle();
		inAttack = false;
	}

	public override void SetDestory()
	{
		for (int i = 0; i < AttackEffect.Length; i++)
		{
			AttackEffect[i].gameObject.SetActive(false);
			GetAnimatorBySprite(AttackEffect[i]).Stop();
		}

		base.SetDestory();
		inAttack = false;
	}

	public override void SetInUpdate()
	{
		for (int i = 0; i < AttackEffect.Length; i++)
		{
			AttackEffect[i].gameObject.SetActive(false);
			GetAnimatorBySprite(AttackEffect[i]).Stop();
		}

		base.SetInUpdate();
		inAttack = false;
	}
}
