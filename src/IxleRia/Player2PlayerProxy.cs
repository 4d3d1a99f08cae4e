/*
 * 玩家交互操作接口 
 */
using System;
using Conf;
using Inv;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using protocol.s2c;

namespace IxleRia
{
    /// <summary>
    /// Singleton bridge that exposes game systems to Lua scripts and forwards C# events to
    /// functions in the Lua module named by cLuaName.
    /// </summary>
    public sealed class Player2PlayerProxy
    {
        #region Const members
        /// <summary>
        /// Name of the Lua module that Init loads and that every Util.CallMethod in this class
        /// targets.
        /// </summary>
        private const string cLuaName = "Player2PlayerProxy";
        #endregion
      
        #region Lua functions
        private const string LuaFuncInit                = "Init";
        private const string LuaFuncOpenFightPanel      = "OpenFightPanel";
        private const string LuaFuncOpenChatInfoPanel   = "OpenChatInfoPanel";
        private const string LuaFuncCloseChatInfoPanel  = "CloseChatInfoPanel";
        private const string LuaFuncOnChatMessageReceived = "OnChatMessageReceived";
        #endregion

        #region Factory API
        private Player2PlayerProxy() { }

        private static Player2PlayerProxy sInstance = null;
        /// <summary>
        /// Created lazily. Unlike LuaGiftFactory, getting the instance does not run Init, so the
        /// module must be loaded by a separate Init call before the Lua forwards below are used.
        /// </summary>
        public static Player2PlayerProxy Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new Player2PlayerProxy();
                }

