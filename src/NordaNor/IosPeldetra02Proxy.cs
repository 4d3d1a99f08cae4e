/*
 * Declares an iOS channel for site _3002 that adds no behaviour to its base.
 */
using UnityEngine;
using Conf;

namespace NordaNor {
    public class IosPeldetra02Proxy : AUnknowPlatform<IosPeldetra02Proxy> {
        public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID._3002;

        public IosPeldetra02Proxy() {

        }
    }
}
