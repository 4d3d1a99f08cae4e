/*
 * Loads the army asset bundle once through WoeLuaProxy's async loader and keeps it. Every later
 * request finds the cached bundle and calls its callback at once.
 */
using Gof;
using IxleRia;
using UnityEngine;

namespace CocUI {
    public class InReviewResourceManager : Singleton<InReviewResourceManager> {
        private InReviewResourceManager() { }
        private const string cArmyAbName = "avatar/armies";
        private AssetBundle mArmyAb;

        public AssetBundle ArmyAssetBundle {
            get {
                return mArmyAb;
            }
        }

        private System.Action mAbDlg;
        public void LoadArmyResources(System.Action dlg) {
            // The callback is held in a single field, so a second call made while the load is
            // still running replaces the first caller's callback.
            mAbDlg = dlg;
            if (null != mArmyAb) {
                OnAvatarAssetBundleLoaded(cArmyAbName, mArmyAb);
                return;
            }
            WoeLuaProxy.Instance.LoadAssetBundleAsync(cArmyAbName, OnAvatarAssetBundleLoaded);
        }

        private void OnAvatarAssetBundleLoaded(string aName, AssetBundle ab) {
            mArmyAb = ab;
            if (null != mAbDlg) {
                mAbDlg();
            }
        }

    }
}
