/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class BuildMode : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }  
}
