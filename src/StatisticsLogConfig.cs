/*
 * Holds the analytics settings as a ScriptableObject asset: the server URL, the site, server and
 * platform lists that make StatisticsLog skip logging, and the per-key AllowMod rules. Instance
 * loads the asset by RES_NAME on first access and caches it. The field initializers act as
 * defaults for the asset, which skip the Windows editor and allow only payDiamond.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatisticsLogConfig : ScriptableObject
{
    public const string RES_NAME = "StatisticsLogConfig";
    /// <summary>
    /// Static and public, so it can be set directly, and it skips the load.
    /// </summary>
    public static StatisticsLogConfig _instance = null;

    //各个参数的设定值

    //数据统计的服务器URL
    public string ServerUrl = "http://stats.example/";



    //过滤掉不需要过滤的站点

    public int[] passSiteId = new int[0];
    //过滤掉不需要的服务器执行统计
    public int[] passServerId = new int[0];

    //需要过滤掉的启动平台
    public List<RuntimePlatform> passDeviceType = new List<RuntimePlatform>() { RuntimePlatform.WindowsEditor }; 
    

    //因为2个问题被修改
    //1、钻石不可查看处理
    //2、资源统计战斗会统计到同一个资源里面
    
    public List<AllowMod> allowMod = new List<AllowMod>(){
     new  AllowMod(StatisticsLog.S_L_KEY_LIST.payDiamond,new int[0],new int[0]),
     };

    public static StatisticsLogConfig Instance
    {
        get
        {
            if (null == _instance)
            {
                // If the load returns null, nothing is cached and the next access tries again.
                _instance = GameDataLoader.Load<StatisticsLogConfig>(RES_NAME);
            }
            return _instance;
        }
    }
}
