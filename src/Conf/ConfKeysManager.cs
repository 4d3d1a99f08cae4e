/*
 * Tracks the version, download URL and md5 the server publishes for each config key. The other
 * managers use it to ask whether a local copy is stale and where to fetch it. It keeps two
 * dictionaries: mCachedDictKeys holds the index last saved to disk by SaveKeysToFile, and
 * mDictKeys holds the freshly downloaded one. LoadAssets must run first, because it creates both
 * dictionaries and reads the disk copy before queuing the download. SaveKeysToFile needs
 * ParseServerConf to have run, because it writes the bytes that call stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using DalsaVan;
namespace Conf
{
    /// <summary>
    /// One entry of the key index; key is the dictionary key in both maps.
    /// </summary>
    public class KeyConfig
    {
        public int ver;

        public string key = string.Empty;
        public string url = string.Empty;
        public string md5 = string.Empty;
    }

	public class ConfKeysManager : BaseConf<ConfKeysManager>
    {
        private const string KeysUrl = "/load_config_new.php?key=keys";
        private const string LocalUrl = "conf_keys";
        /// <summary>
        /// The index as it was last saved to disk.
        /// </summary>
        private Dictionary<string, KeyConfig> mCachedDictKeys;
        /// <summary>
        /// The index just downloaded.
        /// </summary>
        private Dictionary<string, KeyConfig> mDictKeys;
        /// <summary>
        /// Raw compressed bytes of the last parsed index, kept so SaveKeysToFile can write them
        /// unchanged.
        /// </summary>
        private byte[] mSrcBytes;

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            InitDicts();
            LoadKeyAssetsFromFile();
			mDlg = dlg;

            // A random v value from 100 to 9999 is appended so repeated requests use different
            // URLs. The request is queued through FileDownloadManager with this manager and
            // LocalUrl.
            string url = AssetsHelper.Instance.SvConfig.gameConfigUrl + "&v=" + UnityEngine.Random.Range(100, 10000);
            Gof.Singleton<FileDownloadManager>.Instance.AddFile(url, this, LocalUrl);
        }

        /// <summary>
        /// Returns an empty string, not null, for a key missing from the downloaded index.
        /// </summary>
        public string GetUrl(string key)
        {
            if (mDictKeys.ContainsKey(key))
            {
                return mDictKeys[key].url;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns false only when all of these hold: the local file for key exists, key is in both
        /// maps, the cached and downloaded versions match, and the downloaded md5 equals md5. Every
        /// other case asks for a download; for example, a missing local file returns true even when
        /// the versions match.
        /// </summary>
        public bool IsAssetNeedUpdata(string key, string md5)
        {
            string localUrl = Application.persistentDataPath + "/" + key + SUFFIX_CFG;
            if (!File.Exists(localUrl))
            {
                return true;
            }
            // check cached key in conf_keys
            if (mCachedDictKeys.ContainsKey(key) && mDictKeys.ContainsKey(key) && mDictKeys[key].ver == mCachedDictKeys[key].ver 
                && mDictKeys[key].md5.Equals(md5))
            {
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Parses into mDictKeys. Dictionary.Add throws on a key already present, so parsing again
		/// without InitDicts in between fails.
		/// </summary>
		protected override void ParseServerConf(byte[] bts)
        {
            mSrcBytes = bts;
            string plainString = NSSnsProxy.Instance.DecompressBytes(mSrcBytes);
			ArrayList lst = NSSnsProxy.Instance.jsonDecode(plainString) as ArrayList;
            List<KeyConfig> keysCnfLst = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<KeyConfig>>(lst);
            CopyToDict(mDictKeys, keysCnfLst);
        }

        /// <summary>
        /// Writes the raw bytes to the same conf_keys.coc path that LoadKeyAssetsFromFile reads. It
        /// then makes the cache mirror the downloaded map, sharing the same KeyConfig objects, so
        /// IsAssetNeedUpdata finds matching versions afterwards. dlg may be null.
        /// </summary>
        public void SaveKeysToFile(Action dlg)
        {
            string localPath = Application.persistentDataPath + "/" + LocalUrl + ".coc";
            File.WriteAllBytes(localPath, mSrcBytes);
            // Refresh the cache
            mCachedDictKeys.Clear();
            foreach (KeyValuePair<string, KeyConfig> itor in mDictKeys)
            {
                mCachedDictKeys.Add(itor.Key, itor.Value);
            }
            if (null != dlg)
            {
                dlg();
            }
        }

        /// <summary>
        /// A missing file leaves the cache empty, so every IsAssetNeedUpdata call returns true. A
        /// corrupt file is logged and may leave the cache partly filled.
        /// </summary>
        private void LoadKeyAssetsFromFile()
        {
            string localPath = Application.persistentDataPath + "/" + LocalUrl + ".coc";
            if (File.Exists(localPath))
            {
                try
                {
                    byte[] b = File.ReadAllBytes(localPath);

                    string plainString = NSSnsProxy.Instance.DecompressBytes(b);
                    ArrayList lst = NSSnsProxy.Instance.jsonDecode(plainString) as ArrayList;
                    List<KeyConfig> keysCnfLst = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<KeyConfig>>(lst);
                    CopyToDict(mCachedDictKeys, keysCnfLst);
                }
                catch (Exception e)
                {

                    Debug.LogError("Load local key failed! please check it!" + e.Message);
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each key must appear
        /// once.
        /// </summary>
        private void CopyToDict(Dictionary<string, KeyConfig> dict, List<KeyConfig> srcArr)
        {
            foreach (KeyConfig cnf in srcArr)
            {
                dict.Add(cnf.key, cnf);
            }
        }

        /// <summary>
        /// Clears the dictionaries if they already exist and creates them otherwise, so each
        /// LoadAssets call starts from empty maps.
        /// </summary>
        private void InitDicts()
        {
            if (mDictKeys != null)
            {
                mDictKeys.Clear();
            }
            else
            {
                mDictKeys = new Dictionary<string, KeyConfig>();
            }
            if (mCachedDictKeys != null)
            {
                mCachedDictKeys.Clear();
            }
            else
            {
                mCachedDictKeys = new Dictionary<string, KeyConfig>();
            }
        }
    }
    
}
