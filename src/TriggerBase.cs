/*
 * Base for trigger modules; Init must bind the skill before Trigger forwards to that skill's
 * ConfirmTrigger.
 */
using UnityEngine;

public abstract class TriggerBase : MonoBehaviour
{
	protected WOESkill mSkill;

	public void Init(WOESkill skill)
	{
		this.mSkill = skill;
	}

	public virtual void Reset()
	{
	}

	protected void Trigger()
	{
		this.mSkill.ConfirmTrigger();
	}
}
