/*
 * Gives one shared helper, created on first use, whose SvConfig loads the "ServerConfig" asset
 * from Resources on first read and caches it for later reads.
 */
using UnityEngine;

//资源加载
public class AssetsHelper
{
    /// <summary>
    /// The private constructor means only Instance can create the object.
    /// </summary>
    AssetsHelper() { }
    private static AssetsHelper _instance = null;

    public static AssetsHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AssetsHelper();
            }

            return _instance;
        }
    }



    ServerConfig mServerConfig;
    public ServerConfig SvConfig
    {
        get {
            // If the asset is missing or is not a ServerConfig, the as cast gives null, so nothing
            // is cached and the next read tries the load again.
            if (null == mServerConfig)
            {
                mServerConfig = Resources.Load("ServerConfig") as ServerConfig;
            }
            return mServerConfig; } 
    }
}
