/*
 * Holds the blessing tables, decoded in one step from a combined config key into a CnfBlessing
 * object whose field names match the JSON sections. Lookups scan the lists and return the first
 * match or null. GetVipTimes caps the VIP level at maxVipTimes and marks a capped result with a
 * trailing plus sign.
 */
using SgJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DalsaVan;
using System;

namespace Conf
{
    /// <summary>
    /// Blessing conf manager.
    /// </summary>
    public class BleesingConfigManager : BaseConf<BleesingConfigManager>
    {
        /// <summary>
        /// Holds the same five names as the CnfBlessing fields.
        /// </summary>
        private const string CFG_KEY = "cnf_blessing-cnf_blessing_category-cnf_blessing_price-cnf_blessing_vip-cnf_blessing_exp";
        private CnfBlessing cnf;
        /// <summary>
        /// Highest VIP level that GetVipTimes reads directly; higher levels reuse this level's row.
        /// </summary>
        private int maxVipTimes = 13;

        public class CnfBlessing
        {
            public List<BlessingData> cnf_blessing;
            public List<BlessingCategoryData> cnf_blessing_category;
            public List<BlessingExpData> cnf_blessing_exp;
            public List<GodData> cnf_blessing_price;
            public List<BlessingVipData> cnf_blessing_vip;
        }

        public class BlessingVipData
        {
            public int VIP_LV;
            public int time;
            public int enable_vip_bless;
        }

        /// <summary>
        /// Returns null before a load or after Clear.
        /// </summary>
        public CnfBlessing GetConfig()
        {
            return cnf;
        }

        /// <summary>
        /// Ordinal string comparison of ID; the first match wins.
        /// </summary>
        public BlessingData GetHoroscopeData(string id)
        {
            foreach (BlessingData data in cnf.cnf_blessing)
            {
                if (string.Equals(data.ID, id))
                {
                    return data;
                }
            }
            return null;
        }

        public BlessingExpData GetExpData(int quality)
        {
            foreach (BlessingExpData data in cnf.cnf_blessing_exp)
            {
                if (data.quality == quality)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a new list, which is empty when nothing matches.
        /// </summary>
        public List<BlessingCategoryData> GetCategoryDatas(string category)
        {
            List<BlessingCategoryData> datas = new List<BlessingCategoryData>();
            foreach (BlessingCategoryData data in cnf.cnf_blessing_category)
            {
                if (string.Equals(data.Category, category))
                {
                    datas.Add(data);
                }
            }
            return datas;
        }

        public BlessingVipData GetVipData(int vip)
        {
            foreach (BlessingVipData data in cnf.cnf_blessing_vip)
            {
                if (data.VIP_LV == vip)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Vip 5 with a row time of 3 gives "3". Vip 20 reads the level 13 row and appends " +", so
        /// a time of 10 gives "10 +". A missing row gives "0".
        /// </summary>
        public string GetVipTimes(int vip)
        {
            BlessingVipData data = null;
            string times = "0";

            if (vip <= maxVipTimes)
            {
                data = GetVipData(vip);
                if (data != null)
                {
                    times = data.time.ToString();
                }
            }
            else
            {
                data = GetVipData(maxVipTimes);
                if (data != null)
                {
                    times = data.time + " +";
                }
            }
            return times;
        }



        #region Clear()
        /// <summary>
        /// Clear this instance.
        /// </summary>
        public void Clear()
        {
            // Lookups need a fresh load after this.
            cnf = null;
        }
        #endregion

        #region Load()
        /// <summary>
        /// Init the specified mono and dlg.
        /// </summary>
        /// <param name="mono">Mono.</param>
        /// <param name="dlg">Dlg.</param>
        public override void LoadAssets(MonoBehaviour mono, System.Action dlg)
        {
            // The callback is stored first, since the cached path completes within this call.
            mDlg = dlg;
            LoadAssetsWithKey(mono, ConfKeysManager.Instance.IsAssetNeedUpdata, ConfKeysManager.Instance.GetUrl, CFG_KEY);
        }
        #endregion

        #region ParseServerConf()
        /// <summary>
        /// Parses the server conf.
        /// </summary>
        /// <param name="bts">Bts.</param>
        protected override void ParseServerConf(byte[] bts)
        {
            // The whole object maps at once by field name, with no grouping of rows.
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hs = NSSnsProxy.Instance.jsonDecode(str) as Hashtable;
            cnf = JsonDataReflector.Instance.getCustomObjectFromJsonData<CnfBlessing>(hs);
        }
        #endregion
    }
}
