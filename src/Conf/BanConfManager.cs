/*
 * Loads a list of banned substrings, lowercased at parse time, and offers several ways to test or
 * mask text against them. GetBanString masks every match, ignoring case, with asterisks of the
 * same length. GetBanStringEx and ContainsBanString hand the matching to CocUIUtility.Replace.
 * CachedBanString and CachedBanRegex build one alternation pattern of all entries on first use and
 * keep it afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using SgJson;
using System;

namespace Conf
{
    /// <summary>
    /// One banned entry; only ban_string is read here.
    /// </summary>
    public class BanConf
    {
        public int id = 0;
        public string ban_string = string.Empty;
    }

    /// <summary>
    /// Ban conf manager.
    /// </summary>
    public class BanConfManager : BaseConf<BanConfManager>
    {
        #region CFG_KEY
        /// <summary>
        /// The cfg key.
        /// </summary>
        private const string CFG_KEY = "cnf_ban_strings";
        #endregion

        #region mBanCfgs
        /// <summary>
        /// Represents the m ban cfgs.
        /// </summary>
        private List<BanConf> mBanCfgs;
        #endregion

        #region mCachedReg
        /// <summary>
        /// Represents the m cached reg.
        /// </summary>
        private Regex mCachedReg;
        #endregion

        #region mCachedBanString
        /// <summary>
        /// Represents the m cached ban string.
        /// </summary>
        private string mCachedBanString = string.Empty;
        #endregion

        #region Init(MonoBehaviour mono, System.Action dlg)
        /// <summary>
        /// Init the specified mono.
        /// </summary>
        /// <param name="mono">Mono.</param>
        /// <param name="dlg">Dlg.</param>
        public override void LoadAssets(MonoBehaviour mono, System.Action dlg)
        {
            // The callback is stored before loading because a current cache fires it at once.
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
            // The top level is an array, and each entry is lowercased once here.
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList jso = NSSnsProxy.Instance.jsonDecode(str) as ArrayList;
            mBanCfgs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<BanConf>>(jso);
            for (int i = 0; i < mBanCfgs.Count; i++)
            {
                mBanCfgs[i].ban_string = mBanCfgs[i].ban_string.ToLower();
            }
        }
        #endregion

        #region CachedBanString
        /// <summary>
        /// Gets the cached ban string.
        /// </summary>
        /// <value>The cached ban string.</value>
        public string CachedBanString
        {
            get
            {
                // Built once and reused while non-empty, so a later reload does not change it.
                // Each entry is regex-escaped and joined with |, so entries a.b and cd give
                // a\.b|cd. With no entries, two built-in words are used instead. mBanCfgs must
                // already be loaded.
                if (
                    string.IsNullOrEmpty(mCachedBanString))
                {
                    List<string> banLst = new List<string>();
                    foreach (BanConf conf in mBanCfgs)
                    {
                        banLst.Add(conf.ban_string);
                    }
                    if (banLst.Count <= 0)
                    {
                        banLst.Add("fuck");
                        banLst.Add("fun");
                    }
                    mCachedBanString = string.Join("|", banLst.ConvertAll<string>(Regex.Escape).ToArray());
                }
                return mCachedBanString;
            }
        }
        #endregion

        #region CachedBanRegex
        /// <summary>
        /// Gets the cached ban regex.
        /// </summary>
        /// <value>The cached ban regex.</value>
        public Regex CachedBanRegex
        {
            get
            {
                if (mCachedReg == null)
                {
                    // Compiled once from CachedBanString, case-insensitive.
                    mCachedReg = new Regex(CachedBanString, RegexOptions.IgnoreCase);
                }
                return mCachedReg;
            }
        }
        #endregion

        #region GetBanString(string input)
        /// <summary>
        /// Gets the ban string.
        /// </summary>
        /// <returns>The ban string.</returns>
        /// <param name="input">Input.</param>
        public string GetBanString(string input)
        {
            // Without loaded config the input comes back unchanged.
            if (mBanCfgs == null)
            {
                return input;
            }
            string replacement = input;
            try
            {
                int i = 0;
                string findStr = string.Empty;
                for (i = 0; i < mBanCfgs.Count; i++)
                {
                    findStr = mBanCfgs[i].ban_string;
                    // Escaping makes each entry match literally, and it is replaced by as many
                    // asterisks as its length, so entry "bad" turns "Bad word" into "*** word".
                    // Entries apply in order to the already masked text. Any exception stops
                    // further masking and returns what was masked so far.
                    replacement = Regex.Replace(replacement, Regex.Escape(findStr), new string('*', findStr.Length), RegexOptions.IgnoreCase);
                }
            }
            catch (Exception)
            {
            }

            return replacement;
        }

        /// <summary>
        /// Passes each entry, together with the lowercased input, to CocUIUtility.Replace. Unless
        /// isRecursion is set, it stops at the first entry that changed the text, so at most one
        /// entry takes effect.
        /// </summary>
        public string GetBanStringEx(string input, bool isRecursion = false)
        {
            if (mBanCfgs == null)
            {
                return input;
            }
            string replacement = input;
            int i = 0;
            string findStr = string.Empty;
            string inputLower = input.ToLower();
            for (i = 0; i < mBanCfgs.Count; i++)
            {
                findStr = mBanCfgs[i].ban_string;
                replacement = CocUIUtility.Replace(replacement, inputLower, findStr, isRecursion);
                if (!isRecursion && replacement != input)
                {
                    break;
                }
            }
            
            return replacement;
        }

        #endregion

        #region ContainsBanString(string input)
        /// <summary>
        /// Contains the ban string.
        /// </summary>
        /// <returns><c>true</c>, if ban string was containsed, <c>false</c> otherwise.</returns>
        /// <param name="input">Input.</param>
        public bool ContainsBanString(string input)
        {
            // Returns true as soon as CocUIUtility.Replace changes the input for some entry, and
            // false when no config is loaded.
            if (mBanCfgs == null)
            {
                return false;
            }
            string inputLower = input.ToLower();
            for (int i = 0; i < mBanCfgs.Count; i++)
            {
                string tgt = CocUIUtility.Replace(input, mBanCfgs[i].ban_string, false);
                if (tgt != input)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
