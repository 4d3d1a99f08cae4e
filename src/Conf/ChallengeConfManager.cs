/*
 * Loads the challenge tables and answers lookups on them. ParseServerConf decodes the downloaded
 * data into a ChallengeConf holding a tax list and a gem list, and GetTax, GetGem and MaxRank
 * search those lists. GetTax and GetGem read mCnf without a null check, so they need parsing to
 * have happened first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    public class ChallengeConfManager : BaseConf<ChallengeConfManager>
    {
        public class TaxConfig
        {
            public Resource resType;
            public CryptoIntVar townCenterLv = 0;

            public CryptoIntVar count = 0;
        }

        public class GemConfig
        {
            public int maxRank;
            public CryptoIntVar times = 0;

            public CryptoIntVar gem = 0;
        }

        public class ChallengeConf
        {
            public List<TaxConfig> cnf_challenge_tax;
            public List<GemConfig> cnf_challenge_gems;
        }

        const string CFG_KEY = "cnf_challenge_tax-cnf_challenge_gems";

        MonoBehaviour mRunner;

        ChallengeConf mCnf;

        /// <summary>
        /// -1 means not yet computed.
        /// </summary>
        int mMaxRank = -1;

        /// <summary>
        /// Taken from the first gem row only and fixed at first read; a read before parsing stores
        /// 0, which is then kept.
        /// </summary>
        public int MaxRank
        {
            get
            {
                if (mMaxRank < 0)
                {
                    if (mCnf == null || mCnf.cnf_challenge_gems == null || mCnf.cnf_challenge_gems.Count <= 0)
                        mMaxRank = 0;
                    else
                        mMaxRank = mCnf.cnf_challenge_gems[0].maxRank;
                }
                return mMaxRank;
            }
        }

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mRunner = mono;
            mDlg = dlg;
            LoadAssetsWithKey(
                mono,
                BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata,
                BaseConf<ConfKeysManager>.Instance.GetUrl,CFG_KEY
            );
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string strs = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hash = NSSnsProxy.Instance.jsonDecode(strs) as Hashtable;
            mCnf = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ChallengeConf>(hash);
        }

        /// <summary>
        /// times is a zero-based count, raised by one before matching, so times 0 looks for the row
        /// with times 1. Returns that row's gem, or -1 when no row matches.
        /// </summary>
        public int GetGem(int times)
        {
            int maxGem = 0;
            times++;
            foreach (var item in mCnf.cnf_challenge_gems)
            {        
                if (times == item.times)
                {
                    return item.gem;
                }
                if (item.gem > maxGem)
                {
                    maxGem = item.gem;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns count for the row whose townCenterLv equals lv, else the largest count seen:
        /// rows for levels 1 and 2 with counts 100 and 200 give 200 for lv 5. An empty list gives
        /// 0.
        /// </summary>
        public int GetTax(int lv)
        {
            int maxCount = 0;
            foreach (var item in mCnf.cnf_challenge_tax)
            {
                if (lv == item.townCenterLv)
                {
                    return item.count;
                }
                if (item.count > maxCount)
                {
                    maxCount = item.count;
                }
            }
            return maxCount;
        }
    }
}
