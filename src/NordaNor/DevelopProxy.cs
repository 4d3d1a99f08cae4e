/*
 * Development-build platform that keeps the base initialisation, then raises the retry count to 5,
 * and whose login does nothing.
 */
using System;

namespace NordaNor
{
	/// <summary>
	/// 开发环境
	/// </summary>
	public class DevelopProxy : AUnknowPlatform<DevelopProxy> {
		public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.DEV_BUILD;

		public override void CocInit(Action dlg) {
			base.CocInit (dlg);
			mRetryTimes = 5;
		}

		public override void CocLogin ()
        {
		}
	}
}
