/*
 * Returns a pooled particle object to ObjectPoolManager once its particle system, children
 * included, has stopped. The check repeats every time seconds (1 by default), and the loop ends
 * after unspawning.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestruct : MonoBehaviour {
    public bool OnlyDeactivate;
    private float time = 1;

	public void SetDestructTime(float time){
		this.time =time;
	}

    void OnEnable()
    {
        // Started on every enable, so a respawned object is checked again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(time);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if (OnlyDeactivate)
                {
					ObjectPoolManager.Unspawn(gameObject);
                }
                else
                {
					ObjectPoolManager.Unspawn(gameObject);
                }
                break;
            }
        }
    }
}
