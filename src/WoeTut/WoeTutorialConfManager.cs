/*
 * Loads the tutorial mission configs and tutorial intro configs from one compressed server config,
 * then answers lookups by id and by category. ParseServerConf decompresses the bytes, decodes the
 * JSON and fills the two lists only from keys that are present. Category lookups share one cache
 * keyed by the exact category string, so results from both lookup methods are kept for the
 * object's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SgJson;
using UnityEngine;
using Conf;

namespace WoeTut
{
    public class WoeTutorialConfManager : BaseConf<WoeTutorialConfManager>
    {
        public List<WoeTutorialConf> Missions
        {
            get
            {
                return cnf_client_tutorials;
            }
        }

        private List<WoeTutorialConf> cnf_client_tutorials;
        private List<WoeTutIntroConf> cnf_client_tutorial_intros;

		/// <summary>
		/// One key covers both tables, so both are fetched together.
		/// </summary>
		static private string CFG_KEY = "cnf_client_tutorials-cnf_client_tutorial_intros";
		public override void LoadAssets(MonoBehaviour mono, System.Action dlg)
		{
			mDlg = dlg;
			this.LoadAssetsWithKey(mono, new Conf.AConf.DlgCheck(BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata),
									 new Conf.AConf.DlgUrl(BaseConf<ConfKeysManager>.Instance.GetUrl), CFG_KEY);
		}

		protected override void ParseServerConf(byte[] bts)
		{
			string decompressedStr = NSSnsProxy.Instance.DecompressBytes(bts);
			Hashtable decompreesData = NSSnsProxy.Instance.jsonDecode(decompressedStr) as Hashtable;
			string key = "cnf_client_tutorials";
			// A key that is missing or is not an array leaves the previously loaded list
			// unchanged.
			if (decompreesData.Contains(key))
			{
				ArrayList array = decompreesData[key] as ArrayList;
				if (array != null)
				{
					cnf_client_tutorials = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<WoeTutorialConf>>(array);
				}
            }
            key = "cnf_client_tutorial_intros";
            if (decompreesData.Contains(key))
            {
                ArrayList array = decompreesData[key] as ArrayList;
                if (array != null)
                {
                    cnf_client_tutorial_intros = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<WoeTutIntroConf>>(array);
                }
            }
		}

        /// <summary>
        /// Linear search by id. Returns null before any configs are loaded or when nothing matches.
        /// </summary>
        public WoeTutorialConf GetConf(string id)
        {
            if (null == cnf_client_tutorials)
            {
                return null;
            }
            for (int i = 0; i < cnf_client_tutorials.Count; ++i)
            {
                if (id == cnf_client_tutorials[i].id)
                {
                    return cnf_client_tutorials[i];
                }
            }
            return null;
        }


        Dictionary<string, List<WoeTutorialConf>> mCachedDict;
        /// <summary>
        /// Matches the whole category string exactly, so a config with several categories does not
        /// appear under just one of them. The result is cached on first request.
        /// </summary>
        public List<WoeTutorialConf> GetTutorialsByCategory(string category)
        {
            if (null == mCachedDict)
            {
                mCachedDict = new Dictionary<string, List<WoeTutorialConf>>();
            }
            List<WoeTutorialConf> list = null;
            if (mCachedDict.ContainsKey(category))
            {
                list = mCachedDict[category];
            }
            else
            {
                list = new List<WoeTutorialConf>();
                for (int i = 0; i < cnf_client_tutorials.Count; ++i)
                {
                    WoeTutorialConf cc = cnf_client_tutorials[i];
                    if (category != cc.category)
                    {
                        continue;
                    }
                    if (!list.Contains(cc))
                    {
                        list.Add(cc);
                    }
                }
                mCachedDict.Add(category, list);
            }
            return list;
        }

        /// <summary>
        /// Resolves the name to the full category string of the first multi-category config
        /// containing it, then lists configs whose category string is exactly that string. If none
        /// is found, it returns a new empty list that is not cached.
        /// </summary>
        public List<WoeTutorialConf> GetTutorialsContainsCategory(string category)
        {
            if (null == mCachedDict)
            {
                mCachedDict = new Dictionary<string, List<WoeTutorialConf>>();
            }

            // For example, asking for one name that appears in a two-name config gives that
            // config's combined string as both the lookup key and the cache key.
            string searchKey = FindContainsCategory(category);
            List<WoeTutorialConf> list = null;
            if (string.IsNullOrEmpty(searchKey))
            {
                list = new List<WoeTutorialConf>();
                return list;
            }

            if (mCachedDict.ContainsKey(searchKey))
            {
                list = mCachedDict[searchKey];
            }
            else
            {
                list = new List<WoeTutorialConf>();
                for (int i = 0; i < cnf_client_tutorials.Count; ++i)
                {
                    WoeTutorialConf cc = cnf_client_tutorials[i];
                    if (searchKey != cc.category)
                    {
                        continue;
                    }
                    if (!list.Contains(cc))
                    {
                        list.Add(cc);
                    }
                }
                mCachedDict.Add(searchKey, list);
            }
            return list;
        }

        public string FindContainsCategory(string category)
        {
            for (int i = 0; i < cnf_client_tutorials.Count; ++i)
            {
                WoeTutorialConf wc = cnf_client_tutorials[i];
                // Only configs with more than one category are checked, so a config whose single
                // category matches is never returned here. The first match in list order wins.
                if (wc.Categorys.Length > 1)
                {
                    if (wc.ContainsCategory(category))
                    {
                        return wc.category;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by id. Returns null before the intros are loaded or when nothing matches.
        /// </summary>
        public WoeTutIntroConf GetIntroConf(string id)
        {
            if (null == cnf_client_tutorial_intros)
            {
                return null;
            }
            for (int i = 0; i < cnf_client_tutorial_intros.Count; ++i)
            {
                if (id == cnf_client_tutorial_intros[i].id)
                {
                    return cnf_client_tutorial_intros[i];
                }
            }
            return null;
        }
    }
}
