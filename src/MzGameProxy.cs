using UnityEngine;

/// <summary>
/// The channel's sign-in and payment, which are VkGameProxy's: the order goes to the order server
/// first, and then to the channel's payment. The channel's SDK is not part of the game, so nobody
/// signs in here and no payment is taken.
/// </summary>
public class MzGameProxy : VkGameProxy {

    private static MzGameProxy mInstance = null;

    public static new MzGameProxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject apiGameObj = new GameObject("MZAPI");

                mInstance = apiGameObj.AddComponent<MzGameProxy>();
            }

            return mInstance;
        }
    }
}
