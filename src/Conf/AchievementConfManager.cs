/*
 * Holds the achievement, recommended-achievement, guide and tutorial-template tables, all loaded
 * from one combined config key. The decoded object carries two arrays. Rows of
 * cnf_client_achievements are split three ways by their type field, and rows of
 * cnf_client_tutorial_templates are mapped directly. After each completed load, the player's
 * achievements are initialised again from these tables. Lookups scan the lists linearly and return
 * null while a list has not been filled.
 */
using UnityEngine;
using System.Collections;
using SgJson;
using System;
using System.Collections.Generic;

namespace Conf
{
    /// <summary>
    /// Achievement conf manager.
    /// </summary>
    public class AchievementConfManager : BaseConf<AchievementConfManager>
    {
        public enum Achievement
        {
            LEVEL_UPGRADE_BASE,
        }

        #region CFG_KEY
        /// <summary>
        /// The cfg key.
        /// </summary>
        private static string CFG_KEY = "cnf_client_achievements-cnf_client_tutorial_templates";

        #endregion

        #region cnf_achievement_cnfs
        /// <summary>
        /// Represents the cnf_achievement_cnfs.
        /// </summary>
        public List<AchievementConf> cnf_achievement_cnfs;
        #endregion

        #region cnf_recachievement_cnfs
        /// <summary>
        /// Represents the cnf_recachievement_cnfs.
        /// </summary>
        public List<RecAchievementConf> cnf_recachievement_cnfs;
        #endregion

        #region cnf_guide_cnfs
        /// <summary>
        /// Represents the cnf guide cnfs.
        /// </summary>
        public List<RecAchievementConf> cnf_guide_cnfs;
        #endregion

        #region templates
        /// <summary>
        /// Represents the templates.
        /// </summary>
        private List<NewTutorialsTemplateConf> cnf_tutorials_templates;
        #endregion

        #region Init(MonoBehaviour mono, System.Action dlg)
        /// <summary>
        /// Init the specified mono and dlg.
        /// </summary>
        /// <param name="mono">Mono.</param>
        /// <param name="dlg">Dlg.</param>
        public override void LoadAssets(MonoBehaviour mono, System.Action dlg)
        {
            // mDlg must be set before LoadAssetsWithKey, because a current cache completes
            // synchronously and fires it immediately.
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
            ArrayList jso = null;
            // Bytes are decompressed to JSON text first. The top level must be an object, and
            // either section may be absent, which leaves the matching lists as they were.
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hs = NSSnsProxy.Instance.jsonDecode(str) as Hashtable;
            string key = "cnf_client_achievements";
            if (hs.ContainsKey(key))
            {
                jso = hs[key] as ArrayList;
                // The same source array is scanned once per type, and a row goes only to the list
                // whose AcvSk matches. Guide rows are decoded as RecAchievementConf as well.
                cnf_achievement_cnfs = GetTypeArray<AchievementConf>(jso, AcvSk.Achievement);
                cnf_recachievement_cnfs = GetTypeArray<RecAchievementConf>(jso, AcvSk.RecAchievement);
                cnf_guide_cnfs = GetTypeArray<RecAchievementConf>(jso, AcvSk.Guide);
            }

            key = "cnf_client_tutorial_templates";
            if (hs.ContainsKey(key))
            {
                jso = hs[key] as ArrayList;
                cnf_tutorials_templates = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<NewTutorialsTemplateConf>>(jso);
            }
        }

        protected override void OnLoadAssetsComplete()
        {
            // The base runs first, so mDlg fires and mLoaded is set before player achievements are
            // built from these tables.
            base.OnLoadAssetsComplete();
            InitPlayerData();
        }
        
        public void InitPlayerData()
        {
            PlayerManager.instance.InitAchievements();
        }
        #endregion

