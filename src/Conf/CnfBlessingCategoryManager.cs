/*
 * Loads the blessing category table, a JSON array of rows, and lets callers fetch the rows of one
 * category.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using SgJson;
using UnityEngine;

namespace Conf
{
    public class BlessingCategoryData
    {
        public int WOEObjectID;
        public string name = string.Empty;
        public string desc = string.Empty;
        public string Category = string.Empty;
    }

    public class CnfBlessingCategory
    {
        public List<BlessingCategoryData> cnf_blessing_category;
    }

    public class CnfBlessingCategoryManager : BaseConf<CnfBlessingCategoryManager>
    {
        const string CFG_KEY = "cnf_blessing_category";
        CnfBlessingCategory cnf;
        /// <summary>
        /// Returns the held object itself; it is null before loading or after Clear.
        /// </summary>
        public CnfBlessingCategory GetConfig()
        {
            return cnf;
        }

        /// <summary>
        /// Builds a new list on each call, keeping table order, with an exact case-sensitive match.
        /// Throws if nothing is loaded.
        /// </summary>
        public List<BlessingCategoryData> GetCategoryDatas(string category)
        {
            var tmpDatas = new List<BlessingCategoryData>();
            foreach (var item in cnf.cnf_blessing_category)
            {
                if (string.Equals(item.Category, category))
                {
                    tmpDatas.Add(item);
                }
            }
            return tmpDatas;
        }

        public void Clear()
        {
            cnf = null;
        }

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(
                mono,
                BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata,
                BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY
            );
        }
        /// <summary>
        /// Unlike the other managers here, the decoded top level is an array, not an object, so it
        /// is wrapped in a new CnfBlessingCategory.
        /// </summary>
        protected override void ParseServerConf(byte[] bts)
        {
            string strs = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList arrl = NSSnsProxy.Instance.jsonDecode(strs) as ArrayList;
            cnf = new CnfBlessingCategory();
            cnf.cnf_blessing_category = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<BlessingCategoryData>>(arrl);
        }
    }
}
