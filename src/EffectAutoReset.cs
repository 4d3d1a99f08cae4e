/*
 * Clears and replays the particle system on enable and stops it on disable.
 */
using UnityEngine;

public class EffectAutoReset : MonoBehaviour
{
	void OnEnable()
    {
		GetComponent<ParticleSystem>().Clear();
		GetComponent<ParticleSystem>().Play();
    }
    void OnDisable()
    {
		GetComponent<ParticleSystem>().Stop();
    }
}
