/*
 * Base for inbox cards: holds the mail and a layout height.
 */
using UnityEngine;

public abstract class InboxCardUI : MonoBehaviour {
    [System.NonSerialized]
    public WOEMailData mMailData;
    public float height;
    public float Height {
        get {
            return height;
        }
    }
}
