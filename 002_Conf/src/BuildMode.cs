using UnityEngine;
using ClientServerCommon;

public class BuildMode : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }  
}
