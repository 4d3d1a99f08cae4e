/*
 * Empty MonoBehaviour with no fields or methods to attach.
 */
using UnityEngine;

public class CheatPrefs : MonoBehaviour {
}
