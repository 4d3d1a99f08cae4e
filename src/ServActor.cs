using UnityEngine;

/// <summary>
/// The object that carries messages from the client to the server; ExitGame creates one under
/// TopRoot to send the client-exit message when the application quits.
/// </summary>
public class ServActor : MonoBehaviour
{
    public static string Name = "ServActor";

    // The client's exit goes to the server as the game's offline message, as DalteRen sends it
    // before a reset.
    public void b2s_client_exit()
    {
        GameOfflineEvent goe = new GameOfflineEvent();
        NSSnsProxy.Instance.addToSendQueue(goe);
    }
}
