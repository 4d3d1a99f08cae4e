/*
 * Loads the blessing price table. ParseServerConf decompresses the downloaded bytes, decodes a
 * JSON array and maps each element to a GodData, and GetConfig hands the wrapper to callers, who
 * search it themselves. LoadAssets takes the freshness check and URL from ConfKeysManager, so that
 * index has to be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    //迷雾神瞳价格配置
	public class CnfBlessingPriceManager : BaseConf<CnfBlessingPriceManager>
	{
        private const string CFG_KEY = "cnf_blessing_price";
        /// <summary>
        /// Null before the first parse and after Clear, so GetConfig can return null.
        /// </summary>
        private CnfBlessingPrice cnf;
        
		#region for client
        public CnfBlessingPrice GetConfig()
		{
			return cnf;
		}

		public void Clear()
		{
			cnf = null;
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
			// The as-cast yields null unless the decoded top level is an array.
			ArrayList lst = NSSnsProxy.Instance.jsonDecode(plainString) as ArrayList;
			// Each parse replaces the whole wrapper, so references taken from GetConfig earlier
			// still point at the old rows.
			cnf = new CnfBlessingPrice();
			cnf.cnf_blessing_price = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<GodData>>(lst);
        }
	}

	#region class data 迷雾神瞳价格
	/// <summary>
	///  迷雾神瞳类型等级的价格属性
	/// </summary>
    public class GodData
    {
        /// <summary>
        ///  品阶 【 sk:eq,sort::[1]comparator:{k=rank,sort=basic_sort,order=asc}】
        /// </summary>
        public CryptoIntVar rank = (CryptoIntVar)0;

        /// <summary>
        ///  名称 【 sk:default】
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        ///  图标 【 sk:default】
        /// </summary>
        public string icon = string.Empty;

        /// <summary>
        ///  数据不全的话就是使用得到的值 【 sk:eq】
        /// </summary>
        public int sale = -1;

        /// <summary>
        ///  数据不全的话就是使用得到的值 【 sk:eq】
        /// </summary>
        public int sale2 = -1;

        /// <summary>
        ///  数据不全的话就是使用得到的值 【 sk:eq】
        /// </summary>
        public int sale_type1 = -1;

        /// <summary>
        ///  数据不全的话就是使用得到的值 【 sk:eq】
        /// </summary>
        public int sale_type2 = -1;

    }

	/// <summary>
	/// Wrapper around the price list, with one GodData per JSON element.
	/// </summary>
	public class CnfBlessingPrice
	{
        /// <summary>
        /// 迷雾神瞳价格配置
        /// </summary>
		public List<GodData> cnf_blessing_price;  
	}

    #endregion //end of class data
}
