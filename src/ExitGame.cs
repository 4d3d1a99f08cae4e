/*
 * On application quit, clears cached login data and, if a ServerClient singleton exists, creates a
 * ServActor object that sends the client-exit message and is then placed under TopRoot.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    private static bool isOpenExit;

    public static void SetExitEnable(bool value)
    {
        isOpenExit = value;
    }

    private void OnApplicationQuit()
    {
        LoginData.ClearInstance();
        if (SSSingleton<ServerClient>.GetInstance() != null)
        {
            GameObject go = new GameObject("ServActor");
            go.AddComponent<ServActor>();
            ServActor actor = go.GetComponent<ServActor>();
            // The exit message goes out before the object is parented, positioned and renamed.
            actor.b2s_client_exit();
            go.transform.parent = GameObject.Find("TopRoot").transform;
            go.transform.position = Vector3.zero;
            go.name = ServActor.Name;
            go.transform.localScale = Vector3.one;
        }
    }
}
