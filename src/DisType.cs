/// <summary>
/// 代表提示断网信息的finally大括号里请求的错误类型
/// </summary>
public enum DisType
{
    /// <summary>
    /// 异常掉线
    /// </summary>
    Exception,
    /// <summary>
    /// 断线
    /// </summary>
    Disconnect
}
