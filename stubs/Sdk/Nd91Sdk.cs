// Stand-in for the 91 (ND) platform SDK: nobody signs in through it, a payment answers unpaid; a sign-out or exit prints the call.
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

        /// <summary>The account signs out (the call is printed, as the SDK's sign-out would show).</summary>
        public static void Logout()
        {
            Console.WriteLine("Nd91 logout");
        }

        /// <summary>The payment is not made.</summary>
        public static void Pay(string orderId, string goodsId, string goodsInfo, double amount, Action<bool> onResult)
        {
            if (null != onResult)
                onResult(false);
        }

        public static void Exit()
        {
            Console.WriteLine("Nd91 exit");
        }
    }
}
