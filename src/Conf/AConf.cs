/*
 * Loads one keyed config blob, either from a cached file or by download, and hands the bytes to a
 * subclass parser. LoadAssetsWithKey hashes the cached bytes and asks a caller-supplied check
 * whether an update is needed. If no update is needed, it parses the cache, or only fires
 * completion again when data is already loaded. Otherwise it queues a download through
 * FileDownloadManager with itself as receiver, and OnFileDownloadFinished parses the bytes, writes
 * them back to the cache and fires completion. Subclasses set mDlg before loading and override
 * ParseServerConf, while the reflection helpers copy Hashtable entries into public fields by name,
 * converting string forms to the field types.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using SgJson;
using DalsaVan;
using System.IO;

namespace Conf
{
    /// <summary>
    /// Abstract config.
    /// </summary>
    public abstract class AConf : IFileDownload
    {
        #region SUFFIX_CFG
        /// <summary>
        /// Appended to each key to form the cache file name, so key "cnf_ban_strings" is cached as
        /// "cnf_ban_strings.coc".
        /// </summary>
        protected const string SUFFIX_CFG = ".coc";
        #endregion

        #region mIsComplete
        /// <summary>
        /// Represents the is complete.
        /// </summary>
        protected bool mIsComplete = false;
        #endregion

        #region mDlg
        /// <summary>
        /// Represents the dlg.
        /// </summary>
        protected System.Action mDlg = null;
        #endregion

        #region mLocalCnfBts
        /// <summary>
        /// Represents the local cnf bts.
        /// </summary>
        protected byte[] mLocalCnfBts = null;
        #endregion

        #region mLastUrl
        /// <summary>
        /// Represents the last URL.
        /// </summary>
        private string mLastUrl = string.Empty;
        #endregion

        #region mLastKey
        /// <summary>
        /// Represents the last key.
        /// </summary>
        private string mLastKey = string.Empty;
        #endregion

        #region mWww
        /// <summary>
        /// Represents the www.
        /// </summary>
        private WWW mWww = null;
        #endregion

        #region mElapseTime
        /// <summary>
        /// Represents the elapse time.
        /// </summary>
        private float mElapseTime = 0;
        #endregion

        #region sTimeoutTime
        /// <summary>
        /// Represents the timeout time.
        /// </summary>
        protected static float sTimeoutTime = 3;
        #endregion

        #region mLoaded
        /// <summary>
        /// Represents the loaded.
        /// </summary>
        protected bool mLoaded = false;
        #endregion

        #region DlgCheck
        /// <summary>
        /// Given a key and the MD5 of the cached bytes, returns true when the config must be
        /// fetched again.
        /// </summary>
        public delegate bool DlgCheck(string key, string md5);
        #endregion

        #region DlgUrl
        /// <summary>
        /// Maps a config key to the URL it is downloaded from.
        /// </summary>
        public delegate string DlgUrl(string key);
        #endregion

        #region LoadAssets(MonoBehaviour mono, System.Action dlg)
        /// <summary>
        /// Loads the assets.
        /// </summary>
        /// <returns>The assets.</returns>
        /// <param name="mono">Mono.</param>
        /// <param name="dlg">Dlg.</param>
        public virtual void LoadAssets(MonoBehaviour mono, System.Action dlg)
        {
            // Each concrete manager overrides this to store its callback in mDlg and call
            // LoadAssetsWithKey with its own key.
            throw new System.Exception("I am a interface, please override me!");
        }
        #endregion

        #region Init()
        /// <summary>
        /// Init this instance.
        /// </summary>
        protected virtual void Init()
        {
            // Resets the completion flag before a new parse or download starts; subclasses may add
            // their own reset work.
            mIsComplete = false;
        }
        #endregion

        #region LoadAssetsWithKey(MonoBehaviour runner, DlgCheck dlgCk, DlgUrl dlgUrl)
        /// <summary>
        /// Loads the assets with key.
        /// </summary>
        /// <returns><c>true</c>, if assets with key was loaded, <c>false</c> otherwise.</returns>
        /// <param name="dlgCk">Dlg ck.</param>
        /// <param name="dlgUrl">Dlg URL.</param>
        protected void LoadAssetsWithKey(MonoBehaviour runner, DlgCheck dlgCk, DlgUrl dlgUrl, string key)
        {
            // The cache is read even when a download follows, because its hash decides which path
            // is taken. When no cache file exists this is null and is still handed to
            // CalculateMd5.
            mLocalCnfBts = LoadLocalAssets(key + SUFFIX_CFG);
            string md5 = CocUIUtility.CalculateMd5(mLocalCnfBts);
            // A false result means the cached copy is current.
            if (!dlgCk(key, md5))
            {
                // The first load parses the cached bytes. Later calls keep the already parsed data
                // and only fire the callback again, so the caller gets a completion signal on
                // either path.
                if (!mLoaded)
                {
                    Init();
                    LoadAssetsFromFile(key);
                }
                else
                {
                    OnLoadAssetsComplete();
                }
            }
            else
            {
                // Reset so that, until the download completes and OnLoadAssetsComplete sets it
                // again, a later call with a current cache takes the parse-from-file path instead
                // of assuming parsed data exists.
                mLoaded = false;
                Init();
                // The key is also passed as the download argument, so OnFileDownloadFinished knows
                // which cache file to write.
                string sUrl = dlgUrl(key);
                mLastUrl = sUrl;
                mLastKey = key;
                // Completion is asynchronous on this path and arrives through
                // OnFileDownloadFinished.
                FileDownloadManager.Instance.AddFile(sUrl, this, key);
            }
        }
        #endregion

        #region LoadAssetsFromFile(string key)
        /// <summary>
        /// Loads the assets from file.
        /// </summary>
        /// <returns><c>true</c>, if assets from file was loaded, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        protected virtual void LoadAssetsFromFile(string key)
        {
            // The file is read again only when LoadAssetsWithKey has not already filled the
            // buffer.
            if (this.mLocalCnfBts == null)
            {
                mLocalCnfBts = LoadLocalAssets(key + SUFFIX_CFG);
            }
            // Parsing comes before completion so the callback sees populated data. The buffer is
            // dropped afterwards because it is no longer needed.
            ParseServerConf(mLocalCnfBts);
            OnLoadAssetsComplete();
            mLocalCnfBts = null;
        }
        #endregion

        #region ParseServerConf
        /// <summary>
        /// Parses the server conf.
        /// </summary>
        /// <param name="bts">Bts.</param>
        protected virtual void ParseServerConf(byte[] bts)
        {

        }
        #endregion

        #region OnLoadAssetsComplete()
        /// <summary>
        /// Raises the load assets complete event.
        /// </summary>
        protected virtual void OnLoadAssetsComplete()
        {
            // The callback runs before mLoaded is set, so on a first load mLoaded is still false
            // inside the callback.
            if (mDlg != null)
            {
                mDlg();
            }
            mLoaded = true;
        }
        #endregion

        #region LoadLocalAssets(string sName)
        /// <summary>
        /// Loads the local assets.
        /// </summary>
        /// <returns>The local assets.</returns>
        /// <param name="sName">S name.</param>
        protected byte[] LoadLocalAssets(string sName)
        {
            // Files sit directly in Application.persistentDataPath. A missing file yields null
            // rather than an exception.
            string sPath = Application.persistentDataPath + @"/" + sName;
            if (!File.Exists(sPath))
            {
                return null;
            }

            byte[] bts = File.ReadAllBytes(sPath);
            return bts;
        }
        #endregion

        #region SaveToLocalAssets(string sName, byte[] bts)
        /// <summary>
        /// Saves to local assets.
        /// </summary>
        /// <param name="sName">S name.</param>
        /// <param name="bts">Bts.</param>
        protected void SaveToLocalAssets(string sName, byte[] bts)
        {
            // Overwrites any existing cache file of the same name.
            string sPath = Application.persistentDataPath + @"/" + sName;
            File.WriteAllBytes(sPath, bts);
        }
        #endregion

        #region CopyCombatToObject(Hashtable srcHs, object tgtObj, System.Type upTp)
        /// <summary>
        /// Copies the combat to object.
        /// </summary>
        /// <param name="srcHs">Source hs.</param>
        /// <param name="tgtObj">Target object.</param>
        /// <param name="upTp">Up tp.</param>
        protected void CopyCombatDataToObject(Hashtable srcHs, object tgtObj, System.Type upTp)
        {
            // Copies one row twice: first into the flat fields of tgtObj, then into a new element
            // appended to tgtObj's generic list field whose element type is upTp or derives from
            // it. Rows that share an id therefore build one object with one list entry per row, so
            // three rows for one id give a list of three.
            CopySameProperties(srcHs, tgtObj);
            FieldInfo fInfo = GetUpgradeField(tgtObj, upTp);
            if (fInfo == null)
            {
                // With no matching list field, only the flat copy is done.
                return;
            }

            object lstObj = fInfo.GetValue(tgtObj);
            if (lstObj == null)
            {
                // The list is created through its parameterless constructor when the first row
                // arrives.
                lstObj = System.Activator.CreateInstance(fInfo.FieldType);
                fInfo.SetValue(tgtObj, lstObj);
            }

            System.Type upType = fInfo.FieldType.GetGenericArguments()[0];
            object upObj = System.Activator.CreateInstance(upType);
            CopySameProperties(srcHs, upObj);
            // Add is found by name because the list's element type is known only at runtime.
            System.Reflection.MethodInfo method = fInfo.FieldType.GetMethod("Add");
            method.Invoke(lstObj, new object[] { upObj });
        }
        #endregion

        #region GetUpgradeField(object tgtObj, System.Type upTp)
        /// <summary>
        /// Gets the upgrade field.
        /// </summary>
        /// <returns>The upgrade field.</returns>
        /// <param name="tgtObj">Target object.</param>
        /// <param name="upTp">Up tp.</param>
        protected FieldInfo GetUpgradeField(object tgtObj, System.Type upTp)
        {
            // Returns the first public field, in reflection order, whose type is generic and whose
            // first generic argument is upTp or a subclass of it. Returns null when no field
            // qualifies.
            FieldInfo[] fields = tgtObj.GetType().GetFields();
            foreach (FieldInfo fi in fields)
            {
                if (!fi.FieldType.IsGenericType)
                {
                    continue;
                }

                System.Type tp = fi.FieldType.GetGenericArguments()[0];
                if (tp == upTp || tp.IsSubclassOf(upTp))
                {
                    return fi;
                }
            }
            return null;
        }
        #endregion

        #region CopySameProperties(Hashtable hs, object target)
        /// <summary>
        /// Copies the same properties.
        /// </summary>
        /// <param name="hs">Hs.</param>
        /// <param name="target">Target.</param>
        public void CopySameProperties(Hashtable hs, object target)
        {
            // Matches public instance fields by name against Hashtable keys; constants and statics
            // are skipped. A missing key leaves value null, and such a field is never assigned, so
            // it keeps its initial value.
            FieldInfo[] fieldInfos = target.GetType().GetFields();
            System.Type targetType = target.GetType();
            object srcObj = null;

            foreach (FieldInfo fieldInfo in fieldInfos)
            {
                if (fieldInfo.IsLiteral || fieldInfo.IsStatic)
                {
                    continue;
                }
                string sName = fieldInfo.Name;
                object value = null;
                if (hs.ContainsKey(sName))
                {
                    value = hs[sName];
                }
                // JsonDataReflector decides for each field whether the value counts as empty; such
                // fields are left as they are.
                bool bIsNull = JsonDataReflector.Instance.IsNull(fieldInfo, value);
                if (bIsNull)
                {
                    continue;
                }
                if (value != null)
                {
                    try
                    {
                        // An unsupported field type makes ConvertType return null, so the field
                        // keeps its value. A parse failure is logged, and the loop moves on to the
                        // next field.
                        srcObj = ConvertType(fieldInfo.FieldType, value);
                        if (srcObj != null)
                        {
                            fieldInfo.SetValue(target, srcObj);
                        }
                    }
                    catch (System.Exception e)
                    {
                        UnityEngine.Debug.LogWarning("Config field '" + sName + "' could not take value '" + value + "': " + e.Message);
                    }
                }
            }
        }
        #endregion

        #region ConvertType(Type tgtType, object srcObj)
        /// <summary>
        /// Converts the type.
        /// </summary>
        /// <returns>The type.</returns>
        /// <param name="tgtType">Target type.</param>
        /// <param name="srcObj">Source object.</param>
        private object ConvertType(System.Type tgtType, object srcObj)
        {
            // Every value goes through its string form, so a JSON number 5 and the string "5" both
            // become int 5. Parse throws on malformed text, and CopySameProperties catches that.
            // float.Parse uses the current culture. Enum text may be a member name or its number.
            // Any other type, including lists, returns null.
            string szv = srcObj.ToString();
            if (typeof(int) == tgtType)
            {
                int iv = System.Int32.Parse(szv);
                return iv;
            }
            else if (typeof(string) == tgtType)
            {
                return szv;
            }
            else if (tgtType.IsEnum)
            {
                object enumObj = System.Enum.Parse(tgtType, srcObj.ToString());
                return enumObj;
            }
            else if (typeof(float) == tgtType)
            {
                float fv = float.Parse(szv);
                return fv;
            }
            else if (typeof(bool) == tgtType)
            {
                bool bv = bool.Parse(szv);
                return bv;
            }
            else if (typeof(CryptoIntVar) == tgtType)
            {
                // Crypto types are built through their explicit conversions from the parsed int or
                // float.
                CryptoIntVar civ = (CryptoIntVar)System.Int32.Parse(szv);
                return civ;
            }
            else if (typeof(CryptoFloatVar) == tgtType)
            {
                CryptoFloatVar cfv = (CryptoFloatVar)float.Parse(szv);
                return cfv;
            }
            return null;
        }
        #endregion

        #region OnFileDownloadFinished(string text)
        /// <summary>
        /// Null bytes leave all state unchanged and mDlg is not called. Otherwise the bytes are
        /// parsed first, then cached under args as the key, so the next start can hash the saved
        /// file.
        /// </summary>
        public void OnFileDownloadFinished(string fName, string text, byte[] bts, object args)
        {
            if (bts == null)
            {
                return;
            }

            string key = args as string;
            ParseServerConf(bts);
            SaveToLocalAssets(key + SUFFIX_CFG, bts);
            OnLoadAssetsComplete();
        }
        #endregion
    }
}
