/*
 * Holds formula tuning tables from the client formula config plus the town-center coefficient
 * table. ParseServerConf splits the single cnf_client_formulas array by each row's category. Time
 * rows become SlopeConf and Res rows become PowerConf. Iron rows are handed to
 * CopyCombatDataToConfList with the maxDiamondValueT key and CheckIronKey to fill IronConf and
 * IronToDiamondConf objects. TownCenterResCoefficient returns the coefficient for the player's
 * current town-center level, with 1 as the fallback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SgJson;


namespace Conf
{
    public class FormulaBaseConf
    {
        public FormulaSk category;
        public int enable;
    }

    public class SlopeConf : FormulaBaseConf
    {
        public CryptoFloatVar mass = 0f;
        public CryptoFloatVar amount = 0f;
        public CryptoFloatVar factor = 0f;
        public CryptoFloatVar main_coefficient = 1.0f;

    }
    public class PowerConf : SlopeConf
    {
        public CryptoFloatVar factor1 = 0f;
        /// <summary>
        /// The divisor fields start at 1, while the other added fields start at 0.
        /// </summary>
        public CryptoFloatVar div1 = 1f;
        public CryptoFloatVar amount2 = 0f;
        public CryptoFloatVar factor2 = 0f;
        public CryptoFloatVar div2 = 1f;
        public CryptoFloatVar rmMass = 0f;
    }

    public class IronToDiamondConf
    {
        public CryptoIntVar baseIron = 0;
        public CryptoIntVar baseDiamond = 0;
        public CryptoFloatVar main_coefficient = 1.0f;
    }

    public class IronConf
    {
        public List<IronToDiamondConf> ironToDiamondDefs;
        public CryptoFloatVar maxDiamondValueT = 0f;
    }

    public class TownCenterResConf
    {
        public int town_level;
        public CryptoFloatVar coefficient = 0f;
    }

    public class FormulaConfManager : BaseConf<FormulaConfManager>
    {
        public List<SlopeConf> cnf_times;
        public List<PowerConf> cnf_reses;
        public List<IronConf> cnf_irons;

        const string CFG_KEY = "cnf_client_formulas-cnf_towncenter_formulas";

        public List<TownCenterResConf> cnf_towncenter_formulas;

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, ConfKeysManager.Instance.IsAssetNeedUpdata, ConfKeysManager.Instance.GetUrl, CFG_KEY);
        }

        public float TownCenterResCoefficient
        {
            get
            {
                // The level is read before the null check. A missing table, or a level with no
                // matching row, gives 1f; for example, level 5 with rows for levels 1 to 4 returns
                // 1.
                int level = PlayerManager.instance.Player.GetTownCenterLevel();
                if (cnf_towncenter_formulas == null)
                {
                    return 1f;
                }
                for (int i = 0; i < cnf_towncenter_formulas.Count; i++)
                {
                    if (level == cnf_towncenter_formulas[i].town_level)
                    {
                        return (float)cnf_towncenter_formulas[i].coefficient;
                    }
                }
                return 1f;
            }
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hs = NSSnsProxy.Instance.jsonDecode(str) as Hashtable;
            string cfg = "cnf_client_formulas";
            ArrayList srcArr = null;
            // Requires a decoded table whose value under this key is an ArrayList; otherwise the
            // time, resource and iron lists keep their earlier values.
            if (hs != null && hs.ContainsKey(cfg) && hs[cfg] is ArrayList)
            {
                srcArr = hs[cfg] as ArrayList;
                // Each call reflects every row again as the requested type and keeps only rows
                // whose category matches, so the same source array is scanned separately for Time,
                // Res and Iron.
                cnf_times = GetTypeList<SlopeConf>(srcArr, FormulaSk.Time);
                cnf_reses = GetTypeList<PowerConf>(srcArr, FormulaSk.Res);

                cnf_irons = new List<IronConf>();
                string target_key = "maxDiamondValueT";
                ArrayList sub_xfs = this.GetTypeArray(srcArr, FormulaSk.Iron);
                CopyCombatDataToConfList<IronConf, IronToDiamondConf>(cnf_irons, sub_xfs, target_key, CheckIronKey);
            }

            cfg = "cnf_towncenter_formulas";
            if (hs != null && hs.ContainsKey(cfg) && hs[cfg] is ArrayList)
            {
                srcArr = hs[cfg] as ArrayList;
                cnf_towncenter_formulas = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<TownCenterResConf>>(srcArr);
            }
        }

        /// <summary>
        /// Returns null when the key is absent or its text is empty. Otherwise it returns the value
        /// parsed as a float and wrapped in a CryptoFloatVar. float.Parse throws on non-numeric
        /// text.
        /// </summary>
        object CheckIronKey(Hashtable hs, string tgtKey)
        {
            CryptoFloatVar val = 0f;
            string valStr = string.Empty;
            if (hs.ContainsKey(tgtKey))
            {
                valStr = hs[tgtKey].ToString();
            }
            if (string.IsNullOrEmpty(valStr))
            {
                return null;
            }
            val = float.Parse(valStr);
            return val;
        }

        ArrayList GetTypeArray(ArrayList srcArr, FormulaSk category)
        {
            ArrayList subArr = new ArrayList();
            foreach (Hashtable hs in srcArr)
            {
                // Only the base fields are reflected, to read category, but the raw Hashtable is
                // kept rather than this object. The later copy step can then read the row's other
                // fields.
                FormulaBaseConf co = JsonDataReflector.Instance.getCustomObjectFromJsonData<FormulaBaseConf>(hs);
                if (category == co.category)
                {
                    subArr.Add(hs);
                }
            }
            return subArr;
        }
        List<T> GetTypeList<T>(ArrayList srcArr, FormulaSk category) where T : FormulaBaseConf
        {
            List<T> dstList = new List<T>();
            foreach (Hashtable hs in srcArr)
            {
                T co = JsonDataReflector.Instance.getCustomObjectFromJsonData<T>(hs);
                if (category == co.category)
                {
                    dstList.Add(co);
                }
            }
            return dstList;
        }
    }
}
