/*
 * Builds and reads the server calls for login data, single-player and empire challenges, account
 * login, registration and email, mail, reports, reward codes, battle logs and maps, opponent
 * search and soldier donation, each as a subclass of NSSnsEvent. A caller constructs an event and
 * fills the outgoing JSON with its set method, which goes through addJsonData, addJsonDataArray or
 * SendData. Once RecvData holds the reply, the caller reads it back through getter properties,
 * getData or OnReceived. Most readers copy reply values straight into shared singletons such as
 * PlayerManager, ItemDataManager, DalteRen and CocGameManager, so the order of these calls changes
 * client state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Conf;
using SgJson;
using NordaNor;
/// <summary>
/// login cmd call only event data ,not handle by client
/// </summary>
public class NewLoginCmdCallsEvent : NSSnsEvent {

    private const string api_name = "api.loginCmdCalls";

    public NewLoginCmdCallsEvent()
        : base()
    {
    }

    /// <summary>
    /// encode and decode only pass through to the base class; this event's request body comes from
    /// SetCmdCallsData, not from encode.
    /// </summary>
    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        // decode body
        base.decode();
    }
    /// <summary>
    /// Nests the getRoleVar sub-request built by GetRoleVatEvent.NewGetRoleVarData(true) under
    /// "getRoleVar", the same key the GetRoleVar property later reads from the reply.
    /// </summary>
    public void SetCmdCallsData()
    {
       Hashtable getRoleVarData= GetRoleVatEvent.NewGetRoleVarData(true);
       addJsonData("getRoleVar", getRoleVarData);
    }

    /// <summary>
    /// Each Hashtable getter returns one named section of the combined reply through GetDataByKey,
    /// so it yields null when the reply lacks the key or holds something other than a table there.
    /// </summary>
    public Hashtable GetItems
    {
        get{
             return GetDataByKey("getItems");
        }
    }


	public Hashtable GetRoleVar
	{
        get
        {
            return GetDataByKey("getRoleVar");
        }
    }

	public Hashtable GetAchievements{
		get{
			 return GetDataByKey("getAchievements");
		}
	}

	public Hashtable GetMissions{
		get{
             return GetDataByKey("getMissions");
		}
	}


	public Hashtable GetShops{
		get{
             return GetDataByKey("getShops");
		}
    }
    public Hashtable GetSinglePlayData
    {
        get
        {
            return GetDataByKey("getSinglePlayData");
        }
    }

    //get accelerate buildings data
    public List<AccelerateData> GetAccBuildings
    {
        get
        {
            // Stays null unless the reply has a "getAccBuildings" table; its "items" array is then
            // converted element by element into AccelerateData objects by the reflector.
            List<AccelerateData> accDatas = null;
            if (RecvData.ContainsKey("getAccBuildings"))
            {
                Hashtable rcHs = RecvData["getAccBuildings"] as Hashtable;
                if (rcHs != null)
                {
                    ArrayList blist = null;
                    blist = rcHs["items"] as ArrayList;
                    accDatas= JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<AccelerateData>>(blist);
                }
            }

            return accDatas;
        }

    }

    public LadderConfgData GetUpwardConfig
    {
        get
        {
            // Returns null when the section is absent, so callers must check before using the
            // ladder config.
            Hashtable umHs = GetDataByKey("getUpwardConfig");
            LadderConfgData ladderCfg = null;
            if (umHs != null)
            {
                ladderCfg = JsonDataReflector.Instance.getCustomObjectFromJsonData<LadderConfgData>(umHs);
            }

            return ladderCfg;
        }
    }

    public CocData.IntegratedTrainingData GetTrainingData {
        get {
            // This section's key has no "get" prefix, unlike the others, and the table is passed
            // to the reflector without a null check, so a missing section gives whatever
            // getCustomObjectFromJsonData returns for null.
            string key = "trainingQueue";
            Hashtable hs = GetDataByKey(key);
            CocData.IntegratedTrainingData tdata = JsonDataReflector.Instance.getCustomObjectFromJsonData<CocData.IntegratedTrainingData>(hs);
            return tdata;
        }
    }

    public Hashtable GetUserChallenge
    {
        get
        {
            return GetDataByKey("getUserChallenge");
        }
    }

    public SendGetEquipsEvent.EquipsData GetEquips
    {
        get
        {
            // Like GetTrainingData, this hands the possibly null table straight to the reflector.
            var hs = GetDataByKey("getEquips");
            SendGetEquipsEvent.EquipsData data = null;
            data = JsonDataReflector.Instance.getCustomObjectFromJsonData<SendGetEquipsEvent.EquipsData>(hs);
            return data;
        }
    }

    public SendGetProfileEvent.GetProfileData GetProfile
    {
        get
        {
            var hs = GetDataByKey("getProfile");
            SendGetProfileEvent.GetProfileData data = null;
            // Conversion is skipped when the section is absent, so the property returns null in
            // that case.
            if (hs != null)
                data = JsonDataReflector.Instance.getCustomObjectFromJsonData<SendGetProfileEvent.GetProfileData>(hs);
            return data;
        }
    }

    public WoeTut.WoeTutorialData TutorialData {
        get {
            Hashtable hs = GetDataByKey("tutorial_data");
            WoeTut.WoeTutorialData data = null;
            // Never returns null: a missing "tutorial_data" section gives a default-constructed
            // WoeTutorialData, so callers can read it without checks.
            if (hs != null) {
                data = JsonDataReflector.Instance.getCustomObjectFromJsonData<WoeTut.WoeTutorialData>(hs);
            }
            else {
                data = new WoeTut.WoeTutorialData();
            }
            return data;
        }
    }

    /// <summary>
    /// Shared lookup for the getters above. ContainsKey guards the indexer, and the as-cast turns a
    /// value of any other type into null instead of throwing.
    /// </summary>
    private Hashtable GetDataByKey(string key){
        Hashtable rcHs = null;
          if (RecvData.ContainsKey(key)){
              rcHs = RecvData[key] as Hashtable;
        }
        return rcHs;
    }

}
namespace SinglePlayEvents
{
    public class GetSingleMapEvents : NSSnsEvent
    {
        /// <summary>
        /// Kept as a constant here, but SetData sends only the challenge id.
        /// </summary>
        private const string api_name = "single.getSingleMapData";

        public GetSingleMapEvents()
            : base()
        {

        }

        public void SetData(string challengeId)
        {
            // The only request field is the challenge id, which identifies which single-player map
            // the reply describes.
            addJsonData("challenge_id", challengeId);
        }

        public ChallengeMapData Data
        {
            get
            {
                // The whole reply is first mapped onto ChallengeMapData by field name. The map
                // field is then replaced with the "map" section converted through
                // ToLocalBuildFormat.
                ChallengeMapData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChallengeMapData>(RecvData);
                string key = "map";
                Hashtable mapHs = RecvData[key] as Hashtable;
                data.map = DalteRen.instance.ToLocalBuildFormat(mapHs);
                key = "hero_list";
                // hero_list is overwritten only when the reply holds an ArrayList there; otherwise
                // the value set by the reflector stays.
                ArrayList heroList = RecvData[key] as ArrayList;
                if (heroList != null)
                {
                    data.hero_list = heroList;
                }
                return data;
            }
        }
    }

    public class SetSingleMapData : NSSnsEvent
    {
        /// <summary>
        /// The config and star count are cached by SetData because OnReceived needs the challenge
        /// id and star count once the reply arrives.
        /// </summary>
        private ChallengeConf mCachedCfg;
        private int mStar;

        /// <summary>
        /// Protected and non-constant so the SetEmpireChallengeData constructor can swap in its own
        /// API name before SetData sends it.
        /// </summary>
        protected string api_name = "single.setChallengeLevelData";
        
        public SetSingleMapData()
            : base()
        {
        }
        /// <summary>
        /// g is sent as "gold" and f as "oil"; the star count is both sent and cached for the
        /// success path.
        /// </summary>
        public void SetData(ChallengeConf cCfg, int g,int f, int star)
        {
            addJsonData("api_name", api_name);
            addJsonData("gold", g);
            addJsonData("oil", f);
            addJsonData("challenge_id", cCfg.challenge_id);
            addJsonData("star", star);
            
            mCachedCfg = cCfg;
            mStar = star;
        }

        /// <summary>
        /// Handles the result by server code. 0 is success: it applies resources, loot, stars,
        /// energy, hero slots and VIP shop. -1 applies resources and shows the no-count tip. -3
        /// does nothing. Any other code goes to MessageNeedReset. ResultCome runs in every case.
        /// </summary>
        public override void OnReceived()
        {
            base.OnReceived();
            RspServerData svdt = JsonDataReflector.Instance.getCustomObjectFromJsonData<RspServerData>(RecvData);
            switch (svdt.code)
            {
                case 0:
                    SetRes(svdt);
                    SetLootItems(svdt);
                    var battleCUI=CocGameManager.instance.battleChooseUI;
                    // UpdateSingleStart is given the cached challenge id and star count; the
                    // battle UI star display is refreshed only when it returns a positive value.
                    int starT = PlayerManager.instance.singleData.UpdateSingleStart(mCachedCfg.challenge_id, mStar);
                    if (starT > 0)
                    {
                        battleCUI.UpdateSinglePlayStar(starT);
                    }
                    // The prefix decrement lowers the stored energy before the UI reads it, so an
                    // energy of 5 becomes 4 and the UI shows 4.
                    battleCUI.UpdateEnergyString(--PlayerManager.instance.singleData.mCurrentEnergy);
                    SetHeroSlots();
                    SetVipShop();
                    break;
                case -1:
                    SetRes(svdt);
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.IET_EMPIRECHALL_NOCOUNT);
                    break;
                case -3:
                    break;
                default:
                    DalteRen.instance.MessageNeedReset(svdt.code);
                    break;
            }
            // code here is the event's inherited result code, separate from svdt.code. The reward
            // shown is the first loot item, or null when there are none.
            CocGameManager.instance.resultUI.ResultCome(code == ServerErrorCode.OK,
                svdt != null && svdt.items != null && svdt.items.Count > 0 ? svdt.items[0] : null);
        }
        /// <summary>
        /// Clamps the server's gold and oil into the range from 0 to the player's caps before
        /// storing them. With a gold cap of 10000, a reply of 12000 stores 10000 and a reply of -5
        /// stores 0.
        /// </summary>
        protected virtual void SetRes(RspServerData svdt)
        {
            PlayerData player = PlayerManager.instance.Player;
            player.InitGold(Mathf.Clamp(svdt.gold, 0, player.GetGoldMax()));
            player.InitFood(Mathf.Clamp(svdt.oil, 0, player.GetFoodMax()));
            // The loot check uses the values after clamping, read back through GetGold and
            // GetFood.
            if (GameSettingsConfManager.Instance.HasCheckGoldFood)
                DalteRen.instance.BattleLoot(player.GetGold(), player.GetFood());
        }

        /// <summary>
        /// Hands each reward item to ItemDataManager; a null or empty list does nothing.
        /// </summary>
        protected void SetLootItems(RspServerData svdt)
        {
            if (svdt.items == null || svdt.items.Count <= 0)
                return;

            foreach (var item in svdt.items)
            {
                ItemDataManager.Instance.setRecvItem(item);
            }
        }
        /// <summary>
        /// Parses the "heros" array into a temporary dictionary and copies only extra_slot onto
        /// heroes the player already has. Heroes not found in heroDict are ignored, and no other
        /// hero field changes.
        /// </summary>
        private void SetHeroSlots()
        {
            string key = "heros";
            if (!RecvData.Contains(key))
                return;
            ArrayList arrJs = RecvData[key] as ArrayList;
            if (arrJs == null)
                return;
            Dictionary<WOEObjectID, HeroData> dictCached = PlayerManager.instance.Player.heroDict;
            Dictionary<WOEObjectID, HeroData> dictNew = new Dictionary<WOEObjectID, HeroData>();
            // The false argument is passed through to GetOpponentOrNpcRoleVarEvent.SetHeroData as
            // given; the parsed entries are used here only for their extra_slot values.
            GetOpponentOrNpcRoleVarEvent.SetHeroData(dictNew, arrJs, false);

            foreach (var itemNew in dictNew)
            {
                HeroData cData=null;
                if (dictCached.TryGetValue(itemNew.Key, out cData))
                {
                    cData.extra_slot = itemNew.Value.extra_slot;
                }
            }
            dictNew.Clear();
            dictNew = null;
        }
        private void SetVipShop()
        {
            // The "vipShop" value is converted with jsEmptyToInt before it is passed to
            // SetVipShops.
            int flag = jsEmptyToInt(RecvData["vipShop"]);
            PlayerManager.instance.SetVipShops(flag);
        }
        /// <summary>
        /// Filled by the reflector from reply keys of the same names; code selects the branch in
        /// OnReceived.
        /// </summary>
        public class RspServerData
        {
            public int code;
            public int gold;
            public int oil;
            public int gem;
            public List<Inv.Item> items;
        }
    }

    public class SetEmpireChallengeData :SetSingleMapData
    {
        /// <summary>
        /// The constructor copies this into the inherited api_name, so SetData sends the union
        /// endpoint name instead of the single-player one.
        /// </summary>
        string api_name_ep = "union.updateNewEmpireChallenge";
        public SetEmpireChallengeData()
            : base()
        {
            // The base field initializer has already run by this point, so this assignment
            // replaces the inherited API name for this instance.
            api_name = api_name_ep;
        }
        /// <summary>
        /// This overload sends iron and gem as well as gold and oil, and names the challenge key
        /// "id" rather than "challenge_id".
        /// </summary>
        public void SetData(int gold, int oil, int iron, int gem, int star, string challenge_id)
        {
            addJsonData("api_name", api_name);
            addJsonData("gold", gold);
            addJsonData("oil", oil);
            addJsonData("iron", iron);
            addJsonData("gem", gem);
            addJsonData("star", star);
            addJsonData("id", challenge_id);
        }

        /// <summary>
        /// Replaces the base handling without calling base.OnReceived. 0 stores the updated
        /// challenge count and stars. -1 applies resources with a guild tip. -2 and -5 apply
        /// resources, store the count and show the no-count tip. -10 and any other code go to
        /// MessageNeedReset.
        /// </summary>
        public override void OnReceived()
        {
            PlayerData pd = PlayerManager.instance.Player;
            // Parsed as EPRspServerData so usr_cnt and star are available; SetRes and SetLootItems
            // accept it through its base type.
            EPRspServerData svdt = JsonDataReflector.Instance.getCustomObjectFromJsonData<EPRspServerData>(RecvData);
            switch (svdt.code)
            {
                case 0:
                    SetRes(svdt);
                    SetLootItems(svdt);
                    pd.EmpireChallengeCount = svdt.usr_cnt;
                    pd.EmpireChallengeStars = svdt.star;
                    break;
                case -1:
                    SetRes(svdt);
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.HM_JOINGUILDTIP);
                    break;
                case -5:
                case -2:
                    SetRes(svdt);
                    pd.EmpireChallengeCount = svdt.usr_cnt;
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.IET_EMPIRECHALL_NOCOUNT);
                    break;
                case -10:
                default:
                    DalteRen.instance.MessageNeedReset(svdt.code);
                    break;
            }
            CocGameManager.instance.resultUI.ResultCome(code == ServerErrorCode.OK,
                svdt.items != null && svdt.items.Count > 0 ? svdt.items[0] : null);
        }
        /// <summary>
        /// Adds gem handling to the clamped gold and oil update. The gem total is replaced only
        /// when the reply's gem is positive, so 0 or a negative value leaves it unchanged.
        /// </summary>
        protected override void SetRes(SetSingleMapData.RspServerData svdt)
        {
            base.SetRes(svdt);
            if(svdt.gem>0)
                PlayerManager.instance.Player.InitGem(svdt.gem);
        }

        /// <summary>
        /// Adds the challenge-count and star fields that only the empire reply carries.
        /// </summary>
        public class EPRspServerData : SetSingleMapData.RspServerData
        {
            public int usr_cnt;
            public int star;
        }
    }
}
public class GameOfflineEvent : NSSnsEvent
{
    
    private const string api_name = "api.offline";
    
    public GameOfflineEvent()
        : base()
    {
    }
    
    /// <summary>
    /// Unlike most events in this file, this one adds its API name during encode, after the base
    /// encoding, so it needs no set method.
    /// </summary>
    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }
    
    public override void decode()
    {
        // decode body
        base.decode();
    }
}
public class PlayerEmailEvent : NSSnsEvent
{
    private const string api_name = "api.playerEmail";
    /// <summary>
    /// Cached by setData so getData can store the address on the player after the reply arrives.
    /// </summary>
    private string email;
    private int Code;

    public PlayerEmailEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Sends the address together with the player's stored device id.
    /// </summary>
    public void setData(string email)
    {
        this.email = email;
        addJsonData("api_name", api_name);
        addJsonData("Email_url", email);
        addJsonData("device_id", PlayerManager.instance.Player.DT_ID);
    }


    public Hashtable Data
    {
        get
        {
            return RecvData;
        }
    }

    /// <summary>
    /// Any code except -1 stores the cached address as the player's bound email, including codes
    /// other than 0. The cache is cleared afterwards.
    /// </summary>
    public void getData()
    {
        Code = Convert.ToInt32(RecvData["code"]);
        switch (Code)
        {
            case -1:
                break;
            default:
                PlayerManager.instance.Player.B_Email = email;
                break;

        }
        this.email = null;
    }

    /// <summary>
    /// Reports success only for code 0, the value set by the latest getData call.
    /// </summary>
    public bool emailSucceed
    {
        get
        {
            return (Code == 0 ? true : false);
        }
    }
}

public class PlayerLoginEvent : NSSnsEvent
{
    private const string api_name = "api.playerLogin";
    /// <summary>
    /// Credentials are held only between setData and getData so they can be copied to the player
    /// after a reply.
    /// </summary>
    private string UserName;
    private string Password;
    private int Code;

    public PlayerLoginEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void setData(string userName, string password)
    {
        UserName = userName;
        Password = password;
        addJsonData("api_name", api_name);
        addJsonData("username", userName);
        addJsonData("password", password);
        addJsonData("site_id", PlayerManager.instance.Player.SITE_ID);
    }


    public Hashtable Data
    {
        get
        {
            return RecvData;
        }
    }

    /// <summary>
    /// For every code except -1, the reply's device_id and Email_url replace the player's values,
    /// and the cached username and password are stored. The cached fields are cleared on every
    /// path.
    /// </summary>
    public void getData()
    {
        Code = Convert.ToInt32(RecvData["code"]);
        switch (Code)
        {
            case -1:
                break;
            default:
                PlayerManager.instance.Player.DT_ID = (string)RecvData["device_id"];
                PlayerManager.instance.Player.B_Email = (string)RecvData["Email_url"];
                PlayerManager.instance.Player.USER_NAME = UserName;
                PlayerManager.instance.Player.PASSWORD = Password;
                break;

        }
        UserName = null;
        Password = null;
    }

    /// <summary>
    /// Reports success only for code 0; other codes that getData still accepted report false here.
    /// </summary>
    public bool loginSucceed
    {
        get
        {
            return (Code == 0 ? true : false);
        }
    }
}

public class PlayerRegisterEvent : NSSnsEvent
{
    private const string api_name = "api.playerRegister";
    private string UserName;
    private string Password;
    private int Code;

    public PlayerRegisterEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Registration also sends the current device id, which login does not.
    /// </summary>
    public void setData(string userName, string password)
    {
        UserName = userName;
        Password = password;
        addJsonData("api_name", api_name);
        addJsonData("username", userName);
        addJsonData("password", password);
        addJsonData("site_id", PlayerManager.instance.Player.SITE_ID);
        addJsonData("device_id", PlayerManager.instance.Player.DT_ID);
    }

    public Hashtable Data
    {
        get
        {
            return RecvData;
        }
    }

    /// <summary>
    /// Stores the cached credentials on the player for every code except -1, then clears them
    /// either way.
    /// </summary>
    public void getData()
    {
        Code = Convert.ToInt32(RecvData["code"]);
        switch (Code)
        {
            case -1:
                break;
            default:
                PlayerManager.instance.Player.USER_NAME = UserName;
                PlayerManager.instance.Player.PASSWORD = Password;
                break;

        }
        UserName = null;
        Password = null;
    }

    public bool registerSucceed
    {
        get
        {
            return (Code == 0 ? true : false);
        }
    }
}

public class ReadMailEvent : NSSnsEvent
{
    private const string api_name = "message.readMessages";
    public string MailID;

    public ReadMailEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Each id is appended to the "ids" array, and the language name is looked up by the configured
    /// language index. The processing mask shown here is hidden by getData.
    /// </summary>
    public void setData(List<string> mailIDList)
    {
        addJsonData("api_name", api_name);
        addJsonData("lang", ConfigData.LanguageName[(uint)SaveDataManager.instance.configData.language]);
        for (int i = 0; i < mailIDList.Count; i++)
        {
            addJsonDataArray("ids", mailIDList[i]);
        }
        ProcessingMask.Show();
    }

    public void setData(string mailID)
    {
        // The single-id overload also keeps the id in MailID; the list overload does not set it.
        MailID = mailID;
        addJsonData("api_name", api_name);
        addJsonData("lang", ConfigData.LanguageName[(uint)SaveDataManager.instance.configData.language]);
        addJsonDataArray("ids", mailID);
        ProcessingMask.Show();
    }

    /// <summary>
    /// Attached items are applied before the return flag is checked, so they are stored even when
    /// the call reports failure. Only a return of 1 updates the gem total and yields true. The mask
    /// is hidden on both paths.
    /// </summary>
    public bool getData()
    {
        List<Inv.Item> list = ItemDataManager.Instance.deserializeItems(RecvData["items"]);
        foreach (Inv.Item item in list)
        {
            ItemDataManager.Instance.setRecvItem(item);
        }

        int ret = Convert.ToInt32(RecvData["return"]);
        if (ret == 1)
        {
            PlayerManager.instance.Player.InitGem(Convert.ToInt32(RecvData["gem"]));
            ProcessingMask.Hide();
            return true;
        }
        else
        {
            ProcessingMask.Hide();
            return false;
        }
    }
}
/// <summary>
/// Get reports
/// </summary>
public class GetReportsEvent : NSSnsEvent
{
    private const string api_name = "report.getReports";

    public GetReportsEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Fills in the device id from the hardware id when none is stored yet, so the request always
    /// carries one.
    /// </summary>
    public void setData()
    {
        addJsonData("api_name", api_name);
        if (PlayerManager.instance.Player.DT_ID == null)
        {
            PlayerManager.instance.Player.DT_ID = DalteRen.instance.GetHardID();
        }

        addJsonData("device_id", PlayerManager.instance.Player.DT_ID);
        addJsonData("site_id", PlayerManager.instance.Player.SITE_ID);
        addJsonData("server_id", PlayerManager.instance.Player.SERVER_ID);
    }

    /// <summary>
    /// The feedback list is cleared first, so it stays empty when "ret" is false.
    /// </summary>
    public void getData()
    {
        PlayerManager.instance.feedbackDataList.Clear();
        if ((bool)RecvData["ret"])
        {
            ArrayList reportList = RecvData["reports"] as ArrayList;
            for (int i = 0; i < reportList.Count; i++)
            {
                Hashtable report = reportList[i] as Hashtable;
                FeedbackData feedbackData = new FeedbackData();
                feedbackData.id = (string)report["id"];
                feedbackData.type = Convert.ToInt32(report["type"]);
                feedbackData.reason = (string)report["reason"];
                feedbackData.dealResult = (string)report["deal_result"];
                feedbackData.TimeStamp = Convert.ToInt32(report["send_ts"]);
                feedbackData.isRead = false;
                // A report counts as handled when its deal_result text is non-empty. Every report
                // starts unread.
                if (feedbackData.dealResult.Length > 0)
                {
                    feedbackData.isDealed = true;
                }
                else
                {
                    feedbackData.isDealed = false;
                }
                PlayerManager.instance.feedbackDataList.Add(feedbackData);
            }
        }
    }
}

public class SendReportEvent : NSSnsEvent
{
    private const string api_name = "report.send";

    public SendReportEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Device details are added only when uploadFirmware is enabled. phone_type joins brand and
    /// model with no separator, so a brand "A" and a model "1" give "A1".
    /// </summary>
    public void setData(int type, string feedback, string DT_ID, string nickName)
    {
        addJsonData("api_name", api_name);
        addJsonData("type", type);
        addJsonData("reason", feedback);
        addJsonData("device_id", DT_ID);
        addJsonData("player_name", nickName);
        addJsonData("site_id", PlayerManager.instance.Player.SITE_ID);
        addJsonData("server_id", PlayerManager.instance.Player.SERVER_ID);
        addJsonData("gamecenter_id", PlayerManager.instance.Player.SNS_ID);
        bool uploadFirmware = GameSettingsConfManager.Instance.uploadFirmware;
        var helper = FirmwareHelper.Instance;
        if (uploadFirmware)
        {
            addJsonData("phone_type", helper.Brand+helper.Model);
            addJsonData("phone_system", helper.Release);
            addJsonData("network_type", helper.ProvidersName);
        }
    }

    public void getData()
    {
    }
}

public class RewardCodeEvent : NSSnsEvent
{
    private const string api_name = "invite.useCDKey";

    public RewardCodeEvent()
        : base()
    {

    }

    public void setData(string code)
    {
        addJsonData("api_name", api_name);
        addJsonData("cd_key", code);

        // The site id is sent as its integer enum value.
        PlatformConfig.SITE_ID siteid = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        addJsonData("site_id", (int)siteid);
        // The channel stays "-1" unless a platform branch below supplies one. For the Yijie sites,
        // it comes from the adapter only when the current platform is a YijieAdapter.
        string chId = "-1";
        if (siteid == PlatformConfig.SITE_ID.YI_JIE || siteid== PlatformConfig.SITE_ID.Yijie_Fennetix_01)
        {
            YijieAdapter Adapter = IPlatform.Current as YijieAdapter;
            if (null != Adapter)
            {
                chId = Adapter.GetChannelid();
            }
        }
        // For the E_333_Offical site, the channel comes from E333Proxy only when the Yijie SDK
        // flag is set.
        if (siteid == PlatformConfig.SITE_ID.E_333_Offical && CocUIUtility.sUseYijieSdkForE333)
        {
            chId = E333Proxy.Instance.GetChannelid();
        }
        addJsonData("channel_id", chId);
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void getData()
    {
    }

    /// <summary>
    /// Returns the reply's "code" converted to an int; the caller interprets its meaning.
    /// </summary>
    public int getResult()
    {
        int resultCode = Convert.ToInt32(RecvData["code"]);
        return resultCode;
    }

}

public class SaveBattleLogEvent : NSSnsEvent
{
    /// <summary>
    /// Public so other code can use the same key for the replay-event array.
    /// </summary>
    public const string RcEventKey="battleReplayEvents";
    protected string api_name = "battle.saveBattleLog";

    public SaveBattleLogEvent()
        : base()
    {
        // The event is marked non-crucial in the constructor; the base class decides what that
        // flag does.
        isCrucial = false;
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Writes the log straight into this event's SendData. It returns false when there are no
    /// replay records to save.
    /// </summary>
    public bool setData()
    {
        bool isOk = false;
        addJsonData("api_name", api_name);
        isOk = SetBattleLog(SendData);
        return isOk;
    }
    /// <summary>
    /// Builds the same log into a standalone table so it can be embedded in another request; the
    /// success flag is dropped.
    /// </summary>
    public static Hashtable NewSetBattleLog()
    {
        Hashtable rcHs = new Hashtable();
        SetBattleLog(rcHs);
        return rcHs;
    }

    /// <summary>
    /// Header fields are always written. playdata, result and the replay events are added only when
    /// at least one replay record exists, so a false return still leaves the header fields in rcHs.
    /// </summary>
    public static bool SetBattleLog(Hashtable rcHs)
    {
        Hashtable hs = null;
        SetJsonData(rcHs, "battle_id", PlayerManager.instance.battleData.BattleID);
        SetJsonData(rcHs, "battle_end_time",ReplayManager.instance.fixedUpdateCount);
        SetJsonData(rcHs, "battle_rand_seed", PlayerManager.instance.battleData.RandSeed);
        SetJsonData(rcHs, "used_search_pos", PlayerManager.instance.battleData.UsedRearchPos);
        SetJsonData(rcHs, "hero_extra_hp_attack", PlayerManager.instance.Player.GetHeroExtraHp());
        SetJsonData(rcHs, "hero_extra_hp_defence", PlayerManager.instance.Opponent.GetHeroExtraHp());
        int cout = PlayerManager.instance.battleData.BattleReplayData.Count;
        if (cout > 0)
        {
            for (int i = 0; i < cout; i++)
            {
                // Each replay record becomes one "playdata" entry holding its ids, position,
                // level, side and release time. Hero records also carry hp, truncated to an int,
                // and their defence position.
                RecordData sr = PlayerManager.instance.battleData.BattleReplayData[i] as RecordData;
                hs = new Hashtable();
                hs["uid"] = sr.data.uniqueID;
                hs["oid"] = sr.data.objectID;
                hs["position"] = sr.data.leftTopPos;
                hs["level"] = (int)sr.data.level;
                hs["friend"] = sr.data.friend;
                hs["time"] = sr.ReleaseTime;
                if (sr.data is HeroData)
                {
                    hs["hp"] = (int)(sr.data as HeroData).hp;
                    hs["defence"] = (sr.data as HeroData).defencePos;
                }
                SetJsonDataArray(rcHs, "playdata", hs);
            }
            if (PlayerManager.instance.battleData.battleResult != null)
            {
                hs = JsonDataReflector.Instance.getJsonDataFromObject(
                    PlayerManager.instance.battleData.battleResult);
                SetJsonData(rcHs, "result", hs);
            }
            ArrayList arr=null;
            // Replay events are serialized only when HasRecordEvent is enabled in the game
            // settings.
            if (GameSettingsConfManager.Instance.HasRecordEvent)
            {
                arr = JsonDataReflector.Instance.getArrayFromGenericObject(
                 PlayerManager.instance.battleData.battleReplayEvents);
                    SetJsonData(rcHs, RcEventKey, arr);
            }
              
            return true;
        }
        return false;
    }
}
public class SaveBattleMapEvent : NSSnsEvent
{
    protected string api_name = "battle.saveBattleMap";
    

    public SaveBattleMapEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void setData()
    {
        addJsonData("api_name", api_name);
        SetBattleMapData(SendData);
    }

    /// <summary>
    /// Records the opponent's current gold and food under the battle id. The banner id is -1 when
    /// the opponent has no guild.
    /// </summary>
    public static void SetBattleMapData(Hashtable hs)
    {
        SetJsonData(hs, "battle_id", PlayerManager.instance.battleData.BattleID);
        SetJsonData(hs, "gold", PlayerManager.instance.Opponent.GetGold());
        SetJsonData(hs, "food", PlayerManager.instance.Opponent.GetFood());
        if (PlayerManager.instance.Opponent.GuildInfo.HasGuild)
            SetJsonData(hs, "banner_id", PlayerManager.instance.Opponent.GuildInfo.BannerId);
        else SetJsonData(hs, "banner_id", -1);
    }
}


public class SearchOpponentEvent : NSSnsEvent
{
    private const string api_name = "battle.searchOpponentV2";
    public string opponet_id;
    public string battle_id;
    public int[] attackPoints;
    public int[] beAttackPoints;
    public int[] warPoints;
    public MedalAward extra_awards;
    public ChestAward extra_chest;

    public SearchOpponentEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// Every id in searchQueue is sent in the "fliter_ids" array. The world-battle flag goes as 1
    /// or 0.
    /// </summary>
    public void setData(bool isWorldBattle)
    {
        addJsonData("api_name", api_name);
        foreach (string id in SnsGameManager.instance.searchQueue)
        {
            addJsonDataArray("fliter_ids", id);
        }
        int cBool = isWorldBattle ? 1 : 0;
        addJsonData("is_world_battle", cBool);
    }

    /// <summary>
    /// Opponent ids "-1", "-2" and "-3" mean no usable match; these return false after setting only
    /// opponet_id.
    /// </summary>
    public bool getData()
    {
        opponet_id = (string)RecvData["opponent_id"];
        if (opponet_id == "-1")
        {
            return false;
        }
        if (opponet_id == "-2")
        {
            return false;
        }
        if ("-3" == opponet_id)
        {
            return false;
        }
        battle_id = (string)RecvData["battle_id"];
        Hashtable warHS = RecvData["attack"] as Hashtable;
        // Each array is sized by its table's entry count and filled from keys "star_0" up to
        // "star_{n-1}". A table with 3 entries reads star_0, star_1 and star_2, and a missing key
        // converts to 0.
        attackPoints = new int[warHS.Count];
        for (uint i = 0; i < attackPoints.Length; i++)
        {
            attackPoints[i] = Convert.ToInt32(warHS["star_" + i]);
        }
        warHS = RecvData["beattack"] as Hashtable;
        beAttackPoints = new int[warHS.Count];
        for (uint i = 0; i < beAttackPoints.Length; i++)
        {
            beAttackPoints[i] = Convert.ToInt32(warHS["star_" + i]);
        }
        // Both award objects are mapped from the top level of the reply, not from a nested
        // section.
        extra_awards = JsonDataReflector.Instance.getCustomObjectFromJsonData<MedalAward>(RecvData);
        extra_chest = JsonDataReflector.Instance.getCustomObjectFromJsonData<ChestAward>(RecvData);
        warHS = RecvData["attack_honor"] as Hashtable;
        warPoints = new int[warHS.Count];
        for (uint i = 0; i < warPoints.Length; i++)
        {
            warPoints[i] = Convert.ToInt32(warHS["star_" + i]);
        }
        // The same search_opponent value is stored both as the match ratio and as the V2 search
        // count.
        WOEUtility.sMatchRatio = NSSnsEvent.jsToInt(RecvData["search_opponent"]);
        PlayerManager.instance.Player.SerOpponentV2.count = NSSnsEvent.jsToInt(RecvData["search_opponent"]);
        string key = "castle_soldiers";
        // When the reply carries castle soldiers, the reinforcement list is set from the raw
        // array. The empire castle and the active battle scene's small castle are then refilled if
        // they exist.
        if (RecvData.ContainsKey(key))
        {
            ArrayList regData = RecvData[key] as ArrayList;
            List<ArmyData> listM = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<ArmyData>>(regData);
            PlayerManager.instance.Player.reinforcements.SetMilitaryList(regData);
            EmpireCastle castleL= WOECamera.instance.buildSceneManager.empireCastle;
            if (null != castleL)
            {
                castleL.RefillCastleArmy();
            }
            BattleSceneManager bSm = WOECamera.instance.activeSceneManager as BattleSceneManager;
            if (null != bSm)
            {
                bSm.RefillSmallCastle();
            }
        }
        return true;
    }

    public class MedalAward
    {
        /// <summary>
        /// The reflector fills these from top-level reply keys with the same names. ladder and the
        /// resource amounts default to 0.
        /// </summary>
        public Res extra_award;
        public CryptoIntVar[] star_rates;
        public CryptoIntVar ladder = 0;
        public class Res
        {
            public CryptoIntVar gold = 0;
            public CryptoIntVar oil = 0;
        }
    }
    public class ChestAward
    {
        public List<CryptoIntVar> chest_golds;  //七天奖励所用 单个类型 //
        public List<CryptoIntVar> chest_oils;   //七天奖励所用 单个类型 //
        public int chest_state;
    }



}


public class SendLieMingEvent : NSSnsEvent
{
    private const string api_name = "xx.xx";
    public SendLieMingEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetData()
    {
    }

    public void GetData()
    {
    }
}

public class SendSoldierEvent : NSSnsEvent
{
    private const string api_name = "union.sendSoldierV2";
    public WOEObjectID SoldierID;
    public SendSoldierEvent()
        : base()
    {
    }
    /// <summary>
    /// Static, so it is shared by every instance. The max-soldiers hint appears only the first time
    /// any successful reply brings neither gold nor oil.
    /// </summary>
    static int sOverHintCount = 0;
    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }
    /// <summary>
    /// The soldier id is kept in SoldierID. avatar_id and level are sent as strings, while vol is
    /// the avatar's housing space as an int.
    /// </summary>
    public void setData(string messageID,string targetID, WOEObjectID soldierID)
    {
        SoldierID = soldierID;
        addJsonData("api_name", api_name);
        addJsonData("receive_id", targetID);
        addJsonData("message_id", messageID);
        Hashtable soldierData = new Hashtable();
        soldierData["avatar_id"] = ((int)soldierID).ToString();
        soldierData["level"] = PlayerManager.instance.Player.GetSoldierLevel(soldierID).ToString();
        soldierData["vol"] = (int)(Conf.BaseConf<AvatarConfManager>.Instance.GetData(soldierID).housingSpace);
        addJsonData("soldier_data", soldierData);
    }
    /// <summary>
    /// Returns an empty string unless the reply succeeded and includes a message id.
    /// </summary>
    public string GetMessageID()
    {
        string messageID = string.Empty;
        if ((bool)RecvData["ret"] && RecvData.ContainsKey("message_id"))
        {
            messageID = NSSnsEvent.jsToString(RecvData["message_id"]);
        }
        return messageID;
    }
    /// <summary>
    /// Gold and oil default to 0 when absent. Each positive amount is added to the player with a
    /// green tip. The call returns whether the reply's "ret" flag was true.
    /// </summary>
    public bool getData()
    {
        int gold = 0;
        int oil = 0;
        string message = string.Empty;
        if ((bool)RecvData["ret"])
        {
            if (RecvData.ContainsKey("gold"))
            {
                gold = NSSnsEvent.jsToInt(RecvData["gold"]);
            }
            if (RecvData.ContainsKey("oil"))
            {
                oil = NSSnsEvent.jsToInt(RecvData["oil"]);
            }

			if (gold > 0) {
				message = string.Format (LangMappingKeys.SCM_SoldierAwards, LangMappingKeys.RT_GOLD, gold);
				DalteRen.instance.popupTips.PushTip (message, Color.green);
				PlayerManager.instance.Player.AddGold (gold);
			}

			if (oil > 0) {
				message = string.Format (LangMappingKeys.SCM_SoldierAwards, LangMappingKeys.RT_FOOD, oil);
				DalteRen.instance.popupTips.PushTip (message, Color.green);
				PlayerManager.instance.Player.AddFood (oil);
			}
            if (sOverHintCount == 0 && gold == 0 && oil == 0)
            {
                sOverHintCount++;
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.SCM_MaxSoldiers,Color.gray);
            }
            return true;
        }
        return false;
    }
}
