/*
 * Builds a per-building talent table from a JSON array in which several rows share one id. Rows
 * are grouped by id into a GeninusFactorConf whose values list gains one entry per row, in row
 * order. GetValue reads that list by level counted from 1 and clamps higher levels to the last
 * entry. CulculateDefenceBuildingPoint sums value times rate over each built instance found in a
 * scene.
 */
using UnityEngine;
using System.Collections;
using SgJson;
using System.Collections.Generic;
using DalsaVan;

namespace Conf
{

    /// <summary>
    /// One factor upgrade conf.
    /// </summary>
    public class GeninusFactorUpgradeConf
    {
        #region value
        /// <summary>
        /// Represents the value.
        /// </summary>
        public int value = 0;
        #endregion
    }

    /// <summary>
    /// Factor conf.
    /// </summary>
    public class GeninusFactorConf
    {
        #region values
        /// <summary>
        /// Represents the values.
        /// </summary>
        public List<GeninusFactorUpgradeConf> values;
        #endregion

        #region rate
        /// <summary>
        /// Represents the rate.
        /// </summary>
        public float rate = 0f;
        #endregion

        #region id
        /// <summary>
        /// 防御建筑
        /// </summary>
        public WOEObjectID id = WOEObjectID.AID_Titan;
        #endregion
    }

    /// <summary>
    /// Singleton through BaseConf; the dictionary is filled only by ParseServerConf.
    /// </summary>
    public class ArmoyTalentConfManager : BaseConf<ArmoyTalentConfManager>
    {
        #region CFG_KEY
        /// <summary>
        /// The cfg key.
        /// </summary>
        private const string CFG_KEY = "cnf_client_armoytalents";
        #endregion

        #region mTalentsDict
        /// <summary>
        /// Represents the talents dict.
        /// </summary>
        private Dictionary<WOEObjectID, GeninusFactorConf> mTalentsDict;
        #endregion

        #region Init(MonoBehaviour mono, System.Action dlg)
        /// <summary>
        /// Init the specified mono and dlg.
        /// </summary>
        /// <param name="launcher">Launcher.</param>
        /// <param name="dlg">Dlg.</param>
        public override void LoadAssets(MonoBehaviour launcher, System.Action dlg)
        {
            // The callback is stored first because a current cache completes within this call.
            mDlg = dlg;
            LoadAssetsWithKey(launcher, ConfKeysManager.Instance.IsAssetNeedUpdata, ConfKeysManager.Instance.GetUrl, CFG_KEY);
        }
        #endregion

        #region ParseServerConf()
        /// <summary>
        /// Parses the server conf.
        /// </summary>
        /// <param name="bts">Bts.</param>
        protected override void ParseServerConf(byte[] bts)
        {
            // The top level must be an array here. The dictionary is rebuilt on every parse, so
            // ids from an earlier parse do not carry over.
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList jso = NSSnsProxy.Instance.jsonDecode(str) as ArrayList;
            mTalentsDict = new Dictionary<WOEObjectID, GeninusFactorConf>();

            FillDataToRespawnDict(jso);
        }
        #endregion

        #region FillDataToRespawnDict(ArrayList srcArr)
        /// <summary>
        /// Fills the data to respawn dict.
        /// </summary>
        /// <param name="srcArr">Source arr.</param>
        private void FillDataToRespawnDict(ArrayList srcArr)
        {
            // Rows with no id or an empty id are skipped. The id text must be a WOEObjectID name
            // or numeric value, or Enum.Parse throws.
            System.Type tp = typeof(GeninusFactorUpgradeConf);
            string key = "id";

            foreach (Hashtable hs in srcArr)
            {
                string sid = string.Empty;
                if (hs.ContainsKey(key))
                {
                    sid = hs[key].ToString();
                }
                if (string.IsNullOrEmpty(sid))
                {
                    continue;
                }

                WOEObjectID id = (WOEObjectID)System.Enum.Parse(typeof(WOEObjectID), sid);
                GeninusFactorConf conf = null;
                if (mTalentsDict.ContainsKey(id))
                {
                    conf = mTalentsDict[id];
                }
                else
                {
                    conf = new GeninusFactorConf();
                    mTalentsDict[id] = conf;
                }
                // Each row overwrites the flat fields such as rate, so the last row for an id
                // wins, and appends one GeninusFactorUpgradeConf to values. Rows (X, 10) then (X,
                // 20) give values [10, 20].
                CopyCombatDataToObject(hs, conf, tp);
            }
        }
        #endregion


        /// <summary>
        /// Returns null for an id that had no rows.
        /// </summary>
        public GeninusFactorConf GetFactor(WOEObjectID id)
        {
            GeninusFactorConf factor = null;
            if (mTalentsDict.ContainsKey(id))
            {
                factor = mTalentsDict[id];
            }
            return factor;
        }

        public float GetRate(WOEObjectID id)
        {
            GeninusFactorConf factor = GetFactor(id);
            return factor.rate;
        }

        /// <summary>
        /// With values [10, 20, 30], level 5 clamps to 3 and returns 30, while level 2 returns 20.
        /// Unknown ids and empty lists give 0.
        /// </summary>
        public float GetValue(WOEObjectID id, int level)
        {
            GeninusFactorConf conf = GetFactor(id);
            if (conf != null && conf.values.Count > 0)
            {
                if (level > conf.values.Count)
                {
                    level = conf.values.Count;
                }
                return conf.values[level - 1].value;
            }
            return 0;
        }

        /// <summary>
        /// For each talent entry whose building has a BuildingConf, each scene building of that id
        /// above level 0 adds (int)(value × rate). With value 30 and rate 1.5 a building adds 45,
        /// and truncation is applied per building, so two such buildings add 90.
        /// </summary>
        public int CulculateDefenceBuildingPoint(SceneManager scenceManager)
        {
            int power = 0;
            foreach (GeninusFactorConf factor in mTalentsDict.Values)
            {
                WOEObjectID id = factor.id;
                BuildingConf conf = BuildingConfManager.Instance.GetData(id);
                if (conf == null)
                {
                    continue;
                }
                List<WOEObject> bdLst = scenceManager.GetBuilding(id);
                foreach (WOEObject bd in bdLst)
                {
                    int level = bd.level;
                    if (level > 0)
                    {
                        float factorValue = GetValue(id, level);
                        factorValue = (int)(factorValue * GetRate(id));
                        power += (int)factorValue;
                    }
                }
            }
            return power;
        }
    }
}
