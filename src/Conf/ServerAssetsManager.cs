/*
 * Keeps a set of server-listed asset files in Application.persistentDataPath in step with a
 * manifest of FileAssets entries, each holding a name, a download URL and an md5.
 * ExtractResourcesToLocal is a standalone coroutine that copies the bundled copies out of
 * streaming assets. LoadAssets first reads the local manifest into mLocalCnfs, then fetches the
 * server manifest through the base class into mFileCnfs. OnLoadAssetsComplete then starts
 * LoadAndSaveAssets on mRunner, which LoadAssets must have set. That coroutine downloads each
 * entry whose local copy is absent or has a different md5, re-reads the local manifest and finally
 * calls mDlg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SgJson;

namespace Conf
{
    public class ServerAssetsManager : BaseConf<ServerAssetsManager>
    {
        public const string CFG_KEY = "cnf_client_file_assets";
        private const string DEF_DIR = "BuildServerAssets";
        private MonoBehaviour mRunner;
        private List<FileAssets> mLocalCnfs;
        private List<FileAssets> mFileCnfs;

        /// <summary>
        /// 将文件资源解压到
        /// </summary>
        /// <returns></returns>
        public static IEnumerator ExtractResourcesToLocal()
        {
            // Source and target both live in a BuildServerAssets subfolder; backslashes become
            // forward slashes so the "://" test and WWW see URL-style paths.
            string cpDir = System.IO.Path.Combine(Application.streamingAssetsPath, DEF_DIR);
            cpDir = cpDir.Replace("\\", "/");
            string tgtDir = System.IO.Path.Combine(Application.persistentDataPath, DEF_DIR);
            tgtDir = tgtDir.Replace("\\", "/");
            System.IO.Directory.CreateDirectory(tgtDir);
            string tgtFile = System.IO.Path.Combine(tgtDir, CFG_KEY + ".coc");
            // The presence of the target manifest is the only marker of a finished extraction, so
            // once it exists the whole copy is skipped on later runs.
            if (System.IO.File.Exists(tgtFile))
            {
                yield break;
            }

            // 资源文件
            string inPath = System.IO.Path.Combine(cpDir, CFG_KEY + ".coc");
            byte[] fileBts = null;
            // Where streaming assets sit behind a URL scheme, the bytes have to be fetched with
            // WWW instead of File.ReadAllBytes.
            if (inPath.Contains("://"))
            {
                WWW www = new WWW(inPath);
                yield return www;
                fileBts = www.bytes;
            }
            else
            {
                fileBts = System.IO.File.ReadAllBytes(inPath);
            }
            string jsStr = NSSnsProxy.Instance.DecompressBytes(fileBts);
            ArrayList srcArr = SgJson.RuntimeJSON.jsonDecode(jsStr) as ArrayList;
            List<FileAssets> files = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<FileAssets>>(srcArr);
            // Each manifest entry is copied from the streaming folder to the target folder; names
            // that GetPathInDir rejects are skipped without a log.
            foreach (FileAssets file in files)
            {
                inPath = System.IO.Path.Combine(cpDir, file.fileName);
                inPath = inPath.Replace("\\", "/");
                string tgtPath = GetPathInDir(tgtDir, file.fileName);
                if (tgtPath == null)
                {
                    continue;
                }
                if (inPath.Contains("://"))
                {
                    WWW www = new WWW(inPath);
                    yield return www;
                    fileBts = www.bytes;
                    www.Dispose();
                }
                else
                {
                    fileBts = System.IO.File.ReadAllBytes(inPath);
                }
                // An existing target file of the same name is overwritten.
                System.IO.File.WriteAllBytes(tgtPath, fileBts);
            }
        }

        public override void LoadAssets(MonoBehaviour launcher, Action dlg)
        {
            mDlg = dlg;
            mRunner = launcher;
            // Reading the local manifest before the server fetch gives IsFileNeedDownload
            // something to compare md5 values against.
            LoadLocalFileAssetsFromFile();
            LoadAssetsWithKey(mRunner, new DlgCheck(IsAssetNeedUpdata),
                new DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string jsstr = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList srcLst = NSSnsProxy.Instance.jsonDecode(jsstr) as ArrayList;
            mFileCnfs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<FileAssets>>(srcLst);
        }

        protected override void OnLoadAssetsComplete()
        {
            base.OnLoadAssetsComplete();
            mRunner.StartCoroutine(LoadAndSaveAssets(0.2f));
        }

        /// <summary>
        /// Always true, so the server manifest is requested on every load regardless of key or md5.
        /// </summary>
        private bool IsAssetNeedUpdata(string key, string md5)
        {
            return true;
        }

        /// <summary>
        /// Resolves fileName under baseDir and returns null for an empty name or a result outside
        /// baseDir; e.g. "../x" resolves to the parent of baseDir, fails the prefix test and yields
        /// null. The appended separator stops a sibling folder such as "BuildServerAssetsX" from
        /// passing as "BuildServerAssets".
        /// </summary>
        private static string GetPathInDir(string baseDir, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string fullBase = System.IO.Path.GetFullPath(baseDir)
                .TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(
                System.IO.Path.Combine(baseDir, fileName));
            if (!fullPath.StartsWith(fullBase, StringComparison.Ordinal))
            {
                return null;
            }
            return fullPath;
        }

        private IEnumerator LoadAndSaveAssets(float delay)
        {
            for (int i = 0; i < mFileCnfs.Count;i++ )
            {
                // The delay is waited before every entry, including ones later skipped, so 20
                // entries take at least 4 seconds at 0.2.
                yield return new WaitForSeconds(delay);
                string outfile =
                    GetPathInDir(Application.persistentDataPath, mFileCnfs[i].fileName);
                if (outfile == null)
                {
                    Debug.LogError("Invalid file name: " + mFileCnfs[i].fileName);
                    continue;
                }
                bool bLoad = IsFileNeedDownload(mFileCnfs[i]);
                if(!bLoad){ continue; }
                WWW www = new WWW(mFileCnfs[i].fileUrl);
                yield return www;
                // A failed download leaves any existing local copy as it was and moves on to the
                // next entry.
                if (string.IsNullOrEmpty(www.error))
                {
                    System.IO.File.WriteAllBytes(outfile, www.bytes);
                }
                www.Dispose();
            }
            // Refreshes mLocalCnfs from the manifest now on disk before the completion callback
            // runs.
            LoadLocalFileAssetsFromFile();
            if (mDlg != null)
            {
                mDlg();
            }
        }

        /// <summary>
        /// Returns false only when a local manifest is loaded, the file exists under
        /// persistentDataPath, and some local entry with the same name has the same md5; a name
        /// match with a different md5 keeps scanning and ends in true.
        /// </summary>
        private bool IsFileNeedDownload(FileAssets svFile)
        {
            if (mLocalCnfs == null)
            {
                return true;
            }
            string localFile = Application.persistentDataPath +
                "/" + svFile.fileName;
            if (!System.IO.File.Exists(localFile))
            {
                return true;
            }
            else
            {
                foreach (FileAssets conf in mLocalCnfs)
                {
                    if (!svFile.fileName.Equals(conf.fileName))
                    {
                        continue;
                    }
                    else
                    {
                        if (svFile.md5.Equals(conf.md5))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        private void LoadLocalFileAssetsFromFile()
        {
            string tgtFile = Application.persistentDataPath +
                "/" + ServerAssetsManager.CFG_KEY + ".coc";
            // If the manifest is absent or fails to read, mLocalCnfs keeps its previous value,
            // which is null on the first run and makes every entry count as needing download.
            if (System.IO.File.Exists(tgtFile))
            {
                try
                {
                    byte[] bts = System.IO.File.ReadAllBytes(tgtFile);
                    string jsstr = NSSnsProxy.Instance.DecompressBytes(bts);
                    ArrayList srcLst = NSSnsProxy.Instance.jsonDecode(jsstr) as ArrayList;
                    mLocalCnfs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<FileAssets>>(srcLst);
                }
                catch (Exception ex)
                {
                    Debug.LogError("Load local file failed! please check it!" + ex.Message);
                }
            }
        }

        public class FileAssets
        {
            public string fileName = string.Empty;
            public string fileUrl = string.Empty;
            public string md5 = string.Empty;
        }
    }

}
