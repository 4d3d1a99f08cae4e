using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LuaFramework;
using LuaInterface;
using SgJson;

using UnityEngine;

namespace IxleRia
{
    /// <summary>
    /// 为兼容旧服抛弃logicFlag.txt代理类，检测luascript.bundle是否存在判断是否用Lua场景代码
    /// </summary>
    public class WoeLuaProxy
    {
        
        private const string cLuaName = "WoeLuaProxy";
        private const string LuaFuncInit = "Init";
        private const string LuaFuncSns = "SnsReceived";
        private const string LuaFuncGameMode = "ChangedGameMode"; // 游戏场景模式
        private const string LuaFuncSneer = "OnSneerClick"; // 嘲讽因子
        private const string LuaFuncInAppStore = "OpenInAppStore"; // 商城
        private const string LuaFuncSocketReceived = "OnSocketReceived";
        private const string LuaFuncConf = "GetLuaConf";
        private const string LuaFuncCreateWonder = "OnWonderCreated";
        private const string LuaFuncWonderShop = "EnterWonderShop";

        [NoToLua]
        public void InitGateway(string text) {
            mData = JsonUtility.FromJson<GatewayData>(text);
        }

        [NoToLua]
        public void InitClientLuaVersion() {
            string filePath = CurrentAssetsPath("luaversion.txt", string.Empty);
            if (File.Exists(filePath)) {
                var aVer = JsonUtility.FromJson<LuaVersion>(File.ReadAllText(filePath));
                if(null != aVer) {
                    mClientVersion = aVer.version;
                    m_lua_ver = aVer.lua_ver;
                }
            }
        }

        [NoToLua]
        public void Init() {
            LuaManager m = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            m.DoFile(cLuaName);
            Util.CallMethod(cLuaName, LuaFuncInit);
            this.SetSnsReceived();
        }
        private WoeLuaProxy() {
        }

        private static WoeLuaProxy sInstance = null;

        public static WoeLuaProxy Instance {
            get {
                if (null == sInstance) {
                    sInstance = new WoeLuaProxy();
                }
                return sInstance;
            }
        }


        public bool InReview {
            get {
                return null != mData && 0 < mData.InReview;
            }
        }

        public bool HasArmySkin {
            get {
                return false;
            }
        }



        [NoToLua]
        public string LuaVer {
            get {
                return this.m_lua_ver;
            }
        }

        [NoToLua]
        public GatewayData GateData {
            get {
                return this.mData;
            }
        }

        [NoToLua]
        public string ClientLuaVersion {
            get {
                return mClientVersion;
            }
        }

        [NoToLua]
        public void CreateBuildScene() {
            if(null == mData || 0 >= mData.LuaEnable) { return; }
            ChangedGameMode((int)ModeSK.CreateBuild);
        }


        [NoToLua]
        public void EnterBuildMode() {
            ChangedGameMode((int)ModeSK.Build);
        }

        [NoToLua]
        public void EnterCustomMode() {
            ChangedGameMode((int)ModeSK.CustomEditor);
        }
        [NoToLua]
        public void EnterBattleMode() {
            ChangedGameMode((int)ModeSK.Battle);
        }
        [NoToLua]
        public void EnterFriendMode() {
            ChangedGameMode((int)ModeSK.Friend);
        }
        [NoToLua]
        public void ChangedGameMode(int mode) {
            Util.CallMethod(cLuaName, LuaFuncGameMode, mode);
        }

        [NoToLua]
        public void SetLoginData(Hashtable recv) {
            mSnsU = recv["u"].ToString();
            mSnsT = int.Parse(recv["t"].ToString());
        }

        [NoToLua]
        public void SetSnsReceived() {
            NSSnsProxy.Instance.addListener(SnsReceived, false);
        }

        [NoToLua]
        public void OnSneerClick(SneerClderData scData) {
            Util.CallMethod(cLuaName, LuaFuncSneer, scData);
        }

        [NoToLua]
        public void EnterWonderShop() {
            Util.CallMethod(cLuaName, LuaFuncWonderShop);
        }

