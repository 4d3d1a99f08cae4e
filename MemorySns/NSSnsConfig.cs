using System.Collections.Generic;

namespace Sns
{
    ///<summary>
    /// Settings of the library; NSSnsProxy reads and writes these static fields by name.
    ///<summary>
    public class NSSnsConfig
    {
        ///<summary>
        /// Where every request is posted.
        ///<summary>
        public static string serverUrl = string.Empty;

        ///<summary>
        /// Seconds without a request after which the heartbeat event is sent.
        ///<summary>
        public static float heartDelta = 300f;

        ///<summary>
        /// Request and answer bodies are zlib-compressed (Content-Encoding: deflate).
        ///<summary>
        public static bool useZlib = true;

        ///<summary>
        /// Request and answer bodies carry their MD5 (Content-MD5).
        ///<summary>
        public static bool useMD5 = true;

        ///<summary>
        /// Requests made after login carry the session signature (X-Sns-Hash).
        ///<summary>
        public static bool useHash = false;

        ///<summary>
        /// One request at a time, in the order the events were added.
        ///<summary>
        public static bool useQueue = true;

        ///<summary>
        /// How often a failed request is sent again before its event gets ERR_NETWORK.
        ///<summary>
        public static int retryTimes = 3;

        ///<summary>
        /// From which failure on the event is told through OnRetry.
        ///<summary>
        public static int errorTimes = 1;

        ///<summary>
        /// Timeout in seconds of the n-th try of a request; later tries use the last one.
        ///<summary>
        public static List<float> timeouts = new List<float> { 5f, 10f, 15f };

        ///<summary>
        /// While not 0, update sends nothing from the queue by itself.
        ///<summary>
        public static int mStopAutoUpdate = 0;

        ///<summary>
        /// Events waiting in the queue or on their way.
        ///<summary>
        public static int queueCount = 0;
    }
}
