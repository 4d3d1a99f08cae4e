/*
 * Platform adapter for a native Bamen SDK object that is looked up by the app's bundle identifier.
 * The SDK answers with JSON strings through OnNativeMessageReceived on this GameObject, which is
 * renamed to _BamenProxy. Paying takes two steps: CocStartSdkPay stores the order details and
 * opens a pay-mode chooser, and the chosen mode resumes the base flow that ends in CocPay. CocPay
 * checks the order reply code, then passes product, price, order and role details to the SDK's
 * Pay. Pay modes come from the IAP config, filtered to enabled entries for the current site.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace NordaNor
{
	/// <summary>
	/// bamen
	/// </summary>
	public class BamenProxy : SGPlatform<BamenProxy> {
		public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.IOS_BAMEN;

		const string api_login = "Api_Login";
		const string api_pay = "Api_Pay";

		#region nativeinterface

		const string cObjName = "_BamenProxy";
		const string cObjFunc = "OnNativeMessageReceived";

		const string cFuncInstance = "Instance";
		const string cFuncInit = "Init";
        const string cFuncLogin = "Login";
        const string cFuncLogout = "Logout";
        const string cFuncPay = "Pay";


		[Serializable]
		public class OrderRspData {
			public int code = 0;
		}
		[Serializable]
		public class NativeData {
			public string api_name = string.Empty;
			public int code = 0;
		}
		[Serializable]
		public class LoginData : NativeData {
			public string uid = string.Empty;
			public string token = string.Empty;
		}
		public class SdkPayData : NativeData {
			public string message = string.Empty;
			public string orderNo = string.Empty;
		}

        AndroidJavaObject mSdk;
		/// <summary>
		/// Created on first use from the static Instance method of the bundle-named class and
		/// reused afterwards.
		/// </summary>
		AndroidJavaObject Sdk {
			get {
				if (mSdk == null) {
                    string sdkName = Application.bundleIdentifier + ".BamenSdk";
                    AndroidJavaClass jcls = new AndroidJavaClass (sdkName);
                    mSdk = jcls.CallStatic<AndroidJavaObject>(cFuncInstance);
				}

				return mSdk;
			}
		}

		#endregion

        #region platform interface

        PayDescInfo mPayInfo;
		public override void CocInit(Action dlg) {
			// The GameObject name must equal cObjName, because Init tells the native side which
			// object and method receive its messages.
			name = cObjName;
			Sdk.Call(cFuncInit, cObjName, cObjFunc);

			base.CocInit (dlg);
		}
        
        public override void CocStartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice, string uid) {
			mPayInfo = new PayDescInfo();
			mPayInfo.package_id = package_id;
			mPayInfo.productId = productId;
			mPayInfo.productName = productName;
			mPayInfo.productOrignalPrice = productOrignalPrice;
			mPayInfo.productPrice = productPrice;
			mPayInfo.uid = uid;
			ChoosePayUI.Open (OnPayModeClick, PaySolutions);
		}

		void OnPayModeClick(PayData data) {
			PayMode = data;
			// PayMode is set even when no details are stored; the details are cleared after one
			// use, so a repeated click starts nothing.
			if (mPayInfo == null) {
				return;
			}
			base.CocStartSdkPay(mPayInfo.package_id, mPayInfo.productId, mPayInfo.productName, mPayInfo.productOrignalPrice, mPayInfo.productPrice, mPayInfo.uid);
			mPayInfo = null;
		}

		protected override int CocPay(string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
        {            
			// desc is the order reply JSON. A nonzero code shows the purchase-failed text with the
			// product name, plus the code in braces (code 3 appends "{3}"), and sends no payment.
			OrderRspData data =  JsonUtility.FromJson<OrderRspData> (desc);
			if (data != null && data.code != 0) {
                string format = Conf.LangMappingKeys.MSG_PURCHASEFAILD;
                format = string.Format(format, productName);
                format += "{" + data.code + "}";
				DalteRen.instance.popupTips.PushTip (format);
				return 0;
			}
            string roleName = PlayerManager.instance.Player.GetNickName();
            string serverId = PlayerManager.instance.Player.SERVER_ID.ToString();
            string serverName = PlayerManager.instance.Player.SERVER_NAME;
			Sdk.Call(cFuncPay, productName, productPrice, orderId, uid, roleName, serverId, serverName);
			// mOrderDlg runs after the SDK call here and also in OnCreateOrderFailed, so it fires
			// whether or not the order was created.
			if (mOrderDlg != null)
				mOrderDlg();
			return 0;
		}

		public override void CocLogin()
        {
			Sdk.Call(cFuncLogin);
		}

        public void CocLogout()
        {
            Sdk.Call(cFuncLogout);
        }

		public void OnNativeMessageReceived(string msg) {
			// Parsed first only to read api_name, then parsed again as the subtype that carries
			// that API's fields.
			NativeData native = JsonUtility.FromJson<NativeData> (msg);
			if (api_login.Equals (native.api_name)) {
				Debug.LogError ("login " + native.api_name);
				LoginData data = JsonUtility.FromJson<LoginData> (msg);
				// Code 0 means success, and the SDK uid becomes the passport id; any other code is
				// shown as a red tip.
				if (data.code == 0) {
					DalteRen.instance.Get91PassPort(data.uid);
				} else {
					DalteRen.instance.popupTips.PushTip(data.code.ToString(), Color.red);
				}
			} else if (api_pay.Equals (native.api_name)) {
				SdkPayData data = JsonUtility.FromJson<SdkPayData> (msg);
				// A failed payment shows the SDK's message in red; a successful one needs no
				// action here.
				if (data.code != 0) {
					DalteRen.instance.popupTips.PushTip(data.message, Color.red);
				}
			}
		}

		public override List<PayData> PaySolutions {
			get {
				if (mSolutions == null) {
					mSolutions = new List<PayData> ();
					List<Conf.CustomIAPData> cnf_iap = Conf.BaseConf<Conf.CnfIAPManager>.Instance.Config.cnf_iap;
					
					int curSite = ServerConfig.IntSiteID;
					foreach (var item in cnf_iap) {
						// Keeps entries whose enable is above zero and whose site_id equals the
						// current site; the result is cached, so later config changes aren't seen.
						if (item.enable > 0 && curSite == item.site_id) {
							mSolutions.Add (item);
                        }
					}
				}

				return mSolutions;
			}
		}

        protected override void OnCreateOrderFailed()
        {
            base.OnCreateOrderFailed();
            if (mOrderDlg != null)
                mOrderDlg();
        }
		#endregion
	}
}
