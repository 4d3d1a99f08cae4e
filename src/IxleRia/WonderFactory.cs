using System.Collections;
using System.Collections.Generic;
#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
using DalsaVan;
using UnityEngine;

namespace IxleRia
{
    /// <summary>
    /// 联盟神殿
    /// </summary>
    public sealed class WonderFactory
    {
        static private WonderFactory sInstance = null;

        private const string cLuaName = "LuaGiftFactory";

        private const string cAtlasName = "wonder/atlaswonders";
        AssetBundle mAtlasWonders;
        System.Action mDlg;

        //伟大建筑的参考uid
        private const int sRefWonderUid = 5555;
        private static int sWonderUid;

        private WonderFactory()
        { }
        public static WonderFactory Instance
        {
            get
            {
                if(sInstance == null)
                {
                    sInstance = new WonderFactory();
                    sInstance.Init();
                }
                return sInstance;
            }
        }
        public void LoadAssetbundle(System.Action dlg)
        {
            mDlg = dlg;
            AssetbundleManager.Instance.LoadAssetBundle(cAtlasName, cAtlasName, OnAssetbundleLoaded);
        }

        public void FreeAssetbundle()
        {
            AssetbundleManager.Instance.FreeAssetBundle(cAtlasName);
        }

        void OnAssetbundleLoaded(AssetBundle ab, string args)
        {
            mAtlasWonders = ab;
            if (mDlg != null)
                mDlg();
        }

        #region 属性
        List<WonderBuilding> mBuildings;

        #endregion

        #region 接口
        void Init()
        {
            mBuildings = new List<WonderBuilding>();

        }

        public WOEObject CreateWonder(string json)
        {
            return CreateWonder(json, cAtlasName);
        }

        public WOEObject CreateWonder(string json, string atlasName)
        {
            var ajson = SgJson.RuntimeJSON.jsonDecode(json) as Hashtable;
            if (ajson == null) return null;
            WonderData dt = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<WonderData>(ajson);
            return CreateWonder(dt, atlasName);
        }

        public WOEObject CreateWonder(WonderData dt)
        {
            return CreateWonder(dt, cAtlasName);
        }

        public WOEObject CreateWonder(WonderData dt, string atlasName)
        {
            var conf = Conf.BaseConf<Conf.WonderConfManager>.Instance.GetConf(dt.wonder_id);
            if (conf == null)
            {
                return null;
            }

            bool dirty = false;
            string pfbName = conf.pfbName;

            int leftTopPos = dt.leftTopPos;
            if (leftTopPos==0)
            {
                //找个空地
                MapPos centerPos = WOECamera.instance.GetCenter();
                MapPos someSpace = MapManager.instance.FindEmptyPos(centerPos, conf.buildingWidth, conf.buildingHeight);
                leftTopPos = WOEUtility.TwoDimenToOneDimen(someSpace, ObjectType.OT_Building);
                dirty = true;
            }

            if (dt.uniqueID==0)
            {
                dt.uniqueID = sRefWonderUid + sWonderUid;
                ++sWonderUid;
                dirty = true;
            }
            else if (dt.uniqueID >= sRefWonderUid + sWonderUid)
            {
                sWonderUid = dt.uniqueID - sRefWonderUid;
                ++sWonderUid;
            }

            dt.leftTopPos = leftTopPos;

            GameObject gObj = mAtlasWonders.LoadAsset<GameObject>(pfbName);
            Transform root = WOECamera.instance.activeSceneManager.root;
            GameObject assetObj = Object.Instantiate(gObj, Vector3.one, Quaternion.identity) as GameObject;
            WonderBuilding bdg = assetObj.GetComponent<WonderBuilding>();
            bdg.transform.SetParent(root);

            bdg.InitGift(dt);
            if (dirty)
                bdg.Dirty = true;

            //状态机
            WOECamera.instance.activeSceneManager.AttachHomeStateMachine(bdg);
            //添加到整体Dictionary中
            WOECamera.instance.activeSceneManager.AddBuildToDict(bdg);

            //触发创建完成事件
            WoeLuaProxy.Instance.OnWonderCreated(bdg);
            return bdg;

        }


        #region Gift Building
        public void Upgrade(int uid)
        {
            LuaFramework.Util.CallMethod(cLuaName, "Upgrade", uid);
        }

        public void CompleteUpgrade(int uid)
        {
            LuaFramework.Util.CallMethod(cLuaName, "CompleteUpgrade", uid);
        }
        #endregion


        #endregion

    }
}
