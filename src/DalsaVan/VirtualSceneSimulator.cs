/*
 * Runs an editing session in which the player rearranges a copy of their base layout, for a home
 * slot or the EWar map, and sends it back to the server. SetToEnter registers a response listener
 * and sets the Enter state; the next Update runs OnEnter, which copies buildings and rally heroes
 * from the build scene into cards grouped by type and level, then requests the saved layout. When
 * the reply reaches SnsReceived, saved entries are taken off their cards and passed with the cards
 * to the caller's callback. Save and apply calls turn placed buildings back into LocalBuildData
 * and queue save events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Inv;
using Conf;
using IxleRia;
using SgJson;

namespace DalsaVan
{
    public class VirtualSceneSimulator : ASimulator
    {
        /// <summary>
        /// Only Enter does work in Update; the other states mark progress, and IsInVirtualScene
        /// treats every state except None and Exit as inside the session.
        /// </summary>
        public enum VSSk
        {
            None,
            Enter,
            WaitingData,
            Build,
            Done,
            Exit,
        }

        public enum MapMode
        {
            Home = 0,
            EWar = 1,
        }

        /// <summary>
        /// Layout entry exchanged with the server, with ServerName giving each JSON key.
        /// CopyProperties fills these fields by matching their names against the source object's
        /// fields, so renaming a field stops it from being copied.
        /// </summary>
        public class LocalBuildData
        {
            [ServerName("build_type")]
            public int objectID = 0;
            [ServerName("build_id")]
            public int uniqueID = 0;
            [ServerName("position")]
            public int leftTopPos;
            [ServerName("hero_id")]
            public int heroId = 0;
        }

        /// <summary>
        /// Holds buildings or heroes sharing one type and level that are not yet placed on the map;
        /// entries leave data when they are positioned.
        /// </summary>
        public class BuildCardData
        {
            public int level;
            public WOEObjectID type;
            public System.Collections.Generic.List<ObjectData> data;

            public BuildCardData()
            {
                data = new List<ObjectData>();
            }

            /// <summary>
            /// An empty card never matches, so GetCardData skips cards whose entries have all been
            /// placed.
            /// </summary>
            public bool SameBuildTypeAndLevel(ObjectData srcDt)
            {
                if (data.Count <= 0)
                    return false;
                if (type != (WOEObjectID)srcDt.objectID || level != srcDt.level)
                    return false;

                return true;
            }
        }

        private const string LocalMapName_001 = "_LocalMapName_001";
        private const string ImgSuffixName = ".png";
        private static VirtualSceneSimulator sInstance = null;
        /// <summary>
        /// CopyProperties copies a field only when its declared type equals one of these exactly,
        /// so a field of a specific enum type matches only if that enum is listed, as WOEObjectID
        /// is.
        /// </summary>
        private static System.Type[] sBaseTps = new System.Type[]{
            typeof(System.Enum),
            typeof(System.Boolean),
            typeof(System.Int32),
            typeof(System.Single),
            typeof(CryptoIntVar),
            typeof(CryptoFloatVar),
            typeof(WOEObjectID)
        };

        VSSk mState;
        MapMode mMode;
        int mSlot;
        /// <summary>
        /// Copies of every building and rally hero taken from the build scene on entry.
        /// </summary>
        List<ObjectData> mSceneBldDatas;
        /// <summary>
        /// Unplaced entries grouped by type and level; rebuilt on each entry.
        /// </summary>
        List<BuildCardData> mBldCards;
        /// <summary>
        /// Entries placed by the saved layout, each removed from its card.
        /// </summary>
        List<ObjectData> mLocalBlds;

        bool mInEWarMap;
        /// <summary>
        /// Kept so the same listener can be removed on re-entry or exit.
        /// </summary>
        NSSnsProxy.SnsReceived mSnsDlg;
        System.Action<List<BuildCardData>, List<ObjectData>> mDlgCards;

        /// <summary>
        /// Created through SimulatorManager on first access and reused afterwards.
        /// </summary>
        public static VirtualSceneSimulator Instance
        {
            get
            {
                if (null == sInstance)
                {
                    sInstance = SimulatorManager.Instance.AddSimulator<VirtualSceneSimulator>();
                }
                return sInstance;
            }
        }

        public bool InEWarMap
        {
            get { return mInEWarMap; }
            set { mInEWarMap = value; }
        }

        public bool IsInVirtualScene
        {
            get
            {
                if (mState == VSSk.None || mState == VSSk.Exit)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// mMode picks which server events the load and save paths use, and mSlot is sent only with
        /// the home map events; call this before SetToEnter, since OnEnter reads mMode.
        /// </summary>
        public void SetMapMode(MapMode md, int slot)
        {
            mMode = md;
            mSlot = slot;
            if (MapMode.Home == md)
                InEWarMap = false;
            else if (MapMode.EWar == md)
                InEWarMap = true;
        }

        public override void Update()
        {
            switch (mState)
            {
                case VSSk.None:
                    break;
                case VSSk.Enter:
                    OnEnter();
                    break;
                case VSSk.WaitingData:
                    break;
                case VSSk.Build:
                    break;
                case VSSk.Done:
                    break;
                case VSSk.Exit:
                    break;
            }
        }

        /// <summary>
        /// Any earlier listener is removed before a new one is added, so SnsReceived is registered
        /// once. Loading is deferred to the next Update through the Enter state.
        /// </summary>
        public void SetToEnter(System.Action<List<BuildCardData>, List<ObjectData>> dlg)
        {
            mDlgCards = dlg;
            Active = true;
            mState = VSSk.Enter;
            if (null != mSnsDlg)
                NSSnsProxy.Instance.removeListener(mSnsDlg);
            mSnsDlg = new NSSnsProxy.SnsReceived(SnsReceived);
            NSSnsProxy.Instance.addListener(mSnsDlg, false);
        }

        public void SetToBuild()
        {
            mState = VSSk.Build;
        }

        public void SetToExit()
        {
            NSSnsProxy.Instance.removeListener(mSnsDlg);
            mSnsDlg = null;
            mState = VSSk.Exit;
        }

        /// <summary>
        /// The build scene must be read first, because the server reply later removes saved entries
        /// from the cards built here. Both load paths set WaitingData, so OnEnter runs once per
        /// entry when the mode is Home or EWar.
        /// </summary>
        void OnEnter()
        {
            LoadDataFromBuildScene();
            LoadMapFromServer();
        }

        /// <summary>
        /// Searches every card, matching a rally entry by hero id and any entry by unique id. The
        /// first match is removed from its card, given the saved position and returned at once,
        /// which keeps the foreach from going on over the changed list. Saved entries with no match
        /// return null and are dropped.
        /// </summary>
        ObjectData RemovedBuildDataFromCards(LocalBuildData ldt)
        {
            foreach (BuildCardData card in mBldCards)
            {
                foreach (ObjectData od in card.data)
                {
                    if (od is RallyData)
                    {
                        RallyData rd = od as RallyData;
                        if (rd.heroId == ldt.heroId)
                        {
                            card.data.Remove(od);
                            od.leftTopPos = ldt.leftTopPos;
                            return od;
                        }
                    }
                    if (od.uniqueID == ldt.uniqueID)
                    {
                        card.data.Remove(od);
                        od.leftTopPos = ldt.leftTopPos;
                        return od;
                    }
                }
            }
            return null;
        }

        public void LoadMapFromServer()
        {
            if (MapMode.Home == mMode)
                LoadHomeMapFromServer();
            else if (MapMode.EWar == mMode)
                LoadEWarMapFromServer();
        }

        /// <summary>
        /// Fails with a tip if any building is still in the Moved state, but unlike
        /// SaveAndApplyToServer it does not need every card to be empty. True means the event was
        /// queued; server errors surface later in SnsReceived.
        /// </summary>
        public bool SaveMapToServer()
        {
            CustomMapSceneManager mapMgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if(null == mapMgr)
                return false;

            if (!IsAllBuildingValid(mapMgr))
            {
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.EWar_PutAllBuildingHint);
                return false;
            }

            if (MapMode.Home == mMode)
                SaveHomeMapToServer();
            else if (MapMode.EWar == mMode)
                SaveEWarMapToServer();

            return true;
        }

        /// <summary>
        /// Home mode always returns false here; EWar needs IsMapPerfect, which shows its own tip on
        /// failure.
        /// </summary>
        public bool SaveAndApplyToServer()
        {
            if (MapMode.Home == mMode)
                return false;

            if (!IsMapPerfect)
                return false;

            if (MapMode.EWar == mMode)
                SaveAndApplyEWarMapToServer();

            return true;
        }

        public bool GetEWarMap()
        {
            EWarGetMapDataEvent evt = new EWarGetMapDataEvent();
            evt.SetTargetUid(PlayerManager.instance.Player.GUID);
            NSSnsProxy.Instance.addToSendQueue(evt);
            return true;
        }

        /// <summary>
        /// True only when the active scene is a custom map, every card is empty and no building is
        /// in the Moved state. Reading it pushes a tip on either of the last two failures.
        /// </summary>
        bool IsMapPerfect
        {
            get
            {
                CustomMapSceneManager mapMgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
                if (null == mapMgr)
                    return false;
                if (!IsAllBuildingPlaced())
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.EWar_PutAllBuildingHint);
                    return false;
                }

                if (!IsAllBuildingValid(mapMgr))
                {
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.EWar_PutAllBuildingHint);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A null layout is treated as empty, which leaves every building on its cards. mLocalBlds
        /// is replaced on each call. The state moves to Build before the callback runs.
        /// </summary>
        void ReadyForCustomMap(List<LocalBuildData> data)
        {
            if (null == data)
                data = new List<LocalBuildData>();

            mLocalBlds = new List<ObjectData>();
            foreach (LocalBuildData ldt in data)
            {
                ObjectData od = RemovedBuildDataFromCards(ldt);
                if (null != od)
                    mLocalBlds.Add(od);
            }
            SetToBuild();
            if (null != mDlgCards)
                mDlgCards(mBldCards, mLocalBlds);
        }

        void LoadHomeMapFromServer()
        {
            GetHomeMapSettingEvent evt = new GetHomeMapSettingEvent();
            evt.SetData(PlayerManager.instance.Player.GUID, mSlot);
            NSSnsProxy.Instance.addToSendQueue(evt);
            // The reply is handled in SnsReceived, which calls ReadyForCustomMap.
            mState = VSSk.WaitingData;
        }

        void LoadEWarMapFromServer()
        {
            GetEWarMapSettingEvent evt = new GetEWarMapSettingEvent();
            evt.SetData(PlayerManager.instance.Player.GUID);
            NSSnsProxy.Instance.addToSendQueue(evt);
            mState = VSSk.WaitingData;
        }

        void SaveHomeMapToServer()
        {
            ArrayList localBlds = ConvertToLocalBuildData();

            SaveHomeMapSettingEvent evt = new SaveHomeMapSettingEvent();
            evt.SetData(PlayerManager.instance.Player.GUID, localBlds, mSlot);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        void SaveEWarMapToServer()
        {
            ArrayList localBlds = ConvertToLocalBuildData();

            SaveEWarMapSettingEvent evt = new SaveEWarMapSettingEvent();
            evt.SetData(PlayerManager.instance.Player.GUID, localBlds);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        void SaveAndApplyEWarMapToServer()
        {
            ArrayList localBlds = ConvertToLocalBuildData();

            SaveAndApplyEWarMapSettingEvent evt = new SaveAndApplyEWarMapSettingEvent();
            evt.SetData(PlayerManager.instance.Player.GUID, localBlds);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        /// <summary>
        /// Returns null when the active scene is not a custom map. Each building keeps only the
        /// LocalBuildData fields, such as type, unique id, position and hero id, before the list is
        /// turned into a JSON array.
        /// </summary>
        ArrayList ConvertToLocalBuildData()
        {
            CustomMapSceneManager mapMgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            if (null == mapMgr)
                return null;

            List<WOEBuilding> bldList = mapMgr.GetBuildingList();
            List<LocalBuildData> localBlds = new List<LocalBuildData>();
            foreach (WOEBuilding bld in bldList)
            {
                LocalBuildData ldt = CopyProperties<LocalBuildData>(bld.BuildingData);
                localBlds.Add(ldt);
            }

            ArrayList jArr = JsonDataReflector.Instance.getArrayFromGenericObject(localBlds);

            return jArr;
        }

        /// <summary>
        /// Natural objects and gift buildings are skipped, so they never become cards and are not
        /// required to be placed. Copies let editing leave the live scene data unchanged. For
        /// example, three level-2 buildings of one type plus one level-3 building of that type give
        /// two cards holding 3 and 1 entries.
        /// </summary>
        void LoadDataFromBuildScene()
        {
            List<WOEBuilding> bldList = WOECamera.instance.buildSceneManager.GetBuildingList();
            List<ObjectData> heroList = WOECamera.instance.buildSceneManager.RallyHeroes;
            mSceneBldDatas = new List<ObjectData>();
            mBldCards = new List<BuildCardData>();
            foreach (WOEBuilding bld in bldList)
            {
                if (bld is WOENatural || bld is LuaGiftBuilding)
                    continue;
                // The copy is a new instance of the same runtime type, holding only fields whose
                // types are listed in sBaseTps.
                ObjectData bldData = CopyProperties(bld.BuildingData, bld.BuildingData.GetType()) as ObjectData;
                mSceneBldDatas.Add(bldData);
                BuildCardData card = GetCardData(bldData);
                if (null == card)
                {
                    card = new BuildCardData();
                    card.level = bldData.level;
                    card.type = (WOEObjectID)bldData.objectID;
                    mBldCards.Add(card);
                }
                card.data.Add(bldData);
            }

            // Rally heroes go through the same grouping, so each hero type and level forms its own
            // card.
            foreach (ObjectData hero in heroList)
            {
                ObjectData bldData = CopyProperties(hero, hero.GetType()) as ObjectData;
                mSceneBldDatas.Add(bldData);
                BuildCardData card = GetCardData(bldData);
                if (null == card)
                {
                    card = new BuildCardData();
                    card.level = bldData.level;
                    card.type = (WOEObjectID)bldData.objectID;
                    mBldCards.Add(card);
                }
                card.data.Add(bldData);
            }
        }

        /// <summary>
        /// Refuses when the map is incomplete or any building rectangles overlap. EWar mode only
        /// queues the save-and-apply event. Home mode saves, then copies changed positions onto
        /// build-scene buildings matched by unique id, updates each rally hero's defence position
        /// and applies the local map.
        /// </summary>
        public bool ApplyCurrentMapToBuildScene()
        {
            if (!IsMapPerfect)
                return false;

            CustomMapSceneManager mapMgr = WOECamera.instance.activeSceneManager as CustomMapSceneManager;
            List<WOEBuilding> bldList = mapMgr.GetBuildingList();
            List<MapRect> rectList = new List<MapRect>();
            for (int i = 0; i < bldList.Count; ++i)
            {
                rectList.Add(bldList[i].BuildingRect);
            }

            if (WoeLuaProxy.Instance.HasOverlapBuildings(rectList))
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.EWar_PutAllBuildingHint);
                return false;
            }

            // From here IsInVirtualScene is false, before either save path is queued.
            mState = VSSk.Exit;

            if (MapMode.EWar == mMode)
            {
                SaveAndApplyEWarMapToServer();
                return true;
            }

            SaveHomeMapToServer();

            List<WOEBuilding> oldBlds = WOECamera.instance.buildSceneManager.GetBuildingList();
            for (int i = 0; i < bldList.Count; ++i)
            {
                WOEBuilding oldBld = GetSelectedBuilding(oldBlds, bldList[i]);
                if (null != oldBld && oldBld.BuildingData.leftTopPos != bldList[i].BuildingData.leftTopPos)
                {
                    oldBld.BuildingData.leftTopPos = bldList[i].BuildingData.leftTopPos;
                    // Only buildings whose position changed are marked Dirty.
                    oldBld.Dirty = true;
                }
            }

            for (int i = 0; i < bldList.Count; ++i)
            {
                if ((bldList[i] is RallyPoint))
                {
                    RallyPoint rp = bldList[i] as RallyPoint;
                    if (null == rp)
                        continue;
                    // Each rally point's heroID must be a key in the player's heroDict, because
                    // the Dictionary indexer throws on a missing key.
                    HeroData hd = PlayerManager.instance.Player.heroDict[rp.heroID];
                    hd.defencePos = rp.BuildingData.leftTopPos;
                    hd.IsDirty = true;
                }
            }

            WOECamera.instance.buildSceneManager.ApplyLocalMap();

            return true;
        }

        bool IsAllBuildingPlaced()
        {
            foreach (BuildCardData data in mBldCards)
            {
                if (data.data.Count > 0)
                    return false;
            }

            return true;
        }

        bool IsAllBuildingValid(CustomMapSceneManager mapMgr)
        {
            List<WOEBuilding> bldList = mapMgr.GetBuildingList();
            foreach (WOEBuilding bld in bldList)
            {
                // A building still in the Moved state makes the whole map count as invalid.
                if (bld.operateState == WOEBuilding.OperateState.Moved)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Linear match by unique id; returns null when no building matches.
        /// </summary>
        WOEBuilding GetSelectedBuilding(List<WOEBuilding> allBlds, WOEBuilding selBld)
        {
            foreach (WOEBuilding tBld in allBlds)
            {
                if (tBld.BuildingData.uniqueID == selBld.BuildingData.uniqueID)
                    return tBld;
            }
            return null;
        }

        BuildCardData GetCardData(ObjectData srcDt)
        {
            foreach (BuildCardData card in mBldCards)
            {
                if (card.SameBuildTypeAndLevel(srcDt))
                    return card;
            }
            return null;
        }

        T CopyProperties<T>(ObjectData srcDt) where T : class
        {
            System.Type tp = typeof(T);
            T tgtDt = CopyProperties(srcDt, tp) as T;
            return tgtDt;
        }

        /// <summary>
        /// Creates the target with its parameterless constructor and walks its public fields,
        /// skipping constants. A field whose type is in sBaseTps takes the value of the source's
        /// same-named public field, if there is one. For example, copying into LocalBuildData fills
        /// objectID, uniqueID, leftTopPos and heroId from source fields with those names, and a
        /// source without heroId leaves it 0.
        /// </summary>
        object CopyProperties(ObjectData srcDt, System.Type tgtType)
        {
            object tgtDt = System.Activator.CreateInstance(tgtType);
            FieldInfo[] tgtFields = tgtType.GetFields();
            System.Type srcType = srcDt.GetType();
            foreach (FieldInfo tgtField in tgtFields)
            {
                if (tgtField.IsLiteral)
                    continue;
                foreach (System.Type baseTp in sBaseTps)
                {
                    if (baseTp == tgtField.FieldType)
                    {
                        FieldInfo fieldInSrc = srcType.GetField(tgtField.Name);
                        if (null != fieldInSrc)
                        {
                            tgtField.SetValue(tgtDt, fieldInSrc.GetValue(srcDt));
                        }
                        break;
                    }
                }
            }
            return tgtDt;
        }

        /// <summary>
        /// Called for received events while the listener is registered, and always returns true.
        /// Save replies only show an error popup on a non-OK code. Map replies with code 0 start
        /// ReadyForCustomMap, with a null layout replaced by an empty list.
        /// </summary>
        public bool SnsReceived(object obj)
        {
            if (obj is SaveHomeMapSettingEvent)
            {
                SaveHomeMapSettingEvent evt = obj as SaveHomeMapSettingEvent;
                if (evt.code != ServerErrorCode.OK)
                    DalteRen.instance.PopupUnkowError((int)evt.code);
            }
            else if (obj is SaveAndApplyEWarMapSettingEvent)
            {
                SaveAndApplyEWarMapSettingEvent evt = obj as SaveAndApplyEWarMapSettingEvent;
                if (evt.code != ServerErrorCode.OK)
                    DalteRen.instance.PopupUnkowError((int)evt.code);
            }
            else if (obj is GetHomeMapSettingEvent)
            {
                GetHomeMapSettingEvent evt = obj as GetHomeMapSettingEvent;
                GetHomeMapSettingEvent.MapData data = evt.ServerMapData;
                if (data.code == 0)
                {
                    if (null == data.mapSetting)
                        data.mapSetting = new List<LocalBuildData>();
                    ReadyForCustomMap(data.mapSetting);
                }
                else
                    DalteRen.instance.PopupUnkowError(data.code);
            }
            else if (obj is GetEWarMapSettingEvent)
            {
                GetEWarMapSettingEvent evt = obj as GetEWarMapSettingEvent;
                GetEWarMapSettingEvent.MapData data = evt.ServerMapData;
                if (data.code == 0)
                {
                    if (null == data.mapSetting)
                        data.mapSetting = new List<LocalBuildData>();
                    ReadyForCustomMap(data.mapSetting);
                }
                else
                    DalteRen.instance.PopupUnkowError(data.code);
            }
            else if (obj is EWarGetMapDataEvent)
            {
            }
            return true;
        }
    }
}
