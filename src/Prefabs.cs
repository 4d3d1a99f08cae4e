/*
 * Component holding an inspector-filled array of WOEObject entries.
 */
using UnityEngine;

public class Prefabs : MonoBehaviour {
	public WOEObject[] prefabs; //物件资料
}
