/*
 * Empty MonoBehaviour whose static instance field this class never assigns.
 */
using UnityEngine;

public class CheatUI : MonoBehaviour {
	public static CheatUI sInstance = null;
}
