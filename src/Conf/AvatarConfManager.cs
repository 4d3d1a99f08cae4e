/*
 * Loads unit definitions and barrack training times from one combined key. Avatar rows are grouped
 * by id: the first row creates an AvatarConf, and each row appends one AvatarUpgradeConfig to its
 * upgradeData, so index 0 comes from the first row. GetMaxLevel derives the top level from that
 * list. GetTrainingTime looks up an exact pair of avatar and barrack count.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SgJson;

namespace Conf
{
    /// <summary>
    /// One row of the training-time table, keyed by avatar id together with barrack count.
    /// </summary>
    public class TrainingTimeConf
    {
        public int avatar_id;
        public CryptoIntVar barrack_num = 0;
        public CryptoIntVar training_time = 0;
    }

    /// <summary>
    /// Avatar conf manager.
    /// </summary>
    public class AvatarConfManager : BaseConf<AvatarConfManager>
    {
        #region CFG_KEY
        /// <summary>
        /// The cfg key.
        /// </summary>
        private const string CFG_KEY = "cnf_client_avatars-cnf_client_avatar_training_times";
        #endregion

        #region cnf_client_avatars
        /// <summary>
        /// Represents the cnf_client_avatars.
        /// </summary>
        private List<AvatarConf> cnf_client_avatars;
        #endregion

        private List<TrainingTimeConf> cnf_client_avatar_training_times;

        #region Init(MonoBehaviour mono, System.Action dlg)
        /// <summary>
        /// Init the specified mono and dlg.
        /// </summary>
        /// <param name="mono">Mono.</param>
        /// <param name="dlg">Dlg.</param>
        public override void LoadAssets(MonoBehaviour mono, System.Action dlg)
        {
            // Set before loading, since the cached path fires the callback synchronously.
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
            // The top-level object needs both sections. The avatar list is reset before grouping
            // because CopySrcDataToConfs reuses entries that GetConf finds.
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hs = NSSnsProxy.Instance.jsonDecode(str) as Hashtable;
            cnf_client_avatars = new List<AvatarConf>();

            ArrayList jso = hs["cnf_client_avatars"] as ArrayList;
            CopySrcDataToConfs(jso);

            jso = hs["cnf_client_avatar_training_times"] as ArrayList;
            // Training times map row by row with no grouping.
            cnf_client_avatar_training_times = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<TrainingTimeConf>>(jso);
        }
        #endregion

        #region GetData(WOEObjectID id)
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>The data.</returns>
        /// <param name="id">Identifier.</param>
        public AvatarConf GetData(WOEObjectID id)
        {
            return GetConf(id);
        }
        #endregion

        #region GetConf(WOEObjectID id)
        /// <summary>
        /// Gets the conf.
        /// </summary>
        /// <returns>The conf.</returns>
        /// <param name="id">Identifier.</param>
        public AvatarConf GetConf(WOEObjectID id)
        {
            // Requires a completed parse, because cnf_client_avatars is created only in
            // ParseServerConf. Returns the first match.
            foreach (AvatarConf con in cnf_client_avatars)
            {
                if (id == con.id)
                {
                    return con;
                }
            }
            return null;
        }
        #endregion

        #region GetMaxLevel(WOEObjectID tgtId)
        /// <summary>
        /// Gets the max level.
        /// </summary>
        /// <returns>The max level.</returns>
        /// <param name="tgtId">Target identifier.</param>
        public int GetMaxLevel(WOEObjectID tgtId)
        {
            AvatarConf bConf = GetConf(tgtId);
            if (bConf == null)
            {
                return 0;
            }
            // Levels count from 0, so three upgrade rows give a max level of 2; an unknown id
            // gives 0.
            return bConf.upgradeData.Count - 1;
        }
        #endregion

        #region GetTrainingTime(WOEObjectID avatar_id, int bkCnt)
        public int GetTrainingTime(WOEObjectID avatar_id, int bkCnt)
        {
            int id = (int)avatar_id;
            return GetTrainingTime(id, bkCnt);
        }
        #endregion

        #region GetTrainingTime(int avatar_id, int bkCnt)
        /// <summary>
        /// Returns 0 when the table is missing or when no row matches both the avatar id and the
        /// barrack count exactly.
        /// </summary>
        public int GetTrainingTime(int avatar_id, int bkCnt)
        {
            if(cnf_client_avatar_training_times == null)
            {
                return 0;
            }
            for (int i = 0; i < cnf_client_avatar_training_times.Count; i++)
            {
                TrainingTimeConf conf = cnf_client_avatar_training_times[i];
                if(
                    avatar_id == conf.avatar_id && 
                    bkCnt == conf.barrack_num)
                {
                    return conf.training_time;
                }
            }
            return 0;
        }
        #endregion

        #region CopySrcDataToConfs(ArrayList srcArr)
        /// <summary>
        /// Copies the source data to confs.
        /// </summary>
        /// <param name="srcArr">Source arr.</param>
        private void CopySrcDataToConfs(ArrayList srcArr)
        {
            // The id column is parsed as a WOEObjectID name or number. Rows for an id already seen
            // extend the same AvatarConf, so four rows for one unit give four upgradeData entries.
            System.Type tp = typeof(AvatarUpgradeConfig);
            foreach (Hashtable hs in srcArr)
            {
                WOEObjectID oid = (WOEObjectID)System.Enum.Parse(typeof(WOEObjectID), hs["id"].ToString());
                AvatarConf con = GetConf(oid);
                if (con == null)
                {
                    con = new AvatarConf();
                    cnf_client_avatars.Add(con);
                }
                CopyCombatDataToObject(hs, con, tp);
            }
        }
        #endregion
    }
}
