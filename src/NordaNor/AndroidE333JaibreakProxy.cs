/*
 * Platform adapter for the Android E333 site that offers pay modes 5 and 10 and hands each order
 * to the current Android activity. Before a mode-10 payment starts, the activity's checkInstalled
 * is asked, and a false answer shows a red tip and drops the payment. In CocPay, mode 5 passes the
 * server's desc string straight to "pay". Mode 10 decodes desc as JSON into a PayReq and passes
 * its seven fields to "wxPay".
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace NordaNor
{
	public class AndroidE333JaibreakProxy : SGPlatform<AndroidE333JaibreakProxy> {
		public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.ANDROID_E333;

		/// <summary>
		/// Fields are filled by name from the decoded desc JSON, so each field name must match a
		/// key there.
		/// </summary>
		public class PayReq {
			public string appid = string.Empty;
			public string partnerid = string.Empty;
			public string prepayid = string.Empty;
			public string package = string.Empty;
			public string noncestr = string.Empty;
			public string timestamp = string.Empty;
			public string sign = string.Empty;
		}

		bool IsInstalled() {
			bool installed = false;
			AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
			installed = jobj.Call<bool>("checkInstalled");
			if (!installed) {
				DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.WM_NoWeixinHint, Color.red, 2f);
			}
			return installed;
		}

		public override void CocStartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice, string uid) {
			// Only mode 10 is checked for the installed app; other modes go straight to the base
			// flow.
			if (PayMode.mode == 10 && !IsInstalled()) {
				return;
			}
			base.CocStartSdkPay(package_id, productId, productName, productOrignalPrice, productPrice, uid);
		}

		protected override int CocPay (string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
		{
			string siteId = ServerConfig.IntSiteID.ToString();
			if (PayMode.mode == 5) {
				string orderUrl = AssetsHelper.Instance.SvConfig.platformCf.order_url;
				AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
				jobj.Call("pay", desc);
			} else if (PayMode.mode == 10) {
				Hashtable table = NSSnsProxy.Instance.jsonDecode(desc) as Hashtable;
				PayReq req = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<PayReq>(table);
				AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
				jobj.Call("wxPay", req.appid, req.partnerid, req.prepayid, req.package, req.noncestr, req.timestamp, req.sign);
			}
			// Returns 0 for every mode, including modes other than 5 and 10, for which nothing is
			// sent.
			return 0;
		}

		public override List<PayData> PaySolutions {
			get {
				// Built on first access and cached in mSolutions for every later call.
				if (mSolutions == null) {
					mSolutions = new List<PayData> (){
						new PayData(){mode = 5, alias = "支付宝支付"},
						new PayData(){mode = 10, alias = "微信支付"}
					};
				}
				
				return mSolutions;
			}
		}
	}
}
