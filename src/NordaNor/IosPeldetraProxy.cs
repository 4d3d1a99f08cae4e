/*
 * Declares an iOS channel for site _3001 that adds no behaviour to its base.
 */
using UnityEngine;
using Conf;

namespace NordaNor {
    public class IosPeldetraProxy : AUnknowPlatform<IosPeldetraProxy> {
        public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID._3001;

        public IosPeldetraProxy() {

        }
    }
}
