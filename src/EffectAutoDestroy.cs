/*
 * Stops all child legacy particle emitters after stopTime seconds, then destroys the object
 * destoryAddTime seconds later; with the defaults, emission ends at 5 s and the object goes at 15
 * s.
 */
using UnityEngine;

public class EffectAutoDestroy : MonoBehaviour
{
	public float stopTime = 5.0f;
	public float destoryAddTime = 10.0f;
	float time;
	private bool isStopEmit = false;

	void Start()
	{
		time = 0;
		isStopEmit = false;
	}

	void Update()
	{
		time += Time.deltaTime;

		if (!isStopEmit)
		{
			if (time > stopTime)
			{
				ParticleEmitter[] emits = gameObject.GetComponentsInChildren<ParticleEmitter>();
				foreach (ParticleEmitter pe in emits)
				{
					pe.emit = false;
				}
				isStopEmit = true;
			}
		}
		else if (time > (destoryAddTime + stopTime))
		{
			Destroy(gameObject);
		}
	}
}