                return sInstance;
            }
        }
        #endregion
      
        #region Intterface init
        /// <summary>
        /// Runs the module file first and then calls its Init function; the function can only be
        /// called once DoFile has run the script that defines it.
        /// </summary>
        [NoToLua]
        public void Init()
        {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>("LuaManager");
            luaMgr.DoFile(cLuaName);

            Util.CallMethod(cLuaName, LuaFuncInit);
        }
        #endregion
        
        #region IntVar definition
        /// <summary>
        /// These helpers wrap the explicit casts of CryptoIntVar and CryptoFloatVar, so Lua scripts
        /// can create and read those values through plain methods.
        /// </summary>
        public int IntVal(CryptoIntVar cInt)
        {
            return (int)cInt;
        }

        public CryptoIntVar NewIntVal(int num)
        {
            CryptoIntVar cInt = (CryptoIntVar)num;

            return cInt;
        }

        public CryptoFloatVar NewFloatVal(float num)
        {
            CryptoFloatVar cFloat = (CryptoFloatVar)num;

            return cFloat;
        }

        public float FloatVal(CryptoFloatVar cFloat)
        {
            return (float)cFloat;
        }
        #endregion

        #region Building interfaces
        public int GetBuildingCount(int bid)
        {
            var id        = (WOEObjectID)bid;
            return WOECamera.instance.buildSceneManager.GetBuildingCount(id);
        }

        /// <summary>
        /// Counts only buildings of that ID whose level is at least requireLv. For example, with
        /// buildings at levels 1, 3 and 5 and requireLv 3, the result is 2.
        /// </summary>
        public int GetBuildingCount(int bid, int requireLv)
        {
            int count = 0;

            var id        = (WOEObjectID)bid;
            var buildings = WOECamera.instance.buildSceneManager.GetBuilding(id);
            foreach (WOEBuilding bd in buildings)
            {
                if (bd.level >= requireLv)
                {
                    count ++;
                }
            }

            return count;
        }
        #endregion

        #region Achievement interfaces

        /// <summary>
        /// An unknown idx is ignored. The value is written and isDirty is set only when it differs,
        /// so repeated calls with the same value leave the dirty flag untouched.
        /// </summary>
        public void SetAchievement(int idx, int curVal)
        {
            var dt = GetAchievement(idx);
            if (null == dt)
            {
                return;
            }
            if (dt.CurrentValue == curVal)
            {
              return;
            }

            dt.CurrentValue = curVal;
            dt.isDirty = true;
        }

        /// <summary>
        /// Same change-only pattern as SetAchievement, applied to CompletedStep.
        /// </summary>
        public void SetAchievementStep(int idx, int curStep)
        {
            
            var dt = GetAchievement(idx);
            if (null == dt)
            {
                return;
            }

            if (dt.CompletedStep == curStep)
            {
                return;
            }
            dt.CompletedStep = curStep;
            dt.isDirty = true;
        }

        /// <summary>
        /// Returns null rather than throwing when idx is not a key in the player's achievements
        /// dictionary.
        /// </summary>
        public WOEAchievementData GetAchievement(int idx)
        {
            var achievements = PlayerManager.instance.achievements;
            if (achievements.ContainsKey(idx))
            {
                return achievements[idx];
            }

            return null;
        }

        /// <summary>
        /// Same change-only write, applied to the recAchievements table that GetReachievement
        /// reads.
        /// </summary>
        public void SetReachievement(int idx, int curVal)
        {
            var dt = GetReachievement(idx);
            if (null == dt)
            {
                return;
            }
            if (dt.CurrentValue == curVal)
            {
                return;
            }

            dt.CurrentValue = curVal;
            dt.isDirty = true;
        }

        public WOEAchievementData GetReachievement(int idx)
        {

            var achievements = PlayerManager.instance.recAchievements;
            if (achievements.ContainsKey(idx))
            {
                return achievements[idx];
            }

            return null;
        }

        #endregion

        #region Player interfaces
        /// <summary>
        /// Returns null when the avatar frame prefab cannot be loaded; otherwise it returns a new
        /// copy with no parent, which the caller must place.
        /// </summary>
        public GameObject NewAvatarFrame()
        {
            GameObject avatarFrameGo = null;

            // player avatar
            var frameGo = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
            if (null != frameGo)
            {
                avatarFrameGo = UnityEngine.Object.Instantiate(frameGo) as GameObject;
              
            }

            return avatarFrameGo;
        }
        #endregion

        #region Guild interfaces
        public GuildInfoData NewGuildData(string json)
        {
            GuildInfoData guildRef = GuildManager.NewGuildInfo(json);
            return guildRef;
        }
        #endregion

        #region Players UIOP
        /// <summary>
        /// The actual travel happens in OnVisitFriendFinished, the callback handed to
        /// FadeInWithArgs. The uid and the optional callback are carried there in a VisitArgs.
        /// </summary>
        public void BuildToFriend(string uid, Action dlg = null)
        {
            VisitArgs lArgsRef = new VisitArgs();
            lArgsRef.uid = uid;
            lArgsRef.dlg = dlg;

            CloudFadeUI.instance.FadeInWithArgs(OnVisitFriendFinished, lArgsRef);
        }

        public void InviteFriend(string uid)
        {
            InviteFriend(uid, null);
        }

        /// <summary>
        /// The chat confirmation is skipped when nickName is null or empty, as with the
        /// one-argument overload, but the guild invite is sent either way.
        /// </summary>
        public void InviteFriend(string uid, string nickName)
        {
            // record invite
            if(!String.IsNullOrEmpty(nickName))
            {
                NewChatManagerV2.instance.ConfirmInvitation(nickName);
            }

            GuildManager.instance.InvitePlayer(uid);
        }

        /// <summary>
        /// Clears the cached detail entry for that union after sending the join request.
        /// </summary>
        public void JoinGuild(string union_id)
        {
            GuildManager.instance.JoinGuild(union_id);

            EmpireDataCache.RemoveGuildDetailData(union_id);
        }

        public void VisitGuildMembers(string json)
        {
            GuildInfoData gidRef = NewGuildData(json);

            VisitGuildMembers(gidRef);
        }

        /// <summary>
        /// Only the ID, name and banner are copied from the chat message; other GuildInfoData
        /// fields keep their defaults.
        /// </summary>
        public void VisitGuildMembers(Scmd30010.NewMsgUnionInfo dt)
        {
            GuildInfoData gidRef = new GuildInfoData();
            gidRef.GuildID = dt.union_id;
            gidRef.GuildName = dt.union_name;
            gidRef.BannerId = dt.union_flag;
            
            VisitGuildMembers(gidRef);
        }

        /// <summary>
        /// Every VisitGuildMembers overload ends here. The panel is initialised with the data
        /// before OnViewEmpireDetail is sent to it through SendMessage.
        /// </summary>
        public void VisitGuildMembers(GuildInfoData dt)
        {
            EmpireAndRankUI empireAndRankUIRef = null;

            empireAndRankUIRef = CocGameManager.instance.empireAndRankUI;
            empireAndRankUIRef.Init(dt);
            CocGameManager.instance.empireAndRankUI.SendMessage("OnViewEmpireDetail", dt);
        }

        public void ProvokePlayer(string aName)
        {
            NewChatManagerV2.instance.ProvokePerson(aName);
        }

        /// <summary>
        /// Opens the personal red-packet dialog under the shop UI's parent; the dialog's send data
        /// comes back through OnDialogRedPacketClick.
        /// </summary>
        public void SendPersonalRedPacket(string uid)
        {
            Transform attachRef = CocGameManager.instance.ShopUI.transform.parent;
            UIPopRedPacketSettings.OpenPersonal(attachRef, OnDialogRedPacketClick, uid);
        }

        /// <summary>
        /// The shop is initialised with the player's current gem, gold, food and iron before it
        /// switches to the fight tab.
        /// </summary>
        public void EnterFightShop()
        {
            var playerData = PlayerManager.instance.Player;
            ShopUI shopUI = CocGameManager.instance.ShopUI.GetComponent<ShopUI>();
            shopUI.Init(playerData.GetGem(), playerData.GetGold(), playerData.GetFood(), playerData.GetIron());
            shopUI.OnFightClick();
        }

        /// <summary>
        /// Fills owner with the local player's GUID and nickname. Icon and frame are set only when
        /// the avatar config has matching entries; otherwise owner keeps whatever values it already
        /// had.
        /// </summary>
        [NoToLua]
        public void SetFightOwnerData(AvatarData owner)
        {
            var player = PlayerManager.instance.Player;
            owner.uid = player.GUID;
            owner.nickName = player.GetNickName();
            var avRef = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarData(player.avatar);
            if (null != avRef)
            {
                owner.icon = avRef.image_rec;
            }
            var avfRef = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(player.avatar_frame);
            if (null != avfRef)
            {
                owner.frame = avfRef.image_rec;
            }
        }

        /// <summary>
        /// Owner data is filled before the Lua call. Home-storage fight items are passed twice, as
        /// a Lua table in items and as the C# list in data.
        /// </summary>
        [NoToLua]
        public void OpenFightPanel(SneerClderData scData)
        {
            SetFightOwnerData(scData.Owner);

            var _items = ItemDataManager.Instance.getCategories<FightItem>((int)StorageType.STORAGE_TYPE_HOME);

            scData.items = WoeLuaProxy.Instance.NewLuaTable(_items);
            scData.data = _items;

            Util.CallMethod(cLuaName, LuaFuncOpenFightPanel, scData);
        }

        /// <summary>
        /// Forwards the message and the screen position to the Lua OpenChatInfoPanel function.
        /// </summary>
        public void OpenChatInfoPanel(Scmd30010.NewGeneralMessage dt, Vector3 pos)
        {
            Util.CallMethod(cLuaName, LuaFuncOpenChatInfoPanel, dt, pos);
        }

        public void CloseChatInfoPanel()
        {
            Util.CallMethod(cLuaName, LuaFuncCloseChatInfoPanel);
        }

        /// <summary>
        /// The shield list is stored per local player under "ShieldUID" plus the player's GUID, as
        /// entries of the form uid+60 split on '+'. An existing entry for uid is rewritten;
        /// otherwise one entry is appended. For example, with ["a+30"] stored and uid "b", the
        /// saved array becomes ["a+30", "b+60"].
        /// </summary>
        public void ShieldPlayer(string uid, string nickName)
        { 
            NewChatManagerV2.instance.ConfirmShield(nickName);

            // record shield
            bool isExist = false;
            string[] UIDAry = PlayerPrefsX.GetStringArray("ShieldUID" + PlayerManager.instance.Player.GUID);
            for (int i = 0; i < UIDAry.Length; i++)
            {
                string data = UIDAry[i];
                string[] datas = data.Split(new char[] { '+' });
                if (uid == datas[0])
                {
                    isExist = true;
                    UIDAry[i] = uid + "+" + 60;
                    break;
                }
            }
            if (!isExist)
            {
                // create
                string[] UIDAry2 = new string[UIDAry.Length + 1];
                // Copies the old entries and puts the new entry in the extra last slot.
                for (int i = 0; i < UIDAry2.Length; i++)
                {
                    if (i == UIDAry.Length)
                    {
                        UIDAry2[i] = uid + "+" + 60;
                    }
                    else
                    {
                        UIDAry2[i] = UIDAry[i];
                    }
                }
                UIDAry = UIDAry2;
            }
            PlayerPrefsX.SetStringArray("ShieldUID" + PlayerManager.instance.Player.GUID, UIDAry);
            UIDAry = null;      

        }

        /// <summary>
        /// Builds an abuse report with the local player as reporter and the given user and message
        /// as target, then queues it on the network proxy.
        /// </summary>
        public void JmpeachPlayer(string uid, string msgId, string msg)
        {
            SendReportAbuseEvent.ReportData dt = new SendReportAbuseEvent.ReportData();

            dt.uid = PlayerManager.instance.Player.GUID;
            dt.target_uid = uid;
            dt.target_message_id = msgId;
            dt.target_message = msg;

            SendReportAbuseEvent reportDataRef = new SendReportAbuseEvent();
            reportDataRef.SetRequestData(dt);

            NSSnsProxy.Instance.addToSendQueue(reportDataRef);
        }

        /// <summary>
        /// Opens the same personal red-packet dialog as SendPersonalRedPacket.
        /// </summary>
        public void RedPacket2Player(string uid)
        {
            Transform attachRef = CocGameManager.instance.ShopUI.transform.parent;
            UIPopRedPacketSettings.OpenPersonal(attachRef, OnDialogRedPacketClick, uid);
        }


        /// <summary>
        /// Convert avatar definition, int to name(String)
        /// </summary>
        public String AvatarInt2Name(int avatar)
        {
            // Falls back to Head_1 when the avatar ID has no config entry.
            string avatarName = "Head_1";
            var avRef = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarData(avatar);
            if (null != avRef)
            {
                avatarName = avRef.image_rec;
            }

            return avatarName;
        }

        /// <summary>
        /// Same fallback pattern as AvatarInt2Name, with frame_1 as the default.
        /// </summary>
        public String FrameInt2Name(int frame)
        {
            string frameName = "frame_1";
            var fRef = BaseConf<CnfPlayerAvatarManager>.Instance.GetAvatarFrameData(frame);
            if (null != fRef)
            {
                frameName = fRef.image_rec;
            }

            return frameName;
        }

        public String GetLocalization(string key)
        {
            return LangMappingKeys.GetString(key);
        }
      
        public String ConvertJob(int job)
        {
            return CocUIUtility.ConvertJob(job);
        }
        #endregion
    
        #region Chat interfaces
        /// <summary>
        /// Hands the received message and its GameObject to the Lua module's handler.
        /// </summary>
        public void OnChatMessageReceived(GameObject go, Scmd30010.NewGeneralMessage msg)
        {
            Util.CallMethod(cLuaName, LuaFuncOnChatMessageReceived, go, msg);
        }
        #endregion
        
        #region Private methonds
        /// <summary>
        /// Callback from the cloud fade. args is the VisitArgs built by BuildToFriend, and the
        /// optional callback runs only after the visit to the friend has been started.
        /// </summary>
        void OnVisitFriendFinished(object args)
        {
            var va = args as VisitArgs;

            string uid = va.uid;
            CocGameManager.instance.BuildToFriend(uid);

            if (null != va.dlg)
            {
                va.dlg();
            }
        }
        class VisitArgs
        {
            public string uid = String.Empty;
            public Action dlg = null;
        }

        /// <summary>
        /// Passes the dialog's send data on to SnsGameManager.
        /// </summary>
        void OnDialogRedPacketClick(SendUnionRedPacketEvent.RedPacketSendData data)
        {
            SnsGameManager.instance.SendPersonalRedPacket(data);
        }
        #endregion
    }
}
