/*
 * An iOS channel proxy on the AIosChannelProxy flow, tagged with site SITE_ID_WOE_25.
 */
using UnityEngine;
using IxleRia;
using static PlatformConfig;

namespace NordaNor
{
    /// <summary>
    /// 帝国SDK
    /// </summary>
    public class IOSChannelWoeProxy : AIosChannelProxy<IOSChannelWoeProxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_WOE_25;
    }

}
