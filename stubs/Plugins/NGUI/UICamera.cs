// Stand-in for NGUI (the project's changed 2.x copy): UICamera, the camera that turns touches and clicks into messages (OnPress, OnClick, OnInput...) sent to the interface object under them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>The changed copy's flag: true while the interface takes the touch, so the world camera leaves it alone.</summary>
    public static bool castUI;

    /// <summary>Sends the event message to the object, as a touch on it does; an inactive object gets nothing.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
