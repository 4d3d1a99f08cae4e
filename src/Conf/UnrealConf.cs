/*
 * Loads a table of hero stat bonuses keyed by town level from the server config and looks up the
 * row for a given level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SgJson;

namespace Conf
{
    /// <summary>
    /// 配置表示数据对象
    /// </summary>
    public class HeroPropPlusConf
    {
        public int townLevel;
        public int armorPlus;
        public int hpPlus;
        public int attackPlus;
        public float hpVar;
    }

    /// <summary>
    /// 数据配置管理器
    /// </summary>
    public class UnrealConfManager : BaseConf<UnrealConfManager>
    {
        private const string CFG_KEY = "cnf_client_unreals";

        List<HeroPropPlusConf> cnf_heroprops;

        public override void LoadAssets(MonoBehaviour launcher, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(launcher,
                new DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata),
                new DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string jsstr = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList srcArr = NSSnsProxy.Instance.jsonDecode(jsstr) as ArrayList;

            // Each parse replaces the whole list.
            cnf_heroprops = JsonDataReflector.Instance.
                getCustomGenericObjectFromArray<List<HeroPropPlusConf>>(srcArr);
        }

        public HeroPropPlusConf GetHeroPropPlus(int townLevel)
        {
            // Linear search for an exact townLevel match; any other level, such as one above the
            // table, falls back to the first row, and an empty list makes that fallback throw.
            foreach (HeroPropPlusConf conf in cnf_heroprops)
            {
                if (conf.townLevel == townLevel)
                {
                    return conf;
                }
            }
            return cnf_heroprops[0];
        }
    }
}
