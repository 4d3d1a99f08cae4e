// Stand-in for the MM billing SDK and its Alipay channel: a payment answers unpaid.
using System;

namespace Sdk
{
    public static class MmSdk
    {
        /// <summary>The payment is not made.</summary>
        public static void PayByMm(string payCode, string orderId, Action<bool> onResult)
        {
            if (null != onResult)
                onResult(false);
        }

        /// <summary>The payment is not made.</summary>
        public static void PayByAli(string orderId, string goodsInfo, double amount, Action<bool> onResult)
        {
            if (null != onResult)
                onResult(false);
        }
    }
}
