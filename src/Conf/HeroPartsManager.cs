/*
 * Requests the cnf_hero_compounds data, then decompresses it, JSON-decodes it as an array and
 * reflects each element into a HeroCompoundConf.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;
namespace Conf
{
	/// <summary>
	/// 碎片合成配置
	/// </summary>
	[Serializable]
	public class HeroCompoundConf
	{
		public int quality;
		public int decompose_soul;
		public int evolution_soul;
		public int star_coef;
		public int summon_soul;
		public int summon_price;
		public int evolution_price;
	}

	/// <summary>
	/// 零件合成数据管理
	/// </summary>
	public class HeroPartsManager:BaseConf<HeroPartsManager>
	{
		static string CFG_KEY = "cnf_hero_compounds";
		/// <summary>
		/// 英雄零件合成配置
		/// </summary>
		public List<HeroCompoundConf> cnf_hero_compounds;

		public override void LoadAssets (MonoBehaviour mono, Action dlg)
		{
			this.mDlg = dlg;
			this.LoadAssetsWithKey (mono,
				new BaseConf<ConfKeysManager>.DlgCheck (BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata),
				new BaseConf<ConfKeysManager>.DlgUrl (BaseConf<ConfKeysManager>.Instance.GetUrl),
				CFG_KEY);
		}


		protected override void ParseServerConf (byte[] bts)
		{
			string str = NSSnsProxy.Instance.DecompressBytes (bts);
			ArrayList arrData = NSSnsProxy.Instance.jsonDecode (str) as ArrayList;
			// The public list is replaced on every parse, so holders of the old list keep stale
			// rows.
			this.cnf_hero_compounds = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<HeroCompoundConf>> (arrData);
		}
	}
}
