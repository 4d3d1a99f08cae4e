/*
 * Loads world wonder configs, each with a per-level upgrade list, from the server and looks them
 * up by wonder_id. Rows are grouped by their wonder_id text, so several rows for one wonder feed a
 * single WonderConf through CopyCombatDataToObject, with WonderUpgradeConf as the element type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SgJson;

namespace Conf
{
    public class WonderUpgradeConf
    {
        public int level;
        public Resource upgrade_type = Resource.RESOURCE_Wonder_Silver;
        public int upgrade_cost;
        public string sprite = string.Empty;
    }

    /// <summary>
    /// 世界遗迹配置对象
    /// </summary>
    public class WonderConf
    {
        public string name = string.Empty;
        public string wonder_id = string.Empty;
        public int uiYOffset;
        public string icon = string.Empty;
        public List<WonderUpgradeConf> upgrade_cfgs;
        public string pfbName = string.Empty;
        public int buildingWidth;
        public int buildingHeight;
        public int colliderWidth;
        public int colliderHeight;
    }

    public class WonderConfManager : BaseConf<WonderConfManager>
    {
        private const string CFG_KEY = "cnf_client_wonders";

        private List<WonderConf> cnf_client_wonders;

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono,
                new DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata),
                new DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }
        protected override void ParseServerConf(byte[] bts)
        {
            string jsstr = NSSnsProxy.Instance
                .DecompressBytes(bts);
            cnf_client_wonders = new List<WonderConf>();
            object ele = NSSnsProxy.Instance.jsonDecode(jsstr);
            ArrayList arr = null;
            // If the decoded value is not an array, the list stays empty and every GetConf returns
            // null.
            if (ele is ArrayList)
            {
                arr = ele as ArrayList;
            }
            if (arr != null)
            {
                CopySrcDataToConfs(arr);
            }
        }

        private void CopySrcDataToConfs(ArrayList srcArr)
        {
            string conftype = "wonder_id";
            Type uType = typeof(WonderUpgradeConf);
            foreach (Hashtable hs in srcArr)
            {
                // Rows without a wonder_id are ignored.
                if (!hs.ContainsKey(conftype))
                {
                    continue;
                }
                string curType = hs[conftype].ToString();
                WonderConf conf = GetConf(curType);
                if (null == conf)
                {
                    conf = new WonderConf();
                    cnf_client_wonders.Add(conf);
                }
                CopyCombatDataToObject(hs, conf, uType);
            }
        }

        public WonderConf GetConf(int wId)
        {
            // The id is formatted as decimal text, so GetConf(7) matches a wonder_id of exactly
            // "7"; text such as "07" does not match.
            string wstr = wId.ToString();
            return GetConf(wstr);
        }

        public WonderConf GetConf(string wid)
        {
            // Ordinal string equality over a linear scan; null when no wonder matches.
            foreach (WonderConf conf in cnf_client_wonders)
            {
                if (wid == conf.wonder_id)
                {
                    return conf;
                }
            }
            return null;
        }
    }
}
