/*
 * Rolls the random stream keyed by uID and confirms the owning skill's trigger when the result is
 * at most the set probability.
 */
using UnityEngine;

public class ProbTrigger : TriggerBase
{
	[SerializeField]
	protected float mProbability;

	protected int mUID = 0;

	public int uID
	{
		get
		{
			return this.mUID;
		}
		set
		{
			this.mUID = value;
		}
	}

	public float probablility
	{
		get
		{
			return this.mProbability;
		}
		set
		{
			this.mProbability = value;
		}
	}

	public void TriggerCheck()
	{
		int rand = RandomManager.instance.Get(this.mUID).Rand();
		if (rand <= this.mProbability)
		{
			Trigger();
		}
	}
}
