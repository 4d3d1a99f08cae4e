/*
 * A generic channel proxy tagged with site SITE_ID_QIYOU_53.
 */
using static PlatformConfig;


namespace NordaNor
{
    public class IosQiyou03Proxy : AUnknowPlatform<IosQiyou03Proxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_QIYOU_53;

    }

}
