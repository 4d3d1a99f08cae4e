using UnityEngine;

/// <summary>
/// The channel's sign-in and payment, which are VkGameProxy's: the order goes to the order server
/// first, and then to the channel's payment. The channel's SDK is not part of the game, so nobody
/// signs in here and no payment is taken.
/// </summary>
public class OkGameProxy : VkGameProxy {

    private static OkGameProxy mInstance = null;

    public static new OkGameProxy instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject apiGameObj = new GameObject("OKAPI");

                mInstance = apiGameObj.AddComponent<OkGameProxy>();
            }

            return mInstance;
        }
    }
}
