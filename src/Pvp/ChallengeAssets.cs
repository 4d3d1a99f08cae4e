/*
 * Loads the PvP challenge cost tables from a ScriptableObject resource on first use and looks
 * prices up in them. One table gives a tax per town-center level, the other a gem price per
 * challenge count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pvp
{
    public class ChallengeAssets : ScriptableObject
    {
        public const string RES_NAME = "ChallengeAssets";

        public List<TaxConfig> taxCfgs;
        public List<GemConfig> gemCfgs;

        public int maxRank;

        #region 扫荡相关

        //扫荡花费的税收
        [System.Serializable]
        public class TaxConfig
        {
            public Resource resType;
            public CryptoIntDefined townCenterLv = (CryptoIntDefined)0;
            public CryptoIntDefined count = (CryptoIntDefined)0;
        }
        [System.Serializable]
        public class GemConfig
        {
            public CryptoIntDefined times = (CryptoIntDefined)0;
            public CryptoIntDefined gem = (CryptoIntDefined)0;
        }
        #endregion
        private static ChallengeAssets _instance = null;
        public static ChallengeAssets Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = GameDataLoader.Load<ChallengeAssets>(RES_NAME);
                }

                return _instance;
            }
        }

        /// <summary>
        /// Looks up the price of the next challenge. times is the count already used, so times 0
        /// matches the entry with times 1. Returns -1 when no entry matches.
        /// </summary>
        public int GetGem(int times)
        {
            int maxGem = 0;
            times++;
            foreach (GemConfig cfg in gemCfgs)
            {
                if (times == (int)cfg.times)
                {
                    return (int)cfg.gem;
                }

                if ((int)cfg.gem > maxGem)
                {
                    maxGem = (int)cfg.gem;
                }
            }
            return -1;
        }

        /// <summary>
        /// The first entry whose townCenterLv equals lv wins, whatever its resType. With no match,
        /// the largest count in the table is returned: entries 1→10 and 2→20 give 20 for lv 5, and
        /// an empty table gives 0.
        /// </summary>
        public int GetTax(int lv)
        {
            int maxTax = 0;
            foreach (TaxConfig cfg in taxCfgs)
            {
                if (lv == (int)cfg.townCenterLv)
                {
                    return (int)cfg.count;
                }

                if ((int)cfg.count > maxTax)
                {
                    maxTax = (int)cfg.count;
                }
            }

            return maxTax;
        }
    }
}
