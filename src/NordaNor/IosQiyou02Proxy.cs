/*
 * A generic channel proxy tagged with site SITE_ID_QIYOU_52.
 */
using static PlatformConfig;

namespace NordaNor
{
    public class IosQiyou02Proxy : AUnknowPlatform<IosQiyou02Proxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_QIYOU_52;

    }
}
