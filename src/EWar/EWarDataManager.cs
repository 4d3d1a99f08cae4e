/*
 * Keeps the client-side state for union battles: it sends requests through the NSSnsProxy send
 * queue, stores each response, and calls back the caller that asked. Each request type has a
 * single callback field, so a new request replaces a callback that is still pending. Calendar,
 * history, record and free-team replies all come back through OnSnsReceived, which branches on the
 * event type. Map-view and battle replies have their own handlers, which load the opponent into
 * PlayerManager and set up blessing items, then fade out through CloudFadeUI before the scene
 * changes. The calendar accessors need Data to be loaded first.
 */
using System;
using EWarData;

namespace EWar
{
	/// <summary>
	/// Accessed through the Gof.Singleton Instance, so the stored data and callbacks are shared by
	/// every caller.
	/// </summary>
	public class EWarDataManager : Gof.Singleton<EWarDataManager>
	{
		//! 会战的数据结构
		private UnionWarData mData;
		//! 会战的数据回调
		Action mUnionWarDataDlg;

		//! 历史记录数据
		private UnionBattleHistoryData mHistoryData;
		//! 历史记录数据回调
		Action mHistoryDlg;

		//! 战报数据回调
		Action<BattleResultDetailData> mStatisticsDlg;

		/// <summary>
		/// 会战自由组队的数据
		/// </summary>
		private UnionBattleFreeData mFreeData;
		/// <summary>
		/// Callback for free-team data; unlike the calendar and history callbacks, it receives the
		/// data as an argument.
		/// </summary>
		Action<UnionBattleFreeData> mFreeDlg;

		//! 结算界面显示的奖励
		EWarReward mMyRewards;
		//! 对手的奖励
		EWarReward mBattleRewards;
		//! 看地图的回调
		Action<EWarNewMapData> mMapViewDlg;
		//! 是否是从队员操作打开战斗场景的。
		bool mFromFriend;
		//! 战斗的回调
		Action<int> mBattleDlg;

		#region 协议部分
		public void LoadUsrEWarCalendarData(Action dlg)
		{
			// This overwrites any earlier callback, so if two calendar requests are in flight both
			// replies call the latest one.
			mUnionWarDataDlg = dlg;
			GetUnionWarDataEvent evt = new GetUnionWarDataEvent();
			evt.SetSnsDlg(OnSnsReceived);
			NSSnsProxy.Instance.addToSendQueue(evt);
		}

		/// <summary>
		///  加载会战的历史数据
		/// </summary>
		/// <param name="dlg">Dlg.</param>
		/// <param name="union_id">Union_id.</param>
		public void LoadUnionHistoryData(Action dlg, string union_id)
		{
			mHistoryDlg = dlg;
			EWarBattleHistoryEvent evt = new EWarBattleHistoryEvent();
			evt.SetJsonData("union_id", union_id);
			evt.SetSnsDlg(OnSnsReceived);
			NSSnsProxy.Instance.addToSendQueue(evt);
		}

		/// <summary>
		/// page and idx are passed through SetCustomArgs. The reply is not cached and goes straight
		/// to the callback.
		/// </summary>
		public void LoadEWarStatisticsData(Action<BattleResultDetailData> dlg, string page, int idx)
		{
			mStatisticsDlg = dlg;
			EWarGetWarRecordEvent evt = new EWarGetWarRecordEvent();
			evt.SetCustomArgs(page, idx);
			evt.SetSnsDlg(OnSnsReceived);
			NSSnsProxy.Instance.addToSendQueue(evt);
		}

		/// <summary>
		/// 加载会战的自由组队信息
		/// </summary>
		/// <param name="dlg">回调</param>
		public void LoadEWarFreeData(Action<UnionBattleFreeData> dlg)
		{
			mFreeDlg = dlg;
			EWarGetFreeDataEvent evt = new EWarGetFreeDataEvent();
			evt.SetSnsDlg(this.OnSnsReceived);
			NSSnsProxy.Instance.addToSendQueue(evt);
		}

