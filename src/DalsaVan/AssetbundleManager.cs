/*
 * Reference-counts asset bundles loaded through WoeLuaProxy, so each name is loaded once and
 * shared. While a load is pending the name maps to null, and callers arriving meanwhile queue in
 * mAbWaits. OnAssetbundleLoaded stores the bundle, adds one reference per waiter and calls each
 * one. FreeAssetBundle drops a reference, or a pending waiter, and unloads the bundle when the
 * count reaches 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalsaVan
{
    public class AssetbundleManager
    {
        AssetbundleManager()
        {

        }


        private static AssetbundleManager sInstance = null;
        /// <summary>
        /// Created and initialised on first access.
        /// </summary>
        public static AssetbundleManager Instance
        {
            get
            {
                if (null == sInstance)
                {
                    sInstance = new AssetbundleManager();
                    sInstance.Init();
                }
                return sInstance;
            }
        }

        private class AssetBundleRef
        {
            /// <summary>
            /// Number of callers holding the bundle; at 0 or below it is unloaded.
            /// </summary>
            public int cnt = 0;
            public string assetName = string.Empty;
            public AssetBundle ab = null;
        }

        private class AbWaitRef
        {
            public string assetName = string.Empty;
            public string args = string.Empty;
            public Action<AssetBundle, string> dlg = null;
        }


        Dictionary<string, AssetBundleRef> mAssetDict;
        List<AbWaitRef> mAbWaits;
        void Init()
        {
            mAssetDict = new Dictionary<string, AssetBundleRef>();
            mAbWaits = new List<AbWaitRef>();
        }

        public void FreeAssetBundle(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                return;
            }

            if (mAssetDict.ContainsKey(assetName))
            {
                AssetBundleRef abRef = mAssetDict[assetName];
                if (null == abRef)
                {
                    // While the load is pending, freeing removes the newest waiter for the name so
                    // its callback never fires.
                    int waitIdx = mAbWaits.FindLastIndex(w => w.assetName == assetName);
                    if (waitIdx >= 0)
                    {
                        mAbWaits.RemoveAt(waitIdx);
                    }
                }
                else
                {
                    // Example: a count of 2 drops to 1 and the bundle stays; 1 drops to 0, the
                    // bundle unloads with its assets and the entry goes, so the next load starts
                    // fresh.
                    abRef.cnt--;

                    if (abRef.cnt <= 0)
                    {
                        mAssetDict[assetName].ab.Unload(true);
                        mAssetDict.Remove(assetName);
                    }
                }

                Resources.UnloadUnusedAssets();
            }
        }

        public void LoadAssetBundle(string assetName, string args, Action<AssetBundle, string> dlg)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                return;
            }

            // Example: the first load queues a waiter, stores null and starts the async load. A
            // second load before it finishes only queues. Once it loads, both waiters run and cnt
            // is 2. A third load then makes cnt 3 and calls back at once.
            if (mAssetDict.ContainsKey(assetName))
            {
                AssetBundleRef abRef = mAssetDict[assetName];
                if (null != abRef)
                {
                    abRef.cnt++;
                    if (null != dlg)
                    {
                        dlg(abRef.ab, args);
                    }
                }
                else // null == abRef
                {
                    AbWaitRef nWait = new AbWaitRef();
                    nWait.assetName = assetName;
                    nWait.args = args;
                    nWait.dlg = dlg;
                    mAbWaits.Add(nWait);
                }
                return;
            }
            else
            {
                AbWaitRef nWait = new AbWaitRef();
                nWait.assetName = assetName;
                nWait.args = args;
                nWait.dlg = dlg;
                mAbWaits.Add(nWait);

                mAssetDict.Add(assetName, null);

                IxleRia.WoeLuaProxy.Instance.LoadAssetBundleAsync(assetName, OnAssetbundleLoaded);
            }
        }

        private void OnAssetbundleLoaded(string assetName, AssetBundle ab)
        {
            AssetBundleRef nRef = new AssetBundleRef();
            nRef.assetName = assetName;
            nRef.ab = ab;
            nRef.cnt = 0;
            mAssetDict[assetName] = nRef;

            // Walking backwards keeps RemoveAt from skipping the next waiter.
            for (int i = mAbWaits.Count - 1; i >= 0; i--)
            {
                AbWaitRef wait = mAbWaits[i];
                if (assetName != wait.assetName)
                {
                    continue;
                }

                mAbWaits.RemoveAt(i);
                nRef.cnt++;

                if (null != wait.dlg)
                {
                    wait.dlg(nRef.ab, wait.args);
                }
            }
        }
    }
}
