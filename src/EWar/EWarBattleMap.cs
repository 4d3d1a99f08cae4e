/*
 * Drives the union-war battle map screen. A single tracked instance is created from a prefab under
 * a given parent. It requests the member list for the player's union and, on demand, the
 * opponent's, then lays one block-house widget per member onto preplaced slots inside a vertically
 * draggable panel. Selecting a house shows buttons, soldier cards or reward figures depending on
 * whose map is shown and the active calendar state; in the battle state it hands off to an
 * attack-info popup whose choice leads to viewing, attacking or replaying. Member data is kept
 * current by a five-minute polling timer, socket pushes about sent soldiers, and observer
 * notifications that rebuild the soldier cards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EWarData;
using Gof;
using protocol.s2c;
using protocol;

namespace EWar
{
    /// <summary>
    /// Because the component also runs in edit mode, Start, Update and OnDestroy each return early
    /// unless the application is playing.
    /// </summary>
    [ExecuteInEditMode]
    public class EWarBattleMap : EWarBaseState, IObserver
    {
        #region Attributes
        /// <summary>
        /// Extra height added below the lowest placed house when the background collider is sized
        /// in InitMembers.
        /// </summary>
        private const float MapOutY = 300;

        /// <summary>
        /// Seconds between automatic member refreshes; CheckUpdateMembers compares the accumulated
        /// frame time against it.
        /// </summary>
        private const float sAutoRefreshTime = 300f;

        /// <summary>
        /// Member list of the player's own union, replaced by a full load and merged into by
        /// periodic refreshes; state_data here is the source of the title bar and reward totals.
        /// </summary>
        private EWarBattleMember mPlayerData = null;
        /// <summary>
        /// Opponent union's member list, cached after the first visit so that later switches to the
        /// opponent map rebuild from it without a request.
        /// </summary>
        private EWarBattleMember mOppData = null;
        /// <summary>
        /// Currently selected house; clicking the same house again clears it (see
        /// ShowBlockHouseDetails).
        /// </summary>
        private EWarBlockHouse mSelectedHouse = null;
        /// <summary>
        /// Union id of the map being shown; IsInOppoMap and SetOperationButtons compare it with the
        /// player's own union id.
        /// </summary>
        private string mSelUnionId = string.Empty;

        [Serializable]
        public class BlockHouseRef
        {
            /// <summary>
            /// Slot transform and local position; InitMembers places the n-th member at the n-th
            /// entry's pos.
            /// </summary>
            public Transform trans = null;
            public Vector3 pos = Vector3.zero;
        }

        [Serializable]
        public class TeamRef
        {
            public UILabel txtName = null;
            public UISprite sprFlag = null;
            public UILabel txtStar = null;
            public UISprite sliderBar = null;
            public UILabel txtAtk = null;
        }

        [Serializable]
        public class SummaryRef
        {
            public TeamRef myTeam = null;
            public TeamRef oppoTeam = null;
            public UILabel txtCurState = null;
            public UILabel txtLeftTime = null;

            public GameObject lblBattleNumName = null;
            public UILabel txtLeftAtkNum = null;

            /// <summary>
            /// Fills both team panels from one state snapshot: names and flag sprites come from the
            /// manager's union data, while stars, attack counts and the remaining-attacks label
            /// come from dt.
            /// </summary>
            public void RefreshUI(EWarData.EWarStateData dt)
            {
                EWarData.UnionWarData udt = Singleton<EWarDataManager>.Instance.Data;
                myTeam.txtName.text = udt.my_union.name;
                // The sprite name is the flag value prefixed with "ES".
                myTeam.sprFlag.spriteName = "ES" + udt.my_union.flag;
                oppoTeam.txtName.text = udt.opp_union.name;
                oppoTeam.sprFlag.spriteName = "ES" + udt.opp_union.flag;

                myTeam.txtStar.text = dt.all_win_star.ToString();
                myTeam.txtAtk.text = dt.all_use_attacks + "/" + dt.all_total_attacks;
                // Cast to float before dividing so the bar gets a fraction instead of integer
                // division; for example, 12 stars won out of 30 gives a fill of 0.4.
                float star = dt.all_win_star;
                star /= dt.all_total_star;
                myTeam.sliderBar.fillAmount = star;

                oppoTeam.txtStar.text = dt.opp_win_star.ToString();
                oppoTeam.txtAtk.text = dt.opp_use_attacks + "/" + dt.opp_total_attacks;
                star = dt.opp_win_star;
                star /= dt.opp_total_star;
                oppoTeam.sliderBar.fillAmount = star;

                // The state label is looked up by a language key built from the active calendar's
                // state name.
                string sstate = Conf.LangMappingKeys.GetString("EWar_State_" + Singleton<EWarDataManager>.Instance.ActiveCalendar.state);
                txtCurState.text = sstate;
                CalendarState ndt = Singleton<EWarDataManager>.Instance.NextCalendar;
                // The countdown counts toward the time of the next calendar entry.
                CocUI.AutoRefreshCoolDown cool = CocUI.AutoRefreshCoolDown.AddCoolDown(txtLeftTime);
                cool.SetPreText(Conf.LangMappingKeys.EWAR_REMAIN_TIME);
                cool.SetEndTime(ndt.time);

                CalendarState tmp = Singleton<EWarDataManager>.Instance.ActiveCalendar;
                // In the ready state no attacks can be spent yet, so the remaining-attacks caption
                // is hidden and its value is blanked.
                if (tmp != null && EWarStateSk.ready.ToString().Equals(tmp.state))
                {
                    lblBattleNumName.SetActive(false);
                    txtLeftAtkNum.text = string.Empty;
                }
                else
                {
                    lblBattleNumName.SetActive(true);
                    txtLeftAtkNum.text = dt.my_left_attacks.ToString();
                }
                
            }
        }
        #endregion

        #region Ui Reference

        /// <summary>
        /// Title bar widgets, refreshed from mPlayerData.state_data whenever data or calendar state
        /// changes.
        /// </summary>
        public SummaryRef title = null;
        public UIDraggableColliderPanel dragMapPanel = null;
        public UISprite sprBg = null;
        /// <summary>
        /// Collider behind the map whose y scale InitMembers stretches to cover all placed houses,
        /// which sets how far the panel can be dragged.
        /// </summary>
        public UISprite bgClder = null;

        /// <summary>
        /// Tint applied to every background sprite while the opponent's map is shown; the player's
        /// own map uses white.
        /// </summary>
        public Color enemyBgColor = Color.white;

        public UICenterGrid opRoot = null;
        public GameObject btnView = null;
        public GameObject btnBattle = null;
        public GameObject btnSendSoldier = null;

        public UILabel txtName = null;
        public UILabel txtCapacity = null;

        public GameObject btnViewOppo = null;
        public GameObject btnReturn = null;

        // place to put block houses
        public List<BlockHouseRef> preplacedHouses = null;
        /// <summary>
        /// In-scene template: clones are parented to its parent, and Start hides its root.
        /// </summary>
        public EWarBlockHouse pfbHouse = null;
        /// <summary>
        /// Template soldier card; its parent holds the UIGrid that lays out the pooled cards.
        /// </summary>
        public SoldierCard_Camp pfbSoldierCard = null;
        public EWarSendSoldierController popSelectSoldier = null;
        public GameObject soldierRoot = null;

        /// <summary>
        /// Shows the selected opponent house's win reward.
        /// </summary>
        public EWarResultUI.UIResRef uiRes = null;
        /// <summary>
        /// Shows the player's own reward totals from state_data.my_reward.
        /// </summary>
        public EWarResultUI.UIResRef myMaxRes = null;
        public GameObject sprCursor = null;

        #endregion

        #region Properties

        /// <summary>
        /// Block-house widgets in the same order as the member list they were built from; the
        /// previous and next navigation buttons wrap around this order.
        /// </summary>
        private List<EWarBlockHouse> mUiMembers = null;
        /// <summary>
        /// The one live map, used by the static open, reopen and close calls; DoOpen reuses it
        /// instead of creating another.
        /// </summary>
        private static EWarBattleMap sInstance = null;
        private UIGrid mSoldierGrid = null;
        /// <summary>
        /// Pool of soldier cards, reused by index and only grown, never destroyed;
        /// ClearSoldierCards merely hides them.
        /// </summary>
        private List<SoldierCard_Camp> mSoldierCards = null;

        /// <summary>
        /// Seconds accumulated since the last automatic refresh; Reopen presets it to the full
        /// interval so the next frame refreshes at once.
        /// </summary>
        private float mElapseRefreshTime = 0f;
        public float DebugRefreshTime = 0f;
        /// <summary>
        /// Starts the cloud fade and opens the map through DoOpen once the fade-in finishes,
        /// passing root along.
        /// </summary>
        public static void AsyncOpen(Transform root)
        {
            CloudFadeUI.instance.FadeInWithArgs(DoOpen, root);
        }


        /// <summary>
        /// Reuses a live instance by reactivating it and fading straight out. Otherwise it
        /// instantiates the prefab under root and requests the player's union members; the fade-out
        /// then happens in the member response handler.
        /// </summary>
        public static void DoOpen(object args)
        {
            
            Transform root = args as Transform;
            if(null != sInstance)
            {
                sInstance.gameObject.SetActive(true);
                // Reset to the player's own map controls: hide return, show the view-opponent
                // button.
                sInstance.btnReturn.SetActive(false);
                sInstance.btnViewOppo.SetActive(true);
                CloudFadeUI.instance.FadeOut();
                return;
            }

            EWarBattleMap pfb = PrefabAssets.Instance.ewarPfbs.pfbBattleMap;
            EWarBattleMap ins = GameObject.Instantiate<EWarBattleMap>(pfb);
            ins.transform.SetParent(root);
            ins.transform.localPosition = Vector3.zero;
            ins.transform.localScale = Vector3.one;
            sInstance = ins;

            // Without opponent data, the calendar data is loaded first and OnEWarDataLoaded then
            // requests members; otherwise members are requested directly.
            if (null == Singleton<EWarDataManager>.Instance.Data.opp_union)
            {
                Singleton<EWarDataManager>.Instance.LoadUsrEWarCalendarData(sInstance.OnEWarDataLoaded);
            }
            else
            {
                string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
                sInstance.GetEWarUnionMembers(uid);
                // Selecting the player's own union makes IsInOppoMap false for the coming house
                // build.
                sInstance.mSelUnionId = uid;
            }

            sInstance.btnReturn.SetActive(false);
            sInstance.btnViewOppo.SetActive(true);
        }

        /// <summary>
        /// Instantiates the map without requesting members or fading; mPlayerData stays null until
        /// something loads it.
        /// </summary>
        public static void Open(Transform root)
        {
            EWarBattleMap pfb = PrefabAssets.Instance.ewarPfbs.pfbBattleMap;
            EWarBattleMap ins = GameObject.Instantiate<EWarBattleMap>(pfb);
            ins.transform.SetParent(root);
            ins.transform.localPosition = Vector3.zero;
            ins.transform.localScale = Vector3.one;
            sInstance = ins;
        }

        /// <summary>
        /// Destroys the tracked map if there is one; sInstance itself is cleared in OnDestroy.
        /// </summary>
        public static void ForceClose()
        {
            if (null == sInstance) return;
            GameObject.Destroy(sInstance.gameObject);
        }
        #endregion Properties

        /// <summary>
        /// Unregisters from the game socket that SetMemberChangedListener registered with.
        /// </summary>
        void OnDestroy()
        {
            if (!Application.isPlaying) return;
            if (null == SocketMessageCenter.instance) return;
            RefSocket sock = SocketMessageCenter.instance.GameSocket;
            if (sock == null)
                return;
            sock.removeListener(this);
            sInstance = null;
        }

        #region Event Handler

        void OnEWarDataLoaded()
        {
            string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
            GetEWarUnionMembers(uid);
            mSelUnionId = uid;
        }

        /// <summary>
        /// Full member request (update flag 0) whose response replaces the stored member list and
        /// rebuilds the houses.
        /// </summary>
        void GetEWarUnionMembers(string union_id)
        {
            UnionGetJoinMembersEvent evt = new UnionGetJoinMembersEvent();
            evt.SetTargetUnionId(union_id, 0);
            evt.SetSnsDlg(OnSnsGetJoinMembersTrigger);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        /// <summary>
        /// Refresh request whose response is merged into the already stored member lists, so
        /// mPlayerData (and mOppData for the opponent's union) must already be loaded.
        /// </summary>
        void GetRefreshMembers(string union_id, int is_update)
        {
            UnionGetJoinMembersEvent evt = new UnionGetJoinMembersEvent();
            evt.SetTargetUnionId(union_id, is_update);
            evt.SetSnsDlg(OnSnsGetRefreshMembersTrigger);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }

        /// <summary>
        /// Fade-in callback used when the opponent's members are not cached yet; obj carries the
        /// union id.
        /// </summary>
        void OnLoadMemberData(object obj)
        {
            string uid = obj as string;
            GetEWarUnionMembers(uid);
        }

        /// <summary>
        /// Fade-in callback for switching maps with cached data: rebuilds houses from the given
        /// member list, retints the background and fades out. The delegate is cleared first so it
        /// does not fire again.
        /// </summary>
        void OnCloudAnimationEnd(object obj)
        {
            CloudFadeUI.instance.animEndDelegate = null;
            EWarBattleMember dt = obj as EWarBattleMember;
            if(dt != null)
            {
                InitMembers(dt.AllMembers);
            }
            SetBackgroundColor();
            CloudFadeUI.instance.FadeOut();
        }

        /// <summary>
        /// Asks for map-view data of the selected house's owner; the response arrives in
        /// OnEWarMapViewTrigger.
        /// </summary>
        void SendEWarViewEvent()
        {
            string uid = string.Empty;
            if (null == mSelectedHouse) return;
            uid = mSelectedHouse.Data.uid;
            Singleton<EWarDataManager>.Instance.LoadMapViewData(uid, OnEWarMapViewTrigger);
        }

        /// <summary>
        /// Starts an attack on the selected house only when something is selected, the player has
        /// an army (otherwise a tip is shown) and the house's can_attack is above zero.
        /// </summary>
        void OnSendEWarBattleEvent()
        {
            string uid = string.Empty;
            if (null == mSelectedHouse) return;
            if (!WOECamera.instance.buildSceneManager.HasArmy)
            {
                DalteRen.instance.popupTips.PushTipDefault(Conf.LangMappingKeys.SCM_NOARMY);
                return;
            }

            if (mSelectedHouse.Data.can_attack <= 0) return;
            Singleton<EWarDataManager>.Instance.LoadBattleData(mSelectedHouse.Data, OnEWarBattleTrigger, false);

        }

        void OnSendSoldierEvent()
        {

        }

        /// <summary>
        /// Opens the soldier-selection popup for the selected house unless it is already open.
        /// </summary>
        void OnRequestSoldier()
        {
            if (null == mSelectedHouse) return;
            if (popSelectSoldier.IsOpen) return;
            popSelectSoldier.Init(mSelectedHouse.Data);
        }

        /// <summary>
        /// Delete-button callback from a soldier card: sends a removal of one unit of the given
        /// avatar and level, serialized to a JSON table.
        /// </summary>
        void OnRemovedSoldier(WOEObjectID aid, int lv)
        {
            EWarArmy dt = new EWarArmy();
            dt.avatar_id = (int)aid;
            dt.level = lv;
            dt.num = 1;
            EWarRemoveSoldierEvent evt = new EWarRemoveSoldierEvent();
            Hashtable data = SgJson.JsonDataReflector.Instance.getJsonDataFromObject(dt);
            evt.SetSoldierArgs(data);
            evt.SetSnsDlg(OnRemovedSoldierTrigger);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Selects tHs, or deselects when tHs is null or already selected, and updates cursor,
        /// scroll and panels. In the battle state the attack-info popup replaces the normal panels
        /// and the method returns early. Otherwise the opponent's houses show win rewards while the
        /// player's own houses show soldier cards and buttons.
        /// </summary>
        void ShowBlockHouseDetails(EWarBlockHouse tHs, bool bAdjustPos)
        {
            bool bSwitched = false;
            
            if (null != tHs && tHs != mSelectedHouse)
            {
                bSwitched = true;
                mSelectedHouse = tHs;
            }
            else
            {
                mSelectedHouse = null;
            }

            MoveToCurrentBlockHouse(bAdjustPos);
            CalendarState sdt = Singleton<EWarDataManager>.Instance.ActiveCalendar;
            if (sdt.state.Equals(EWarStateSk.battle.ToString()))
            {
                bool end = false;
                // The popup's end flag is set only when viewing the opponent and the player still
                // has attacks left.
                if (IsInOppoMap && mPlayerData.state_data.my_left_attacks > 0)
                {
                    end = true;
                }
                // A new selection opens the popup; a deselection closes it.
                if (bSwitched)
                {
                    EWarAttackInfo detail = EWarAttackInfo.Open(transform, -20f, mSelectedHouse, mUiMembers);
                    detail.SetRespDlg(OnAttackInfoReceived, end, IsInOppoMap);
                }
                else
                {
                    EWarAttackInfo.OnClose();
                }

                soldierRoot.SetActive(false);
                return;
            }

            if (null != mSelectedHouse)
            {
                bool me = false;
                // Player ids are compared lowercase, so case differences in GUIDs still match.
                if (tHs.Data.uid.ToLower().Equals(PlayerManager.instance.Player.GUID.ToLower()))
                {
                    me = true;
                }
                SetOperationButtons(me);
                soldierRoot.SetActive(true);
                // Registers as observer of the house data, so later NotifyChanged calls reach
                // OnDataChanged and rebuild the soldier cards.
                mSelectedHouse.Data.Attach(this, this);
                // Label format is index, a dot, then nickname, for example "3. " followed by the
                // name.
                txtName.text = mSelectedHouse.Data.index + ". " + mSelectedHouse.Data.nickname;
                if(IsInOppoMap)
                {
                    ClearSoldierCards();
                    InitResRewards();
                }
                else
                {
                    ClearResRewards();
                    InitSoldierCards();
                }
            }
            else
            {
                mSelectedHouse = null;
                HideOperationButtons();
                soldierRoot.SetActive(false);
                txtName.text = string.Empty;
                ClearSoldierCards();
            }
            // Re-lays out the button row after buttons were shown or hidden.
            opRoot.Reposition();
        }
        #endregion Private Functions

        #region Sns Event

        /// <summary>
        /// Handles the full member list: on error it reports the code, fades out and closes the
        /// map. On success it stores the list as the player's or the opponent's by comparing the
        /// union id, then builds the houses and ends the fade started by the caller.
        /// </summary>
        void OnSnsGetJoinMembersTrigger(NSSnsEvent evt)
        {
            UnionGetJoinMembersEvent data = evt as UnionGetJoinMembersEvent;
            if (data == null) return;
            if (data.CodeErr != 0)
            {
                DalteRen.instance.PopupUnkowError(data.CodeErr);
                CloudFadeUI.instance.FadeOut();
                OnClosedClick();
                return;
            }

            string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
            if (data.UnionId.ToString().Equals(uid.ToString()))
            {
                // Only the player's own list drives the title bar and reward totals.
                mPlayerData = data.Data;
                RefreshUI();
            }
            else
            {
                mOppData = data.Data;
            }
            InitMembers(data.Data.AllMembers);
            SetBackgroundColor();
            CloudFadeUI.instance.FadeOut();
        }

        /// <summary>
        /// Merges a periodic refresh into the stored lists. Whichever union answered, its
        /// state_data is copied into the player's, and the title and rewards are redrawn.
        /// </summary>
        void OnSnsGetRefreshMembersTrigger(NSSnsEvent evt)
        {
            UnionGetJoinMembersEvent data = evt as UnionGetJoinMembersEvent;
            if (data == null) return;
            if (data.CodeErr != 0)
            {
                DalteRen.instance.PopupUnkowError(data.CodeErr);
                return;
            }

            string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
            if (data.UnionId.ToString().Equals(uid.ToString()))
            {
                mPlayerData.CloneProperties(data.Data, true);
            }
            else
            {
                mOppData.CloneProperties(data.Data, false);
            }

            mPlayerData.state_data.CloneProperties(data.Data.state_data);
            title.RefreshUI(data.Data.state_data);
            RefreshMyRewards();
        }

        /// <summary>
        /// Shows the player's own reward totals for gold, oil and iron.
        /// </summary>
        void RefreshMyRewards()
        {
            myMaxRes.txtGold.text = mPlayerData.state_data.my_reward.gold.ToString();
            myMaxRes.txtOil.text = mPlayerData.state_data.my_reward.oil.ToString();
            myMaxRes.txtIron.text = mPlayerData.state_data.my_reward.iron.ToString();
        }

        /// <summary>
        /// Response to a view request: merges the viewed member's data, records remaining attacks,
        /// then opens the battle UI and hides the map. Reopen later shows the map again.
        /// </summary>
        void OnEWarMapViewTrigger(EWarData.EWarNewMapData mapDt)
        {
            // end stays true only if the opponent map is shown, the state is battle and attacks
            // remain; each failing condition clears it.
            bool end = true;
            if (!IsInOppoMap) end = false;
            if (!EWarStateSk.battle.ToString().Equals(Singleton<EWarDataManager>.Instance.ActiveCalendar.state))
                end = false;

            EWarData.EWarMemberData mdt = GetMemberDataByUid(mapDt.member_data.uid);
            if(mdt != null)
            {
                // Copies fields into the existing member object instead of replacing it, so
                // widgets observing that object are notified through NotifyChanged.
                WOEUtility.CloneSameProperties(mdt, mapDt.member_data);
                mdt.NotifyChanged();
            }
            mPlayerData.state_data.my_left_attacks = mapDt.my_left_attacks;
            if (mapDt.my_left_attacks <= 0)
                end = false;

            EWarBattleUI.Open(CocGameManager.instance.FriendUI.transform.parent, mSelectedHouse, mUiMembers, end);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Looks in the player's union first, then the opponent's; returns null when neither has
        /// the uid.
        /// </summary>
        EWarMemberData GetMemberDataByUid(string uid)
        {
            EWarMemberData mdt = GetMemberDataFromBattleData(mPlayerData, uid);
            if (mdt == null)
            {
                mdt = GetMemberDataFromBattleData(mOppData, uid);
            }
            return mdt;
        }

        /// <summary>
        /// Scans join_members with an exact, case-sensitive uid match; a null list owner yields
        /// null.
        /// </summary>
        EWarMemberData GetMemberDataFromBattleData(EWarBattleMember btlDt, string uid)
        {
            if(btlDt == null)
            {
                return null;
            }

            foreach(EWarMemberData mdt in btlDt.join_members)
            {
                if(mdt.uid.Equals(uid))
                {
                    return mdt;
                }
            }

            return null;
        }

        /// <summary>
        /// On success, replaces the player's own castle soldiers with the server's list and
        /// notifies observers, which rebuilds the cards when the player's own house is selected.
        /// </summary>
        void OnRemovedSoldierTrigger(NSSnsEvent evt)
        {
            EWarRemoveSoldierEvent data = evt as EWarRemoveSoldierEvent;
            if (data == null) return;
            if (data.Data.code != 0)
            {
                DalteRen.instance.PopupUnkowError(data.Data.code);
                return;
            }

            EWarMemberData mDt = MyEWarData;
            if (mDt == null) return;
            mDt.CopyCastleSoldiers(data.Data.castle_soldiers);
            mDt.NotifyChanged();
        }

        /// <summary>
        /// A zero result code means the battle is starting, so the map is hidden.
        /// </summary>
        void OnEWarBattleTrigger(int code)
        {
            if(code == 0)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The player's own member entry, found by case-insensitive GUID match in the player's
        /// union; null if that union is not loaded or the player is absent.
        /// </summary>
        EWarMemberData MyEWarData
        {
            get
            {
                if (mPlayerData == null) return null;
                string uid = PlayerManager.instance.Player.GUID.ToLower();
                foreach (EWarMemberData mDt in mPlayerData.AllMembers)
                {
                    string mString = mDt.uid.ToLower();
                    if (mString.Equals(uid))
                    {
                        return mDt;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Static Call
        /// <summary>
        /// False only while the shown union id equals the player's own union id; any other value
        /// counts as the opponent's map.
        /// </summary>
        public bool IsInOppoMap
        {
            get
            {
                string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
                if (uid.Equals(mSelUnionId))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Called when returning from the battle UI: the map comes back only in the ready or battle
        /// state, with the refresh timer preset so data refreshes on the next frame; in any other
        /// state the map is destroyed.
        /// </summary>
        public static void Reopen()
        {
            if (null == sInstance) return;
            EWarBattleUI.Close();
            EWarData.CalendarState dt = Singleton<EWarDataManager>.Instance.ActiveCalendar;
            if (EWarStateSk.ready.ToString().Equals(dt.state) ||
                EWarStateSk.battle.ToString().Equals(dt.state))
            {
                sInstance.gameObject.SetActive(true);
                sInstance.mElapseRefreshTime = sAutoRefreshTime;
            }
            else
            {
                GameObject.Destroy(sInstance.gameObject);
            }
        }
        #endregion

        #region IObserver
        /// <summary>
        /// Observer callback from house data the map attached to; rebuilds the soldier cards of the
        /// current selection.
        /// </summary>
        public void OnDataChanged(ASubject dt)
        {
            InitSoldierCards();
        }
        #endregion IObserver
        #region Socket Event

        void SetMemberChangedListener()
        {
            SocketMessageCenter.instance.GameSocket.AddListener(this, OnSocketConnect, OnSocketMessageReceived, OnSocketExcept);
        }

        bool OnSocketConnect(object theSocket)
        {
            return true;
        }

        /// <summary>
        /// Applies pushed soldier-sent messages to the matching member in either union and notifies
        /// its observers; other messages are ignored. It always returns true.
        /// </summary>
        bool OnSocketMessageReceived(object args, object theSocket)
        {
            if (args is protocol.s2c.Scmd30010)
            {
                protocol.s2c.Scmd30010 rcmd = args as protocol.s2c.Scmd30010;
                if (rcmd.a_type == (int)protocol.s2c.Scmd30010.ChatType.MESSAGE_TYPE_EWAR_SOLIDER)
                {
                    protocol.s2c.Scmd30010.NewEWarSendArmyMessage dt = rcmd.GetMessageData()
                        as protocol.s2c.Scmd30010.NewEWarSendArmyMessage;
                    EWarMemberData mdt = GetMemberDataByUid(dt.message_body.uid);
                    if (mdt != null)
                    {
                        mdt.CopyCastleSoldiers(dt.message_body.castle_soldiers);
                        mdt.NotifyChanged();
                    }   
                }
            }

            return true;
        }

        void OnSocketExcept(System.Exception err, string location, object theSocket)
        {
        }
        #endregion Socket Event
        #region Protected Override

        /// <summary>
        /// Redraws the title and rewards; does nothing until the player's member list is loaded.
        /// </summary>
        void RefreshUI()
        {
            if (mPlayerData == null) return;
            title.RefreshUI(mPlayerData.state_data);
            RefreshMyRewards();
        }

        protected override void OnCalendarDataChanged()
        {
            title.RefreshUI(mPlayerData.state_data);
        }

        /// <summary>
        /// On a transition to settlement, opens the settlement screen and destroys the map. On a
        /// transition to battle, it schedules settlement as the next state and redraws the title.
        /// </summary>
        protected override void OnEnterNextState()
        {
            if(EWarStateSk.settlement.ToString().Equals(mNextState))
            {
                EWarSettlement.Open(transform.parent);
                GameObject.Destroy(gameObject);
            }
            else if(EWarStateSk.battle.ToString().Equals(mNextState))
            {
                mNextState = EWarData.EWarStateSk.settlement.ToString();
                mState = EWarSK.CoolDown;
                title.RefreshUI(mPlayerData.state_data);
            }
        }

        /// <summary>
        /// Hides the template and button objects, prepares the empty card pool and registers the
        /// socket listener. It also picks the next calendar state from the active one: ready leads
        /// to battle, battle leads to settlement.
        /// </summary>
        void Start()
        {
            if (!Application.isPlaying) return;
            pfbHouse.root.SetActive(false);
            btnView.SetActive(false);
            btnBattle.SetActive(false);
            btnSendSoldier.SetActive(false);
            pfbSoldierCard.gameObject.SetActive(false);

            sprCursor.SetActive(false);
            // ClearSoldierCards relies on this grid, so it must be fetched before that call.
            mSoldierGrid = pfbSoldierCard.transform.parent.GetComponent<UIGrid>();
            ClearSoldierCards();
            RefreshUI();
            SetMemberChangedListener();
            mState = EWarSK.CoolDown;
            CalendarState tmp = Singleton<EWarDataManager>.Instance.ActiveCalendar;
            if (EWarStateSk.ready.ToString().Equals(tmp.state))
            {
                mNextState = EWarData.EWarStateSk.battle.ToString();
            }
            else if(EWarStateSk.battle.ToString().Equals(tmp.state))
            {
                mNextState = EWarData.EWarStateSk.settlement.ToString();
            }
        }

        /// <summary>
        /// The first call only creates the list; later calls destroy every built house and empty
        /// the list.
        /// </summary>
        void ClearUiMembers()
        {
            if (null == mUiMembers)
            {
                mUiMembers = new List<EWarBlockHouse>();
                return;
            }
            foreach(EWarBlockHouse ek in mUiMembers)
            {
                GameObject.Destroy(ek.gameObject);
            }
            mUiMembers.Clear();
        }
        /// <summary>
        /// Rebuilds one house per member at the matching preplaced slot, so preplacedHouses needs
        /// at least as many entries as members. Afterwards it resizes the drag area and scrolls to
        /// the player's house.
        /// </summary>
        void InitMembers(List<EWarMemberData> members)
        {
            ClearUiMembers();

            int idx = 0;

            float maxY = 0f;
            foreach(EWarMemberData dt in members)
            {
                BlockHouseRef bhr = preplacedHouses[idx];
                ++idx;
                EWarBlockHouse ins = GameObject.Instantiate<EWarBlockHouse>(pfbHouse);
                ins.transform.SetParent(pfbHouse.transform.parent);
                ins.gameObject.SetActive(true);
                ins.transform.localPosition = bhr.pos;
                ins.transform.localScale = Vector3.one;
                ins.InitData(dt, IsInOppoMap);

                // maxY ends up holding the absolute y of the last placed slot.
                maxY = Mathf.Abs(bhr.pos.y);

                mUiMembers.Add(ins);
            }

            // Collider y scale = that y + the collider's own local y + MapOutY; for example, a
            // last slot at -1500 and a collider at 100 give 1500 + 100 + 300 = 1900.
            maxY += bgClder.transform.localPosition.y;
            maxY += MapOutY;
            Vector3 scale = bgClder.transform.localScale;
            scale.y = maxY;
            bgClder.transform.localScale = scale;
            dragMapPanel.ResetPosition();

            RepositionFirstBlockHouse();
        }
        #endregion Protected Override

        #region Action Button

        void HideOperationButtons()
        {
            btnBattle.SetActive(false);
            btnView.SetActive(false);
            btnSendSoldier.SetActive(false);
        }

        /// <summary>
        /// On the player's own map: view is always shown, battle never, and send-soldier only in
        /// the ready state for another member's house. On the opponent's map: battle needs the
        /// battle state and remaining attacks, and send-soldier is hidden.
        /// </summary>
        void SetOperationButtons(bool isMe)
        {
            CalendarState dt = Singleton<EWarDataManager>.Instance.ActiveCalendar;
            
            if (dt == null)
            {
                return;
            }

            string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
            if(mSelUnionId == uid)
            {
                btnView.SetActive(true);
                btnBattle.SetActive(false);

                // Outside the ready state, isMe is forced true so that send-soldier stays hidden.
                if(!dt.state.Equals(EWarStateSk.ready.ToString()))
                {
                    isMe = true;
                }

                if (isMe)
                {
                    btnSendSoldier.SetActive(false);
                }
                else
                {
                    btnSendSoldier.SetActive(true);
                }
            }
            else
            {
                bool bBattle = true;
                btnView.SetActive(true);

                if(mPlayerData.state_data.my_left_attacks <= 0)
                {
                    bBattle = false;
                }

                if(!dt.state.Equals(EWarStateSk.battle.ToString()))
                {
                    bBattle = false;
                }
                btnBattle.SetActive(bBattle);
                btnSendSoldier.SetActive(false);
            }
        }

        public void OnBlockhouseClick(GameObject go)
        {
            EWarBlockHouse house = go.GetComponent<EWarBlockHouse>();
            ShowBlockHouseDetails(house, false);
        }

        public void OnClosedClick()
        {
            GameObject.Destroy(gameObject);
        }

        /// <summary>
        /// Switches to the opponent's map, loading members on first visit or rebuilding from cache.
        /// mSelUnionId is set right away, so IsInOppoMap is already true when the fade callback
        /// builds the houses.
        /// </summary>
        public void OnViewOpponetMap()
        {
            string uid = Singleton<EWarDataManager>.Instance.Data.opp_union.union_id;
            if (null == mOppData)
            {
                CloudFadeUI.instance.FadeInWithArgs(OnLoadMemberData, uid);
            }
            else
            {
                CloudFadeUI.instance.FadeInWithArgs(OnCloudAnimationEnd, mOppData);
            }

            mSelUnionId = uid;
            HideOperationButtons();
            btnReturn.SetActive(true);
            btnViewOppo.SetActive(false);
            // Passing null clears the selection, cursor and panels, and closes the attack popup in
            // the battle state.
            ShowBlockHouseDetails(null, false);
        }

        /// <summary>
        /// Switches back to the player's own map using the stored member list, after the fade-in.
        /// </summary>
        public void OnReturnMap()
        {
            CloudFadeUI.instance.FadeInWithArgs(OnCloudAnimationEnd, mPlayerData);
            string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
            mSelUnionId = uid;
            HideOperationButtons();
            btnReturn.SetActive(false);
            btnViewOppo.SetActive(true);
            ShowBlockHouseDetails(null, false);
        }

        /// <summary>
        /// Steps to the previous house, wrapping from the first to the last; for example, index 0
        /// of 5 goes to index 4.
        /// </summary>
        public void OnPreBlockHouse()
        {
            if (null == mSelectedHouse) return;
            int idx = mUiMembers.IndexOf(mSelectedHouse);
            if (idx == -1) return;
            idx = idx > 0 ? idx - 1 : mUiMembers.Count - 1;
            ShowBlockHouseDetails(mUiMembers[idx], true);
        }

        /// <summary>
        /// Steps to the next house, wrapping from the last to the first; for example, index 4 of 5
        /// goes to index 0.
        /// </summary>
        public void OnNextBlockHouse()
        {
            if (null == mSelectedHouse) return;
            int idx = mUiMembers.IndexOf(mSelectedHouse);
            if (idx == -1) return;
            idx = idx < mUiMembers.Count - 1 ? idx + 1 : 0;
            ShowBlockHouseDetails(mUiMembers[idx], true);
        }

        public void OnShowStatistics()
        {
            EWarStatistics.Open(transform.parent, -1, -50f);
        }

        public void OnInfoClick()
        {
            EWarIntro.Open(transform.parent, -50f);
        }

        public void OnEWarMapClick()
        {
        }
        #endregion

        void ClearResRewards()
        {
            uiRes.txtGold.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the selected house's win reward in gold, oil and iron.
        /// </summary>
        void InitResRewards()
        {
            if (null == mSelectedHouse) return;
            uiRes.txtGold.transform.parent.gameObject.SetActive(true);
            uiRes.txtGold.text = mSelectedHouse.Data.win_reward.gold.ToString();
            uiRes.txtOil.text = mSelectedHouse.Data.win_reward.oil.ToString();
            uiRes.txtIron.text = mSelectedHouse.Data.win_reward.iron.ToString();
        }

        /// <summary>
        /// Shows one card per castle soldier of the selected house, reusing pooled cards by index
        /// and instantiating only the shortfall. For example, with 3 pooled cards and 5 soldiers, 3
        /// are reused, 2 are created and the pool grows to 5.
        /// </summary>
        void InitSoldierCards()
        {
            ClearSoldierCards();

            if (null == mSelectedHouse) return;

            mSoldierGrid.gameObject.SetActive(true);
            EWarMemberData dt = mSelectedHouse.Data;
            Transform parent = pfbSoldierCard.transform.parent;

            bool me = false;
            if (dt.uid.ToLower().Equals(PlayerManager.instance.Player.GUID.ToLower()))
            {
                me = true;
            }
            for (int k = 0; k < dt.castle_soldiers.Count; ++k)
            {
                ReinforceArmy army = dt.castle_soldiers[k];
                SoldierCard_Camp ct = null;
                if (k < mSoldierCards.Count)
                {
                    ct = mSoldierCards[k];
                }
                else
                {
                    ct = GameObject.Instantiate<SoldierCard_Camp>(pfbSoldierCard);
                    ct.transform.SetParent(parent);
                    ct.transform.localPosition = Vector3.zero;
                    ct.transform.localScale = Vector3.one;
                    mSoldierCards.Add(ct);
                }
                ct.gameObject.SetActive(true);
                WOEObjectID aid = (WOEObjectID)(army.avatar_id);
                string aname = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(aid).name;
                ct.Init(null, aid, army.num, army.level, aname);
                // Only the player's own house gets delete buttons, wired to OnRemovedSoldier.
                if (me)
                {
                    ct.InitDeleteArmy(OnRemovedSoldier);
                }
            }

            if (null != mSoldierGrid)
                mSoldierGrid.repositionNow = true;
            // Capacity label reads SoldierCapacity over total_vol.
            txtCapacity.text = mSelectedHouse.Data.SoldierCapacity + "/" + mSelectedHouse.Data.total_vol;
        }

        /// <summary>
        /// Hides the grid and every pooled card and blanks the capacity label; the first call only
        /// creates the pool.
        /// </summary>
        void ClearSoldierCards()
        {
            mSoldierGrid.gameObject.SetActive(false);
            if (null == mSoldierCards)
            {
                mSoldierCards = new List<SoldierCard_Camp>();
                return;
            }
            foreach (SoldierCard_Camp ct in mSoldierCards)
            {
                ct.gameObject.SetActive(false);
            }
            txtCapacity.text = string.Empty;
        }

        /// <summary>
        /// Adds frame time and, once the interval is reached, resets the timer and requests a
        /// refresh of the player's union. It also refreshes the opponent's union when that map is
        /// shown.
        /// </summary>
        void CheckUpdateMembers()
        {
            int update = 1;

            mElapseRefreshTime += UnityEngine.Time.deltaTime;
            if(mElapseRefreshTime < sAutoRefreshTime)
            {
                return;
            }
            mElapseRefreshTime = 0f;

            string uid = Singleton<EWarDataManager>.Instance.Data.my_union.union_id;
            GetRefreshMembers(uid, update);

            if (mSelUnionId == uid)
            {
                return;
            }

            string oid = Singleton<EWarDataManager>.Instance.Data.opp_union.union_id;
            GetRefreshMembers(oid, update);
        }

        protected override void Update()
        {
            if (!Application.isPlaying) return;
            CheckUpdateMembers();
            base.Update();
        }

        /// <summary>
        /// Background sprites, looked up once by hierarchy path and then reused.
        /// </summary>
        private UISprite[] mBackSprites = null;
        void SetBackgroundColor()
        {
            if(null == mBackSprites)
            {
                Transform ts = transform.Find("dragMapPanel/bg/PfbEWarMapBg");
                mBackSprites = ts.GetComponentsInChildren<UISprite>();
            }

            Color col = Color.white;
            if(IsInOppoMap)
            {
                col = enemyBgColor;
            }

            foreach(UISprite sp in mBackSprites)
            {
                sp.color = col;
            }
        }

        /// <summary>
        /// Callback from the attack-info popup: adopts the house it reports, scrolls to it, then
        /// views, attacks or starts a replay of that house's best defence battle.
        /// </summary>
        void OnAttackInfoReceived(EWarAttackInfo.AtkInfoSK sk, EWarBlockHouse house)
        {
            mSelectedHouse = house;
            MoveToCurrentBlockHouse(true);
            if (EWarAttackInfo.AtkInfoSK.View == sk)
            {
                SendEWarViewEvent();
            }
            else if (EWarAttackInfo.AtkInfoSK.Battle == sk)
            {
                OnSendEWarBattleEvent();
            }
            else if(EWarAttackInfo.AtkInfoSK.Replay == sk)
            {
                Singleton<EWarReplayManager>.Instance.StartReplay(house.Data.best_be_atk_battle_id, OnReplayReceived);
            }
        }

        /// <summary>
        /// A replay is starting, so the map is destroyed.
        /// </summary>
        void OnReplayReceived()
        {
            ForceClose();
        }

        void MoveToCurrentBlockHouse(bool bAdjustPos)
        {
            MoveToBlockHouse(mSelectedHouse, bAdjustPos);
        }

        /// <summary>
        /// Places the cursor on hs (or hides it) and, when asked, scrolls the panel vertically so
        /// hs lands where the first slot sits. A null hs only hides the cursor.
        /// </summary>
        void MoveToBlockHouse(EWarBlockHouse hs, bool bAdjustPos, bool bCursor = true)
        {
            if(null == hs)
            {
                sprCursor.SetActive(false);
                return;
            }

            if(bCursor)
            {
                sprCursor.SetActive(true);
                sprCursor.transform.localPosition = hs.transform.localPosition;
            }
            else
            {
                sprCursor.SetActive(false);
            }
            
            if (!bAdjustPos)
            {
                return;
            }

            int idx = mUiMembers.IndexOf(hs);
            Vector3 startPos = dragMapPanel.transform.localPosition;
            Vector3 endPoint = preplacedHouses[0].pos;
            Vector3 selPos = hs.transform.localPosition;
            // Only the vertical offset is used; for example, a first slot at y 0 and a house at y
            // -800 give an offset of y 800.
            Vector3 newPos = endPoint - selPos;
            newPos.x = 0;
            newPos.z = 0;
            // Stopping earlier scroll coroutines keeps two adjustments from fighting over the
            // panel.
            StopAllCoroutines();
            StartCoroutine(AsyncAdjustPosition(0.2f, startPos, newPos, 1));
        }

        /// <summary>
        /// Moves the panel in steps, each time resetting it and applying the lerped offset, so
        /// every step is measured from the reset position rather than added up. With steps 1, the
        /// full offset is applied at once; after the delay the panel is clamped within its bounds.
        /// </summary>
        IEnumerator AsyncAdjustPosition(float delay, Vector3 startPos, Vector3 endPos, int steps)
        {
            float t = 0;
            for( int idx = 0; idx < steps; ++ idx)
            {
                t = idx + 1;
                t /= steps;
                Vector3 newPos = Vector3.Lerp(startPos, endPos, t);

                dragMapPanel.ResetPosition();
                dragMapPanel.MoveRelative(newPos);

                yield return new WaitForSeconds(delay);
            }

            dragMapPanel.RestrictWithinBounds(true);
        }

        /// <summary>
        /// Widget whose data is the very member object of the player's own entry; null if none.
        /// </summary>
        private EWarBlockHouse MyBlockHouse
        {
            get
            {
                EWarMemberData mdt = MyEWarData;
                if (mdt == null) return null;
                foreach (EWarBlockHouse hs in mUiMembers)
                {
                    if (mdt == hs.Data)
                    {
                        return hs;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Selects the player's house by its 1-based index (index 3 selects widget 2, and index 0
        /// or below selects widget 0). When the player is not among the members or the index
        /// exceeds the count, it only scrolls to the last house without a cursor.
        /// </summary>
        void RepositionFirstBlockHouse()
        {
            if (mUiMembers.Count <= 0) return;
            EWarData.EWarMemberData my = MyEWarData;
            if (null == my)
            {
                MoveToBlockHouse(mUiMembers[mUiMembers.Count - 1], true, false);
                return;
            }

            if (my.index > mUiMembers.Count)
            {
                MoveToBlockHouse(mUiMembers[mUiMembers.Count - 1], true, false);
                return;
            }

            int mid = my.index - 1;
            mid = mid < 0 ? 0 : mid;

            ShowBlockHouseDetails(mUiMembers[mid], true);
        }
    }
}