        /// <summary>
        /// The reply is handled by OnMapViewReceived instead of the shared OnSnsReceived
        /// dispatcher.
        /// </summary>
        public void LoadMapViewData(string tgtUid, Action<EWarNewMapData> dlg)
		{
			mMapViewDlg = dlg;
			//! 设置目标uid
			EWarGetMapDataEvent evt = new EWarGetMapDataEvent();
			evt.SetTargetUid(tgtUid);
			evt.SetSnsDlg(OnMapViewReceived);
			NSSnsProxy.Instance.addToSendQueue(evt);
		}

		public void LoadBattleData(EWarMemberData dt, Action<int> dlg, bool isFriend)
		{
			mBattleDlg = dlg;
			mFromFriend = isFriend;
			// The target's win reward is stored before sending, so it is set even if the challenge
			// later fails.
			LastBattleRewards = dt.win_reward;
            string getKeys = "union,product_gold,product_oil,reduce,town,tutorial";
            // The key list becomes the fixed comma-separated keys plus the keys that RoleVarData
            // reports for "login".
            getKeys += "," + GetRoleVatEvent.RoleVarData.GetTypeKeys<GetRoleVatEvent.RoleVarBaseData>("login");
			UnionBattleChallengeEvent evt = new UnionBattleChallengeEvent();
			//! 设置目标uid
			evt.SetChallengeUid(dt.uid, getKeys);
            
			evt.SetSnsDlg(OnBattleReceived);
			NSSnsProxy.Instance.addToSendQueue(evt);
        }

		/// <summary>
		/// 发协议的响应。
		/// </summary>
		/// <param name="evt">Evt.</param>
		void OnSnsReceived(NSSnsEvent evt)
		{
			if ( evt is GetUnionWarDataEvent )
			{
				//! 备战端获得会战的日历数据
				GetUnionWarDataEvent gEvt = evt as GetUnionWarDataEvent;

				// A non-zero code is dropped without notice: mData keeps its old value and the
				// callback is not called.
				if ( gEvt.code == 0 )
				{
					mData = gEvt.Data;
					// The callback is skipped when its target is reported as null, as well as when
					// the delegate itself is null.
					if ( mUnionWarDataDlg != null && !WOEUtility.IsDelegateTargetIsNull(mUnionWarDataDlg))
					{
						mUnionWarDataDlg();
					}
				}
			}
			else if ( evt is EWarBattleHistoryEvent )
			{
				//! 备战设备获得会战历史数据
				EWarBattleHistoryEvent bEvt = evt as EWarBattleHistoryEvent;
				if ( bEvt.code == 0 )
				{
					mHistoryData = bEvt.Data;
					if ( mHistoryDlg != null && !WOEUtility.IsDelegateTargetIsNull(mHistoryDlg))
					{
						mHistoryDlg();
					}
				}
			}
			else if ( evt is EWarGetWarRecordEvent )
			{
				//! 战斗记录的数据响应
				EWarGetWarRecordEvent rEvt = evt as EWarGetWarRecordEvent;
				if ( rEvt.code == 0 )
				{
					var detail = rEvt.Data;
					// This branch checks only for null, not the delegate target.
					if ( mStatisticsDlg != null)
					{
						mStatisticsDlg(detail);
					}
				}
			}
			else if ( evt is EWarGetFreeDataEvent )
			{
				//! 自由组队数据响应
				EWarGetFreeDataEvent rEvt = evt as EWarGetFreeDataEvent;
				// This branch has no code check, so the data is stored and passed on whatever the
				// reply code is.
				mFreeData = rEvt.Data;
				if (mFreeDlg != null)
				{
					mFreeDlg(rEvt.Data);
				}
			}
		}

