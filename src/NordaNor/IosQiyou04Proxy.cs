/*
 * A generic channel proxy tagged with site SITE_ID_QIYOU_54.
 */
using static PlatformConfig;

namespace NordaNor
{
    public class IosQiyou04Proxy : AUnknowPlatform<IosQiyou04Proxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_QIYOU_54;

    }
}
