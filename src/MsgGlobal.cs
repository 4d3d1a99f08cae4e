using UnityEngine;

/// <summary>
/// One message of a global message grid: when it came, and how tall its text makes it.
/// </summary>
public class MsgGlobal : MonoBehaviour
{
    public UILabel txtMessage;

    /// <summary>Room kept below the text.</summary>
    public float padding = 10f;

    /// <summary>When the message came; newer ones go on top.</summary>
    public float initTime;

    public float msgHeight;

    void Awake()
    {
        initTime = Time.realtimeSinceStartup;
    }

    public void calculateHeight()
    {
        msgHeight = padding;
        if (null != txtMessage)
        {
            msgHeight += Mathf.Abs(txtMessage.transform.localScale.y) * txtMessage.relativeSize.y;
        }
    }
}