		/// <summary>
		/// 得到地图数据的反馈
		/// </summary>
		/// <param name="evt">Evt.</param>
		void OnMapViewReceived(NSSnsEvent evt)
		{
			var mEvt = evt as EWarGetMapDataEvent;
			if ( mEvt == null )
				return;
			if ( mEvt.code != 0 )
			{
				// On error a popup is shown and the map-view callback is never called.
				DalteRen.instance.PopupUnkowError((int)mEvt.code);
				return;
			}
			//! 请求玩家数据
			GetOpponentOrNpcRoleVarEvent.SetBattleData(mEvt.LuaRecvData);
			var oppon = PlayerManager.instance.Opponent;
			var mapData = mEvt.ServerMapData;
			oppon.reinforcements.militaryList = mapData.castle_soldiers;
            oppon.SetNickName(mapData.nickname);
            oppon.InitExp(mapData.exp);
            oppon.InitAcheivePoint(mapData.achieve_point);
            //! 设置祝福加载（到时候好显示）
            SendGetEquipsEvent.EquipsData serData = mapData.bless;
            // Blessings for the hero, buildings and army are loaded now so they can be shown once
            // the scene opens.
            BlessingItemManager.Instance.UpdateItem(serData.equip, BlessingItemManager.ItemPlace.InHero, false);
            BlessingItemManager.Instance.UpdateItem(serData.build, BlessingItemManager.ItemPlace.InBuilding, false);
            BlessingItemManager.Instance.UpdateItem(serData.army, BlessingItemManager.ItemPlace.InArmy, false);
			// The scene switch waits for the fade; mapData is handed to OnGotoFriendScene as its
			// argument.
			CloudFadeUI.instance.FadeInWithArgs(OnGotoFriendScene, mapData);
		}
		void OnGotoFriendScene(object args)
		{
			// The fade argument is cast back here, so it has to be the EWarNewMapData passed in
			// above.
			EWarNewMapData mapData = args as EWarNewMapData;
			CocGameManager.instance.BuildToFriend(string.Empty);
			SnsGameManager.instance.ReadyForEWarView(mapData.map);
			if ( mMapViewDlg != null )
			{
				mMapViewDlg(mapData);
			}
		}
 
		/// <summary>
		/// 得到战斗的反馈
		/// </summary>
		/// <param name="evt">Evt.</param>
		void OnBattleReceived(NSSnsEvent evt)
		{

            UnionBattleChallengeEvent bEvt = evt as UnionBattleChallengeEvent;
			if ( bEvt == null )
				return;
            // On error the code is both shown and passed to mBattleDlg. On success the callback
            // instead receives mapData.code inside OnGotoBattleScene.
            if (bEvt.ServerMapData.code != 0)
			{
                DalteRen.instance.PopupUnkowError(bEvt.ServerMapData.code);
				if (mBattleDlg != null && !WOEUtility.IsDelegateTargetIsNull(mBattleDlg))
				{
                    mBattleDlg(bEvt.ServerMapData.code);
				}
				return;
			}
			GetOpponentOrNpcRoleVarEvent.SetBattleData(bEvt.LuaRecvData);
			var oppon = PlayerManager.instance.Opponent;
            PlayerManager.instance.battleData.BattleID = bEvt.ServerMapData.battle_id;
            var mapData = bEvt.ServerMapData;
			oppon.reinforcements.militaryList = mapData.castle_soldiers;
			// Written through the singleton Instance, which is this same object.
			EWarDataManager.Instance.MyLastRewards = mapData.my_reward;

            //! 设置祝福加载（到时候好显示）
            SendGetEquipsEvent.EquipsData serData = mapData.bless;
            BlessingItemManager.Instance.UpdateItem(serData.equip, BlessingItemManager.ItemPlace.InHero, false);
            BlessingItemManager.Instance.UpdateItem(serData.build, BlessingItemManager.ItemPlace.InBuilding, false);
            BlessingItemManager.Instance.UpdateItem(serData.army, BlessingItemManager.ItemPlace.InArmy, false);

			CloudFadeUI.instance.FadeInWithArgs(OnGotoBattleScene, mapData);
		}
		void OnGotoBattleScene(object args)
		{
			EWarMapData mapData = args as EWarMapData;
			SnsGameManager.instance.battleType = SnsGameManager.BattleType.NewUnionBattle;
            if (mBattleDlg != null && !WOEUtility.IsDelegateTargetIsNull(mBattleDlg))
			{
                mBattleDlg(mapData.code);
			}
            
            // mFromFriend, recorded by LoadBattleData, chooses whether the battle is entered from
            // a friend's view or from the build scene.
            if (mFromFriend)
			{
				CocGameManager.instance.FriendToBattle();
			}
			else
			{
				CocGameManager.instance.BuildToBattle();
			}
			// The union battle is prepared after the scene transition has been started.
			SnsGameManager.instance.ReadyForUnionBattle(mapData.map);
		}
		#endregion
		#region 数据访问
		public UnionWarData Data
		{
			get{ return mData; }
		}