        [NoToLua]
        public void OnWonderCreated(WonderBuilding scData) {
            Util.CallMethod(cLuaName, LuaFuncCreateWonder, scData);
        }

        [NoToLua]
        public int GetLuaConf(string cName) {
            if(null == mData || 0 >= mData.LuaEnable) {
                return 0;
            }
            object[] lst = Util.CallMethod(cLuaName, LuaFuncConf, cName);
            int val = int.Parse(lst[0].ToString());
            return val;
        }
        [NoToLua]
        public int HasLuaInAppStore {
            get {
                if (null == mData) { return 0; }
                return mData.HasLuaInAppStore;
            }
        }
        [NoToLua]
        public string ShopName {
            get {
                return mShopName;
            }
        }
        [NoToLua]
        public List<string> AppstoreIds {
            get {
                return mAppstroeIds;
            }
            set {
                mAppstroeIds = value;
            }
        }
        [NoToLua]
        public void OpenLuaInAppStore() {
            Util.CallMethod(cLuaName, LuaFuncInAppStore);
        }
        public ServerConfig RuningServerConfig {
            get {
                return AssetsHelper.Instance.SvConfig;
            }
        }

        public LuaTable NewLuaTable() {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (null == luaMgr ) { return null; }
            object[] aRets = luaMgr.DoString("return {}");
            return (LuaTable)aRets[0];
        }

        public LuaTable NewLuaTable(IList lst) {
            LuaTable aTable = NewLuaTable();
            int idx = 1;
            foreach (var obj in lst) {
                aTable[idx] = obj;
                ++idx;
            }
            return aTable;
        }

        public LuaTable NewLuaTable(IDictionary objs) {
            LuaTable aTable = NewLuaTable();
            foreach (var key in objs.Keys) {
                aTable[key.ToString()] = objs[key];
            }
            return aTable;
        }

        public string CurrentAssetsPath(string aName) {
            return this.CurrentAssetsPath(aName, ".unity3d");
        }

        private string CurrentAssetsPath(string aName, string ext) {
            string dataPath = Util.DataPath;
            if (null == mData || 0 >= mData.LuaEnable) {
                dataPath = Application.streamingAssetsPath + '/';
            }
            var filePath = dataPath + aName.ToLower() + ext;
            return filePath;
        }

        [NoToLua]
        public AssetBundle LoadAssetbundle(string aName) {
            string filePath = CurrentAssetsPath(aName);
            if (!File.Exists(filePath)) {
                return null;
            }
            var abConst = AssetBundle.LoadFromFile(filePath);
            return abConst;
        }


        [NoToLua]
        public void LoadAssetBundleAsync(string aName, Action<string, AssetBundle> dlg) {
            LuaForMonoProxy inst = LuaForMonoProxy.Instance;
            inst.StartCoroutine(LoadAssetBundleWww(aName, dlg));
        }

        /// <summary>
        /// 不管是加载StreamingAssets目录下的还是Persion目录下的都用WWW协程方式加载，(不过这种方法实测效率并没有大幅提升，历史原因mScene.unity3d读取方式没改)
        /// </summary>
        /// <param name="aName"></param>
        /// <param name="dlg"></param>
        /// <returns></returns>
        private IEnumerator LoadAssetBundleWww(string aName, Action<string, AssetBundle> dlg) {
            if(RuntimePlatform.Android != Application.platform || (null != mData && 0 < mData.LuaEnable)) {
                var ab = LoadAssetbundle(aName);
                if (null != dlg) {
                    dlg(aName, ab);
                }
                yield break;
            }
            string path = CurrentAssetsPath(aName);

            var www = new WWW(path);
            yield return www;

            if (string.IsNullOrEmpty(www.error)) {
                if (null != dlg) {
                    dlg(aName, www.assetBundle);
                }
            } else {
                if (null != dlg) {
                    dlg(aName, null);
                }
            }
        }


