/*
 * Loads the limited-item configuration table and, once loading is done, asks the player manager to
 * set up items. LoadAssets fetches the asset stored under CFG_KEY. ParseServerConf decompresses
 * and decodes it into WOEItemConf rows, and OnLoadAssetsComplete then triggers the player setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;
using UnityEngine;

namespace Conf
{
	public class WOEItemConf
	{
		public WOEObjectID objectID = WOEObjectID.IID_DIAMOND_DAILY;

		public int lastBuyTime = 0;

		public int coolDownTime = 0;

		public int isDirty = -1;
	}

	public class ItemLimitedConfManager : BaseConf<ItemLimitedConfManager>
	{
		private const string CFG_KEY = "cnf_client_itemlimiteds";

		private List<WOEItemConf> cnf_items;

		public override void LoadAssets(MonoBehaviour launcher, Action dlg)
		{
			mDlg = dlg;
			// The update check and download URL both come from the ConfKeysManager singleton.
			LoadAssetsWithKey(launcher, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
		}
		
		protected override void ParseServerConf(byte[] bts)
		{
			string jsonstr = NSSnsProxy.Instance.DecompressBytes(bts);
			ArrayList datalist = NSSnsProxy.Instance.jsonDecode(jsonstr) as ArrayList;
			
			cnf_items = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<WOEItemConf>>(datalist);
		}

		protected override void OnLoadAssetsComplete()
		{
			base.OnLoadAssetsComplete();
			InitPlayerData();
		}

		public void InitPlayerData()
		{
			PlayerManager.instance.InitItems();
		}
		
		/// <summary>
		/// Null until ParseServerConf has run.
		/// </summary>
		public List<WOEItemConf> Items
		{
			get
			{
				return cnf_items;
			}
		}
	}
}
