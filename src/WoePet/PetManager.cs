/*
 * Singleton that caches each user's pets by uid and builds pet avatars from asset bundles shared
 * by reference count. LoadPetData sends a request and keeps a callback per uid; when the reply
 * arrives the pets are stored and that callback runs once. CreatePetAvatar instantiates from an
 * already loaded bundle, or queues the request and starts one asynchronous load per asset name,
 * marking the name with a null entry while it loads. OnPetAssetbundleLoaded then serves every
 * queued request for that name. FreePetAvatar undoes one creation and unloads the bundle when its
 * count reaches zero.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

namespace WoePet {
    #region pet manager
    public class PetManager 
    {
        class AssetBundleRef {
            public AssetBundle ab;
            /// <summary>
            /// Number of live avatars made from ab: each creation adds one and each free takes one
            /// away.
            /// </summary>
            public int cnt;
        }
        class PetAsyncData {
            public Transform tgt;
            public PetData dt;
            public Action<UIWoePet> dlg;

            public PetAsyncData(Transform tgt, PetData dt, Action<UIWoePet> dlg) 
            {
                this.tgt = tgt;
                this.dt = dt;
                this.dlg = dlg;
            }
        }
        
        const string cKeyUserPets = "user_pets.txt";

        Dictionary<string, UserPets> mPetDict;   
        Dictionary<string, Action<UserPets>> mDlgDict;
        Dictionary<string, AssetBundleRef> mAssetsDict;
        List<PetAsyncData> mWaitPets;

        private PetManager() {}

        static PetManager sInstance = null;

        public static PetManager Instance {
            get {
                if (sInstance != null)
                    return sInstance;
                // Init runs once here, before the instance is returned; mAssetsDict and mWaitPets
                // are created later, on the first avatar request.
                sInstance = new PetManager();
                sInstance.Init();
                return sInstance;
            }
        }

        void Init() {
            mPetDict = new Dictionary<string, UserPets> ();
            mDlgDict = new Dictionary<string, Action<UserPets>>();
        }

        public void LoadPetData(string uid, System.Action<UserPets> dlg) {
            if(null != dlg)
                mDlgDict[uid] = dlg;
            GetUserPetsEvent evt = new GetUserPetsEvent();
            evt.SetData(uid);
            evt.SetSnsDlg(OnUserPetsReceived);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        public PetData GetPetData(string uid, string place) {
            if (string.IsNullOrEmpty (uid)) {
                return null;
            }
            UserPets ePets = GetUserPets (uid);
            if (ePets == null) {
                return null;
            }
            // Returns the first pet whose place matches, or null when the user isn't cached or no
            // pet matches.
            for (int i = 0; i < ePets.pets.Count; i++) {
                if (place == ePets.pets [i].place) {
                    return ePets.pets [i];
                }
            }
            return null;
        }
        
        public UserPets GetUserPets(string uid) {
            if (!mPetDict.ContainsKey (uid)) {
                return null;
            }
            return mPetDict[uid];
        }

        public void AddPetData(string uid, UserPets pets) {
            if (!mPetDict.ContainsKey (uid)) {
                mPetDict.Add(uid, pets);
                return;
            }
            mPetDict [uid] = pets;
        }

        void OnUserPetsReceived(NSSnsEvent evt) {
            if (evt is GetUserPetsEvent) {
                GetUserPetsEvent gEvt = evt as GetUserPetsEvent;
                if (gEvt.code == ServerErrorCode.OK) {
                    UserPets pets = gEvt.Data;
                    // The uid comes from the reply data, so a stored callback is found only when
                    // it equals the uid that was requested.
                    string uid = pets.uid;
                    AddPetData (uid, pets);
                    if(mDlgDict.ContainsKey(uid)) {
                        mDlgDict[uid](pets);
                        // Removed after it runs, so each callback fires at most once.
                        mDlgDict.Remove(uid);
                    }
                }
            }
        }

        public void CreatePetAvatar(Transform tgt, PetData dt, Action<UIWoePet> dlg) {
            if (dt == null) {
                return;
            }
            if (null == mAssetsDict) {
                mAssetsDict = new Dictionary<string, AssetBundleRef>();
            }
            if (null == mWaitPets) {
                mWaitPets = new List<PetAsyncData>();
            }

            string asset_name = dt.Cnf.asset_name;
            PetAsyncData unoPet = null;
            UIWoePet wPet = null;
            // A present key with a null value means the bundle is still loading, so the request
            // waits in the queue.
            if(mAssetsDict.ContainsKey(asset_name)) {
                AssetBundleRef abRef = mAssetsDict[asset_name];
                if(null != abRef) {
                    wPet = CreatePetAvatarFromAssetbundle(abRef, tgt, dt);
                    if(null != dlg)
                        dlg(wPet);
                }
                else {
                    unoPet = new PetAsyncData(tgt, dt, dlg);
                    mWaitPets.Add(unoPet);
                }
            }
            else {
                unoPet = new PetAsyncData(tgt, dt, dlg);
                mWaitPets.Add(unoPet);
                // The null placeholder stops a second load of the same asset while the first is
                // still running.
                mAssetsDict.Add(asset_name, null);
                IxleRia.WoeLuaProxy.Instance.LoadAssetBundleAsync(asset_name, OnPetAssetbundleLoaded);
            }
        }

        public void FreePetAvatar(PetData dt) {
            if (dt == null) {
                return;
            }
            string asset_name = dt.Cnf.asset_name;
            if(mAssetsDict.ContainsKey(asset_name)) {
                AssetBundleRef abRef = mAssetsDict[asset_name];
                if(null == abRef) {
                    // When the bundle hasn't loaded yet, only the last matching waiting request is
                    // dropped; the load itself goes on.
                    int waitIdx = mWaitPets.FindLastIndex(w => w.dt == dt);
                    if(waitIdx >= 0)
                        mWaitPets.RemoveAt(waitIdx);
                }
                else {
                    // For example, two avatars give a count of 2. The first free leaves 1; the
                    // second reaches 0, unloads the bundle with its loaded objects and removes the
                    // key, so the next creation loads it again.
                    abRef.cnt--;
                    if(abRef.cnt <= 0) {
                        mAssetsDict[asset_name].ab.Unload(true);
                        mAssetsDict.Remove(asset_name);
                    }
                }
                Resources.UnloadUnusedAssets();
            }
        }

        public void OnPetAssetbundleLoaded(string assetName, AssetBundle ab) {
            AssetBundleRef abRef = new AssetBundleRef();
            abRef.ab = ab;
            abRef.cnt = 0;
            // Replaces the null placeholder; the count starts at 0 and goes up once for each
            // avatar made below.
            mAssetsDict[assetName]= abRef;
            // Walking backwards keeps the remaining indices valid while matching entries are
            // removed.
            for(int i = mWaitPets.Count - 1; i >= 0; i--) {
                PetAsyncData unPet = mWaitPets[i];
                if(assetName != unPet.dt.Cnf.asset_name)
                    continue;
                mWaitPets.RemoveAt(i);
                UIWoePet wPet = CreatePetAvatarFromAssetbundle(abRef, unPet.tgt, unPet.dt);
                if(null != unPet.dlg)
                    unPet.dlg(wPet);
            }
        }

        UIWoePet CreatePetAvatarFromAssetbundle(AssetBundleRef abRef, Transform tgt, PetData dt) {
            if(null == abRef)
                return null;
            if(string.IsNullOrEmpty(dt.sel_mode))
                dt.sel_mode = dt.Cnf.DefaultMode;
            // Counting here means every avatar made from this bundle is matched by one decrement
            // in FreePetAvatar.
            abRef.cnt++;
            GameObject prefab = abRef.ab.LoadAsset<GameObject>(dt.sel_mode);
            GameObject petObj = GameObject.Instantiate(prefab) as GameObject;
            UIWoePet wPet = petObj.GetComponent<UIWoePet>();
            // A UIWoePet is added when the prefab doesn't already carry one.
            if(null == wPet)
                wPet = petObj.AddComponent<UIWoePet>();
            wPet.SetTarget(tgt, dt);
            return wPet;
        }
    }
    #endregion
}
