/*
 * A generic channel proxy tagged with site SITE_ID_FENNETIX_31.
 */
using static PlatformConfig;

namespace NordaNor
{
    public class IosFennetix01Proxy : AUnknowPlatform<IosFennetix01Proxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_FENNETIX_31;

    }
}
