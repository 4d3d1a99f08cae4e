/*
 * Socket settings asset holding heartbeat interval, timeout and retry count. Instance loads it by
 * name through GameDataLoader on first use and caches it; a null load result is retried on the
 * next access.
 */
using UnityEngine;

/// <summary>
/// 网络连接配置资源
/// </summary>
public class NetErrAssets : ScriptableObject
{
    public const string RES_NAME = "NetErrAssets";

    public SocketConfig skCfg = null;

    [System.Serializable]
    public class SocketConfig
    {
        public float heartBeat;                 // 心跳包间隔
        public float timeOut;                   // 超时时间
        public int retryTimes;                  // 重试总次数
    }

    private static NetErrAssets _instance = null;
    public static NetErrAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = GameDataLoader.Load<NetErrAssets>(RES_NAME);
            }
            return _instance;
        }
    }
}