        public void CreateWwwRequest(string data, LuaFunction func) {
            CreateWwwRequest(LuaHelper.GetPanelManager(), data, func);
        }

        public void CreateWwwRequest(MonoBehaviour runner, string data, LuaFunction func) {
            runner.StartCoroutine(AynscCreateWwwRequest(data, func));
        }

         /// <summary>
         /// 加载本地地图符号
         /// </summary>
         /// <param name="json"></param>
        public void LoadLocalMapResources(string json) {
             LevelSaveData.Instance.FillMapResourcesFromJson(json);
        }


        public string CryptoBytes(byte[] bts) {
            string aStr = NSSnsProxy.Instance.DecompressBytes(bts);
            return aStr;
        }

        public string SnsU {
            get {
                return mSnsU;
            }
        }

        public int SnsT {
            get {
                return mSnsT;
            }
        }

        public byte[] CryptoString(string str) {
            byte[] bts = NSSnsProxy.Instance.CompressString(str);
            return bts;
        }

        /// <summary>
        /// 获得语言映射关系
        /// </summary>
        /// <returns></returns>
        public string GetLocalizationString(string key) {
            return Conf.LangMappingKeys.GetString(key);
        }

        /// <summary>
        /// 进兵器工坊 city/arsenal_fs 当前用到了PVE练兵场
        /// </summary>
        public void EnterShop() {
            ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            shopUI.Init();
        }

        /// <summary>
        /// 与城池关联的四个主要tab
        /// </summary>
        /// <param name="sub"></param>
        public void EnterShop(int sub) {
            ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            shopUI.Init();
            if(0==sub) {
                shopUI.OnTreasureClick();
            }else if(1==sub) {
                shopUI.OnResourcesClick();
            }else if(2==sub) {
                shopUI.OnHeroAndEquipmentClick();
            }else if(3==sub) {
                shopUI.OnArmyClick();
            } else if(4==sub) {
                shopUI.OnDefensesClick();
            } else if(5==sub) {
                shopUI.OnDecorationsClick();
            }
        }


        public void AppstoreInit() {
            AppstroeInitWithIds(mAppstroeIds);
        }

        public void ClearKeychain() {
            DalsaVan.LocalStorageUtility.Instance.ClearDeviceID();
        }

        /// <summary>
        /// appstore商品是否可用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsAppstoreAvailable(string id) {
            return false;
        }

        public void AppstoreInitWithJson(string json) {
            ArrayList array = RuntimeJSON.jsonDecode(json) as ArrayList;
            List<string> ids = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<string>>(array);
            AppstroeInitWithIds(ids);
        }

        public void AppstroeInitWithIds(List<string> ids) {
            if (null == ids) { return; }
            if (0 < this.HasLuaInAppStore) {
            }

        }

        /// <summary>
        /// 启动sdk支付流程
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="productName"></param>
        /// <param name="productPrice"></param>
        public void StartSdkPay(string productId, string productName, double productOrignalPrice, double productPrice) {
            string package_id = productId;
            StartSdkPay(package_id, productId, productName, productOrignalPrice, productPrice);
        }

