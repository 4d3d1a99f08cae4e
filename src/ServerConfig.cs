/*
 * A ScriptableObject asset that groups server settings: network library, socket, platform and
 * other sections, plus URL strings. NSSnsProxy reads snsCf from the instance held by AssetsHelper.
 */
using UnityEngine;

/// <summary>
/// 服务端配置文件
/// </summary>
public class ServerConfig : ScriptableObject
{
    public const string RES_NAME = "ServerConfig";
    public bool useAgentAccount;
    public int autoUpdate;
    public SnsConfig snsCf;
    public SocketConfig socketCf;
    public PlatformConfig platformCf;
    public UmengConfig umengCf;
    // 更新地址
    public string announceUrl = string.Empty;
    // 服务条款地址
    public string agreementUrl = string.Empty;
	// 获取绝对地址URL
	public string absoluteUrl = string.Empty;
    // 获取游戏配置文件的URL
    public string gameConfigUrl = string.Empty;
    // 网关
    public string gateway = string.Empty;
    public string BG_Current = string.Empty;
    /// <summary>
    /// Both static properties read that same instance; IntSiteID gives the numeric value, such as
    /// 501 for YI_JIE.
    /// </summary>
    public static int IntSiteID
    {
        get
        {
            return (int)AssetsHelper.Instance.SvConfig.platformCf.site_id;
        }
    }

    public static PlatformConfig.SITE_ID SiteID
    {
        get
        {
            return AssetsHelper.Instance.SvConfig.platformCf.site_id;
        }
    }
}
