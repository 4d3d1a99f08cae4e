using UnityEngine;

/// <summary>
/// 游戏中的资源类型
/// </summary>
public enum Resource
{
    /// <summary>
    /// 金币
    /// </summary>
    RESOURCE_Gold = 0,
    /// <summary>
    /// 圣水
    /// </summary>
    RESOURCE_Food = 1,
    /// <summary>
    /// 钻石
    /// </summary>
    RESOURCE_Diamond = 2,
    /// <summary>
    /// 战争积分
    /// </summary>
    RESOURCE_WarPoints = 3,
    /// <summary>
    /// 勋章
    /// </summary>
    RESOURCE_Honor = 4,
    /// <summary>
    /// 铁矿石
    /// </summary>
    RESOURCE_Iron = 5,
    /// <summary>
    /// 现金
    /// </summary>
    RESOURCE_Cash = 6,
    /// <summary>
    /// 古铜币
    /// </summary>
    RESOURCE_Wonder_Gold = 7,
    /// <summary>
    /// 银元
    /// </summary>
    RESOURCE_Wonder_Silver = 8,
    Gold = RESOURCE_Gold,
}
