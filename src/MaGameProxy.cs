using UnityEngine;

/// <summary>
/// The channel's sign-in and payment, which are VkGameProxy's: the order goes to the order server
/// first, and then to the channel's payment. The channel's SDK is not part of the game, so nobody
/// signs in here and no payment is taken.
/// </summary>
public class MaGameProxy : VkGameProxy {

    private static MaGameProxy mInstance = null;

    public static new MaGameProxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject apiGameObj = new GameObject("MAAPI");

                mInstance = apiGameObj.AddComponent<MaGameProxy>();
            }

            return mInstance;
        }
    }
}
