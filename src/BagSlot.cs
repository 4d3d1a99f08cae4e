/*
 * Unity component whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class BagSlot : MonoBehaviour {

    void Start () {
    }
	
	void Update () {
	
	}
}
