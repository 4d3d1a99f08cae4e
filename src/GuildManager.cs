/*
 * Sends guild requests to the NSSnsProxy send queue and handles their replies in snsReceived,
 * which Start registers as a proxy listener. These requests cover rankings, guild lists, create,
 * join, quit, kick, member roles, invites, star prices and mail reads. A single isLocked flag
 * allows one request at a time for most of them: a locked request method does nothing while the
 * flag is set, sets it after queuing, and the matching reply branch clears it. Replies update the
 * player's GuildInfo, the mail list, the chat managers and the world-map castle, then report
 * through guildOperateCompleteDelegate with a GuildOperate value. The first GuildManager to wake
 * becomes the static instance, and loading the "Login" level resets the lock and the callback.
 */
using UnityEngine;

public class GuildManager : MonoBehaviour
{
    /// <summary>
    /// Set when a locked request is queued and cleared only by its reply branch in snsReceived or
    /// by loading Login. While it is true, further locked requests are dropped silently rather than
    /// queued, so a reply that never arrives blocks them until then.
    /// </summary>
    private bool isLocked;

    /// <summary>
    /// Called after a reply has been processed, with the GuildOperate that finished. Every call
    /// site checks it for null first, and OnLevelWasLoaded clears it on return to Login.
    /// </summary>
    public GuildOperateCompleteDelegate guildOperateCompleteDelegate;
    private static GuildManager _instance;

    /// <summary>
    /// Row count sent by the ranking and guild-list requests. It is public, static and writable, so
    /// changing it affects every later request.
    /// </summary>
    public static int MAX_NUM = 20;
    public static GuildManager instance
    {
        get
        {
            // The null branch creates nothing, so the getter returns null until some
            // GuildManager's Awake has run.
            if(null == _instance)
            {
            }
            
            return _instance;
        }
    }
    
    void Awake()
    {
        // The first instance to wake wins. A later one returns here without replacing it, but it
        // is not destroyed and its Start still registers its own listener.
        if (null != _instance)
        {
            return;
        }
        _instance = this;
    }

    void Start ()
    {
        // Registration happens in Start, after every Awake has run, so replies are handled only
        // once the singleton exists.
        NSSnsProxy.SnsReceived evtHandler = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(evtHandler);
    }

