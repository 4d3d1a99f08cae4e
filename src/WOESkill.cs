/*
 * Base for hero skills. Init binds the hero and any TriggerBase on the same object, runs the
 * subclass's config loading, and marks the skill available. Trigger modules and RunTriggerCheck
 * call ConfirmTrigger, which sets useSkill on the hero. SkillStart, SkillOver and DelParticle keep
 * listParticles in step with the particle effects, and FixedUpdate ends those effects when the
 * hero is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class WOESkill : MonoBehaviour
{
	[SerializeField]
	protected float mTriggerTime;

	protected Hero mHero;	//reference the hero script

	protected TriggerBase mTrigger;	//reference the trigger check module

	protected bool mAvailable;	//Can the skill be triggered

    protected List<BaseParticleControl> listParticles;

	public bool Availbale
	{
		get
		{
			return this.mAvailable;
		}
	}

	public void SetAvailable(bool bVal)
	{
		this.mAvailable = bVal;
	}

	public float triggerTime
	{
		get
		{
			return this.mTriggerTime;
		}
	}

	public virtual void Init(Hero hero)
	{
		this.listParticles = new List<BaseParticleControl>();
		this.mHero = hero;
		this.mTrigger = GetComponent<TriggerBase>();

		if(this.mTrigger != null)
		{
			this.mTrigger.Init(this);
		}

		// Runs after mHero is set, because subclasses read SkillLevel, which goes through the
		// hero's data.
		this.InitWithPredefinedData();
		this.mAvailable = true;
	}

	public void Reset()
	{
		if (this.mTrigger != null)
		{
			this.mTrigger.Reset();
		}
	}
	
	public abstract void Trigger();

	public void ConfirmTrigger()
	{
		//Try ingore repeat call
		if (!this.mAvailable)
		{
			return;
		}

		// Only flags the hero; the skill's own Trigger is not called here.
		this.mHero.useSkill = true;
	}

	protected virtual void FixedUpdate()
	{
		if(this.mHero.State == WOEStateID.STATE_Destroy)
		{
			this.SkillOver();
		}
	}

	public virtual void TriggerCheck()
	{
	}

	protected void RunTriggerCheck(int probability)
	{
		int rand = RandomManager.instance.Get(this.mHero.uID).Rand();
		WOEFileLog.instance.Log("rand value is " + rand);

		if (rand <= probability)
		{
			ConfirmTrigger();
		}
	}

	protected virtual void SkillStart()
    {
        // Ends any effects still running, so only the newly created effect is tracked afterwards.
        if (listParticles != null && listParticles.Count > 0)
        {
            this.SkillOver();
        }
        BaseParticleControl particle = SkillEffectManager.Instance.CreateSkillEffect(mHero.objectID, transform);
        particle.AddEventListener(SkillEvent.OVER, DelParticle);
        listParticles.Add(particle);
	}
	
	protected virtual void SkillOver()
	{
        foreach (BaseParticleControl particle in listParticles)
        {
            particle.RemoveEventListener(SkillEvent.OVER, DelParticle);
            particle.EndParticle();
        }
        listParticles = new List<BaseParticleControl>();
	}

	protected virtual void DelParticle(NewBaseEvent evt)
    {
        foreach (BaseParticleControl particle in listParticles)
        {
            if ((evt as SkillEvent).PCtrl == particle)
            {
                particle.RemoveEventListener(SkillEvent.OVER, DelParticle);
                listParticles.Remove(particle);
                // Returning right after Remove avoids continuing the foreach over a changed list,
                // which would throw.
                return;
            }
        }
    }

    protected int SkillLevel
    {
        get
        { 
            // Falls back to level 0 when the hero, its data or its equipment list is missing.
            if (mHero == null || mHero.heroData == null || mHero.heroData.equipment_list == null)
            {
                return 0;
            }
            else
            {
                return mHero.heroData.SkillLevel;
            }
        }
    }

    protected abstract void InitWithPredefinedData();
}
