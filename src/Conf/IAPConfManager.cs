/*
 * Maps treasure IDs to store purchase IDs from server config and lists the purchasable IDs.
 * ParseServerConf reflects a JSON array into StoreConf rows, and StoreIds joins them with
 * ShopItemConfManager's treasures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgJson;
namespace Conf
{
	public class IAPConfManager:BaseConf<IAPConfManager>
	{
		#region const
		static string CFG_KEY = "cnf_client_iaps";
		#endregion

		#region  define

		public class StoreConf
		{
			public WOEObjectID treasure_id = WOEObjectID.IID_DIAMOND_DAILY;
			public string iap_id = string.Empty;
			public string iap_type = string.Empty;
		}
		#endregion

		MonoBehaviour mRunner;
		List<StoreConf> mStoreCnfs;

		public override void LoadAssets(MonoBehaviour mono, Action dlg)
		{
			this.mRunner = mono;
			this.mDlg = dlg;
			
			this.LoadAssetsWithKey(mono,
				new BaseConf<ConfKeysManager>.DlgCheck(BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata),
				new BaseConf<ConfKeysManager>.DlgUrl(BaseConf<ConfKeysManager>.Instance.GetUrl),
				CFG_KEY);
		}



		/// <summary>
		/// 当战斗服配置下来的时候在跟据Id与数据建立映射
		/// </summary>
		protected override void ParseServerConf (byte[] bts)
		{
			string str = NSSnsProxy.Instance.DecompressBytes (bts);
			ArrayList  arrData = NSSnsProxy.Instance.jsonDecode (str) as ArrayList;
			this.mStoreCnfs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<StoreConf>> (arrData);
		}

		public StoreConf GetConf(WOEObjectID iid)
		{
			// Returns the first row with this treasure_id, or null.
			foreach (StoreConf sc in this.mStoreCnfs) {
				if (iid == sc.treasure_id)
					return sc;
			}
			return null;
		}

        public string[] StoreIds
        {
            // Builds a new array on each read. It walks cnf_treasures in order and keeps only
            // diamond treasures that have a real id and a StoreConf, adding their iap_id. Two
            // treasures with the same id both contribute.
            get 
            {

				List<string> ls = new List<string>();
				foreach (TreasureConf c in BaseConf<ShopItemConfManager>.Instance.cnf_treasures) {
					//只有宝石充值
					if(c.m_Resource == Resource.RESOURCE_Diamond)
					{
						if(c.m_Id == WOEObjectID.ID_None)
							continue;
						StoreConf sc = GetConf(c.m_Id);
						if(sc == null)
							continue;
						ls.Add(sc.iap_id);
					}
				}

				return ls.ToArray();
            }
        }
	}
}
