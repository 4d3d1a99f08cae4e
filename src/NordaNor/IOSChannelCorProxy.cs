/*
 * An iOS channel proxy on the AIosChannelProxy flow, tagged with site SITE_ID_COR_27.
 */
using UnityEngine;
using IxleRia;
using static PlatformConfig;

namespace NordaNor
{
    /// <summary>
    /// 龙帝SDK
    /// </summary>
    public class IOSChannelCorProxy : AIosChannelProxy<IOSChannelCorProxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_COR_27;
    }

}
