/*
 * Component whose Start and Update callbacks are both empty.
 */
using UnityEngine;

public class AntiCheatTest : MonoBehaviour 
{
	void Start () 
	{
        
    }
	
	void Update () 
	{
        
	}
}
