/*
 * Switches the weapon and cfxArtifact objects on or off and plays the charge particle effect,
 * skipping any reference left unassigned; ShowWeapon is the public route to Show.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour 
{
	public GameObject weapon;
	public GameObject cfxArtifact;
	public ParticleSystem chargeEffect;
	
	void Hide()
	{
		if (null != weapon)
		{
			weapon.SetActive(false);
		}
		if (null != cfxArtifact)
		{
			cfxArtifact.SetActive(false);
		}
	}
	
	void Show()
	{
		if (null != weapon)
		{
			weapon.SetActive(true);
		}
		if (null != cfxArtifact)
		{
			cfxArtifact.SetActive(true);
		}
	}
	
	void Charge()
	{
		if (null == chargeEffect)
			return;
		chargeEffect.Play();
	}

	public void ShowWeapon()
	{
		Show();
	}
}
