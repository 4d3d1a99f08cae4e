/*
 * Initialises an equipment slot. isUnlock picks whether the unlocked or locked background shows,
 * and the slot starts empty and unequipped at index i.
 */
using UnityEngine;
using Conf;

public class HoroscopeSpace : BlessEquipmentSpace {

	public Transform UnlockBG;
	public Transform LockBG;

	public void init(int i, bool isUnlock = false) {
		if(isUnlock) {
			UnlockBG.gameObject.SetActive(true);
			LockBG.gameObject.SetActive(false);
		}
		else {
			UnlockBG.gameObject.SetActive(false);
			LockBG.gameObject.SetActive(true);
		}
		this.hasItem = false;
		this.isEquipment = false;
		this.index = i;
	}
	
}
