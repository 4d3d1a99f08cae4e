/*
 * Component exposing two static test settings; its Start and Update are empty.
 */
using UnityEngine;

public class TestData : MonoBehaviour
{
    public static bool OPEN_TEST = true;
    public static int MAX_SEND = 2;

    void Start()
    {
    }


    void Update()
    {
    }
}
