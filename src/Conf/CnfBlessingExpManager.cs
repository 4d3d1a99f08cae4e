using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    //瞳分经验配置
	public class CnfBlessingExpManager : BaseConf<CnfBlessingExpManager>
	{
        private const string CFG_KEY = "cnf_blessing_exp";
        private CnfBlessingExp cnf;
        
		#region for client
        public CnfBlessingExp GetConfig()
		{
			return cnf;
		}

        public BlessingExpData GetData(int quality)
        {
            foreach (var data in cnf.cnf_blessing_exp)
            {
                if (data.quality == quality)
                {
                    return data;
                }
            }
            return null;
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
			ArrayList lst = NSSnsProxy.Instance.jsonDecode(plainString) as ArrayList;
			cnf = new CnfBlessingExp();
			cnf.cnf_blessing_exp = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<BlessingExpData>>(lst);
        }
	}

	#region class data 瞳分经验
	/// <summary>
	///  瞳分经验
	/// </summary>
    public class BlessingExpData
    {
        /// <summary>
        ///  祝福瞳等级品阶 【 sk:eq】
        /// </summary>
        public int quality;

        /// <summary>
        ///  1级升1级需要的瞳分经验
        /// </summary>
        public int LV_1;

        /// <summary>
        ///  1级一键升级到LV2需要吃掉1级祝福瞳的个数
        /// </summary>
        public int LV_EAT_1;

        /// <summary>
        ///  1级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_1;

        /// <summary>
        ///  2级升1级需要的瞳分经验
        /// </summary>
        public int LV_2;

        /// <summary>
        ///  2级一键升级到LV2需要吃掉2级祝福瞳的个数
        /// </summary>
        public int LV_EAT_2;

        /// <summary>
        ///  2级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_2;

        /// <summary>
        ///  3级升1级需要的瞳分经验
        /// </summary>
        public int LV_3;

        /// <summary>
        ///  3级一键升级到LV2需要吃掉3级祝福瞳的个数
        /// </summary>
        public int LV_EAT_3;

        /// <summary>
        ///  3级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_3;

        /// <summary>
        ///  4级升1级需要的瞳分经验
        /// </summary>
        public int LV_4;

        /// <summary>
        ///  4级一键升级到LV2需要吃掉4级祝福瞳的个数
        /// </summary>
        public int LV_EAT_4;

        /// <summary>
        ///  4级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_4;

        /// <summary>
        ///  5级升1级需要的瞳分经验
        /// </summary>
        public int LV_5;

        /// <summary>
        ///  5级一键升级到LV2需要吃掉5级祝福瞳的个数
        /// </summary>
        public int LV_EAT_5;

        /// <summary>
        ///  5级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_5;

        /// <summary>
        ///  6级升1级需要的瞳分经验
        /// </summary>
        public int LV_6;

        /// <summary>
        ///  6级一键升级到LV2需要吃掉6级祝福瞳的个数
        /// </summary>
        public int LV_EAT_6;

        /// <summary>
        ///  6级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_6;

        /// <summary>
        ///  7级升1级需要的瞳分经验
        /// </summary>
        public int LV_7;

        /// <summary>
        ///  7级一键升级到LV2需要吃掉7级祝福瞳的个数
        /// </summary>
        public int LV_EAT_7;

        /// <summary>
        ///  7级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_7;

        /// <summary>
        ///  8级升1级需要的瞳分经验
        /// </summary>
        public int LV_8;

        /// <summary>
        ///  8级一键升级到LV2需要吃掉8级祝福瞳的个数
        /// </summary>
        public int LV_EAT_8;

        /// <summary>
        ///  8级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_8;

        /// <summary>
        ///  9级升1级需要的瞳分经验
        /// </summary>
        public int LV_9;

        /// <summary>
        ///  9级一键升级到LV2需要吃掉9级祝福瞳的个数
        /// </summary>
        public int LV_EAT_9;

        /// <summary>
        ///  9级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_9;

        /// <summary>
        ///  10级升1级需要的瞳分经验
        /// </summary>
        public int LV_10;

        /// <summary>
        ///  10级一键升级到LV2需要吃掉10级祝福瞳的个数
        /// </summary>
        public int LV_EAT_10;

        /// <summary>
        ///  10级祝福瞳一键升级的最大个数
        /// </summary>
        public int LV_MAX_10;

    }

	public class CnfBlessingExp
	{
        /// <summary>
        /// 祝福神瞳配置
        /// </summary>
		public List<BlessingExpData> cnf_blessing_exp;  
	}

    #endregion //end of class data
}
