/*
 * On Start, destroys every active root object that has no Camera on its root, then loads the scene
 * named Start.
 */
using UnityEngine;

public class DestroyObjectsInScene : MonoBehaviour
{
    public DestroyObjectsInScene()
    {
    }

    // Use this for initialization
    void Start()
    {
        Transform[] allObjects = FindObjectsOfType(typeof(Transform)) as Transform[];

        foreach (Transform t in allObjects)
        {
            if (t.parent == null)
            {
                if (t.GetComponent<Camera>() == null)
                    Destroy(t.gameObject);
            }

        }

        Application.LoadLevel("Start");
    }
}