    void OnDestroy()
    {
        // Checked first so teardown does not go through NSSnsProxy.Instance when no proxy has been
        // created.
        if(NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // On return to Login, clearing the lock and the callback keeps a request left pending from
        // the last session from blocking new requests or calling into UI from that session.
        if (Application.loadedLevelName == "Login")
        {
            isLocked = false;
            guildOperateCompleteDelegate = null;

            GetTopUnionsAwardsDetailEvent.OnGameReset();
        }
    }

    public void GetGuildList()
    {
        if (!isLocked)
        {
            GetTopUnionsEvent evtHandler = new GetTopUnionsEvent();
            // Passes 0 and MAX_NUM, unlike the other list requests, which pass only the count.
            evtHandler.setData(0,MAX_NUM);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }
    
    public void GetPlayerList()
    {
        
        if (!isLocked)
        {
                LBGetTopEvent evtHandler = new LBGetTopEvent();
                evtHandler.setData(MAX_NUM);
                NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void GetWorldList()
    {
        if (!isLocked)
        {
            LBGetTopWorldEvent evtHandler = new LBGetTopWorldEvent();
            evtHandler.setData(MAX_NUM);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }
    
    
    
    public void GetCaesarList()
    {
        if (!isLocked)
        {
            LBTopCaesarEvent evtHandler = new LBTopCaesarEvent();
            evtHandler.setData(MAX_NUM);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);

            isLocked = true;
        }
    }
    
    public void GetCanJoinGuildList()
    {
        if (!isLocked)
        {
            GetRandomUnionsEvent evtHandler = new GetRandomUnionsEvent();
            evtHandler.setData(MAX_NUM);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void CreateGuild(string GuildName,string Description,int BannerId,int RequirementId)
    {
        if (!isLocked)
        {
            CreateUnionEvent evtHandler = new CreateUnionEvent();
            evtHandler.setData(GuildName, Description, BannerId, RequirementId);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
            // After queuing, the player's challenge count and donate count are set to the same
            // values that JoinGuild and ClearGuildInfo write. The GetChallengeData object is
            // constructed and discarded, so whatever it does happens in its constructor.
            PlayerData pd = PlayerManager.instance.Player;
            pd.EmpireChallengeCount = 999;
            pd.GuildInfo.EmpireChallengeDonateCount = -1;
            new EmpireChallengeEvents.GetChallengeData();
        }
    }
    
    public void LeaveGuild()
    {
        if (!isLocked)
        {
            // UnionOpEvent is shared by quit, join, kick and member fetch; each chooses its
            // variant through a different setData call, and the reply branch tells them apart by
            // ActType.
            UnionOpEvent evtHandler = new UnionOpEvent();
            evtHandler.setDataQuit();
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void JoinGuild(string GuildID)
    {
        if (!isLocked)
        {
            UnionOpEvent evtHandler = new UnionOpEvent();
            evtHandler.setDataAdd(GuildID);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
            PlayerData pd = PlayerManager.instance.Player;
            pd.EmpireChallengeCount = 999;
            pd.GuildInfo.EmpireChallengeDonateCount = -1;
            new EmpireChallengeEvents.GetChallengeData();
        }
    }

    public void KickMember(string UID)
    {
        if (!isLocked)
        {
            UnionOpEvent evtHandler = new UnionOpEvent();
            evtHandler.setDataKick(UID);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void GetGuildMembers(string guildID)
    {
        if (!isLocked)
        {
            UnionOpEvent evtHandler = new UnionOpEvent();
            evtHandler.setDataGetNumbers(guildID);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    /// <summary>
    /// Unlike the list requests, the row count here comes from the caller rather than MAX_NUM.
    /// </summary>
    public void SearchGuild(string name,int limit)
    {
        if (!isLocked)
        {
            GetUnionsWithNameEvent evtHandler = new GetUnionsWithNameEvent();
            evtHandler.setData(name,limit);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void UpdateMemberJob(string uid,int job)
    {
        if (!isLocked)
        {
            UpdateMemberResponsibilityEvent evtHandler = new UpdateMemberResponsibilityEvent();
            evtHandler.setData(uid, job);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void SetGuildInfo(string description, int requirementId, int bannerId)
    {
        if (!isLocked)
        {
            UpdateUnionDataEvent evtHandler = new UpdateUnionDataEvent();
            evtHandler.setData(description, requirementId, bannerId);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void GetInvitePlayerList(int limit)
    {
        if (!isLocked)
        {
            GetRandomPlayers evtHandler = new GetRandomPlayers();
            evtHandler.setData(limit);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }
    
    public void GetStarPrice(int starNum)
    {
        if (!isLocked)
        {
            UnionGetStarprice evtHandler = new UnionGetStarprice();
            evtHandler.setData(starNum);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public Resource buyStarRes;
    public int buyStarPrice;
    public void BuyStar(int starNum)
    {
        if (!isLocked)
        {
            UnionBuyStar evtHandler = new UnionBuyStar();
            evtHandler.setData(starNum);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    public void InvitePlayer(string targetID)
    {
        if (!isLocked)
        {
            SendUnionMailEvent evtHandler = new SendUnionMailEvent();
            evtHandler.setData(targetID);
            NSSnsProxy.Instance.addToSendQueue(evtHandler);
            isLocked = true;
        }
    }

    /// <summary>
    /// Mail reads bypass isLocked entirely: they are queued even while another request is pending,
    /// and their reply branch never touches the flag.
    /// </summary>
    public void ReadGiftMail(string mailID)
    {
        ReadMail(mailID);
    }
    
    void ReadMail(string mailID)
    {
        ReadMailEvent evtHandler = new ReadMailEvent();
        evtHandler.setData(mailID);
        NSSnsProxy.Instance.addToSendQueue(evtHandler);
    }

    void ReadMail(System.Collections.Generic.List<string> mailIDList)
    {
        ReadMailEvent evtHandler = new ReadMailEvent();
        evtHandler.setData(mailIDList);
        NSSnsProxy.Instance.addToSendQueue(evtHandler);
    }

    /// <summary>
    /// Ids are collected first and removed in a second pass, because removing from mails inside the
    /// foreach over it would change the collection being enumerated. One batched ReadMail is sent
    /// only when at least one invite was found, but the UI's invite cards are removed in every
    /// case.
    /// </summary>
    public void RemoveAllInviteUnionMail()
    {
        System.Collections.Generic.List<string> mailIDList = new System.Collections.Generic.List<string>();
        foreach (WOEMailData temp in PlayerManager.instance.mails)
        {
            if (temp is WOEMailData.Invite)
            {
                mailIDList.Add(temp.MailId);
            }
        }

        for (int i = 0; i < mailIDList.Count; i++)
        {
            RemoveMailInList(mailIDList[i]);
        }
        
        if (mailIDList.Count > 0)
        {
            ReadMail(mailIDList);
        }

        CocGameManager.instance.empireAndRankUI.RemoveInviteCards();
    }

    /// <summary>
    /// The mail is removed locally before the read is confirmed. When the ReadMailEvent reply
    /// arrives, its lookup then finds nothing, so no gifts are credited through this path.
    /// ReadGiftMail leaves the mail in place, so its reply can still credit gifts.
    /// </summary>
    public void RemoveSingleMail(string mailID)
    {
        RemoveMailInList(mailID);
        ReadMail(mailID);
        CocGameManager.instance.empireAndRankUI.RemoveInboxCard(mailID);
    }

    /// <summary>
    /// Removes only the first mail whose id matches, and does nothing when no mail matches.
    /// </summary>
    void RemoveMailInList(string mailID)
    {
        WOEMailData toDel = null;
        foreach (WOEMailData temp in PlayerManager.instance.mails)
        {
            if (temp.MailId == mailID)
            {
                toDel = temp;
                break;
            }
        }
        
        if (toDel != null)
        {
            PlayerManager.instance.mails.Remove(toDel);
        }
    }

    public delegate void GuildOperateCompleteDelegate(GuildOperate opt);

    /// <summary>
    /// Dispatches on the event's runtime type, and only the first matching branch runs. It returns
    /// true for every event, including ones no branch handles.
    /// </summary>
    public bool snsReceived(object evt)
    {
        if (evt is CreateUnionEvent)
        {
            CreateUnionEvent dataToUpdate = evt as CreateUnionEvent;
            // On failure the lock is cleared and a red tip is shown, with no callback. On success
            // the guild info is stored, the stars are zeroed, the lock is cleared, the callback
            // runs and the castle joins.
            if (dataToUpdate.IsCreated)
            {
                SetGuildInfo(PlayerManager.instance.Player,dataToUpdate.GetReveivedData());
                PlayerManager.instance.Player.EmpireChallengeStars = 0;
                // The lock is cleared before the callback so the callback can queue the next
                // request; otherwise that request would be dropped.
                isLocked = false;
                if (guildOperateCompleteDelegate != null)
                {
                    guildOperateCompleteDelegate(GuildOperate.CreateGuild);
                }

                WOECamera.instance.buildSceneManager.empireCastle.Join();
            }
            else
            {
                isLocked = false;
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CreateUnionFailed, Color.red);
            }
        }
        else if (evt is GetTopUnionsEvent)
        {
            GetTopUnionsEvent dataToUpdate = evt as GetTopUnionsEvent;
            isLocked = false;
            // The return value of getData is ignored here and in the other list branches.
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetGuildList);
            }
        }
        else if (evt is LBGetTopEvent)
        {
            isLocked = false;
            LBGetTopEvent dataToUpdate = evt as LBGetTopEvent;
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetPlayerList);
            }
        }
        else if (evt is LBGetTopWorldEvent)
        {
            // The world and Caesar rankings both report GetPlayerList as well, so the GuildOperate
            // value alone cannot tell the three rankings apart.
            isLocked = false;
            LBGetTopWorldEvent dataToUpdate = evt as LBGetTopWorldEvent;
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetPlayerList);
            }
        }
        else if (evt is LBTopCaesarEvent)
        {
            LBTopCaesarEvent dataToUpdate = evt as LBTopCaesarEvent;
            isLocked = false;
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetPlayerList);
            }
        }
        else if (evt is GetUnionsWithNameEvent)
        {
            GetUnionsWithNameEvent dataToUpdate = evt as GetUnionsWithNameEvent;
            dataToUpdate.getData();
            isLocked = false;
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.SearchGuild);
            }
        }
        else if (evt is GetRandomUnionsEvent)
        {
            GetRandomUnionsEvent dataToUpdate = evt as GetRandomUnionsEvent;
            dataToUpdate.getData();
            isLocked = false;
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetCanJoinGuildList);
            }
        }
        else if (evt is UpdateMemberResponsibilityEvent)
        {
            UpdateMemberResponsibilityEvent dataToUpdate = evt as UpdateMemberResponsibilityEvent;
            dataToUpdate.getData();
            isLocked = false;
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.UpdateMemberJob);
            }
        }
        else if (evt is UpdateUnionDataEvent)
        {
            UpdateUnionDataEvent dataToUpdate = evt as UpdateUnionDataEvent;
            dataToUpdate.getData();
            isLocked = false;
            // UpdateGuildInfo only marks the chat as being in a guild. The badge update below
            // reads the player's current BannerId, which this branch does not change itself.
            UpdateGuildInfo();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.SetGuildInfo);
            }
            // change empire flag in world map if modify flag in clan
            WOECamera.instance.buildSceneManager.empireCastle.UpdateEmpireBadge(PlayerManager.instance.Player.GuildInfo.BannerId.ToString());

        }
        else if (evt is SendUnionMailEvent)
        {
            // This reply gives no callback; the outcome is shown only as a success or failure tip.
            SendUnionMailEvent dataToUpdate = evt as SendUnionMailEvent;
            isLocked = false;
            if (dataToUpdate.getData())
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_SENDINVTESUCCESS"));
            }
            else
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.GetString("SCM_SENDINVTEFAIL"));
            }
        }
        else if (evt is UnionOpEvent)
        {
            UnionOpEvent dataToUpdate = evt as UnionOpEvent;
            // The lock is cleared whatever the outcome, before getData decides between the success
            // and failure paths.
            isLocked = false;

            if (dataToUpdate.getData())
            {
                if (dataToUpdate.ActType == UnionActType.Join)
                {
                    // A join stores the guild info, zeroes the stars and drops every invite mail
                    // (queuing one batched read). It then runs the callback and has the castle
                    // join.
                    SetGuildInfo(PlayerManager.instance.Player, dataToUpdate.GetReveivedData());
                    PlayerManager.instance.Player.EmpireChallengeStars = 0;
                    RemoveAllInviteUnionMail();
                    if (guildOperateCompleteDelegate != null)
                    {
                        guildOperateCompleteDelegate(GuildOperate.JoinGuild);
                    }

                    WOECamera.instance.buildSceneManager.empireCastle.Join();
                }
                else if (dataToUpdate.ActType == UnionActType.Get)
                {
                    if (guildOperateCompleteDelegate != null)
                    {
                        guildOperateCompleteDelegate(GuildOperate.GetGuildMemberList);
                    }
                }
                else if (dataToUpdate.ActType == UnionActType.Kick)
                {
                    if (guildOperateCompleteDelegate != null)
                    {
                        guildOperateCompleteDelegate(GuildOperate.KickNumber);
                    }
                }
                else if (dataToUpdate.ActType == UnionActType.Quit)
                {
                    // A quit clears the guild through ClearGuildInfo, which may also close guild
                    // pages of the empire UI, before the callback and the castle's Leave.
                    ClearGuildInfo(PlayerManager.instance.Player);
                    if (guildOperateCompleteDelegate != null)
                    {
                        guildOperateCompleteDelegate(GuildOperate.LeaveGuild);
                    }

                    WOECamera.instance.buildSceneManager.empireCastle.Leave();
                }
            }
            else
            {
				// Of the failure cases, only a failed join gives feedback. If allow is nonzero,
				// the generic failure message stays. If allow is 0 and remain_count is 0 or less,
				// the no-times-left text is shown with join_count. If allow is 0 and remain_count
				// is above 0, the time text is built from next_time.
				if(dataToUpdate.ActType == UnionActType.Join)
				{
					string msg = Conf.LangMappingKeys.MSG_JOINUNIONFAILURE;
					GetUnionStatusEvent.UnionCheckData joInfo = dataToUpdate.Data;
					if(0 == joInfo.union_check.allow)
					{
						if(joInfo.union_check.remain_count <= 0)
						{
							msg = string.Format(Conf.LangMappingKeys.PMT_NoTimesLeft,joInfo.union_check.join_count);
						}
						else
						{
							int restTime = joInfo.union_check.next_time;
							string displayTime = WOEUtility.ConvertToString(restTime);
							msg = string.Format(Conf.LangMappingKeys.PMT_TimeNotReach,displayTime);
						}
					}
					DalteRen.instance.popupTips.PushTip(msg,Color.red,3);
				}
            }
        }
        else if (evt is ReadMailEvent)
        {
            ReadMailEvent dataToUpdate = evt as ReadMailEvent;
            // This branch never touches isLocked, since mail reads never set it.
            if (dataToUpdate.getData())
            {
                // The mail is looked up before RemoveMailInList, because it cannot be found after
                // removal. A mail that is not a SystemGift gives null through the as cast, so
                // nothing is credited for it.
                WOEMailData.SystemGift toDel = null;
                foreach (WOEMailData temp in PlayerManager.instance.mails)
                {
                    if (temp.MailId == dataToUpdate.MailID)
                    {
                        toDel = temp as WOEMailData.SystemGift;
                        break;
                    }
                }
                
                RemoveMailInList(dataToUpdate.MailID);
                CocGameManager.instance.empireAndRankUI.RemoveInboxCard(dataToUpdate.MailID);
                if (toDel != null && toDel.GiftId != null)
                {
                    // GiftId and GiftCount are read in step by index, so GiftCount must be at
                    // least as long as GiftId. Diamond ids and unrecognised ids change no
                    // resource.
                    for (int i = 0; i != toDel.GiftId.Length; ++i)
                    {
                        switch (toDel.GiftId[i])
                        {
                        case WOEObjectID.GID_DIAMOND:
                            break;
                        case WOEObjectID.GID_GOLD:
                            CryptoIntVar gold = WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Gold, toDel.GiftCount[i]);
                            // HasCheckGoldFood decides only whether gold and food rewards are
                            // reported to DalteRen; iron is never reported.
                            if(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                            {
                                DalteRen.instance.RewardInMailGot(Resource.RESOURCE_Gold, gold);
                            }
                            break;
                        case WOEObjectID.GID_FOOD:
                            CryptoIntVar food = WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Food, toDel.GiftCount[i]);
                            if(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                            {
                                DalteRen.instance.RewardInMailGot(Resource.RESOURCE_Food, food);
                            }
                            break;
                        case WOEObjectID.GID_IRON:
                            WOECamera.instance.buildSceneManager.ChangeResource(Resource.RESOURCE_Iron, toDel.GiftCount[i]);
                            break;
                        }
                    }
                    
                    // Runs once, after every gift in the mail has been applied.
                    SnsGameManager.instance.BindAllSendData();
                }
            }
        }
        else if (evt is GetRandomPlayers)
        {
            isLocked = false;
            GetRandomPlayers dataToUpdate = evt as GetRandomPlayers;
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetInvitePlayerList);
            }
        }
        else if (evt is UnionGetStarprice)
        {
            isLocked = false;
            UnionGetStarprice dataToUpdate = evt as UnionGetStarprice;
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetStarPrice);
            }
        }
        else if (evt is UnionBuyStar)
        {
            isLocked = false;
            UnionBuyStar dataToUpdate = evt as UnionBuyStar;
            dataToUpdate.getData();
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.BuyStar);
            }
        }
        else if (evt is GetTopUnionsAwardsDetailEvent)
        {
            // The lock is not touched here; this branch only runs the callback.
            if (guildOperateCompleteDelegate != null)
            {
                guildOperateCompleteDelegate(GuildOperate.GetTopEmpiresAwardsDetail);
            }
        }
        
        return true;
    }

    public void UpdateGuildInfo()
    {
		// The NewChat setting picks which chat manager gets the status, and a missing manager is
		// skipped.
		if(!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
		{
	        if (null != ChatManager.instance)
	        {
	            ChatManager.instance.SetGuildStatus(true);
	        }
		}
		else
		{
			if(null != NewChatManagerV2.instance)
			{
				NewChatManagerV2.instance.SetGuildStatus(true);
			}
		}
    }

    public void SetGuildInfo(PlayerData ptrPlayerData,System.Collections.Hashtable data)
    {
        // Converts the raw Hashtable into ServerGuildData, then hands it to the typed overload.
        GetRoleVatEvent.ServerGuildData guildData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<GetRoleVatEvent.ServerGuildData>(data);
        SetGuildInfo(ptrPlayerData,guildData);
    }
    public void SetGuildInfo(PlayerData ptrPlayerData,GetRoleVatEvent.ServerGuildData data)
    {
        GuildInfoData ptrGuildData = ptrPlayerData.GuildInfo;
        SetGuildInfoVat(ptrGuildData,data);
        // Chat and guild UI are updated only when the data belongs to the local player, compared
        // by GUID. Other players' GuildInfo is written with no UI effect.
        if(ptrPlayerData.GUID == PlayerManager.instance.Player.GUID)
        {
            CheckChatUIStatus();
			if(!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
			{
	            if (null != ChatManager.instance)
	            {
	                ChatManager.instance.GuildName.text = ptrGuildData.GuildName;
	                ChatManager.instance.GuildLevel.text = ptrGuildData.Level.ToString();
	            }
			}

            // JoinChatGuild is called on DalteRen, but only when CocGameManager.instance exists.
            if(null != CocGameManager.instance)
            {
                DalteRen.instance.JoinChatGuild();
            }
        }
    }
    /// <summary>
    /// Copies the server fields into gdt and sets HasGuild to true unconditionally. The guild name
    /// goes through ConstrainPlayerName before it is stored.
    /// </summary>
    public static void SetGuildInfoVat(GuildInfoData gdt,GetRoleVatEvent.ServerGuildData data)
    {
        string GuildName = string.Empty;
        gdt.GuildID = data.union_id;
        gdt.HasGuild = true;
        GuildName = data.name;
        GuildName = DalteRen.instance.ConstrainPlayerName(GuildName);
        gdt.GuildName = GuildName;
        gdt.Job = data.role_grade;
        gdt.BannerId = data.flag;
        gdt.RequirementId = data.restriction;
        gdt.Level = data.level;
    }
    
    public static GuildInfoData NewGuildInfo(string json)
    {
        // The decoded value is cast with as, so JSON whose top level is not an object passes a
        // null Hashtable on.
        System.Collections.Hashtable hs = SgJson.RuntimeJSON.jsonDecode(json) as System.Collections.Hashtable;
        return NewGuildInfo(hs);
    }
	
	public static GuildInfoData NewGuildInfo(System.Collections.Hashtable hs)
	{
        // Builds a new GuildInfoData that is detached from any PlayerData and touches no UI.
        GuildInfoData gdt = new GuildInfoData();
        GetRoleVatEvent.ServerGuildData data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<GetRoleVatEvent.ServerGuildData>(hs);
        SetGuildInfoVat(gdt,data);
		return gdt;

	}

    void OnSnsEWarReceived()
    {
        EWar.EWarUIController.Reinit();
    }

    public void ClearGuildInfo(PlayerData ptrPlayerData)
    {
        // GuildID becomes empty and HasGuild false, and the two challenge values are reset to the
        // same values CreateGuild and JoinGuild write.
        ptrPlayerData.GuildInfo.GuildID = string.Empty;
        ptrPlayerData.GuildInfo.HasGuild = false;
        ptrPlayerData.GuildInfo.EmpireChallengeDonateCount = -1;
        ptrPlayerData.EmpireChallengeCount = 999;
        if(null != CocGameManager.instance)
        {
			EmpireAndRankUI empireUI = CocGameManager.instance.empireAndRankUI;
			if(null != empireUI)
			{
				// Only while the empire UI is opening or open, and only on one of the four
				// guild-specific pages, is it closed by sending "OnCloseClick" through Unity's
				// SendMessage.
				switch(empireUI.UIState)
				{
				case CocUIBase.State.Opening:
				case CocUIBase.State.Opened:
					switch(empireUI.CurrentPage)
					{
					case EmpireAndRankUI.Page.MyEmpire:
					case EmpireAndRankUI.Page.EmpireChallenge:
					case EmpireAndRankUI.Page.EditEmpire:
					case EmpireAndRankUI.Page.BannerSelection:
						empireUI.SendMessage("OnCloseClick");
						break;
					}
					break;
				}
			}
        }

		// With the old chat the guild messages are cleared; with NewChat the guild is exited. In
		// either case this applies only to the local player, compared by GUID.
		if(!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
		{
	        if(null !=  ChatManager.instance
	           && ptrPlayerData.GUID == PlayerManager.instance.Player.GUID)
	        {
	            ChatManager.instance.ClearMessage();
	            CheckChatUIStatus();
	        }
		}
		else
		{
			if(null !=  NewChatManagerV2.instance
			   && ptrPlayerData.GUID == PlayerManager.instance.Player.GUID)
			{
	            CheckChatUIStatus();

                NewChatManagerV2.instance.ExitGuild();
			}
		}

        // This check compares references with the current PlayerData object rather than GUIDs, so
        // a separate PlayerData with the same GUID does not trigger the EWar reinit.
        if (ptrPlayerData == PlayerManager.instance.Player)
        {
            EWar.EWarUIController.Reinit();
        }

    }

    private void CheckChatUIStatus()
    {
        if (CocGameManager.instance == null) return;

        CocGameManager.instance.CheckChatUIStatus();
    }
}