        #region GetTypeArray<T>(ArrayList srcLst, AcvSk sk) where T : class
        /// <summary>
        /// Gets the type array.
        /// </summary>
        /// <returns>The type array.</returns>
        /// <param name="srcLst">Source lst.</param>
        private List<T> GetTypeArray<T>(ArrayList srcLst, AcvSk sk) where T : class
        {
            // Each row is first decoded as AcvBaseConf only to read its type, then decoded again
            // as T when the type matches; rows of other types are dropped. The foreach cast
            // requires every element to be a Hashtable.
            List<T> tgtLst = new List<T>();
            T acvConf;
            AcvBaseConf typeConf;
            foreach (Hashtable hs in srcLst)
            {
                typeConf = JsonDataReflector.Instance.getCustomObjectFromJsonData<AcvBaseConf>(hs);
                if (sk == typeConf.type)
                {
                    acvConf = JsonDataReflector.Instance.getCustomObjectFromJsonData<T>(hs);
                    tgtLst.Add(acvConf);
                }
            }
            return tgtLst;
        }
        #endregion

        #region GetAchievement(string sid)
        /// <summary>
        /// Gets the achievement.
        /// </summary>
        /// <returns>The achievement.</returns>
        /// <param name="sid">S uid.</param>
        public AchievementConf GetAchievement(string sid)
        {
            // int.Parse throws on a non-numeric id.
            int iid = int.Parse(sid);
            return GetAchievement(iid);
        }

        public AchievementConf GetAchievement(int iid)
        {
            if (cnf_achievement_cnfs == null)
            {
                return null;
            }

            int i;
            // Linear scan that returns the first entry with the id.
            for (i = 0; i < cnf_achievement_cnfs.Count; i++)
            {
                if (iid == cnf_achievement_cnfs[i].id)
                {
                    return cnf_achievement_cnfs[i];
                }
            }
            return null;
        }
        #endregion

        #region GetTutorial(string id)
        /// <summary>
        /// Gets the tutorial.
        /// </summary>
        /// <returns>The tutorial.</returns>
        /// <param name="id">Identifier.</param>
        public AcvBaseConf GetTutorial(string id)
        {
            // The id is parsed before any null check, so non-numeric text throws. Only the
            // recommended-achievement list is searched.
            int uid = int.Parse(id);
            if (cnf_achievement_cnfs == null || cnf_recachievement_cnfs == null)
            {
                return null;
            }
            for (int i = 0; i < cnf_recachievement_cnfs.Count; i++)
            {
                if (uid == cnf_recachievement_cnfs[i].id)
                {
                    return cnf_recachievement_cnfs[i];
                }
            }
            return null;
        }
        #endregion


        #region GetGuideConf(string id)
        /// <summary>
        /// Gets the guide conf.
        /// </summary>
        /// <returns>The guide conf.</returns>
        /// <param name="id">Identifier.</param>
        public AcvBaseConf GetGuideConf(string id)
        {
            // As with GetTutorial, but over the guide list.
            int uid = int.Parse(id);
            if (cnf_guide_cnfs == null)
            {
                return null;
            }
            for (int i = 0; i < cnf_guide_cnfs.Count; i++)
            {
                if (uid == cnf_guide_cnfs[i].id)
                {
                    return cnf_guide_cnfs[i];
                }
            }
            return null;
        }
        #endregion

        #region GetTemplate(string category)
        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <returns>The template.</returns>
        /// <param name="category">Category.</param>
        public List<NewTutorialsTemplateConf> GetTemplate(string category)
        {
            // Returns null when templates were never loaded, but an empty list when none match the
            // category; matches keep config order.
            if (cnf_tutorials_templates == null)
            {
                return null;
            }
            List<NewTutorialsTemplateConf> tgt = new List<NewTutorialsTemplateConf>();
            for (int i = 0; i < cnf_tutorials_templates.Count; i++)
            {
                if (category == cnf_tutorials_templates[i].category)
                {
                    tgt.Add(cnf_tutorials_templates[i]);
                }
            }
            return tgt;
        }
        #endregion
    }
}
