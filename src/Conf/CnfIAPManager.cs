/*
 * Loads the in-app purchase item table from a downloaded JSON array into CustomIAPData rows and
 * finds rows by mode. As in the other managers, ConfKeysManager supplies the freshness check and
 * URL, so it has to be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    //IAP配置
	public class CnfIAPManager : BaseConf<CnfIAPManager>
	{
        private const string CFG_KEY = "cnf_iap";
        private CnfCustomIAP cnf;
        
		#region for client
		/// <summary>
		/// Null until ParseServerConf has run.
		/// </summary>
		public CnfCustomIAP Config
		{
			get
			{
				return this.cnf;
			}
		}

        /// <summary>
        /// Returns the first row whose mode, a field inherited from NordaNor.PayData, equals the
        /// argument. It returns null when the table is not loaded or no row matches.
        /// </summary>
        public CustomIAPData GetData(int mode)
        {
			if (cnf != null)
			{
				foreach (var data in cnf.cnf_iap)
				{
					if (data.mode == mode)
					{
						return data;
					}
				}
			}
			return null;
        }
		#endregion

		public override void LoadAssets(MonoBehaviour mono, Action dlg)
		{
			mDlg = dlg;
			
			LoadAssetsWithKey(mono, new AConf.DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata), 
			                  new AConf.DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }

        protected override void ParseServerConf(byte[] bts)
        {
			string plainString = NSSnsProxy.Instance.DecompressBytes(bts);
			ArrayList lst = NSSnsProxy.Instance.jsonDecode(plainString) as ArrayList;
			// Every parse replaces the whole table.
			cnf = new CnfCustomIAP();
			cnf.cnf_iap = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<CustomIAPData>>(lst);
        }
	}

	#region class data IAP
	/// <summary>
	/// 宝石商店物品
	/// </summary>
    public class CustomIAPData : NordaNor.PayData
    {
        /// <summary>
        ///  是否启用
        /// </summary>
        public int enable;

        /// <summary>
        ///  平台ID
        /// </summary>
        public int channel_id;

        /// <summary>
        ///  平台ID
        /// </summary>
        public int site_id;

        /// <summary>
        ///  android平台是否开通iap支付
        /// </summary>
        public int enable_android;

    }

	/// <summary>
	/// Wrapper around the IAP row list.
	/// </summary>
	public class CnfCustomIAP
	{
        /// <summary>
        /// IAP配置
        /// </summary>
		public List<CustomIAPData> cnf_iap;  
	}

    #endregion //end of class data
}
