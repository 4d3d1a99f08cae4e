/*
 * Declares ShareSDK callback signatures and their enums. Authorization, user-info and share
 * results each report a ResponseState, the platform and Hashtable payloads.
 */
using System.Collections;

namespace cn.sharesdk.unity3d
{
    public delegate void AuthResultEvent(ResponseState state, PlatformType type, Hashtable error);

    public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type, Hashtable userInfo, Hashtable error);

    /// <summary>
    /// The extra end flag tells the handler whether this share result is the final one.
    /// </summary>
    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public enum MenuArrowDirection
    {
        /// <summary>
        /// Each direction is its own bit, so Any (15) equals Up|Down|Left|Right (1|2|4|8); Unknown
        /// is int.MaxValue, which lies outside those bits.
        /// </summary>
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8,
        Any = 15,
        Unknown = 2147483647
    }

    public enum ResponseState
    {
        Begin,
        Success,
        Fail,
        Cancel
    }
}
