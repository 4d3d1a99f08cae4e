/*
 * A generic channel proxy tagged with site SITE_ID_QIYOU_51.
 */
using static PlatformConfig;

namespace NordaNor
{
    public class IosQiyouProxy : AUnknowPlatform<IosQiyouProxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_QIYOU_51;
    }
}
