// Stand-in for the 91 (ND) platform SDK: nobody signs in through it, and a payment answers unpaid.
using System;

namespace Sdk
{
    public static class Nd91Sdk
    {
        static Action<string> sOnLogin;
        static Action<string> sOnCancel;

        /// <summary>Keeps the game's sign-in callbacks.</summary>
        public static void Init(Action<string> onLogin, Action<string> onCancel)
        {
            sOnLogin = onLogin;
            sOnCancel = onCancel;
        }

        /// <summary>No account signs in: the sign-in is cancelled.</summary>
        public static void Login()
        {
            if (null != sOnCancel)
                sOnCancel("no account");
        }

        public static void Logout()
        {
        }

        /// <summary>The payment is not made.</summary>
        public static void Pay(string orderId, string goodsId, string goodsInfo, double amount, Action<bool> onResult)
        {
            if (null != onResult)
                onResult(false);
        }

        public static void Exit()
        {
        }
    }
}
