/*
 * Gateway data holder with an integer code and a languages string.
 */
namespace Conf
{
    ///<summary>
    /// 网关配置
    ///<summary>
    public class GatewayConfig
    {
        public int code;
        public string languages = string.Empty;
    }
}
