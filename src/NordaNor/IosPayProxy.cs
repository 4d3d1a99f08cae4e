/*
 * A generic channel proxy tagged with site SITE_ID_IOSPAY_21.
 */
using static PlatformConfig;


namespace NordaNor
{
    public class IosPayProxy : AUnknowPlatform<IosPayProxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_IOSPAY_21;

    }
}
