/*
 * Queues HTTP requests by URL and runs them one at a time through a state machine that advances
 * once per frame. AddFile stores per-URL options and a callback, appends the URL to a queue and
 * wakes the machine; a FileDownloadRunner object, created on demand, calls OnUpdate every frame.
 * Each request goes through Load and WaitLoad, then Finished, or Failed followed by Retry. Every
 * failure and the final success are reported to the callback. When the queue empties the runner is
 * destroyed, and the machine stays idle until the next AddFile rebuilds it.
 */
using System.Collections.Generic;
using UnityEngine;
using Gof;
namespace DalsaVan
{
    public class FileDownloadManager : Singleton<FileDownloadManager>, IDownloadRunner
    {
        #region Fields
        /// <summary>
        /// URL of the request in flight. It is also the key into mDictDlgs for callbacks and
        /// retries.
        /// </summary>
        private string mLastFileName = string.Empty;

        private FileDownloadRunner mRunner = null;
        private List<string> mDownloadFiles = null;

        /// <summary>
        /// Current step of the per-frame state machine in OnUpdate.
        /// </summary>
        private DLSk mState = DLSk.None;
        /// <summary>
        /// Options and callback per URL. An entry survives failures and is removed only after a
        /// successful callback or by DeleteFile.
        /// </summary>
        private Dictionary<string, DlgArgs> mDictDlgs = null;
        /// <summary>
        /// Failed attempts counted for the current URL, compared with its retryTimes.
        /// </summary>
        private int mUsedTimes = 0;

        private WWW mWww = null;
        #endregion

        #region Structure
        /// <summary>
        /// Retry limit used by the short AddFile overloads. Zero or below means no limit, so a
        /// failing URL is retried forever.
        /// </summary>
        public static int sDefaultRetryTimes = -1;

        private enum DLSk
        {
            None = 0,
            Load,
            WaitLoad,
            Failed,
            Retry,
            Finished,
            Done
        }

        private class DlgArgs
        {
            public IFileDownload dlg = null;
            public WWWForm form = null;
            public byte[] bts = null;
            public object args = null;
            public int retryTimes = -1;
        }
        #endregion
        private FileDownloadManager()
        {
        }

        #region Manage File List
        public void AddFile(string fName, IFileDownload dlg, object args)
        {
            AddFile(fName, null, null, dlg, args, sDefaultRetryTimes);
        }

        public void AddFile(string fName, byte[] bts, IFileDownload dlg, object args)
        {
            AddFile(fName, null, bts, dlg, args, sDefaultRetryTimes);
        }

        public void AddFile(string fName, WWWForm form, IFileDownload dlg, object args)
        {
            AddFile(fName, form, null, dlg, args, sDefaultRetryTimes);            
        }

        /// <summary>
        /// If the URL already has options, the first ones are kept. The URL is still enqueued
        /// again, so it is requested once more with those options.
        /// </summary>
        public void AddFile(string fName, WWWForm form, byte[] bts, IFileDownload dlg, object args, int retryTimes)
        {
            SetDlgArgs(fName, form, bts, dlg, args, retryTimes);

            InitFilelist();
            InitRunner();
            mDownloadFiles.Add(fName);

            // Only an idle machine is restarted. A running one picks up the URL when the current
            // request finishes.
            if (mState == DLSk.None || mState == DLSk.Done)
            {
                mState = DLSk.Load;
            }
        }

        /// <summary>
        /// Dequeues the URL and drops its callback. If it is the request in flight, the jump to
        /// Finished disposes that request with no callback, because its entry is gone.
        /// </summary>
        public void DeleteFile(string fName)
        {
            if (mDownloadFiles.Contains(fName))
            {
                mDownloadFiles.Remove(fName);
            }
            if (mDictDlgs.ContainsKey(fName))
            {
                mDictDlgs.Remove(fName);
            }
            if (fName == mLastFileName)
            {
                mState = DLSk.Finished;
            }
        }

        private void InitDlgDict()
        {
            if (null != mDictDlgs)
            {
                return;
            }
            mDictDlgs = new Dictionary<string, DlgArgs>();
        }

        private void InitFilelist()
        {
            if (null != mDownloadFiles)
            {
                return;
            }
            mDownloadFiles = new List<string>();
        }

        /// <summary>
        /// The runner lives on its own DontDestroyOnLoad GameObject, so downloads keep running
        /// across scene loads; it is destroyed in the Done state.
        /// </summary>
        private void InitRunner()
        {
            if (null != mRunner)
            {
                return;
            }
            GameObject go = new GameObject();
            go.name = typeof(FileDownloadRunner).Name;
            mRunner = go.AddComponent<FileDownloadRunner>();
            mRunner.AddRunner(this);
            GameObject.DontDestroyOnLoad(go);
        }

        private void SetDlgArgs(
            string fName,
            WWWForm form, byte[] bts,
            IFileDownload dlg,
            object args,
            int retryTimes)
        {
            InitDlgDict();
            if (mDictDlgs.ContainsKey(fName))
            {
                return;
            }

            DlgArgs dlgArgs = new DlgArgs();
            dlgArgs.dlg = dlg;
            dlgArgs.form = form;
            dlgArgs.bts = bts;
            dlgArgs.args = args;
            dlgArgs.retryTimes = retryTimes;

            mDictDlgs.Add(fName, dlgArgs);
        }
        #endregion

