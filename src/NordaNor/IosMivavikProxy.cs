/*
 * A generic channel proxy tagged with site SITE_ID_MIVAVIK_22.
 */
using static PlatformConfig;

namespace NordaNor
{
    public class IosMivavikProxy : AUnknowPlatform<IosMivavikProxy>
    {
        public const SITE_ID SiteId = SITE_ID.SITE_ID_MIVAVIK_22;

    }
}