		/// <summary>
		/// 我的会战历史数据
		/// </summary>
		public UnionBattleHistoryData HistoryData
		{
			get { return mHistoryData; }
		}

		public UnionBattleFreeData FreeData
		{
			get { return mFreeData; }
		}

        public void SetSignIn()
        {
            if (mData == null)
            {
                return;
            }
            // Marks the player as signed up in the cached data only, without sending anything; it
            // does nothing before data is loaded.
            mData.is_sign_up = 1;
        }

		/// <summary>
		/// Scans the calendar from the last entry back and returns the first entry whose time has
		/// passed. For example, with times 100, 200 and 300 and now 250, it returns the entry at
		/// 200. Before 100 it returns null.
		/// </summary>
		public CalendarState ActiveCalendar
		{
			get
			{
				CalendarState tmp = null;
				int now = DalteRen.instance.GetIntServerTime();
				for(int i = mData.calendar.Count - 1;i >= 0; i--)
				{
					if ( now >= mData.calendar[i].time )
					{
						tmp = mData.calendar[i];
						break;
					}
				}
				return tmp;
			}
		}

		public CalendarState NextCalendar
		{
			get
			{
				var active = ActiveCalendar;
				int idx = mData.calendar.IndexOf(active);
				//! 避免满值越界
				idx = (idx + 1) % mData.calendar.Count;
				return mData.calendar[idx];
			}
		}
		//! 距离下一个阶段的剩余时间
		public int NextCalendarTime
		{
			get
			{
				int now = DalteRen.instance.GetIntServerTime();
				var active = ActiveCalendar;
				int idx = mData.calendar.IndexOf(active);
				// Returns 0 when no stage is active or the active stage is the last one.
				// Otherwise, with times 100, 200, 300 and now 150, it returns 200 - 150 = 50.
				if ( idx < 0 || idx >= mData.calendar.Count - 1 )
					return 0;
				return mData.calendar[idx + 1].time - now;
			}
		}

		/// <summary>
		/// Searches forward from the active entry, including it, for the first entry with the given
		/// state. Returns null if nothing matches or no stage has started.
		/// </summary>
		public CalendarState NextCalendarState(string state)
		{
			var active = ActiveCalendar;
			int now = DalteRen.instance.GetIntServerTime();
			int idx = mData.calendar.IndexOf(active);
			if ( idx < 0 )
				return null;
			for(int i = idx; i < mData.calendar.Count; ++i )
			{
				if ( state.Equals(mData.calendar[i].state))
				{
					return mData.calendar[i];
				}
			}
			return null;
		}

		/// <summary>
		/// 结算界面的奖励信息
		/// </summary>
		/// <value>My last rewards.</value>
		public EWarReward MyLastRewards
		{
			get
			{
				return mMyRewards;
			}
			set
			{
				mMyRewards = value;
			}
		}

		/// <summary>
		/// 当前打击的目标的奖励信息
		/// </summary>
		/// <value>The last battle rewards.</value>
		public EWarReward LastBattleRewards
		{
			get
			{
				return mBattleRewards;
			}
			set
			{
				mBattleRewards = value;
			}
		}
		#endregion
	
	}
}
