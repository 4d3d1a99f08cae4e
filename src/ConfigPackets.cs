/*
 * Two serializable settings holders that Unity can save and show in the inspector: a socket
 * endpoint with a packet-size switch, and an analytics key with a channel id.
 */
using UnityEngine;

[System.Serializable]
public class SocketConfig
{
    public string socketIp = "203.0.113.10";
    public int socketPort = 8888;
    public bool usedPackSize = false;
    public TextAsset dynamicAssert;
}


[System.Serializable]
public class UmengConfig
{
    public string AppKey = string.Empty;

    public string ChannelId = string.Empty;
}
