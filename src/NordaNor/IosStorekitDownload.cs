/*
 * Posts a form to a URL through FileDownloadManager and reports the reply to the callback set by
 * Init, passing the transaction identifier back as the second argument. An empty reply raises a
 * retry counter and reports it through NSSnsEvent.sOnRetryTrigger without calling the callback. A
 * non-empty reply calls the callback, resets the counter and reports zero.
 */
using DalsaVan;
using UnityEngine;

namespace NordaNor
{
    public class IosStorekitDownload : Gof.Singleton<IosStorekitDownload>, IFileDownload
    {
        private int mRetryTimes = 0;
        System.Action<string, string> mDlg;

        public void Init(System.Action<string, string> dlg)
        {
            mDlg = dlg;
        }

        public void AddFile(string url, WWWForm form, string transactionIdentifier)
        {
            mRetryTimes = 0;
            FileDownloadManager.Instance.AddFile(url, form, this, transactionIdentifier);
        }
        #region IFileDownload members
        public void OnFileDownloadFinished(string fName, string text, byte[] bts, object args)
        {
            if (string.IsNullOrEmpty(text))
            {
                ++mRetryTimes;
                if (null != NSSnsEvent.sOnRetryTrigger && !NSSnsEvent.sDlgIsTargetNull(NSSnsEvent.sOnRetryTrigger))
                {
                    NSSnsEvent.sOnRetryTrigger(mRetryTimes);
                }
                return;
            }
            if (null != mDlg)
            {
                mDlg(text, args.ToString());
            }
            mRetryTimes = 0;
            if (null != NSSnsEvent.sOnRetryTrigger && !NSSnsEvent.sDlgIsTargetNull(NSSnsEvent.sOnRetryTrigger))
            {
                NSSnsEvent.sOnRetryTrigger(mRetryTimes);
            }
        }
        #endregion
    }
}
