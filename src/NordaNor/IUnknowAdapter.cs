/*
 * The layer between IPlatform and the generic channel proxies. mLastInfo holds the pending
 * purchase while the player picks a pay method, and WxPayReq is a plain holder for pay request
 * fields.
 */
using UnityEngine;


namespace NordaNor
{

    /// <summary>
    /// 多个渠道功能一样，但客户端的实现不一样，在这里作中间一层
    /// </summary>
    public abstract class IUnknowAdapter : IPlatform
    {
        protected class WxPayReq
        {
            public string appid = string.Empty;
            public string noncestr = string.Empty;
            public string package = string.Empty;
            public string partnerid = string.Empty;
            public string prepayid = string.Empty;
            public int timestamp;
            public string sign = string.Empty;

        }

        //购买后，选择支付方式的时候
        protected class IUnknowInfo
        {
            public string package_id = string.Empty;
            public string productId = string.Empty;
            public string productName = string.Empty;
            public double productOrignalPrice;//原价
            public double productPrice;//售价
            public string uid = string.Empty;
        }
        /// <summary>
        /// AUnknowPlatform.CocStartSdkPay sets this, and it is cleared once the order starts.
        /// </summary>
        protected IUnknowInfo mLastInfo;

        protected IUnknowAdapter() { }
    }
}
