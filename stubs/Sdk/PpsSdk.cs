// Stand-in for the PPS platform SDK: nobody signs in through it, a payment answers unpaid, its analytics keep nothing.
using System;

namespace Sdk
{
    public static class PpsSdk
    {
        /// <summary>No account signs in: the sign-in is cancelled.</summary>
        public static void Init(int serverId, Action<string> onLogin, Action<string> onCancel)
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
        public static void Pay(string orderId, string goodsId, string goodsInfo, int amount, Action<bool> onResult)
        {
            if (null != onResult)
                onResult(false);
        }

        public static void EnterGame(string uid)
        {
        }

        public static void CreateRole(string uid, string name)
        {
        }
    }
}
