/*
 * Platform for the iOS WX site that offers pay modes 5 and 10 from a cached list and keeps the
 * base login. Its CocPay only logs the product id, name, price and site id and returns 0 without
 * contacting any payment service.
 */
using System.Collections.Generic;

using UnityEngine;

namespace NordaNor
{
	/// <summary>
	/// AppStore 支付(企业签名 E333),越狱苹果包客户端登陆验证调用此平台
	/// </summary>
	public class IOSE333JailbreakProxy : SGPlatform<IOSE333JailbreakProxy> {
		public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.IOS_WX;

		#region nativeinterface

		const string RSAKeyName = "rsa_private_key";

		class WxPayReq {
			public string appid = string.Empty;
			public string noncestr = string.Empty;
			public string package = string.Empty;
			public string partnerid = string.Empty;
			public string prepayid = string.Empty;
			public string sign = string.Empty;
			public int timestamp = 0;
		}
        #endregion

		#region Public Interface

        public override void CocLogin()
        {
            base.CocLogin();
        }
        
		protected override int CocPay (string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
		{
			string SiteId = ((int)ServerConfig.IntSiteID).ToString();
			Debug.Log ("pay=>" + productId + ",name=>" + productName + ",price=>" + productPrice + ",site_id=>" + SiteId);
			
			return 0;
		}

		public override List<PayData> PaySolutions {
			get {
				// Built on first access and reused by every later call.
				if (mSolutions == null) {
					mSolutions = new List<PayData> (){
						new PayData(){mode = 5, alias = "支付宝支付"},
						new PayData(){mode = 10, alias = "微信支付"}
					};
				}
				
				return mSolutions;
			}
		}

		#endregion

	}
}
