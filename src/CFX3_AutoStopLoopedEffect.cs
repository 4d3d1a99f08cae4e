/*
 * Counts effectDuration down from each enable and, when it first reaches zero, stops the particle
 * system with its children and disables any CFX3_Demo_Translate on the object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour {
	public float effectDuration = 2.5f;
	
	float d;
	void OnEnable () {
		d = effectDuration;
	}

	void Update () {
		if (d>0)
		{
			d-=Time.deltaTime;
            if (d <= 0)
            {
                this.GetComponent<ParticleSystem>().Stop(true);
                CFX3_Demo_Translate translate = this.gameObject.GetComponent<CFX3_Demo_Translate>();
                if (translate != null)
                {
                    translate.enabled = false;
                }
            }
		}
	}
}
