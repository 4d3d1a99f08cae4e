// Stand-in for the 360 platform SDK: nobody signs in through it, and a payment answers unpaid.
using System;

namespace Sdk
{
    public static class Qihoo360Sdk
    {
        /// <summary>No account signs in: the sign-in is cancelled.</summary>
        public static void Login(bool landscape, Action<string> onLogin, Action<string> onCancel)
        {
            if (null != onCancel)
                onCancel("no account");
        }

        /// <summary>No other account signs in either.</summary>
        public static void SwitchAccount(Action<string> onLogin, Action<string> onCancel)
        {
            if (null != onCancel)
                onCancel("no account");
        }

        /// <summary>The payment is not made.</summary>
        public static void Pay(string orderId, string goodsId, string goodsInfo, double amount, string appName, Action<bool> onResult)
        {
            if (null != onResult)
                onResult(false);
        }

        public static void Quit()
        {
        }
    }
}
