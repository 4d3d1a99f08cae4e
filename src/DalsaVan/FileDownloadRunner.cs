/*
 * MonoBehaviour that passes Unity's per-frame Update to each registered IDownloadRunner, in
 * registration order. Registration ignores duplicates, and the list is created on the first
 * AddRunner.
 */
using UnityEngine;
using System.Collections.Generic;
namespace DalsaVan
{
    public class FileDownloadRunner : MonoBehaviour
    {
        void Start()
        {
        }

        /// <summary>
        /// A runner may remove itself inside OnUpdate, as FileDownloadManager does in its Done
        /// state.
        /// </summary>
        void Update()
        {
            if (null == mRunners)
            {
                return;
            }
            for (int i = 0; i < mRunners.Count; i++)
            {
                mRunners[i].OnUpdate();
            }
        }

        private List<IDownloadRunner> mRunners = null;
        public void AddRunner(IDownloadRunner runner)
        {
            if (null == mRunners)
            {
                mRunners = new List<IDownloadRunner>();
            }
            if (!mRunners.Contains(runner))
            {
                mRunners.Add(runner);
            }
        }

        public void RemoveRunner(IDownloadRunner runner)
        {
            if (null == mRunners)
            {
                return;
            }
            mRunners.Remove(runner);
        }
    }
}
