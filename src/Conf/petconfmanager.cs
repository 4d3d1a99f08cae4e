/*
 * Loads the pet definitions from the compressed JSON under cnf_client_pets into a list of PetConf,
 * each with its per-level combat stats. Rows are matched by pet_code, so a code that repeats
 * updates the existing entry instead of adding another one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Conf
{
    public class PetUpgradeConf
    {
        public CryptoIntVar level = 0;
        public CryptoIntVar atk = 0;
        public CryptoIntVar def = 0;
        public CryptoIntVar armor = 0;
    }

    public class PetConf
    {
        public string pet_code = string.Empty;
        public string name = string.Empty;
        public string alias = string.Empty;
        public string info = string.Empty;
        public string asset_name = string.Empty;
        public string pet_modes = string.Empty;

        string[] mModes;
        /// <summary>
        /// Returns the first non-empty entry of pet_modes, split on the server array separator, or
        /// an empty string when there is none. The split result is cached on first access.
        /// </summary>
        public string DefaultMode
        {
            get
            {
                if (mModes == null)
                {
                    mModes = pet_modes.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                }
                if (mModes!=null && mModes.Length>0)
                {
                    return mModes[0];
                }
                return string.Empty;
            }
        }

        public string keep_distance = string.Empty;
        public string move_speed = string.Empty;

        public List<PetUpgradeConf> upgrade_cfgs;
    }
    public class PetConfManager : BaseConf<PetConfManager>
    {
        const string CFG_KEY = "cnf_client_pets";
        List<PetConf> cnf_client_pets;

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
        }
        /// <summary>
        /// The pet list is rebuilt from empty on every parse. Data that does not decode to a JSON
        /// array leaves it empty.
        /// </summary>
        protected override void ParseServerConf(byte[] bts)
        {
            string jsonData = NSSnsProxy.Instance.DecompressBytes(bts); //解压缩
            cnf_client_pets = new List<PetConf>();
            object obj = NSSnsProxy.Instance.jsonDecode(jsonData);
            ArrayList srcArr = null;
            if (obj is ArrayList)
            {
                srcArr = obj as ArrayList;
            }
            if (srcArr != null)
            {
                CopySrcDataToConfs(srcArr);
            }
        }

        /// <summary>
        /// Skips rows without pet_code. If a pet with that code already exists, the row is copied
        /// onto it; otherwise a new PetConf is appended and filled.
        /// </summary>
        void CopySrcDataToConfs(ArrayList srcArr)
        {
            string KEY_ID = "pet_code";
            Type subType = typeof(PetUpgradeConf);
            foreach (Hashtable ht in srcArr)
            {
                if (!ht.ContainsKey(KEY_ID))
                    continue;
                string id = ht[KEY_ID].ToString();

                PetConf conf = GetConf(id);
                if (conf == null)
                {
                    conf = new PetConf();
                    cnf_client_pets.Add(conf);
                }
                CopyCombatDataToObject(ht, conf, subType);
            }
        }

        /// <summary>
        /// Linear search by exact pet_code; returns null when no pet matches.
        /// </summary>
        public PetConf GetConf(string pet_code)
        {
            foreach (PetConf conf in cnf_client_pets)
            {
                if (pet_code == conf.pet_code)
                {
                    return conf;
                }
            }
            return null;
        }
    }
}
