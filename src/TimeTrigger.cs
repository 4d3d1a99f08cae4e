/*
 * Timer that fires the skill trigger once the accumulated fixed time exceeds the interval. It then
 * stays silent until Reset clears the wait flag, and counting restarts from zero.
 */
using UnityEngine;

public class TimeTrigger : TriggerBase
{
	[SerializeField]
	protected float mInterval;	//Seconds

	protected float mTimer;

	protected bool mWait;

	public float interval
	{
		get
		{
			return this.mInterval;
		}

		set
		{
			this.mInterval = value;
		}
	}

	public override void Reset()
	{
		this.mWait = false;
	}

	void FixedUpdate()
	{
		if (this.mWait)
		{
			return;
		}

		this.mTimer += Time.deltaTime;
		if (this.mTimer > this.mInterval)
		{
			Trigger();
			this.mWait = true;
			this.mTimer = 0f;
		}
	}
}