        /// <summary>
        /// 启动sdk支付流程
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="productName"></param>
        /// <param name="productPrice"></param>
        public void StartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice) {
            if (null == NordaNor.IPlatform.Current) { return; }
            string guid = PlayerManager.instance.Player.GUID;
            mShopName = productName;
            NordaNor.IPlatform.Current.CocStartSdkPay(package_id, productId, productName, productOrignalPrice, productPrice, guid);
            
        }
        /// <summary>
        /// 从服务端Json字符串解析对象，json是映射behind代码json表的
        /// </summary>
        /// <param name="stype"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        public object GetCustomDataFromJson(string stype, string json) {
            Type aType = Type.GetType(stype);
            Hashtable objs = RuntimeJSON.jsonDecode(json) as Hashtable;
            var aObj = JsonDataReflector.Instance.getObjectFromJsonData(aType, objs);
            return aObj;
        }

        public void AddHero(string json) {
            if (null == PlayerManager.instance) { return;}
            Hashtable hs = RuntimeJSON.jsonDecode(json) as Hashtable;
            var aHero = JsonDataReflector.Instance.getCustomObjectFromJsonData<HeroData>(hs);
            PlayerManager.instance.Player.AddHero(aHero);
            ItemDataManager.Instance.AddHero(aHero);
        }

        public void OpenVipUI(Transform root) {
            PlayerData playerData = PlayerManager.instance.Player;
            VipPreviewUI.Open(root, playerData.vip.cost);
        }

        public void OpenLotteryGift() {
            UILotteryMachine machine = UILotteryMachine.sInstance;
            if(null == machine) {
                machine = GameObject.Instantiate(PrefabAssets.Instance.prefabLottery);
                machine.transform.parent = CocGameManager.instance.ShopUI.transform.parent;
                machine.transform.localPosition = Vector3.zero;
                machine.transform.localScale = Vector3.one;
            }

            machine.OpenBronzeSlot();

        }

        public void OpenDailyGift() {
            Transform parent = CocGameManager.instance.ShopUI.transform.parent;
            DailyGiftsUI.Open(parent, null);
        }


        public void SetArmyMaterial(int aid, int lv, int val) {
            WoeArmyMaterialsUtil.Instance.SetArmyMapping(aid, lv, val);
        }


        public void SetComponentFieldValue(string cPath, string comName, string fldName, object val) {
            GameObject go = GameObject.Find(cPath);
            if (null == go) { return; }
            SetComponentFieldValue(go, comName, fldName, val);
        }


        public void SetComponentFieldValue(GameObject go, string comName, string fldName, object val) {
            Component aCom = go.GetComponent(comName);
            if (null == aCom) {
                return;
            }
            SetInstanceFieldValue(aCom, fldName, val);
        }
        
        public void SetInstanceFieldValue(object obj, string fldName, object val) {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static;
            FieldInfo aFld = obj.GetType().GetField(fldName, flags);
            if (null == aFld) {
                return;
            }
            aFld.SetValue(obj, val);
        }

        /// <summary>
        /// 调用单例类,通过单例属性
        /// 这由于Lua调用C#带来的性能和效率缺失，建议只在非主逻辑调用才使用这种遍历调用方式，实测20W调用有26秒
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="instName">静态属性.instance {get; }</param>
        /// <param name="methodName"></param>
        /// <param name="args"></param>
        public void CallPropertySingletonMethod(string typeName, string instName, string methodName, params object[] args) {
            Type tp = Type.GetType(typeName);
            if (null == tp) {
                return;
            }
            PropertyInfo fldIns = tp.GetProperty(instName);
            if (null == fldIns) {
                return;
            }
            object inst = fldIns.GetValue(null, null);
            if (null == inst) {
                return;
            }
            CallInstanceMethod(tp, inst, methodName, args);
        }

        /// <summary>
        /// 调用单例类,通过单例静态字段
        /// 这由于Lua调用C#带来的性能和效率缺失，建议只在非主逻辑调用才使用这种遍历调用方式,实测20W调用有26秒，
        /// 重复15W次setmemtabale 相关计算耗时约3秒
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="instName">静态字段.instance</param>
        /// <param name="methodName"></param>
        /// <param name="args"></param>
        public void CallFieldSingletonMethod(string typeName, string instName, string methodName, params object[] args) {
            Type tp = Type.GetType(typeName);
            if (null == tp) {
                return;
            }
            FieldInfo fldIns = tp.GetField(instName);
            if (null == fldIns) {
                return;
            }
            object inst = fldIns.GetValue(null);
            if (null == inst) {
                return;
            }
            CallInstanceMethod(tp, inst, methodName, args);
        }



        public void CallComponentMethod(string cPath, string comName, string methodName, params object[] args) {
            GameObject go = GameObject.Find(cPath);
            if (null == go) { return; }
            CallComponentMethod(go, comName, methodName, args);
        }

        public void CallComponentMethod(GameObject go, string comName, string methodName, params object[] args) {
            Component aCom = go.GetComponent(comName);
            if (null == aCom) {
                return;
            }
            CallInstanceMethod(aCom.GetType(), aCom, methodName, args);
        }

        public void CallInstanceMethod(Type instType, object inst, string methodName, object[] args) {
            MethodInfo md = GetCustomMethodInfo(instType, methodName, args);
            if(null == md) {
                return;
            }

            md.Invoke(inst, args);
        }

        /// <summary>
        /// 兼容处理
        /// </summary>
        /// <param name="inst"></param>
        /// <param name="mdName"></param>
        /// <param name="args"></param>
        public object CallInstMethod(object inst, string mdName, object[] args) {
            Type instType = inst.GetType();
            MethodInfo method = GetCustomMethodInfo(instType, mdName, args);
            if (null == method) {
                return null;
            }
            object retVal = method.Invoke(inst, args);
            return retVal;
        }

        public object CallMethodByName(object inst, string tpName, string mdName, object[] args) {
            Type instType = Type.GetType(tpName);
            MethodInfo md = GetCustomMethodInfo(instType, mdName, args);
            if (null == md) {
                return null;
            }
            object retVal = md.Invoke(inst, args);
            return retVal;
        }

        /// <summary>
        /// 自定义反射: 尽可能靠近一点原生的调用方式 
        /// </summary>
        /// <param name="srcTp"></param>
        /// <param name="methodName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private MethodInfo GetCustomMethodInfo(Type srcTp, string methodName, object[] args) {
            var mds = srcTp.GetMethods();
            for (int i = 0; i < mds.Length; ++i) {
                var md = mds[i];
                if (methodName != md.Name) { continue; }
                var pLst = md.GetParameters();
                if (args.Length != pLst.Length) { continue; }
                bool isMatch = true;
                var converted = new object[args.Length];
                for (int j = 0; j < args.Length; ++j) {
                    var aObj = ConvertToType(args[j], pLst[j].ParameterType);
                    if (null != aObj) {
                        converted[j] = aObj;
                        continue;
                    }
                    isMatch = false;
                    break;
                }
                if (isMatch) {
                    Array.Copy(converted, args, args.Length);
                    return mds[i];
                }
            }
            return null;
        }


        private object ConvertToType(object obj, Type tp) {
            if (null == obj) {
                return null;
            }
            if (obj.GetType() == tp) {
                return obj;
            }
            if (obj is double) {
                if (typeof(int) == tp) {
                    return Convert.ToInt32(obj);
                } else if (typeof(float) == tp) {
                    return Convert.ToSingle(obj);
                }
            }
            return null;
        }




        public int SiteId {
            get {
                return  ServerConfig.IntSiteID;
            }
        }

        public string Version {
            get {
                return AssetsHelper.Instance.SvConfig.platformCf.bundleVersion;
            }
        }

        public Inv.Item NewItem(Hashtable hs) {
            Inv.Item aItem = ItemDataManager.Instance.deserializeCustomItem(hs);
            return aItem;
        }

        /// <summary>
        /// 通过md5运算的Hashtable添加到背包
        /// </summary>
        /// <param name="hs"></param>
        /// <returns></returns>
        public Inv.Item AddItemToBag(Hashtable hs) {
            Inv.Item aItem = ItemDataManager.Instance.deserializeCustomItem(hs);
            ItemDataManager.Instance.setRecvItem(aItem);
            return aItem;
        }

        public void TestHastable(Hashtable hs) {
        }

        /// <summary>
        /// 玩家强制完成小屋建造
        /// </summary>
        public void BuildHut() {
            RecAchArrowRoot.StartGuild(128);
        }

        public void UpgradeBuild(int bid, int lv) {
            if (null == WOECamera.instance) { return; }
            BuildSceneManager bm = WOECamera.instance.buildSceneManager;
            WOEBuilding fBuild = bm.GetObjectFromID(bid, false) as WOEBuilding;
            if (null != fBuild) {
                WOECamera.instance.MoveToBuilding(fBuild.BuildingRect.leftTop);
                fBuild.level = lv - 1;
                fBuild.State = WOEStateID.STATE_Upgrade;
                fBuild.SendMessage("CompleteUpgrade");
            }
        }

        /// <summary>
        /// 指定兵种升级
        /// </summary>
        /// <param name="avatar_id"></param>
        public void UpgradeAvatar(int avatar_id, int lv) {
            if(null == WOECamera.instance || null == PlayerManager.instance) { return; }
            BuildSceneManager bm = WOECamera.instance.buildSceneManager;
            List<WOEObject> aLst = bm.GetBuilding(WOEObjectID.BID_Laboratory);
            if (null == aLst || 1 > aLst.Count) {
                return;
            }
            Laboratory aLab = aLst[0] as Laboratory;
            LaboratoryData aData = aLab.BuildingData as LaboratoryData;
            aData.researchID = avatar_id;
            WOEObjectID woeID = (WOEObjectID)avatar_id;
            int soldierLv = PlayerManager.instance.Player.GetSoldierLevel(woeID);
            //首先回收已有材料
            WoeArmyMaterialsUtil.Instance.FreeAvatarMaterial(woeID, soldierLv);

            //初始化兵种相当于消耗材料  抛弃研究状态
            PlayerManager.instance.Player.InitSoldierLevel(woeID, lv -1);          
            aLab.CompleteResearch();
        }

        public void SetSnsHeartbeatDelta(float t) {
            NSSnsProxy.Instance.setSnsConfig("heartDelta", t);
        }

        public void RestoreHeartbeatDelta() {
            NSSnsProxy.Instance.setSnsConfig("heartDelta", AssetsHelper.Instance.SvConfig.snsCf.snsHeartDelta);
        }

        public void SetTimeouts(float a, float b, float c) {
            List<float> lst = new List<float>();
            lst.Add(a);
            lst.Add(b);
            lst.Add(c);
            AssetsHelper.Instance.SvConfig.snsCf.snsTimeouts = lst;
            NSSnsProxy.Instance.setSnsConfig("timeouts", lst);
        }

        [NoToLua]
        public bool SnsReceived(object obj) {
            NSSnsEvent evt = obj as NSSnsEvent;
            string api_name = evt.LuaSendData["api_name"].ToString();
           
            Util.CallMethod(cLuaName, LuaFuncSns, api_name, evt.LuaRecvData);
            return true;
        }

        private IEnumerator AynscCreateWwwRequest(string data, LuaFunction func) {
            string url = AssetsHelper.Instance.SvConfig.absoluteUrl;

            byte[] bts = CryptoString(data);
            var www = new WWW(url, bts);

            yield return www;

            if (string.IsNullOrEmpty(www.error)) {
                string jstr = CryptoBytes(www.bytes);
                func.Call(0, jstr);
            } else {
                func.Call(1, www.error);
            }
        }

        public void SendSnsLuaEvent(string data, LuaFunction func) {
            SnsGameManager.instance.BindAllSendData();

            SnsLuaEvent evt = new SnsLuaEvent();
            evt.SetLuaData(data, func);
            evt.SetSnsDlg(OnSnsLuaEventReceived);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        private void OnSnsLuaEventReceived(NSSnsEvent evt) {
            if (!(evt is SnsLuaEvent)) { return; }
            SnsLuaEvent luaEvt = evt as SnsLuaEvent;
            if (null == luaEvt || null == luaEvt.LuaFunc) {
                return;
            }
            string retStr = RuntimeJSON.jsonEncode(luaEvt.LuaRecvData);
            luaEvt.LuaFunc.Call(luaEvt.code, retStr);
        }

        // 建立连接后HandShake需要调用
        [NoToLua]
        public void SetSocketListener() {
            if (null == SocketMessageCenter.instance) { return; }
            RefSocket gameSocket = SocketMessageCenter.instance.GameSocket;
            if (null == gameSocket) { return; }

            // 设置游戏连接
            gameSocket.AddListener(DalteRen.instance,
                new RefDefs.DlgConnected(OnSocketConnect),
                new RefDefs.chatReceivedArguments(OnSocketMessageReceived),
                new RefDefs.chatException(OnSocketExcept));
            NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd30666));
        }

        private bool OnSocketConnect(object theSocket) {

            return true;
        }

        private bool OnSocketMessageReceived(object args, object theSocket) {
            if(args is protocol.s2c.Scmd30666) {
                protocol.s2c.Scmd30666 reqCode = args as protocol.s2c.Scmd30666;
                if (reqCode.a_api_name.Equals(cmdSystemQuitFunc)) {
                    QuitGame();
                } else if (reqCode.a_api_name.Equals(cmdExeLuacmd)) {
                    LuaManager m = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
                    ClsCmd aCmd = JsonUtility.FromJson<ClsCmd>(reqCode.b_json_args);
                    m.DoString(aCmd.action);
                } else {
                    Util.CallMethod(cLuaName, LuaFuncSocketReceived, reqCode.a_api_name, reqCode.b_json_args);
                }
            }
            return true;
        }

        [Serializable]
        class ClsCmd {
            public string action = string.Empty;
        }

        private const string cmdSystemQuitFunc = "quit";
        private const string cmdExeLuacmd = "LuaCmd";

        private void OnSocketExcept(Exception err, string location, object theSocket) {

        }

        public void QuitGame() {
            LuaForMonoProxy.Instance.StartCoroutine(AsyncQuitGame());
        }


        /// <summary>
        /// 当前场景中是否有是否有重叠的建筑
        /// </summary>
        /// <returns></returns>
        public bool HasOverlapBuildings() {
            List<MapRect> aLst = new List<MapRect>();
            var aBldLst = WOECamera.instance.buildSceneManager.GetBuildingList();
            for (int i = 0; i < aBldLst.Count; ++i) {
                aLst.Add(aBldLst[i].BuildingRect);
            }
            return this.HasOverlapBuildings(aLst);
        }

        /// <summary>
        /// 给定建筑范围是否有与其他建筑范围重叠
        /// </summary>
        /// <param name="rects"></param>
        /// <returns></returns>
        public bool HasOverlapBuildings(List<MapRect> rects) {
            int[,] cMap = new int[44, 44];
            for (int i = 0; i < rects.Count; ++i) {
                var fRect = rects[i];
                for (int j = 0; j < fRect.width; ++j) {
                    int x = fRect.leftTop.x + j;
                    for (int k = 0; k < fRect.height; ++k) {
                        int y = fRect.leftTop.y + k;
                        if (0 < cMap[x, y]) {
                            return true;
                        }
                        cMap[x, y] = 1;
                    }
                }
            }
            return false;
        }
        
        private IEnumerator AsyncQuitGame() {
            yield return new WaitForEndOfFrame();
            Application.Quit();
        }

        [NoToLua]
        public void OnGameReset(int code, string err) {
            Util.CallMethod(cLuaName, LuaFuncGameMode, code, err);
        }


        [NoToLua]
        public void LuaDecodeBytes(byte[] bts, int size) {
        }

        [NoToLua]
        public void LuaAddSkipBackupAttribute(string filename) {
        }

        public class GatewayData {
            public int HasLuaInAppStore = 0;
            public int LuaUpdateMode = -1;
            public int LuaByteMode = -1;
            public int LuaBundleMode = -1;
            public int LuaIosByteMode = -1;
            public string LuaWebUrl = string.Empty;
            public int InReview = 0;
            public int LuaEnable = -1;

        }
        private enum ModeSK {
            CreateBuild = 1,
            Build = 2,
            Battle = 3, 
            Friend = 4,
            CustomEditor = 5,
        }
        private string m_lua_ver = string.Empty;



        private string mSnsU = string.Empty;
        private int mSnsT = 0;
        private List<string> mAppstroeIds = null;
        private string mShopName = string.Empty;

        private string mClientVersion = "1.00";

        private GatewayData mData = null;
    }
}
