/*
 * A generic channel proxy tagged with site SITE_ID_QIYOU_55.
 */
using static PlatformConfig;

namespace NordaNor
{
    public class IosQiyou05Proxy : AUnknowPlatform<IosQiyou05Proxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_QIYOU_55;

    }

}
