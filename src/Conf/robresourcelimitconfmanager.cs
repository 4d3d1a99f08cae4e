/*
 * Reads the limits on resource raids from the compressed JSON under cnf_client_robresourcelimit.
 * Each row carries a RobSk type that routes it into one of three lists: percent limits,
 * world-battle return rates by town level, and per-town-level raid counts. Getters index these
 * lists by level or count, using the last entry when the input is beyond the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;

namespace Conf
{
  
    public class RobBaseConf
    {
        public RobSk type;
    }

    public class PercentConf : RobBaseConf
    {
        public CryptoFloatVar limitPercent = 0f;
    }

    public class WorldBattleLimitConf : RobBaseConf
    {
        public CryptoIntVar townLevel = 0;
        public CryptoFloatVar returnPercent = 0f;
    }

    public class RobResourceConf : RobBaseConf
    {
        public CryptoIntVar garageRobMaxCount = 0;
        public CryptoIntVar collectorRobMaxCount = 0;
        public CryptoIntVar limitPercentsTownMap=0;
    }

        public class RobResourceLimitConfManager : BaseConf<RobResourceLimitConfManager>
        {
            static string CFG_KEY = "cnf_client_robresourcelimit";

            List<PercentConf> cnf_percent_cnfs;
            List<WorldBattleLimitConf> cnf_world_cnfs;
            List<RobResourceConf> cnf_rob_cnfs;

            /// <summary>
            /// Returns the limit percent at the given index, clamped to the list range. With 4
            /// entries, 7 reads index 3 and -2 reads index 0.
            /// </summary>
            public float GetLimitPercent(int minus)
        {
            minus = Mathf.Clamp(minus, 0, cnf_percent_cnfs.Count - 1);
            return cnf_percent_cnfs[minus].limitPercent;
        }

            /// <summary>
            /// Returns the return percent of the first entry whose townLevel matches. Without a
            /// match it returns the last entry's value, and 0 for an empty list.
            /// </summary>
            public float GetReturnPercentByTLevel(int townLevel)
            {
                float result = 0f;
                foreach (WorldBattleLimitConf cnf in cnf_world_cnfs)
                {
                    result = cnf.returnPercent;
                    if (cnf.townLevel == townLevel)
                        break;
                }
                return result;
            }

            /// <summary>
            /// Town levels above the row count use the last row. With 10 rows, level 12 reads row
            /// index 9 and level 3 reads index 2.
            /// </summary>
            public int GetGarageMaxCount(int townLevel)
            {
                int max = townLevel > cnf_rob_cnfs.Count ? cnf_rob_cnfs.Count : townLevel;
                return cnf_rob_cnfs[max-1].garageRobMaxCount;
            }
            public int GetCollectorMaxCount(int townLevel)
            {
                int max = townLevel > cnf_rob_cnfs.Count ? cnf_rob_cnfs.Count : townLevel;
                return cnf_rob_cnfs[max - 1].collectorRobMaxCount;
            }
            public int GetLimitPercentsTownMap(int townLevel)
            {
                int max = townLevel > cnf_rob_cnfs.Count ? cnf_rob_cnfs.Count : townLevel;
                return cnf_rob_cnfs[max - 1].limitPercentsTownMap;
            }

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
        }
        protected override void ParseServerConf(byte[] bts)
        {
            string jsonData = NSSnsProxy.Instance.DecompressBytes(bts); //解压缩

            ArrayList srcArr = NSSnsProxy.Instance.jsonDecode(jsonData) as ArrayList;

            cnf_percent_cnfs = GetTypeArray<PercentConf>(srcArr, RobSk.Percent);
            cnf_world_cnfs = GetTypeArray<WorldBattleLimitConf>(srcArr, RobSk.WorldBattle);
            cnf_rob_cnfs = GetTypeArray<RobResourceConf>(srcArr, RobSk.Normal);
        }

        /// <summary>
        /// Each row is decoded once as RobBaseConf to read its type and then decoded again as T
        /// when the type matches, so one array feeds all three lists.
        /// </summary>
        List<T> GetTypeArray<T>(IList srcLst, RobSk sk) where T : class
        {
            List<T> result = new List<T>();
            foreach (Hashtable ht in srcLst)
            {
                RobBaseConf conf = JsonDataReflector.Instance.getCustomObjectFromJsonData<RobBaseConf>(ht);
                if (sk == conf.type)
                {
                    T tConf = JsonDataReflector.Instance.getCustomObjectFromJsonData<T>(ht);
                    result.Add(tConf);
                }
            }
            return result;
        }
    }
}
