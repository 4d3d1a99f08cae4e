/*
 * An iOS channel proxy on the AIosChannelProxy flow, tagged with site SITE_ID_COC_26.
 */
using UnityEngine;
using IxleRia;
using static PlatformConfig;

namespace NordaNor
{
    /// <summary>
    /// 部落SDK
    /// </summary>
    public class IOSChannelCocProxy : AIosChannelProxy<IOSChannelCocProxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_COC_26;
    }

}
