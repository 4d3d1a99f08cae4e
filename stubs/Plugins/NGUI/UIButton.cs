// Stand-in for NGUI (2.x): UIButton, a clickable object whose collider decides whether it takes clicks; it keeps the object its colour tweens act on.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>The object whose widget shows the button's state; the button's own object when none is set.</summary>
    public GameObject tweenTarget;

    bool mEnabled = true;

    void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    /// <summary>Whether the button takes clicks: its collider is on.</summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled : mEnabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            mEnabled = value;
        }
    }
}
