/*
 * Gives the object a random starting rotation, scaled per axis by rotation, then moves it each
 * frame along its local axis at speed units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour {
    public float speed = 30;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public bool gravity;
    Vector3 dir;
	void Start () {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        // With rotation (0,0,1), only the random z angle survives.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update () {
        transform.Translate(axis  * speed * Time.deltaTime, Space.Self);
    }
}
