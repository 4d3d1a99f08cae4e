/*
 * Lua礼物工厂
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;
using SgJson;
using UnityEngine;


namespace IxleRia
{
    /// <summary>
    /// Single factory that builds gift buildings; the first access to Instance creates it and runs
    /// Init before returning it.
    /// </summary>
    public sealed class LuaGiftFactory
    {
        /// <summary>
        /// Gift settings are filled from a decoded JSON table by JsonDataReflector. The constructor
        /// sets objectID to sRefGiftUid on every instance, and CreateGift later gives each gift its
        /// own uniqueID.
        /// </summary>
        public class GiftData : BuildingData
        {
            // building setting
            public int    buildingWidth;
            public int    buildingHeight;
            public int    colliderWidth;
            public int    colliderHeight;

            public int    clearTimeHour;
            public int    clearTimeMinute;
            public int    clearTimeSecond;
            public Resource clearResource;
            public int    clearCost;
 
            public string name = String.Empty;
            public string assetName = String.Empty;
            public float  uiYOffset = 2.2f;
            
            public GiftData()
            {
                objectID = sRefGiftUid;
            }
        }
        
        #region Const members
        private const string cLuaName    = "LuaGiftFactory";
        private const string cAtlasName  = "LuaAtlasGift";
        private const string cPfbName    = "LuaPfbGift";

        /// <summary>
        /// Base for both objectID and uniqueID: the first gift built gets uniqueID 6666, the next
        /// 6667, and so on.
        /// </summary>
        private const int    sRefGiftUid = 6666;
        #endregion

        #region Private members
        private AssetBundle   mAtlasGift;
        private AssetBundle   mPfbGift;
        private string        mAtlasGiftName;
        private string        mPfbGiftName;

        /// <summary>
        /// Counter shared by every CreateGift call in the process; it is only ever incremented.
        /// </summary>
        private static int    sGiftUid   = 0;
        #endregion

        // Factory is singleton
        private LuaGiftFactory() { }

        private static LuaGiftFactory sInstance = null;
        public static LuaGiftFactory Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new LuaGiftFactory();
                    sInstance.Init();
                }

                return sInstance;
            }
        }

        List<LuaGiftBuilding> mBuildings;

        private void Init()
        {
            mBuildings = new List<LuaGiftBuilding>();
        }

        public WOEObject CreateGift(string json)
        {
            return CreateGift(json, cAtlasName, cPfbName);
        }

        public WOEObject CreateGift(string json, string atlasName, string pfbName)
        {
            // Anything that does not decode to a Hashtable makes this overload return null before
            // any bundle is loaded or any object is created.
            Hashtable objHash = RuntimeJSON.jsonDecode(json) as Hashtable;
            if (objHash == null)
            {
                return null;
            }

            GiftData dt = JsonDataReflector.Instance.getCustomObjectFromJsonData<GiftData>(objHash);

            return CreateGift(dt, atlasName, pfbName);
        }

        public WOEObject CreateGift(GiftData dt)
        {
            return CreateGift(dt, cAtlasName, cPfbName);
        }

        /// <summary>
        /// Loads the bundles if needed, picks a free map spot, assigns IDs, instantiates the prefab
        /// under the build scene root, and then registers it with the scene manager's state machine
        /// and building dictionary.
        /// </summary>
        public WOEObject CreateGift(GiftData dt, string atlasName, string pfbName)
        {
            MapPos posRef = MapPos.Null;

            // Must run before the LoadAsset call below, which reads from mPfbGift.
            LoadGiftAssetbudles(atlasName, pfbName);

            // With int arguments, Random.Range excludes the upper bound, so the start cell is 1 to
            // 41 on each axis. FindEmptyPos then searches from there for room of the building's
            // width and height.
            posRef.x = UnityEngine.Random.Range(1, 42);
            posRef.y = UnityEngine.Random.Range(1, 42);

            posRef = MapManager.instance.FindEmptyPos(posRef, dt.buildingWidth, dt.buildingHeight);

            // The position is stored as the grid's one-dimensional index, the form that leftTopPos
            // holds.
            int pos4mGrid = WOEUtility.TwoDimenToOneDimen(posRef, ObjectType.OT_Building);
            dt.leftTopPos = pos4mGrid;

            // The current counter value is used before it advances, so the IDs run 6666, 6667 and
            // so on.
            dt.uniqueID = sRefGiftUid + sGiftUid;
            sGiftUid ++;

            GameObject prefab   = mPfbGift.LoadAsset<GameObject>(dt.assetName);
            Transform  rootRef  = WOECamera.instance.buildSceneManager.root;

            GameObject prefabObj  = UnityEngine.Object.Instantiate(prefab, Vector3.one, Quaternion.identity) as GameObject;
            // The prefab named by dt.assetName must carry a LuaGiftBuilding component, since it is
            // used without a null check.
            LuaGiftBuilding giftBdRef  = prefabObj.GetComponent<LuaGiftBuilding>();
            giftBdRef.transform.SetParent(rootRef);
            giftBdRef.InitGift(dt);

            WOECamera.instance.buildSceneManager.AttachHomeStateMachine(giftBdRef);
            WOECamera.instance.buildSceneManager.AddBuildToDict(giftBdRef);

            return giftBdRef;
        }

        public void Upgrade(int uid)
        {
            // Forwards to the Upgrade function of the Lua module named by cLuaName, with uid as
            // the only argument.
            LuaFramework.Util.CallMethod(cLuaName, "Upgrade", new object[] { uid });
        }

        public void CompleteUpgrade(int uid)
        {
            LuaFramework.Util.CallMethod(cLuaName, "CompleteUpgrade", new object[] { uid });
        }

        #region Private methods
        /// <summary>
        /// Reuses the cached bundles when both are loaded under the same names. Otherwise it
        /// unloads any old bundles with Unload(false), which leaves already loaded assets alive,
        /// then loads the new pair and remembers their names for the next comparison.
        /// </summary>
        private void LoadGiftAssetbudles(string atlasName, string pfbName)
        {
            if (null != mAtlasGift && null != mPfbGift && atlasName == mAtlasGiftName && pfbName == mPfbGiftName)
            {
                return;
            }

            ResourceManager resMgr = LuaHelper.GetResManager();
            if (null != mAtlasGift)
            {
                mAtlasGift.Unload(false);
            }
            if (null != mPfbGift)
            {
                mPfbGift.Unload(false);
            }
            mAtlasGift = resMgr.LoadBundle(atlasName);
            mPfbGift     = resMgr.LoadBundle(pfbName);
            mAtlasGiftName = atlasName;
            mPfbGiftName   = pfbName;
        }
        #endregion
    }
}