        #region IDownloadRunner Members

        /// <summary>
        /// Called once per frame by the runner. Each call does at most one step, so a request takes
        /// several frames to go from queued to reported.
        /// </summary>
        public void OnUpdate()
        {
            switch (mState)
            {
                case DLSk.None:
                    break;

                case DLSk.Load:
                    StartDownloadFile();
                    break;

                case DLSk.WaitLoad:
                    CheckDownloadFile();
                    break;

                // Reports failure with null text and bytes but keeps the entry, because the retry
                // needs its form and bytes.
                case DLSk.Failed:
                    SendToDlg(mLastFileName, null, null, false);
                    mWww.Dispose();
                    mWww = null;
                    mState = DLSk.Retry;
                    break;

                case DLSk.Retry:
                    RetryDownloadFile();
                    break;

                // mWww is null when the machine arrives here from the retry limit or from
                // DeleteFile. So only a real successful response reaches the callback, which then
                // removes the entry.
                case DLSk.Finished:
                    if (null != mWww)
                    {
                        SendToDlg(mLastFileName, mWww.text, mWww.bytes, true);
                        mWww.Dispose();
                        mWww = null;
                    }

                    if (mDownloadFiles.Count > 0)
                    {
                        mState = DLSk.Load;
                    }
                    else
                    {
                        mState = DLSk.Done;
                    }
                    break;

                // Tears down the runner; a later AddFile finds mRunner null and creates a new one.
                case DLSk.Done:
                    if (null != mRunner)
                    {
                        mRunner.RemoveRunner(this);
                        GameObject.Destroy(mRunner.gameObject);
                        mRunner = null;
                    }
                    mState = DLSk.None;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Takes the head of the queue and resets the failure count for it.
        /// </summary>
        private void StartDownloadFile()
        {
            if (mDownloadFiles.Count > 0)
            {
                mLastFileName = mDownloadFiles[0];
                mDownloadFiles.Remove(mLastFileName);
                CreateWww(mLastFileName);

                mUsedTimes = 0;
                mState = DLSk.WaitLoad;
            }
            else
            {
                mState = DLSk.Done;
            }
        }

        /// <summary>
        /// E.g. with retryTimes 3, the first two failures raise the count to 1 and 2 and retry. The
        /// third failure reaches 3, so the URL is dropped after three attempts, each one reported
        /// as failed.
        /// </summary>
        private void RetryDownloadFile()
        {
            ++mUsedTimes;
            if (mDictDlgs.ContainsKey(mLastFileName))
            {
                DlgArgs dlgArgs = mDictDlgs[mLastFileName];
                if (dlgArgs.retryTimes > 0 &&
                    mUsedTimes >= dlgArgs.retryTimes)
                {
                    mUsedTimes = 0;
                    // Giving up goes through Finished with no request, so no success callback
                    // follows and the entry stays in mDictDlgs.
                    mState = DLSk.Finished;
                }
            }

            if (mState != DLSk.Finished)
            {
                CreateWww(mLastFileName);
                mState = DLSk.WaitLoad;
            }
        }

        /// <summary>
        /// A form takes priority over raw bytes, and with neither a plain GET is made. The name
        /// passed in is used directly as the URL.
        /// </summary>
        private void CreateWww(string url)
        {
            WWWForm form = null;
            byte[] bts = null;
            if ((null != mDictDlgs) &&
                mDictDlgs.ContainsKey(url))
            {
                DlgArgs dlgArgs = mDictDlgs[url];
                form = dlgArgs.form;
                bts = dlgArgs.bts;
            }

            if (null != form)
            {
                mWww = new WWW(url, form);
            }
            else if (null != bts)
            {
                mWww = new WWW(url, bts);
            }
            else
            {
                mWww = new WWW(url);
            }
        }

        /// <summary>
        /// clearKey is true only for success, so failed URLs keep their options for the next
        /// attempt.
        /// </summary>
        private void SendToDlg(string fName, string text, byte[] bts, bool clearKey)
        {
            if (!mDictDlgs.ContainsKey(fName))
            {
                return;
            }
            DlgArgs dlgArgs = mDictDlgs[fName];
            if (null != dlgArgs.dlg)
            {
                dlgArgs.dlg.OnFileDownloadFinished(fName, text, bts, dlgArgs.args);
            }
            if (clearKey)
            {

                mDictDlgs.Remove(fName);
            }
        }

        /// <summary>
        /// Polls without blocking; any non-empty error string counts as a failure.
        /// </summary>
        private void CheckDownloadFile()
        {
            if (!mWww.isDone)
            {
                return;
            }

            if (!string.IsNullOrEmpty(mWww.error))
            {
                mState = DLSk.Failed;
            }
            else
            {
                mState = DLSk.Finished;
            }
        }
        #endregion
    }
}
